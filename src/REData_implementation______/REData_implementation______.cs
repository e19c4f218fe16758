/*
 * Transforms the hit box of each connection in a list in place. The same list is returned, so
 * calls can be chained.
 */
using System.Collections.Generic;
using OpenGL;
using PABCSystem;



namespace REData_implementation______
{
    public class REData_implementation______
	{
		public static List<REData.ConnectionT> Rotate(List<REData.ConnectionT> Self, double rot)
		{
			for (int i = 0; i <= Self.Count - 1; i++) {
				// The angle is narrowed from double to float before rotating.
				Self[i].HB = CFData_implementation______.CFData_implementation______.Rotate(Self[i].HB, (float)rot);
			}
			return Self;
		}

		public static List<REData.ConnectionT> AddToHB(List<REData.ConnectionT> Self, GData.vec2f d)
		{
			for (int i = 0; i <= Self.Count - 1; i++) {
				Self[i].HB = CFData_implementation______.CFData_implementation______.add(Self[i].HB, d);
			}
			return Self;
		}

		static REData_implementation______()
		{
		}
	}
}
