/*
 * Declares an empty public class, with no members or state.
 */
namespace PerlinNoiseData {
    public class PerlinNoiseData {
    }
}
