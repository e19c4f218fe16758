/*
 * Builds a colored ellipsoid mesh for OpenGL from a 20-face icosahedron. The constructor places
 * two poles and two offset rings of five vertices on an ellipsoid with radii dX, dY, dZ. BiSect
 * splits every triangle into four and pushes the new midpoints back onto that surface. Each vertex
 * gets the base color plus Rand of its variation.
 */
using System.Collections.Generic;
using OpenGL;
using GData;
using glObjectData;
using static PABCSystem.PABCSystem;
using static GData.GData;
using static CFData.CFData;
using static OpenGL.OpenGL;
using static glObjectData.glObject;
namespace AdvglObjData
{
/// <summary> Цветной икосахедрон ( Simple glObject - простой глОбьект) </summary>
public struct PIcosahedron : glObject
{
	/// <summary>
	/// Only the constructors fill this list. The default struct value leaves it null, so Draw and
	/// BiSect need a constructor to have run.
	/// </summary>
	public List<PTriangle> Triangles;
	///<summary> Положение в мире </summary>
	public double X, Y, Z;
	///<summary> Масштаб </summary>
	public double dX, dY, dZ;
	///<summary> Цвет (R, G, B, A) </summary>
	public float cr, cg, cb, ca;
	///<summary> Вариации цвета (Red, Green, Blue, Alfa Variative) </summary>
	public float dcr, dcg, dcb, dca;
	public void init()
	{
	}
	public void Draw()
	{
		// Vertices are stored relative to the centre, so this push/translate/pop pair moves the
		// whole mesh to X, Y, Z and leaves the caller's matrix unchanged.
		glPushMatrix(); glTranslatef((float)X, (float)Y, (float)Z);
		glBegin(GL_TRIANGLES);
		// PTriangle.SetPoints emits only vertices, so all triangles share this single
		// glBegin/glEnd pair.
		foreach (PTriangle Tri in Triangles) Tri.SetPoints();
		glEnd(); glPopMatrix();
	}
	internal Cvec3d ATP(float aX, float aY)
	{
		// Maps longitude aX and latitude aY onto the ellipsoid: aY = 0 is the equator and aY =
		// ±π/2 gives z = ±dZ.
		return new Cvec3d(-dX * Cos(aX) * Cos(aY), -dY * Sin(aX) * Cos(aY), dZ * Sin(aY), (float)(cr + Rand(dcr)), (float)(cg + Rand(dcg)), (float)(cb + Rand(dcb)), (float)(ca + Rand(dca)));
	}
	internal Cvec3d SSP(Cvec3d p1, Cvec3d p2)
	{
		// Dividing by the radii moves both points onto the unit sphere, and normalizing their sum
		// by ll removes its length. Scaling back by the radii then puts the edge midpoint on the
		// surface.
		vec3d c = new vec3d((p1.X + p2.X) / dX, (p1.Y + p2.Y) / dY, (p1.Z + p2.Z) / dZ);
		double ll = Sqrt(Sqr(c.X) + Sqr(c.Y) + Sqr(c.Z));
		return new Cvec3d(c.X / ll * dX, c.Y / ll * dY, c.Z / ll * dZ, (float)(cr + Rand(dcr)), (float)(cg + Rand(dcg)), (float)(cb + Rand(dcb)), (float)(ca + Rand(dca)));
	}
	public void BiSect()
	{
		// Each pass multiplies the count by four: 20 becomes 80, then 320, and 5120 after four
		// passes.
		List<PTriangle> nT = new List<PTriangle>(Triangles.Count * 4);
		foreach (PTriangle c in Triangles)
		{
			Cvec3d p1 = SSP(c.p1, c.p2), p2 = SSP(c.p2, c.p3), p3 = SSP(c.p3, c.p1);
			nT.Add(new PTriangle(c.p1, p1, p3));
			nT.Add(new PTriangle(c.p2, p1, p2));
			nT.Add(new PTriangle(c.p3, p2, p3));
			nT.Add(new PTriangle(p1, p2, p3));
		}
		Triangles = nT;
	}
	public PIcosahedron(double X, double Y, double Z, double dX, double dY, double dZ, float cr, float cg, float cb, float ca, float dcr, float dcg, float dcb, float dca) : this()
	{
		this.X = X; this.Y = Y; this.Z = Z;
		this.dX = dX; this.dY = dY; this.dZ = dZ;
		this.cr = cr; this.cg = cg; this.cb = cb; this.ca = ca;
		this.dcr = dcr; this.dcg = dcg; this.dcb = dcb; this.dca = dca;
		Cvec3d C = new Cvec3d(0, 0, -dZ, (float)(cr + Rand(dcr)), (float)(cg + Rand(dcg)), (float)(cb + Rand(dcb)), (float)(ca + Rand(dca)));
		Cvec3d B = new Cvec3d(0, 0, dZ, (float)(cr + Rand(dcr)), (float)(cg + Rand(dcg)), (float)(cb + Rand(dcb)), (float)(ca + Rand(dca)));
		Cvec3d[] A = new Cvec3d[5] {new Cvec3d(), new Cvec3d(), new Cvec3d(), new Cvec3d(), new Cvec3d() };
		Cvec3d[] H = new Cvec3d[5] {new Cvec3d(), new Cvec3d(), new Cvec3d(), new Cvec3d(), new Cvec3d() };
		// ArcTan(0.5), about 26.57°, is the latitude of the two inner vertex rings of a regular
		// icosahedron.
		double K = ArcTan(0.5);
		double aXK = Pi * 2 / 5;
		for (byte i = 0; i <= 4; i++)
		{
			A[i] = ATP((float)(i * aXK), (float)(-K));
			// The upper ring at +K is turned half a step, 36°, against the lower ring at -K.
			H[i] = ATP((float)((i + 0.5) * aXK), (float)(K));
		}
		Triangles = new List<PTriangle>(20);
		// There are five faces around pole B, five around pole C, then ten faces zig-zagging
		// between the rings.
		Triangles.Add(new PTriangle(B, H[0], H[1]));
		Triangles.Add(new PTriangle(B, H[1], H[2]));
		Triangles.Add(new PTriangle(B, H[2], H[3]));
		Triangles.Add(new PTriangle(B, H[3], H[4]));
		Triangles.Add(new PTriangle(B, H[4], H[0]));

		Triangles.Add(new PTriangle(C, A[0], A[1]));
		Triangles.Add(new PTriangle(C, A[1], A[2]));
		Triangles.Add(new PTriangle(C, A[2], A[3]));
		Triangles.Add(new PTriangle(C, A[3], A[4]));
		Triangles.Add(new PTriangle(C, A[4], A[0]));

		Triangles.Add(new PTriangle(A[0], H[0], A[1]));
		Triangles.Add(new PTriangle(A[1], H[1], A[2]));
		Triangles.Add(new PTriangle(A[2], H[2], A[3]));
		Triangles.Add(new PTriangle(A[3], H[3], A[4]));
		Triangles.Add(new PTriangle(A[4], H[4], A[0]));

		Triangles.Add(new PTriangle(H[0], A[1], H[1]));
		Triangles.Add(new PTriangle(H[1], A[2], H[2]));
		Triangles.Add(new PTriangle(H[2], A[3], H[3]));
		Triangles.Add(new PTriangle(H[3], A[4], H[4]));
		Triangles.Add(new PTriangle(H[4], A[0], H[0]));
	}
	public PIcosahedron(double X, double Y, double Z, double dX, double dY, double dZ, float cr, float cg, float cb, float ca, float dcr, float dcg, float dcb, float dca, byte BiSectCount) : this(
		X, Y, Z, dX, dY, dZ, cr, cg, cb, ca, dcr, dcg, dcb, dca)
	{
		init();
		// With BiSectCount = 0 the mesh keeps its 20 faces.
		for (int i = 1; i <= BiSectCount; i++) BiSect();
	}
	public static bool operator ==(PIcosahedron a, PIcosahedron b)
	{
		// The lists are compared by reference, so separately built but identical meshes are
		// unequal.
		if (a.Triangles != b.Triangles) return false;
		if (a.X != b.X) return false;
		if (a.Y != b.Y) return false;
		if (a.Z != b.Z) return false;
		if (a.dX != b.dX) return false;
		if (a.dY != b.dY) return false;
		if (a.dZ != b.dZ) return false;
		if (a.cr != b.cr) return false;
		if (a.cg != b.cg) return false;
		if (a.cb != b.cb) return false;
		if (a.ca != b.ca) return false;
		if (a.dcr != b.dcr) return false;
		if (a.dcg != b.dcg) return false;
		if (a.dcb != b.dcb) return false;
		if (a.dca != b.dca) return false;
		return true;
	}
	public static bool operator !=(PIcosahedron a, PIcosahedron b)
	{
		if (a.Triangles != b.Triangles) return true;
		if (a.X != b.X) return true;
		if (a.Y != b.Y) return true;
		if (a.Z != b.Z) return true;
		if (a.dX != b.dX) return true;
		if (a.dY != b.dY) return true;
		if (a.dZ != b.dZ) return true;
		if (a.cr != b.cr) return true;
		if (a.cg != b.cg) return true;
		if (a.cb != b.cb) return true;
		if (a.ca != b.ca) return true;
		if (a.dcr != b.dcr) return true;
		if (a.dcg != b.dcg) return true;
		if (a.dcb != b.dcb) return true;
		if (a.dca != b.dca) return true;
		return false;
	}
}
}
