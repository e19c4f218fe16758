/*
 * Declares Reg, a nested struct whose only field is a list of segments.
 */
using System.Collections.Generic;
using OpenGL;

namespace REData
{
	public static partial class REData
	{
		public struct Reg
		{
			public List<Segment> Segs;
		}
	}
}
