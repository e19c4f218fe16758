/*
 * Adds an empty static constructor to the partial CFData class.
 */
using PABCSystem;
using PerlinNoiseData;
using GData;

namespace CFData
{
    public static partial class CFData
    {
		/// <summary>
		/// Runs once before CFData's first use but does no work.
		/// </summary>
		static CFData() { return; }
    }
}
