/*
 * Binds fixed-function OpenGL, GLU, and the WGL and GDI calls that give a window a rendering
 * context, along with the enum values the drawing calls take. Setup runs GetDC, then
 * ChoosePixelFormat and SetPixelFormat on that device context, then wglCreateContext and
 * wglMakeCurrent. Only after that do gl calls take effect, and each frame ends with SwapBuffers on
 * the same device context. Handles cross as uint values.
 */
namespace OpenGL {
    public class OpenGL {
        /// <summary>
        /// Primitive modes for glBegin, with the values from the GL headers; as int constants
        /// within uint range they convert implicitly, as in glBegin(GL_QUADS).
        /// </summary>
        public const int GL_LINES = 1;
        public const int GL_QUADS = 7;
        public const int GL_POLYGON = 9;
        public const int GL_LINE_LOOP = 2;
        public const int GL_LINE_STRIP = 3;
        public const int GL_TRIANGLES = 4;
        public const int GL_QUAD_STRIP = 8;
        /// <summary>
        /// 2929 is 0x0B71, the depth-test capability switched by glEnable and glDisable.
        /// </summary>
        public const int GL_DEPTH_TEST = 2929;
        /// <summary>
        /// 5889 (0x1701) selects the projection stack for glMatrixMode; 5888 (0x1700) below selects
        /// the model-view stack.
        /// </summary>
        public const int GL_PROJECTION = 5889;
        /// <summary>
        /// Bit masks for glClear that combine with OR: 16384 | 256 = 16640 clears colour and depth
        /// in one call.
        /// </summary>
        public const int GL_COLOR_BUFFER_BIT = 16384;
        public const int GL_DEPTH_BUFFER_BIT = 256;
        public const int GL_MODELVIEW = 5888;
        /// <summary>
        /// Format and type for texture upload and glReadPixels: GL_RGBA with GL_UNSIGNED_BYTE means
        /// four bytes per pixel.
        /// </summary>
        public const int GL_RGBA = 6408;
        public const int GL_UNSIGNED_BYTE = 5121;

        /// <summary>
        /// Opens a primitive of the given mode; each glBegin needs a matching glEnd, with only
        /// vertex, colour and texture-coordinate calls between them.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glBegin", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glBegin(uint mode);

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glColor4f", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glColor4f(float red, float green, float blue, float alpha);

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glVertex2f", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glVertex2f(float x, float y);

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glEnd", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glEnd();

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glVertex3d", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glVertex3d(double x, double y, double z);

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glColor3f", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glColor3f(float red, float green, float blue);

        /// <summary>
        /// Sets the texture coordinate for the next vertex, so it must come before the glVertex
        /// call it belongs to; 0 to 1 spans the bound texture once.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glTexCoord2f", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glTexCoord2f(float s, float t);

        /// <summary>
        /// Uploads one level into the texture last bound with glBindTexture; with GL_RGBA and
        /// GL_UNSIGNED_BYTE the buffer must hold width * height * 4 bytes, e.g. 64 * 64 * 4 =
        /// 16384.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glTexImage2D", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern unsafe void glTexImage2D(uint target, int level, int components, int width, int height, int border, uint format, uint _type, void* pixels);

        /// <summary>
        /// Builds and uploads every mip level from one image, scaling it to power-of-two sizes
        /// first, and returns 0 on success or a GLU error code otherwise.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("glu32.dll", EntryPoint = "gluBuild2DMipmaps", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern unsafe int gluBuild2DMipmaps(uint target, int components, int width, int height, uint format, uint atype, void* data);

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glTexParameteri", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glTexParameteri(uint target, uint pname, int param);

        /// <summary>
        /// Saves the current matrix so later glTranslatef and glRotatef calls are undone by the
        /// matching glPopMatrix; pushes and pops must pair on the same stack.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glPushMatrix", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glPushMatrix();

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glTranslatef", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glTranslatef(float x, float y, float z);

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glPopMatrix", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glPopMatrix();

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glRotatef", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glRotatef(float angle, float x, float y, float z);

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glVertex3f", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glVertex3f(float x, float y, float z);

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glLoadIdentity", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glLoadIdentity();

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glEnable", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glEnable(uint cap);

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glMatrixMode", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glMatrixMode(uint mode);

        /// <summary>
        /// Multiplies a view matrix onto the current one, so reset the model-view stack with
        /// glLoadIdentity first or successive frames accumulate.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("glu32.dll", EntryPoint = "gluLookAt", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void gluLookAt(double eyex, double eyey, double eyez, double centerx, double centery, double centerz, double upx, double upy, double upz);

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glClearColor", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glClearColor(float red, float green, float blue, float alpha);

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glClear", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glClear(uint mask);

        /// <summary>
        /// Multiplies a perspective matrix onto the current matrix; fovy is in degrees, aspect is
        /// width over height (e.g. 1920 / 1080 ≈ 1.78) and zNear must be above zero.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("glu32.dll", EntryPoint = "gluPerspective", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void gluPerspective(double fovy, double aspect, double zNear, double zFar);

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glViewport", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glViewport(int x, int y, int width, int height);

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glDisable", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glDisable(uint cap);

        [System.Runtime.InteropServices.DllImport("glu32.dll", EntryPoint = "gluOrtho2D", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void gluOrtho2D(double left, double right, double bottom, double top);

        [System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint = "SwapBuffers", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern uint SwapBuffers(uint _hdc);

        /// <summary>
        /// Copies a framebuffer block starting at its lower-left corner (x, y); rows come bottom
        /// first, and the buffer needs width * height * 4 bytes for GL_RGBA with GL_UNSIGNED_BYTE.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glReadPixels", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern unsafe void glReadPixels(int x, int y, int width, int height, uint format, uint _type, void* pixels);

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetDC", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern uint GetDC(uint _hwnd);

        /// <summary>
        /// Returns the closest matching pixel format index for the descriptor, or 0 if none; that
        /// index and the same descriptor then go to SetPixelFormat.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint = "ChoosePixelFormat", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern unsafe int ChoosePixelFormat(uint _hdc, PIXELFORMATDESCRIPTOR* ppfd);

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "wglCreateContext", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern uint wglCreateContext(uint _hdc);

        /// <summary>
        /// Makes the context current on the calling thread, so later gl calls must run on that
        /// thread.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "wglMakeCurrent", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern uint wglMakeCurrent(uint _hdc, uint _hglrc);

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glShadeModel", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glShadeModel(uint mode);

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glDepthFunc", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glDepthFunc(uint func);

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glClearDepth", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glClearDepth(double depth);

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glHint", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glHint(uint target, uint mode);

        [System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glBlendFunc", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern void glBlendFunc(uint sfactor, uint dfactor);

        /// <summary>
        /// Loads opengl32.dll before the gdi32 call, because gdi32 relies on that library to set an
        /// OpenGL pixel format; a window's pixel format can be set only once.
        /// </summary>
        public static unsafe uint SetPixelFormat(uint _hdc, int iPixelFormat, PIXELFORMATDESCRIPTOR* ppfd) {
            OpenGL_implementation______.OpenGL_implementation______.LoadLibrary("opengl32.dll");
            return OpenGL_implementation______.OpenGL_implementation______._SetPixelFormat(_hdc, iPixelFormat, ppfd);
        }
    }
}
