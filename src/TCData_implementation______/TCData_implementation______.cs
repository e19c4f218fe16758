/*
 * Declares an empty class whose static constructor does nothing.
 */
using OpenGL;
using PABCSystem;


namespace TCData_implementation______
{
    public class TCData_implementation______
	{
		static TCData_implementation______()
		{
		}
	}
}
