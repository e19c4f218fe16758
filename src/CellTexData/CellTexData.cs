/*
 * Declares an empty public class with no fields or methods.
 */
namespace CellTexData {
    public class CellTexData {
    }
}
