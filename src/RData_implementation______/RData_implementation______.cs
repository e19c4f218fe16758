/*
 * On module start, initialises three segment types and then plugs RData's factories into Dangeon's
 * delegate fields.
 */
using OpenGL;
using PABCSystem;


namespace RData_implementation______
{
	public class RData_implementation______
	{
		public static void InitModule() => patch();

		/// <summary>
		/// Подготовка переменых в REData.REData
		/// </summary>
		public static void patch()
		{
			RData.Hall.Init();
			RData.Treasury.Init();
			RData.StairTube.Init();
			// From here on, Dangeon creates entrances and segments through these fields.
			REData.Dangeon.GetNewEntrance = RData.RData.GetNewEntrance;
			REData.Dangeon.GetRandSegment = RData.RData.GetRandSegment;
		}

		static RData_implementation______()
		{
		}
	}
}
