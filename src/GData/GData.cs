/*
 * Gathers shared process-wide state and helpers: native OpenGL and User32 imports, screen size,
 * key flags, a device context, the main form, a start time and three-component tuple arithmetic.
 * Logging goes through WTF, which appends one line per call. Log and Log2 write at once, while
 * SaveError passes its values to an ErrorWriter on a new thread that writes to Errors.txt. WW and
 * WH stay zero until InitScreenSize fills them.
 */
namespace GData {
    public class GData {
        [System.Runtime.InteropServices.DllImport("OpenGL32.dll", EntryPoint = "glBindTexture", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glBindTexture(uint target, uint texture);

        /// <summary>
        /// Writes n generated texture names to the memory at textures, which must have room for n
        /// uint values.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("OpenGL32.dll", EntryPoint = "glGenTextures", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern unsafe void glGenTextures(int n, void* textures);

        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "GetKeyState", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern byte GetKeyState(byte KeyId);

        public static System.Tuple<float, float, float> ST30 = System.Tuple.Create(0f, 0f, 0f);
        /// <summary>
        /// Captured when the GData type is first initialized, so elapsed times measured from it
        /// start there.
        /// </summary>
        public static System.DateTime StartTime = System.DateTime.Now;
        /// <summary>
        /// One flag for each possible byte key code, matching the byte argument of GetKeyState.
        /// </summary>
        public static bool[] k = new bool[256];

        /// <summary>
        /// vec2i must have the layout of a Win32 POINT, two 32-bit ints, since the API writes
        /// through this pointer.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "GetCursorPos", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern unsafe void GetCursorPos(vec2i* p);

        /// <summary>
        /// Pointer position on the screen.
        /// </summary>
        public static unsafe vec2i GetCursorPos() {
            var p = new vec2i();
            GetCursorPos(&p);
            return p;
        }

        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "SetCursorPos", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void SetCursorPos(int x, int y);

        public static ushort WW, WH;

        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "GetWindowRect", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void GetWindowRect(nint hWnd, ref System.Drawing.Rectangle lpRect);

        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "GetDesktopWindow", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern nint GetDesktopWindow();

        /// <summary>
        /// Works component by component; e.g. Subtract((3, 2, 1), (1, 1, 1)) gives (2, 1, 0).
        /// </summary>
        public static System.Tuple<float, float, float> Subtract(System.Tuple<float, float, float> a, System.Tuple<float, float, float> b) => System.Tuple.Create(a.Item1 - b.Item1, a.Item2 - b.Item2, a.Item3 - b.Item3);

        public static System.Tuple<float, float, float> Multiply(System.Tuple<float, float, float> a, float b) => System.Tuple.Create(a.Item1 * b, a.Item2 * b, a.Item3 * b);

        public static System.Tuple<float, float, float> Add(System.Tuple<float, float, float> a, System.Tuple<float, float, float> b) => System.Tuple.Create(a.Item1 + b.Item1, a.Item2 + b.Item2, a.Item3 + b.Item3);

        public static uint _hdc;
        public static System.Windows.Forms.Form MF;

        /// <summary>
        /// Returns at once, so the caller never sees whether the write failed, and separate calls
        /// may land in either order.
        /// </summary>
        public static void SaveError(params object[] obj) {
            new System.Threading.Thread(new ErrorWriter(obj).Write).Start();
        }
        public static void WTF(string name, params object[] obj) {
            // Values are joined with no separator and a CR LF is appended; the file name is
            // relative to the current directory, and the file is created if absent.
            System.IO.File.AppendAllText(name, string.Join("", PABCSystem_implementation______.PABCSystem_implementation______.ConvertAll(obj, ObjectToString)) + "\r" + "\n");
        }

        public static string ObjectToString(object a) => PABCSystem.PABCSystem._ObjectToString(a);

        public static void Log(params object[] data) {
            WTF("Log.txt", data);
        }

        public static void Log2(params object[] data) {
            WTF("Log2.txt", data);
        }
    }

    /// <summary>
    /// Body of SaveError's thread.
    /// </summary>
    public class ErrorWriter {
        internal object[] obj;
        public ErrorWriter(object[] obj) {
            this.obj = obj;
        }
        /// <summary>
        /// Appends the time and the values as one line of Errors.txt; the lock keeps two error
        /// threads from writing at once.
        /// </summary>
        public void Write() {
            // The timestamp is read when the thread runs rather than when SaveError was called,
            // and values are separated by single spaces.
            lock (typeof(ErrorWriter))
                GData.WTF("Errors.txt", System.DateTime.Now, " ", string.Join(" ", System.Array.ConvertAll(obj, GData.ObjectToString)));
        }
    }
}
