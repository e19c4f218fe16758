/*
 * Turns a chain of hit boxes into textured wall quads that run from z = 0 down to z = -750. The
 * horizontal texture coordinate is the running length along the chain divided by 750, so the
 * texture continues across segments, and w1 returns the length reached at the end. HBTDOReverse
 * walks the boxes backwards, with the length decreasing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OpenGL;
using PABCSystem;


namespace glObjectData
{
    public class glObjectData
	{
		public static List<glObject> HBTDO(double w0, ref double w1, GData.Texture Tex, List<CFData.HitBoxT> HBs)
		{
			List<glObject> li = new List<glObject>(HBs.Count);
			// HBs must be non-empty, since HBs[0] is read before the loop.
			w1 = w0 + HBs[0].w();
			CFData.HitBoxT hit = new CFData.HitBoxT();
            foreach (CFData.HitBoxT item in HBs)
            {
                hit = item;
                w1 = w0 + hit.w();
                GData.Tvec3d[] p = new GData.Tvec3d[4];
                // With w0 at 0 and a box 375 long, u runs from 0 to 0.5; v is 1 at z -750 and 0 at
                // z 0.
                p[0] = new GData.Tvec3d(hit.p1.X, hit.p1.Y, -750.0, (float)(w0 / 750.0), 1.0f);
				p[1] = new GData.Tvec3d(hit.p2.X, hit.p2.Y, -750.0, (float)(w1 / 750.0), 1.0f);
				p[2] = new GData.Tvec3d(hit.p2.X, hit.p2.Y, 0.0, (float)(w1 / 750.0), 0.0f);
				p[3] = new GData.Tvec3d(hit.p1.X, hit.p1.Y, 0.0, (float)(w0 / 750.0), 0.0f);
				li.Add(new glTObject(OpenGL.OpenGL.GL_QUADS, Tex, p));
				w0 = w1;
            }
			return li;
		}

		public static List<glObject> HBTDOReverse(double w0, ref double w1, GData.Texture Tex, List<CFData.HitBoxT> HBs)
		{
			// Reverses a copy, which leaves the caller's list in its original order.
			HBs = Enumerable.Reverse(HBs).ToList();
			List<glObject> li = new List<glObject>(HBs.Count);
			w1 = w0 - HBs[0].w();
			CFData.HitBoxT hit = new CFData.HitBoxT();
            foreach (CFData.HitBoxT item in HBs)
            {
                hit = item;
                w1 = w0 - hit.w();
                GData.Tvec3d[] p = new GData.Tvec3d[4];
                p[0] = new GData.Tvec3d(hit.p1.X, hit.p1.Y, -750.0, (float)(w1 / 750.0), 1.0f);
				p[1] = new GData.Tvec3d(hit.p2.X, hit.p2.Y, -750.0, (float)(w0 / 750.0), 1.0f);
				p[2] = new GData.Tvec3d(hit.p2.X, hit.p2.Y, 0.0, (float)(w0 / 750.0), 0.0f);
				p[3] = new GData.Tvec3d(hit.p1.X, hit.p1.Y, 0.0, (float)(w1 / 750.0), 0.0f);
				li.Add(new glTObject(OpenGL.OpenGL.GL_QUADS, Tex, p));
				w0 = w1;
			}
			return li;
		}

		static glObjectData()
		{
		}
	}
}
