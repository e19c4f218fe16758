using System;
using System.Windows.Forms;

namespace GData
{
	/// <summary>
	/// The program's window. The constructor creates the handle and an OpenGL context for it,
	/// current on the constructing thread, then calls init. A timer calls redraw every interval ms
	/// on the same thread once the message loop (Application.Run) runs there.
	/// </summary>
	public class MyFormType : Form
	{
		private const uint GL_DEPTH_TEST = 0x0B71;
		private const uint GL_LEQUAL = 0x0203;
		private const uint GL_BLEND = 0x0BE2;
		private const uint GL_SRC_ALPHA = 0x0302;
		private const uint GL_ONE_MINUS_SRC_ALPHA = 0x0303;
		private const uint GL_TEXTURE_2D = 0x0DE1;
		private const uint GL_SMOOTH = 0x1D01;

		public unsafe MyFormType(int x, int y, int w, int h, int interval, Action init, Action redraw)
		{
			// WinForms must never paint a background over the GL frame.
			SetStyle(ControlStyles.Opaque | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
			StartPosition = FormStartPosition.Manual;
			SetBounds(x, y, w, h);

			// Reading Handle creates the window, so the context is made on this thread.
			uint dc = OpenGL.OpenGL.GetDC((uint)(nint)Handle);
			OpenGL.PIXELFORMATDESCRIPTOR pfd = new OpenGL.PIXELFORMATDESCRIPTOR();
			pfd.nSize = 40;
			pfd.nVersion = 1;
			pfd.dwFlags = 4 | 0x20 | 1;
			pfd.iPixelType = 0;
			pfd.cColorBits = 24;
			pfd.cDepthBits = 24;
			int pf = OpenGL.OpenGL.ChoosePixelFormat(dc, &pfd);
			OpenGL.OpenGL.SetPixelFormat(dc, pf, &pfd);
			uint rc = OpenGL.OpenGL.wglCreateContext(dc);
			OpenGL.OpenGL.wglMakeCurrent(dc, rc);
			GData._hdc = dc;
			OpenGL_implementation______.OpenGL_implementation______.contexts.Add(Handle, new OpenGL_implementation______.HandleInfo { _hdc = dc, _hgrlc = rc });

			OpenGL.OpenGL.glEnable(GL_DEPTH_TEST);
			OpenGL.OpenGL.glDepthFunc(GL_LEQUAL);
			OpenGL.OpenGL.glEnable(GL_BLEND);
			OpenGL.OpenGL.glBlendFunc(GL_SRC_ALPHA, GL_ONE_MINUS_SRC_ALPHA);
			OpenGL.OpenGL.glEnable(GL_TEXTURE_2D);
			OpenGL.OpenGL.glShadeModel(GL_SMOOTH);
			OpenGL.OpenGL.glClearDepth(1);

			init();

			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = interval;
			timer.Tick += (sender, e) => redraw();
			timer.Start();
		}
	}
}
