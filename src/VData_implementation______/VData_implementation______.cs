/*
 * Declares an empty class whose static constructor does nothing.
 */
using OpenGL;
using GData;
using PABCSystem;


namespace VData_implementation______
{
    public class VData_implementation______
	{
		static VData_implementation______()
		{
		}
	}
}
