using System;
using static CData_implementation______.CData_implementation______;

namespace CData
{
	/// <summary>
	/// In-game cursor: TC tails round a turning ring of radius CR at the mouse point, each a chain
	/// of TPC points that springs toward its rest place, so the tails trail behind the mouse.
	/// </summary>
	public static class Currsor2
	{
		/// <summary>
		/// Tail points [tail, point], point 0 next to the ring.
		/// </summary>
		public static GData.vec2f[,] Tcls;
		private static GData.vec2f[,] Vel;
		private static bool Opened;
		private static double Rot;

		/// <summary>
		/// Shows the cursor with every tail point at the current mouse point and at rest.
		/// </summary>
		public static void Open()
		{
			for (int i = 0; i < TC; i++)
				for (int j = 0; j < TPC; j++)
					Tcls[i, j] = VData.VData.MP;
			Vel = new GData.vec2f[TC, TPC];
			Opened = true;
		}
		public static void Close()
		{
			Opened = false;
		}
		/// <summary>
		/// Moves the tails one frame toward MP and draws them, fading along each tail. Point j of a
		/// tail rests TPL further out than point j-1, along the tail's ring direction; point 0
		/// rests on the ring. Each frame a point keeps its velocity times Vmlt, then moves a
		/// fraction Tension of the way from there to its rest place, that move adding to its
		/// velocity; a point ending closer than Precision to its rest place snaps there and stops.
		/// </summary>
		public static void Draw(GData.vec2i MP)
		{
			if (!Opened)
				return;
			Rot += RotSp;
			for (int i = 0; i < TC; i++)
			{
				GData.vec2f dir = new GData.vec2f((float)Math.Cos(Rot + i * ABT), (float)Math.Sin(Rot + i * ABT));
				GData.vec2f rest = (GData.vec2f)MP + dir * (float)CR;
				OpenGL.OpenGL.glBegin(OpenGL.OpenGL.GL_LINE_STRIP);
				for (int j = 0; j < TPC; j++)
				{
					Vel[i, j] = Vel[i, j] * (float)Vmlt;
					GData.vec2f step = (rest - (Tcls[i, j] + Vel[i, j])) * (float)Tension;
					Vel[i, j] = Vel[i, j] + step;
					Tcls[i, j] = Tcls[i, j] + Vel[i, j];
					GData.vec2f d = rest - Tcls[i, j];
					if (Math.Sqrt(d.X * d.X + d.Y * d.Y) < Precision)
					{
						Tcls[i, j] = rest;
						Vel[i, j] = GData.vec2f.Empty;
					}
					rest = Tcls[i, j] + dir * (float)TPL;
					glObjectData_implementation______.glObjectData_implementation______.SetColor(1, 1, 1, 1 - (float)j / TPC);
					OpenGL.OpenGL.glVertex2f(Tcls[i, j].X, Tcls[i, j].Y);
				}
				OpenGL.OpenGL.glEnd();
			}
		}
	}
}
