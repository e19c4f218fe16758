using System;
using System.Collections.Generic;

namespace GData
{
	/// <summary>
	/// 2-D texture. The constructors may run on any thread and never call GL: they queue the
	/// upload, and CreateWaitTextures does it on the thread that owns the GL context. Until then
	/// the texture draws with texture 0.
	/// </summary>
	public class Texture
	{
		private const uint GL_TEXTURE_2D = 0x0DE1;
		private const uint GL_RGB = 0x1907;
		private const uint GL_TEXTURE_MAG_FILTER = 0x2800;
		private const uint GL_TEXTURE_MIN_FILTER = 0x2801;
		private const uint GL_TEXTURE_WRAP_S = 0x2802;
		private const uint GL_TEXTURE_WRAP_T = 0x2803;
		private const int GL_NEAREST = 0x2600;
		private const int GL_LINEAR = 0x2601;
		private const int GL_NEAREST_MIPMAP_NEAREST = 0x2700;
		private const int GL_LINEAR_MIPMAP_LINEAR = 0x2703;
		private const int GL_REPEAT = 0x2901;
		private const uint GL_UNPACK_ALIGNMENT = 0x0CF5;

		[System.Runtime.InteropServices.DllImport("opengl32.dll", EntryPoint = "glPixelStorei", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern void glPixelStorei(uint pname, int param);

		/// <summary>
		/// Textures built but not yet uploaded, filled from any thread.
		/// </summary>
		private static System.Collections.Concurrent.ConcurrentQueue<Texture> Wait = new System.Collections.Concurrent.ConcurrentQueue<Texture>();

		public ushort w, h;
		/// <summary>
		/// GL texture name, 0 until uploaded.
		/// </summary>
		private uint id;
		private bool alpha, nearest, noMipmaps;
		/// <summary>
		/// Kept as given; nothing replaces an uploaded texture yet.
		/// </summary>
		private bool redraw;
		/// <summary>
		/// Pixels waiting for the upload, dropped once uploaded.
		/// </summary>
		internal byte[] data;

		public Texture(ushort w, ushort h, byte[] rgb, bool alpha, bool redraw, bool nearest, bool noMipmaps)
		{
			Queue(w, h, rgb, alpha, redraw, nearest, noMipmaps);
		}
		public Texture(System.IO.Stream s, bool closeStream, bool alpha, bool redraw, bool nearest)
		{
			CFData.SavedImage im = new CFData.SavedImage(s, alpha);
			if (closeStream)
				s.Close();
			int bpp = alpha ? 4 : 3;
			byte[] rgb = new byte[im.w * im.h * bpp];
			long cur = 0;
			for (uint y = 0; y < im.h; y++)
			{
				for (uint x = 0; x < im.w; x++)
				{
					CFData.SColor c = im.pts[x, y];
					rgb[cur + 0] = c.R;
					rgb[cur + 1] = c.G;
					rgb[cur + 2] = c.B;
					if (alpha)
						rgb[cur + 3] = c.A;
					cur += bpp;
				}
			}
			Queue((ushort)im.w, (ushort)im.h, rgb, alpha, redraw, nearest, false);
		}

		private void Queue(ushort w, ushort h, byte[] rgb, bool alpha, bool redraw, bool nearest, bool noMipmaps)
		{
			this.w = w;
			this.h = h;
			this.data = rgb;
			this.alpha = alpha;
			this.redraw = redraw;
			this.nearest = nearest;
			this.noMipmaps = noMipmaps;
			Wait.Enqueue(this);
		}

		/// <summary>
		/// Uploads every queued texture. Must run on the thread whose GL context is current.
		/// </summary>
		public static void CreateWaitTextures()
		{
			Texture t;
			while (Wait.TryDequeue(out t))
				t.Upload();
		}

		private unsafe void Upload()
		{
			uint name = 0;
			GData.glGenTextures(1, &name);
			GData.glBindTexture(GL_TEXTURE_2D, name);
			OpenGL.OpenGL.glTexParameteri(GL_TEXTURE_2D, GL_TEXTURE_WRAP_S, GL_REPEAT);
			OpenGL.OpenGL.glTexParameteri(GL_TEXTURE_2D, GL_TEXTURE_WRAP_T, GL_REPEAT);
			OpenGL.OpenGL.glTexParameteri(GL_TEXTURE_2D, GL_TEXTURE_MAG_FILTER, nearest ? GL_NEAREST : GL_LINEAR);
			if (noMipmaps)
				OpenGL.OpenGL.glTexParameteri(GL_TEXTURE_2D, GL_TEXTURE_MIN_FILTER, nearest ? GL_NEAREST : GL_LINEAR);
			else
				OpenGL.OpenGL.glTexParameteri(GL_TEXTURE_2D, GL_TEXTURE_MIN_FILTER, nearest ? GL_NEAREST_MIPMAP_NEAREST : GL_LINEAR_MIPMAP_LINEAR);
			// Rows are tightly packed, so an RGB row need not be a multiple of 4 bytes.
			glPixelStorei(GL_UNPACK_ALIGNMENT, 1);
			uint format = alpha ? (uint)OpenGL.OpenGL.GL_RGBA : GL_RGB;
			fixed (byte* p = data)
			{
				if (noMipmaps)
					OpenGL.OpenGL.glTexImage2D(GL_TEXTURE_2D, 0, alpha ? 4 : 3, w, h, 0, format, OpenGL.OpenGL.GL_UNSIGNED_BYTE, p);
				else
					OpenGL.OpenGL.gluBuild2DMipmaps(GL_TEXTURE_2D, alpha ? 4 : 3, w, h, format, OpenGL.OpenGL.GL_UNSIGNED_BYTE, p);
			}
			GData.glBindTexture(GL_TEXTURE_2D, 0);
			data = null;
			id = name;
		}

		/// <summary>
		/// Draws the points as one primitive of the given mode with this texture on, in white so
		/// the texture keeps its own colours.
		/// </summary>
		public void Draw(uint mode, IEnumerable<Tvec3d> pts)
		{
			GData.glBindTexture(GL_TEXTURE_2D, id);
			glObjectData_implementation______.glObjectData_implementation______.SetColor(1, 1, 1, 1);
			OpenGL.OpenGL.glBegin(mode);
			foreach (Tvec3d t in pts)
			{
				OpenGL.OpenGL.glTexCoord2f(t.TX, t.TY);
				OpenGL.OpenGL.glVertex3d(t.X, t.Y, t.Z);
			}
			OpenGL.OpenGL.glEnd();
			GData.glBindTexture(GL_TEXTURE_2D, 0);
		}

		/// <summary>
		/// Text as 8x12 glyphs side by side, 8*text.Length by 12 pixels. Row 0 of the texture is
		/// the top glyph row, so TY 0 is the top of the text. Glyph column 0 is the left one.
		/// Characters without a glyph stay in the background colour.
		/// </summary>
		public static Texture GetTextTexture(string text, byte r, byte g, byte b, byte a, byte br, byte bg, byte bb, byte ba)
		{
			int tw = 8 * text.Length;
			byte[] rgba = new byte[tw * 12 * 4];
			for (int i = 0; i < text.Length; i++)
			{
				byte[,] map;
				TData.TData.Leters.TryGetValue(text[i], out map);
				for (int y = 0; y < 12; y++)
				{
					for (int x = 0; x < 8; x++)
					{
						int cur = (y * tw + i * 8 + x) * 4;
						bool on = map != null && map[x, y] == 1;
						rgba[cur + 0] = on ? r : br;
						rgba[cur + 1] = on ? g : bg;
						rgba[cur + 2] = on ? b : bb;
						rgba[cur + 3] = on ? a : ba;
					}
				}
			}
			return new Texture((ushort)tw, 12, rgba, true, false, true, true);
		}
	}
}
