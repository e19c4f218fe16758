using System;
using System.Collections.Generic;
using REData_implementation______;

namespace REData
{
	public partial class Dangeon
		: IDisposable
	{
		/// <summary>
		/// Side length of one grid cell used to index segments by position.
		/// </summary>
		public uint RegW = 150;
		public Dictionary<GData.vec3i, REData.Reg> Regs;
		public List<Segment> Segments;
		/// <summary>
		/// Openings that still wait for a piece or a wall.
		/// </summary>
		public List<ConnectionT> RoomWait;
		public ushort SegCLimit;
		public new string ToString()
		{
			return "Коммуникисика";
		}

		public void ii()
		{
		}
	}
}
