/*
 * Declares an empty class whose static constructor does nothing.
 */
using OpenGL;
using PABCSystem;


namespace EData
{
    public class EData
	{
		static EData()
		{
		}
	}
}
