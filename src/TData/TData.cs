/*
 * Holds glyph bitmaps keyed by character, filled when TData_implementation starts.
 */
namespace TData {
    public class TData {
        public static System.Collections.Generic.Dictionary<char, byte[,]> Leters = new System.Collections.Generic.Dictionary<char, byte[,]>();
    }
}
