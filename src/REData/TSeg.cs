/*
 * Names the TSeg segment "GA.TSeg", its key in Segment's lookup tables.
 */
using PABCSystem;
using REData_implementation______;

namespace REData
{
	public partial class TSeg
		: Segment
	{
		public override string ClassName()
		{
			return "GA.TSeg";
		}
	}
}
