/*
 * Names the EntranceT1 segment "GA.EntranceT1", its key in Segment's connection table.
 */
using PABCSystem;
using REData_implementation______;

namespace REData
{
	public partial class EntranceT1
		: Segment
	{
		public override string ClassName()
		{
			return "GA.EntranceT1";
		}
	}
}
