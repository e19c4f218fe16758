/*
 * Adds Dangeon's segment list, its segment limit and a fixed ToString text.
 */
using System;
using System.Collections.Generic;
using REData_implementation______;

namespace REData
{
	public partial class Dangeon
		: IDisposable
	{
		public List<Segment> Segments;
		public ushort SegCLimit;
		public new string ToString()
		{
			return "Коммуникисика";
		}
	}
}
