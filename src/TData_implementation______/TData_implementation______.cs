/*
 * Fills TData.Leters at module start from an embedded resource. Each record is a two-byte
 * character code followed by twelve row bytes, each unpacked into eight cells of an 8 by 12 grid.
 */
namespace TData_implementation______ {
    public class TData_implementation______ {
        public static void InitModule() => LoadLetters();

        public static void LoadLetters() {
            using System.IO.BinaryReader bRead = new System.IO.BinaryReader(PABCSystem.PABCSystem.GetResourceStream("TData.dll"));
            while (true) {
                if (bRead.BaseStream.Position == bRead.BaseStream.Length) { break; }
                // High byte first, since C# evaluates the left read first: bytes 0 and 65 give
                // 'A'.
                char c = (char)(bRead.ReadByte() * 256 + bRead.ReadByte());
                byte[,] map = new byte[8, 12];
                {
                    for (byte b = 0; b <= 11; b++) {
                        byte letMap = bRead.ReadByte();
                        // The top bit lands in column 7 and the lowest bit in column 0; e.g. row
                        // byte 0x81 sets map[7, b] and map[0, b] to 1.
                        map[7, b] = (byte)(letMap >> 7);
                        letMap <<= 1;
                        map[6, b] = (byte)(letMap >> 7);
                        letMap <<= 1;
                        map[5, b] = (byte)(letMap >> 7);
                        letMap <<= 1;
                        map[4, b] = (byte)(letMap >> 7);
                        letMap <<= 1;
                        map[3, b] = (byte)(letMap >> 7);
                        letMap <<= 1;
                        map[2, b] = (byte)(letMap >> 7);
                        letMap <<= 1;
                        map[1, b] = (byte)(letMap >> 7);
                        letMap <<= 1;
                        map[0, b] = (byte)(letMap >> 7);
                    }
                }
                // Add throws on a repeated character, and a record cut short makes ReadByte throw
                // at the end of the stream.
                TData.TData.Leters.Add(c, map);
            }
        }
    }
}
