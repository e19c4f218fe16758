/*
 * Declares an empty public class; it holds no state or behaviour.
 */
namespace CellTexData_implementation______ {
    public class CellTexData_implementation______ {
    }
}
