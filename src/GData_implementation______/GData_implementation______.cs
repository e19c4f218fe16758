/*
 * At module start, asks User32 for the desktop window's rectangle and stores its width and height,
 * cast to ushort, in GData.WW and GData.WH.
 */
namespace GData_implementation______ {
    public class GData_implementation______ {
        public static void InitModule() => InitScreenSize();

        public static void InitScreenSize() {
            var rect = new System.Drawing.Rectangle();
            GData.GData.GetWindowRect(GData.GData.GetDesktopWindow(), ref rect);
            GData.GData.WW = (ushort)(rect.Width);
            GData.GData.WH = (ushort)(rect.Height);
        }
    }
}
