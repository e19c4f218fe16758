namespace GData_implementation______ {
    public class GData_implementation______ {
        public static void InitModule() => InitScreenSize();

        /// <summary>
        /// Uses the desktop window rectangle, which gives the primary screen size.
        /// </summary>
        public static void InitScreenSize() {
            var rct___2 = new System.Drawing.Rectangle();
            GData.GData.GetWindowRect(GData.GData.GetDesktopWindow(), ref rct___2);
            GData.GData.WW = (ushort)(rct___2.Width);
            GData.GData.WH = (ushort)(rct___2.Height);
        }
    }
}
