/*
 * Holds the raw LoadLibrary and gdi32 SetPixelFormat imports that OpenGL.SetPixelFormat calls in
 * that order, plus a shared dictionary keyed by native handle.
 */
namespace OpenGL_implementation______ {
    public class OpenGL_implementation______ {
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern nint LoadLibrary(string s);

        [System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint = "SetPixelFormat", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern unsafe uint _SetPixelFormat(uint _hdc, int iPixelFormat, OpenGL.PIXELFORMATDESCRIPTOR* ppfd);
        
        public static System.Collections.Generic.Dictionary<nint, HandleInfo> contexts = new System.Collections.Generic.Dictionary<nint, HandleInfo>();

        /// <summary>
        /// Does nothing at module start; contexts begins empty from its initializer.
        /// </summary>
        public static void InitModule() {

        }
    }
}
