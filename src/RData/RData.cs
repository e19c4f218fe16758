/*
 * Supplies the random factories that a dungeon uses to create its entrance and the segments that
 * attach to a connection.
 */
using System;
using OpenGL;
using PABCSystem;


namespace RData
{
    public class RData
	{
		public static REData.Segment GetNewEntrance(REData.Dangeon self)
		{
			REData.Segment result = null;
			// Only case 0 is handled, so any other result leaves the return value null.
			switch (PABCSystem.PABCSystem.Random(1))
            {
                case 0://EntranceT1
					result = new EntranceT1(self);
					break;
            }
			return result;
		}

		public static REData.Segment GetRandSegment(ref REData.ConnectionT C)
		{
			REData.Segment result = null;
			bool anyOk = false;
			bool hallOk = Hall.PosOk(ref C);
			if (hallOk) anyOk = true;
			bool canalOk = Canal.PosOk(ref C);
			if (canalOk) anyOk = true;
			bool treasuryOk = Treasury.PosOk(ref C);
			if (treasuryOk) anyOk = true;
			if (anyOk) {
                // Each pass picks one of four cases, and case 2 adds nothing. A pass yields a
                // segment only if the chosen type fit C and passed RarityOk. After 10000 passes
                // with no success, the result is null.
                for (int i = 1; i <= 10000; i++) {
					switch (PABCSystem.PABCSystem.Random(4)) {
						case 0:
							if (hallOk) if (Hall.RarityOk()) result = new Hall(ref C);
							break;
						case 1:
							if (canalOk) if (Canal.RarityOk()) result = new Canal(ref C);
							break;
						case 2:
							break;
						case 3:
							if (treasuryOk) if (Treasury.RarityOk()) result = new Treasury(ref C);
							break;
					}
					if (result != null) break;
                }
			}
			return result;
		}

		static RData()
		{
		}
	}
}
