using OpenGL;
using PABCSystem;
using PAWork;



namespace AdvglObjData
{
    /// <summary>
    /// This class has no members.
    /// </summary>
    public class AdvglObjData
	{
		static AdvglObjData()
		{
		}
	}
}
