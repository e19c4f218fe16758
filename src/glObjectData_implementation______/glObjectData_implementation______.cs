/*
 * Sends a colour to OpenGL only when it differs from the last one set through this class, which
 * avoids repeated glColor4f calls.
 */
using System;
using OpenGL;
using PABCSystem;


namespace glObjectData_implementation______
{
    public class glObjectData_implementation______
	{
        /// <summary>
        /// Starts as null, so the first SetColor call always reaches OpenGL.
        /// </summary>
        public static Tuple<float, float, float, float> LastColor;

        public static void SetColor(float cr, float cg, float cb, float ca)
        {
            Tuple<float, float, float, float> c = Tuple.Create(cr, cg, cb, ca);
            // Tuples compare by value, so repeating the same four components skips the GL call.
            // The cache only knows about colours set through this method.
            if (!c.Equals(LastColor))
            {
                OpenGL.OpenGL.glColor4f(cr, cg, cb, ca);
                LastColor = c;
            }
        }
        /// <summary>
        /// Включает цвет
        /// </summary>
        /// <param name="pt">Цвет</param>
        public static void SetColor(GData.Cvec3d pt)
        {
            // Forwards all four components, alpha included, to the cached float overload.
            SetColor(pt.cr, pt.cg, pt.cb, pt.ca);
        }

		static glObjectData_implementation______()
		{
		}
    }

}
