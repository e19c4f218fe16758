/*
 * Declares an empty public class that has no members at all.
 */
namespace PerlinNoiseData_implementation______ {
    public class PerlinNoiseData_implementation______ {
    }
}
