/*
 * Holds one triangle as three colored vertices and emits them for OpenGL, either inside a caller's
 * GL_TRIANGLES batch or as its own batch.
 */
using OpenGL;
using GData;
using glObjectData;
using static PABCSystem.PABCSystem;
using static GData.GData;
using static OpenGL.OpenGL;
using static glObjectData.glObject;

namespace AdvglObjData
{
/// <summary> Цветной канонический треугольник ( Simple glObject - простой глОбьект) </summary>
public struct PTriangle : glObject
{
	public Cvec3d p1, p2, p3;
	public void init()
	{
		p1.init(); p2.init(); p3.init();
	}
	public PTriangle(Cvec3d p1, Cvec3d p2, Cvec3d p3)
	{
		this.p1 = p1;
		this.p2 = p2;
		this.p3 = p3;
	}
	public void SetPoints()
	{
		// The color is set before each vertex, so each vertex is drawn with its own color.
		glColor4f(p1.cr, p1.cg, p1.cb, p1.ca); glVertex3f((float)p1.X, (float)p1.Y, (float)p1.Z);
		glColor4f(p2.cr, p2.cg, p2.cb, p2.ca); glVertex3f((float)p2.X, (float)p2.Y, (float)p2.Z);
		glColor4f(p3.cr, p3.cg, p3.cb, p3.ca); glVertex3f((float)p3.X, (float)p3.Y, (float)p3.Z);
	}
	public void Draw()
	{
		glBegin(GL_TRIANGLES); SetPoints(); glEnd();
	}
}
}
