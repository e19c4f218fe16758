/*
 * Declares an empty class whose static constructor does nothing.
 */
namespace CData
{
    public class CData
    {
        static CData()
        {
        }
    }
}
