/*
 * Declares an empty class whose static constructor does nothing.
 */
using OpenGL;
using PABCSystem;



namespace AdvglObjData
{
    public class AdvglObjData
	{
		static AdvglObjData()
		{
		}
	}
}
