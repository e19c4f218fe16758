/*
 * Gives the static partial class REData an empty static constructor.
 */
using OpenGL;
using PABCSystem;



namespace REData
{
    public static partial class REData
	{
		static REData()
		{
		}
    }

}
