using PABCSystem;
using PerlinNoiseData;
using GData;
using GMaze;
using GPlayer;
using GGameProc;

namespace CFData
{
    public partial class CFData
    {
		/// <summary>
		/// The static constructor is empty; all settings are set by their own initialisers.
		/// </summary>
		static CFData() { return; }
    }
}
