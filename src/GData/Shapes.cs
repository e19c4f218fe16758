using System;
using glObjectData;

namespace GData
{
	/// <summary>
	/// Immediate-mode drawing helpers.
	/// </summary>
	public static class Shapes
	{
		/// <summary>
		/// pc points evenly round the ellipse inscribed in the rectangle of corner (X, Y) and size
		/// W by H, as in NewGlObj.Rectangle.
		/// </summary>
		public static vec2f[] Ellipse(float X, float Y, float W, float H, int pc)
		{
			vec2f[] pts = new vec2f[pc];
			for (int i = 0; i < pc; i++)
			{
				double a = 2 * Math.PI * i / pc;
				pts[i] = new vec2f((float)(X + W / 2 * (1 + Math.Cos(a))), (float)(Y + H / 2 * (1 + Math.Sin(a))));
			}
			return pts;
		}
		/// <summary>
		/// Point grid of the ellipsoid of centre (X, Y, Z) and radii dX, dY, dZ: row i is the
		/// longitude i*π/pc (pc*2 rows round the full circle), column j the latitude j*π/pc from
		/// the pole at Z - dZ to the pole at Z + dZ.
		/// </summary>
		public static vec3d[,] Sphere(float X, float Y, float Z, float dX, float dY, float dZ, int pc)
		{
			vec3d[,] pts = new vec3d[pc * 2, pc + 1];
			for (int i = 0; i < pc * 2; i++)
			{
				double lon = Math.PI * i / pc;
				for (int j = 0; j <= pc; j++)
				{
					double lat = Math.PI * j / pc;
					pts[i, j] = new vec3d(X + dX * Math.Sin(lat) * Math.Cos(lon), Y + dY * Math.Sin(lat) * Math.Sin(lon), Z - dZ * Math.Cos(lat));
				}
			}
			return pts;
		}
		/// <summary>
		/// Draws the ellipsoid filled, or as its pc*2 meridians when fill is false.
		/// </summary>
		public static void Sphere(bool fill, float r, float g, float b, float a, float X, float Y, float Z, float dX, float dY, float dZ, int pc)
		{
			if (fill)
			{
				NewGlObj.GetSphereObj(r, g, b, a, X, Y, Z, dX, dY, dZ, pc).Draw();
				return;
			}
			vec3d[,] pts = Sphere(X, Y, Z, dX, dY, dZ, pc);
			glObjectData_implementation______.glObjectData_implementation______.SetColor(r, g, b, a);
			for (int i = 0; i < pc * 2; i++)
			{
				OpenGL.OpenGL.glBegin(OpenGL.OpenGL.GL_LINE_STRIP);
				for (int j = 0; j <= pc; j++)
					OpenGL.OpenGL.glVertex3d(pts[i, j].X, pts[i, j].Y, pts[i, j].Z);
				OpenGL.OpenGL.glEnd();
			}
		}
		public static void Lines(float r, float g, float b, float a, params vec3d[] points)
		{
			NewGlObj.Lines(false, r, g, b, a, points).Draw();
		}
		public static void Rectangle(bool fill, float r, float g, float b, float a, float X, float Y, float W, float H)
		{
			NewGlObj.Rectangle(fill, r, g, b, a, X, Y, W, H).Draw();
		}
		/// <summary>
		/// Menu cursor of the given kind at MP; kind 1 is a dot inside a ring whose radius and
		/// colour pulse, one pulse per 64 calls. CAct counts the calls and wraps at 256.
		/// </summary>
		public static void DrawCurrsor(byte kind, ref byte CAct, vec2i MP)
		{
			CAct++;
			float p = (float)(0.5 + 0.5 * Math.Sin(CAct * Math.PI / 32));
			float rad = 6 + 3 * p;
			NewGlObj.GetEllipseObj(true, 1, 1, 1, 1, MP.X - 2, MP.Y - 2, 4, 4, 8).Draw();
			NewGlObj.GetEllipseObj(false, 1, p, 1 - p, 1, MP.X - rad, MP.Y - rad, rad * 2, rad * 2, 24).Draw();
		}
	}
}
