/*
 * Holds the drawable GL object structs and the factory that builds them. glTObject passes textured
 * vertices to Texture.Draw. glPObject sets a colour for each vertex, glCObject sets one colour for
 * the whole primitive, and glOObject draws a group of other objects in order. Their == and !=
 * compare the mode and the fields, with point collections compared by reference. NewGlObj turns
 * rectangles, polygons, ellipses, boxes and spheres into these structs and picks the GL primitive
 * mode from a flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.CompilerServices;
using static OpenGL.OpenGL;
using PABCSystem;
using static PABCSystem.PABCSystem;

using GData;

namespace glObjectData
{
    /// <summary>
    /// Textured object: Draw passes the primitive mode and the points to Tex.Draw. Each point
    /// carries a position and texture coordinates.
    /// </summary>
    public struct glTObject : glObject
    {

        public uint mode;
        public Texture Tex;
        public IEnumerable<Tvec3d> pts;
        public void Draw() { Tex.Draw(mode, pts); }

        public glTObject(uint mode, Texture Tex, params Tvec3d[] pts)
        {
            this.mode = mode;
            this.Tex = Tex;
            this.pts = pts;
        }
        public glTObject(uint mode, Texture Tex, IEnumerable<Tvec3d> pts)
        {
            this.mode = mode;
            this.Tex = Tex;
            this.pts = pts;
        }
        /// <summary>
        /// Builds a vertical wall quad on the hit box's edge, from p1 to p2 at heights 0 and h. u
        /// runs from TX to TX+TW along the edge and v from TY to TY+TH upward. A negative h puts
        /// the second edge below z 0.
        /// </summary>
        public glTObject(CFData.HitBoxT HB, Texture Tex, float TX, float TY, float TW, float TH, int h)
        {
            mode = GL_QUADS;
            this.Tex = Tex;
            pts = new Tvec3d[4]
            {
                new Tvec3d(HB.p1.X, HB.p1.Y, 0 * h, TX + 0.0f * TW, TY + 0.0f * TH),
                new Tvec3d(HB.p2.X, HB.p2.Y, 0 * h, TX + 1.0f * TW, TY + 0.0f * TH),
                new Tvec3d(HB.p2.X, HB.p2.Y, 1 * h, TX + 1.0f * TW, TY + 1.0f * TH),
                new Tvec3d(HB.p1.X, HB.p1.Y, 1 * h, TX + 0.0f * TW, TY + 1.0f * TH),
            };
        }
        /// <summary>
        /// Defaults h to -750, so the quad spans z 0 down to -750.
        /// </summary>
        public glTObject(CFData.HitBoxT HB, Texture Tex, float TX, float TY, float TW, float TH) : this(HB, Tex, TX, TY, TW, TH, -750) { }
        /// <summary>
        /// Scales TW to the wall's length over h, so the texture repeats once per h along the wall.
        /// For a width of 1500 and an h of 750, TW is 2.
        /// </summary>
        public glTObject(CFData.HitBoxT HB, Texture Tex, int h) : this(HB, Tex, 0, 0, (float)(HB.w() / h), 1, h) { }
        /// <summary>
        /// Same as h = -750, with TW computed in double. A width of 1500 gives a TW of -2, so u
        /// runs from 0 to -2 while z runs down to -750.
        /// </summary>
        public glTObject(CFData.HitBoxT HB, Texture Tex) : this(HB, Tex, 0, 0, (float)(-HB.w() / 750.0), 1, -750) { }

        /// <summary>
        /// Equal only when mode, texture and point collection match. pts is compared by reference,
        /// so two separately built arrays with the same points are not equal.
        /// </summary>
        public static bool operator ==(glTObject a, glTObject b)
        {
            if (a.mode != b.mode) return false;
            if (a.Tex != b.Tex) return false;
            if (a.pts != b.pts) return false;
            return true;
        }
        public static bool operator !=(glTObject a, glTObject b)
        {
            if (a.mode != b.mode) return true;
            if (a.Tex != b.Tex) return true;
            if (a.pts != b.pts) return true;
            return false;
        }
    }
    /// <summary>
    /// Colours each vertex on its own: SetColor runs for every point before its glVertex3d, so the
    /// colour can vary across the primitive.
    /// </summary>
    public struct glPObject : glObject
    {
        public uint mode;
        public Cvec3d[] pts;
        public void Draw()
        {
            glBegin(mode);
            foreach (var t in pts)
            {
                glObjectData_implementation______.glObjectData_implementation______.SetColor(t);
                glVertex3d(t.X, t.Y, t.Z);
            }
            glEnd();
        }
        public glPObject(uint mode, params Cvec3d[] pts)
        {
            this.mode = mode;
            this.pts = pts;
        }
        /// <summary>
        /// pts is compared as an array reference, not element by element.
        /// </summary>
        public static bool operator ==(glPObject a, glPObject b)
        {
            if (a.mode != b.mode) return false;
            if (a.pts != b.pts) return false;
            return true;
        }
        public static bool operator !=(glPObject a, glPObject b)
        {
            if (a.mode != b.mode) return true;
            if (a.pts != b.pts) return true;
            return false;
        }
    }
    /// <summary>
    /// One colour for the whole primitive, set once after glBegin and before any vertex.
    /// </summary>
    public struct glCObject : glObject
    {
        public uint mode;
        public float cr, cg, cb, ca;
        public vec3d[] pts;
        public void Draw()
        {
            glBegin(mode);
            glObjectData_implementation______.glObjectData_implementation______.SetColor(cr, cg, cb, ca);
            foreach (var t in pts)
                glVertex3d(t.X, t.Y, t.Z);
            glEnd();
        }
        public void init()
        {
        }
        public void Finalizer()
        {
        }
        public glCObject(uint mode, float cr, float cg, float cb, float ca, params vec3d[] pts)
        {
            this.mode = mode;
            this.cr = cr;
            this.cg = cg;
            this.cb = cb;
            this.ca = ca;
            this.pts = pts;
        }
        /// <summary>
        /// Colour channels are compared as exact floats, and pts by reference.
        /// </summary>
        public static bool operator ==(glCObject a, glCObject b)
        {
            if (a.mode != b.mode) return false;
            if (a.cr != b.cr) return false;
            if (a.cg != b.cg) return false;
            if (a.cb != b.cb) return false;
            if (a.ca != b.ca) return false;
            if (a.pts != b.pts) return false;
            return true;
        }
        public static bool operator !=(glCObject a, glCObject b)
        {
            if (a.mode != b.mode) return true;
            if (a.cr != b.cr) return true;
            if (a.cg != b.cg) return true;
            if (a.cb != b.cb) return true;
            if (a.ca != b.ca) return true;
            if (a.pts != b.pts) return true;
            return false;
        }
    }
    /// <summary>
    /// A group of objects drawn in array order. A nested glOObject draws its whole group at that
    /// point.
    /// </summary>
    public struct glOObject : glObject
    {
        public glObject[] obj;
        public void Draw()
        {
            foreach (var t in obj)
                t.Draw();
        }
        public glOObject(params glObject[] obj)
        {
            this.obj = obj;
        }
        /// <summary>
        /// Only the array reference is compared, so groups with the same members in different
        /// arrays differ.
        /// </summary>
        public static bool operator ==(glOObject a, glOObject b)
        {
            if (a.obj != b.obj) return false;
            return true;
        }
        public static bool operator !=(glOObject a, glOObject b)
        {
            if (a.obj != b.obj) return true;
            return false;
        }
    }
    public static class NewGlObj
    {
        /// <summary>
        /// Fill picks GL_POLYGON. Otherwise GL_LINE_LOOP outlines the same points and closes back
        /// to the first.
        /// </summary>
        internal static glCObject Polygon(bool Fill, float cr, float cg, float cb, float ca, vec2f[] pts)
        {
            return new glCObject((uint)(Fill ? GL_POLYGON : GL_LINE_LOOP), cr, cg, cb, ca, CFData_implementation______.CFData_implementation______.ToVec3dArr(pts));
        }
        /// <summary>
        /// With Loop, GL_LINE_LOOP joins the last point back to the first; otherwise GL_LINE_STRIP
        /// leaves the line open.
        /// </summary>
        internal static glCObject Lines(bool Loop, float cr, float cg, float cb, float ca, vec2f[] pts)
        {
            return new glCObject((uint)(Loop ? GL_LINE_LOOP : GL_LINE_STRIP), cr, cg, cb, ca, CFData_implementation______.CFData_implementation______.ToVec3dArr(pts));
        }


        /// <summary>
        /// Corners run (X,Y), (X+W,Y), (X+W,Y+H), (X,Y+H) at z 0. This order serves both a filled
        /// GL_QUADS face and a GL_LINE_LOOP outline.
        /// </summary>
        internal static glCObject Rectangle(bool Fill, float cr, float cg, float cb, float ca, float X, float Y, float W, float H)
        {
            return new glCObject(
                (uint)(Fill ? GL_QUADS : GL_LINE_LOOP), 
                cr, cg, cb, ca, new vec3d[4]
            {
                    new vec3d(X + 0, Y + 0, 0),
                    new vec3d(X + W, Y + 0, 0),
                    new vec3d(X + W, Y + H, 0),
                    new vec3d(X + 0, Y + H, 0),
            });
        }
        internal static glCObject Rectangle(bool Fill, float cr, float cg, float cb, float ca, rect2f rect)
        {
            return Rectangle(Fill, cr, cg, cb, ca, rect.X, rect.Y, rect.W, rect.H);
        }



        /// <summary>
        /// The quad takes the texture's own size, X to X+Tex.w and Y to Y+Tex.h, and shows the
        /// whole texture once.
        /// </summary>
        internal static glTObject Rectangle(Texture Tex, float X, float Y)
        {
            return new glTObject(
                GL_QUADS, 
                Tex, new Tvec3d[4]
            {
                    new Tvec3d(X + 0, Y + 0, 0, 0, 0),
                    new Tvec3d(X + Tex.w, Y + 0, 0, 1, 0),
                    new Tvec3d(X + Tex.w, Y + Tex.h, 0, 1, 1),
                    new Tvec3d(X + 0, Y + Tex.h, 0, 0, 1),
            });
        }
        /// <summary>
        /// Fits the whole texture into the box, keeping its aspect ratio and centring it along the
        /// spare axis. r and r1 are the scales that fill the width or the height, and the smaller
        /// one decides. For a 100 by 50 texture in a 200 by 200 box, r is 2 and r1 is 4, so the
        /// quad takes the full width and a height of 100, from Y+50 to Y+150. When r equals r1, the
        /// second branch fills the box exactly.
        /// </summary>
        internal static glTObject TexInRectangle(Texture Tex, float X, float Y, float W, float H)
        {
            var r = W / Tex.w;
            var r1 = H / Tex.h;
            return new glTObject(
                GL_QUADS,
                Tex, r < r1 ? new Tvec3d[4]
            {
                    new Tvec3d(X, Y - H / 2 * (r / r1 - 1), 0, 0, 0),
                    new Tvec3d(X + W, Y - H / 2 * (r / r1 - 1), 0, 1, 0),
                    new Tvec3d(X + W, Y + H / 2 * (r / r1 + 1), 0, 1, 1),
                    new Tvec3d(X, Y + H / 2 * (r / r1 + 1), 0, 0, 1),

            } : new Tvec3d[4]
            {
                    new Tvec3d(X - W / 2 * (r1 / r - 1), Y, 0, 0, 0),
                    new Tvec3d(X + W / 2 * (r1 / r + 1), Y, 0, 1, 0),
                    new Tvec3d(X + W / 2 * (r1 / r + 1), Y + H, 0, 1, 1),
                    new Tvec3d(X - W / 2 * (r1 / r - 1), Y + H, 0, 0, 1),
            });
        }
        public static glTObject TexInRectangle(Texture Tex, rect2f rect)
        {
            return TexInRectangle(Tex, rect.X, rect.Y, rect.W, rect.H);
        }
        /// <summary>
        /// The quad spans X to X+W and Y to Y+H and shows the texture window from TX to TX+TW and
        /// TY to TY+TH.
        /// </summary>
        public static glTObject Rectangle(Texture Tex, float X, float Y, float W, float H, float TX, float TY, float TW, float TH)
        {
            return new glTObject(
                GL_QUADS,
                Tex, new Tvec3d[4]
            {
                    new Tvec3d(X + 0, Y + 0, 0, TX + 0, TY + 0),
                    new Tvec3d(X + W, Y + 0, 0, TX + TW, TY + 0),
                    new Tvec3d(X + W, Y + H, 0, TX + TW, TY + TH),
                    new Tvec3d(X + 0, Y + H, 0, TX + 0, TY + TH),
            });
        }
        /// <summary>
        /// Outline or filled shape from the points Shapes.Ellipse returns for the bounding box and
        /// pc, each placed at z 0.
        /// </summary>
        public static glCObject GetEllipseObj(bool Fill, float cr, float cg, float cb, float ca, float X, float Y, float W, float H, int pc)
        {
            return new glCObject((uint)(Fill ? GL_POLYGON : GL_LINE_LOOP), cr, cg, cb, ca, PABCSystem_implementation______.PABCSystem_implementation______.ConvertAll(Shapes.Ellipse(X, Y, W, H, pc), a => new vec3d(a.X, a.Y, 0)));
        }



        /// <summary>
        /// Same mode choice as the vec2f overload, but the given points are used without
        /// conversion.
        /// </summary>
        public static glCObject Polygon(bool Fill, float cr, float cg, float cb, float ca, vec3d[] pts)
        {
            return new glCObject((uint)(Fill ? GL_POLYGON : GL_LINE_LOOP), cr, cg, cb, ca, pts);
        }
        public static glCObject Lines(bool Loop, float cr, float cg, float cb, float ca, vec3d[] pts)
        {
            return new glCObject((uint)(Loop ? GL_LINE_LOOP : GL_LINE_STRIP), cr, cg, cb, ca, pts);
        }

        /// <summary>
        /// Six faces of four corners each: z = Z and z = Z+dZ, then y = Y and y = Y+dY, then x = X
        /// and x = X+dX.
        /// </summary>
        public static glCObject Cube(float cr, float cg, float cb, float ca, double X, double Y, double Z, double dX, double dY, double dZ)
        {
            return new glCObject(GL_QUADS, cr, cg, cb, ca, new vec3d[24]
            {
                    new vec3d(X + 0 , Y + 0 , Z + 0 ),
                    new vec3d(X + dX, Y + 0 , Z + 0 ),
                    new vec3d(X + dX, Y + dY, Z + 0 ),
                    new vec3d(X + 0 , Y + dY, Z + 0 ),
                    new vec3d(X + 0 , Y + 0 , Z + dZ),
                    new vec3d(X + dX, Y + 0 , Z + dZ),
                    new vec3d(X + dX, Y + dY, Z + dZ),
                    new vec3d(X + 0 , Y + dY, Z + dZ),
                    new vec3d(X + 0 , Y + 0 , Z + 0 ),
                    new vec3d(X + dX, Y + 0 , Z + 0 ),
                    new vec3d(X + dX, Y + 0 , Z + dZ),
                    new vec3d(X + 0 , Y + 0 , Z + dZ),
                    new vec3d(X + 0 , Y + dY, Z + 0 ),
                    new vec3d(X + dX, Y + dY, Z + 0 ),
                    new vec3d(X + dX, Y + dY, Z + dZ),
                    new vec3d(X + 0 , Y + dY, Z + dZ),
                    new vec3d(X + 0 , Y + 0 , Z + 0 ),
                    new vec3d(X + 0 , Y + 0 , Z + dZ),
                    new vec3d(X + 0 , Y + dY, Z + dZ),
                    new vec3d(X + 0 , Y + dY, Z + 0 ),
                    new vec3d(X + dX, Y + 0 , Z + 0 ),
                    new vec3d(X + dX, Y + 0 , Z + dZ),
                    new vec3d(X + dX, Y + dY, Z + dZ),
                    new vec3d(X + dX, Y + dY, Z + 0 ),
            });
        }
        /// <summary>
        /// Builds the sphere as quads between neighbouring rows of the point grid returned by
        /// Shapes.Sphere. There are pc*2 rows, and each row holds pc quads of 4 vertices, giving
        /// pc*pc*8 vertices in total.
        /// </summary>
        public static glCObject GetSphereObj(float cr, float cg, float cb, float ca, double X, double Y, double Z, double dX, double dY, double dZ, int pc)
        {
            // A pc below 2 is refused with ArgumentOutOfRangeException before anything is built.
            if (pc < 2) throw new ArgumentOutOfRangeException();
            // Sized for the full quad set. For a pc of 3 that is 9 * 8 = 72 vertices: 6 rows of 3
            // quads.
            var tt = new glCObject(GL_QUADS, cr, cg, cb, ca, new vec3d[Sqr(pc) * 8]);
            var pts = Shapes.Sphere((float)X, (float)Y, (float)Z, (float)dX, (float)dY, (float)dZ, pc);
            int k = 0;
            // jj starts at the last row, so the first strip joins row 2pc-1 to row 0 and closes
            // the surface. After each row, jj trails i by one.
            int jbuff = pc * 2 - 1;
            for (int i = 0, jj = jbuff; i <= pc * 2 - 1; ++i)
            {
                // Reads columns j and j+1, so the grid from Shapes.Sphere must hold at least pc +
                // 1 columns and 2pc rows.
                for (int j = 0; j <= pc - 1; ++j)
                {
                    // The corners go row i, row jj, then row jj and row i in the next column,
                    // walking the quad's edge in order.
                    tt.pts[k + 0] = new vec3d(pts[i + 0, j + 0].X, pts[i + 0, j + 0].Y, pts[i + 0, j + 0].Z);
                    tt.pts[k + 1] = new vec3d(pts[jj + 0, j + 0].X, pts[jj + 0, j + 0].Y, pts[jj + 0, j + 0].Z);
                    tt.pts[k + 2] = new vec3d(pts[jj + 0, j + 1].X, pts[jj + 0, j + 1].Y, pts[jj + 0, j + 1].Z);
                    tt.pts[k + 3] = new vec3d(pts[i + 0, j + 1].X, pts[i + 0, j + 1].Y, pts[i + 0, j + 1].Z);
                    k += 4;
                }
                jj = i;
            }
            return tt;
        }
    }
}
