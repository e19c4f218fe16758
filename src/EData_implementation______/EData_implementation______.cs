/*
 * Declares an empty class whose static constructor does nothing.
 */
using OpenGL;
using PABCSystem;


namespace EData_implementation______
{
    public class EData_implementation______
	{
		static EData_implementation______()
		{
		}
	}
}
