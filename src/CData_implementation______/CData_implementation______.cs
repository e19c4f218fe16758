/*
 * Holds fixed tuning constants and, on module start, builds a cursor grid of initialised vec2f
 * values and stores it in CData.Currsor2.Tcls.
 */
using OpenGL;
using PABCSystem;


    /// <summary>
    /// Консты и переменные
    /// </summary>
namespace CData_implementation______
{
    public class CData_implementation______
	{
		public static void InitModule() => InitCursorGrid();

		public const int TC = 6;

		public const int TPC = 5;

		public const double TPL = 12.5;

		public const double Precision = 0.17;

		public const double Tension = 0.6;

		public const double Vmlt = 0.85;

		public const double RotSp = 0.02;

		public const double CR = 5.5;

		public const double Pi2 = CFData.CFData.dPi;

		/// <summary>
		/// This is Pi2 divided by TC, which is 6.
		/// </summary>
		public const double ABT = Pi2 / TC;

		public static void InitCursorGrid()
		{
			// The grid has TC rows and TPC columns, so 6 by 5, which is 30 cells.
			GData.vec2f[,] vec2fArr = new GData.vec2f[TC, TPC];
            for (int i = 0; i < TC; i++)
            {
                for (int j = 0; j < TPC; j++)
                {
                    vec2fArr[i, j].init();
                }
            }
			// The grid is replaced whole on each call, so any earlier contents are dropped.
			CData.Currsor2.Tcls = vec2fArr;
		}

		static CData_implementation______()
		{
		}
    }

}
