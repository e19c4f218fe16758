/*
 * Declares an empty class whose static constructor does nothing.
 */
using OpenGL;
using PABCSystem;



namespace AdvglObjData_implementation______
{
	public class AdvglObjData_implementation______
	{
		static AdvglObjData_implementation______()
		{
		}
	}
}
