using OpenGL;
using PABCSystem;
using PAWork;



namespace AdvglObjData_implementation______
{
	/// <summary>
	/// This class has no members.
	/// </summary>
	public class AdvglObjData_implementation______
	{
		static AdvglObjData_implementation______()
		{
		}
	}
}
