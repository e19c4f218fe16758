using OpenGL;
using MiniZLIB;
using Prim;
using PABCSystem;
using PAWork;



namespace REData
{
    /// <summary>
    /// This class has no members.
    /// </summary>
    public class REData
	{
		static REData()
		{
		}
    }

}
