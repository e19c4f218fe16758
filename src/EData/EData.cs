using OpenGL;
using PABCSystem;
using PAWork;


namespace EData
{
    /// <summary>
    /// This class has no members.
    /// </summary>
    public class EData
	{
		static EData()
		{
		}
	}
}
