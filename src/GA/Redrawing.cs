using System;
using System.Windows.Forms;
using GData;
using REData;
using static OpenGL.OpenGL;
using static PABCSystem.PABCSystem;

namespace GA
{
	public partial class Program
	{
		/// <summary>
		/// One frame on the window's thread: game step, the view of the current mode, buffer swap and
		/// the texture uploads that wait for the GL context. An error is saved and the next frame
		/// runs.
		/// </summary>
		public static void Redrawing()
		{
			try
			{
				// F9, F10 and F11 switch the display modes by the toggle-bit test used for Tab.
				CFData.CFData.LHShow = GData.GData.GetKeyState((byte)Keys.F9) << 7 == 128;
				CFData.CFData.ShowNewRooms = GData.GData.GetKeyState((byte)Keys.F10) << 7 == 128;
				CFData.CFData.PlayerNotClipping = GData.GData.GetKeyState((byte)Keys.F11) << 7 == 128;
				if (CFData.CFData.GM == 1)
					CalcGameM1();
				OpenGL.OpenGL.glClearColor(0, 0, 0, 0);
				OpenGL.OpenGL.glClear(GL_COLOR_BUFFER_BIT | GL_DEPTH_BUFFER_BIT);
				if (CFData.CFData.GM == 0)
					DrawGameM0();
				else if (CFData.CFData.MM == 0)
					DrawGameM1();
				else
					DrawMap3D();
				OpenGL.OpenGL.SwapBuffers(GData.GData._hdc);
				Texture.CreateWaitTextures();
			}
			catch (Exception e)
			{
				GData.GData.SaveError("Redrawing:", e);
			}
		}
	}

	/// <summary>
	/// Moves the player on its own thread at a fixed tick rate.
	/// </summary>
	public static class CameraTracking
	{
		internal const int TickMs = 10;
		/// <summary>Share of the speed kept from one tick to the next</summary>
		internal const double Slowing = 0.9;
		/// <summary>Speed gained toward the floor (+Z) every tick</summary>
		internal const double Gravity = 2;
		/// <summary>Where the pointer was when the middle-button drag began</summary>
		internal static vec2i DragFrom;
		internal static bool Dragging;

		public static void Start()
		{
			VData.VData.SenterScreen = new vec2i(GData.GData.WW / 2, GData.GData.WH / 2);
			VData.VData.CameraMovementThread = new System.Threading.Thread(() =>
			{
				while (true)
				{
					try
					{
						Tick(GData.GData.GetKeyState, GData.GData.GetCursorPos());
					}
					catch (Exception e)
					{
						GData.GData.SaveError("CameraTracking:", e);
					}
					Sleep(TickMs);
				}
			});
			VData.VData.CameraMovementThread.IsBackground = true;
			VData.VData.CameraMovementThread.Start();
		}

		/// <summary>
		/// One tick with the given key states (as GetKeyState gives them) and pointer position. In
		/// game mode a copy of the camera is moved and written back.
		/// </summary>
		public static void Tick(Func<byte, byte> Key, vec2i MP)
		{
			Func<Keys, bool> Down = k => Key((byte)k) >> 7 == 1;
			VData.VData.MP = MP;
			CameraT c = VData.VData.Camera;
			if (CFData.CFData.GM != 1 || c.PlayerRoom == null)
				return;
			// The camera looks at the player from the (sin RotX, cos RotX) side, so forward is the
			// opposite way and right is forward turned a quarter.
			double s = CameraT.Speed * (Down(Keys.ControlKey) ? CameraT.Boost : 1);
			double fx = -Sin(c.RotX), fy = -Cos(c.RotX);
			if (Down(Keys.W)) { c.dx += fx * s; c.dy += fy * s; }
			if (Down(Keys.S)) { c.dx -= fx * s; c.dy -= fy * s; }
			if (Down(Keys.D)) { c.dx -= fy * s; c.dy += fx * s; }
			if (Down(Keys.A)) { c.dx += fy * s; c.dy -= fx * s; }
			c.dx *= Slowing;
			c.dy *= Slowing;

			if (Down(Keys.MButton))
			{
				if (!Dragging)
				{
					Dragging = true;
					DragFrom = MP;
				}
				else
				{
					c.drx += (float)((MP.X - VData.VData.SenterScreen.X) * CameraT.RotSpeed);
					c.dry += (float)((MP.Y - VData.VData.SenterScreen.Y) * CameraT.RotSpeed);
				}
				GData.GData.SetCursorPos(VData.VData.SenterScreen.X, VData.VData.SenterScreen.Y);
			}
			else if (Dragging)
			{
				Dragging = false;
				GData.GData.SetCursorPos(DragFrom.X, DragFrom.Y);
			}
			c.RotX += c.drx;
			c.RotY = (float)Math.Min(Math.Max(c.RotY + c.dry, 0), Math.PI / 2);
			c.drx *= (float)Slowing;
			c.dry *= (float)Slowing;

			var from = new vec2f((float)c.X, (float)c.Y);
			var move = new vec2f((float)c.dx, (float)c.dy);
			if (!CFData.CFData.PlayerNotClipping)
				CFData.CFData.TestHit((float)VData.VData.PlayerR, c.PlayerRoom.GetAllHB(), from, ref move);
			c.dx = move.X;
			c.dy = move.Y;
			c.X += move.X;
			c.Y += move.Y;
			// Through a joined way the camera goes into the next room, counted from its position and
			// level.
			Segment room = c.PlayerRoom;
			foreach (ConnectionT w in room.Connections.ToArray())
				if (w.ConTo != null && CFData.CFData.HaveIseptPPPD(w.HB.p1 - new vec2f((float)room.X, (float)room.Y), w.HB.p2 - new vec2f((float)room.X, (float)room.Y), from, move))
				{
					c.X += room.X - w.ConTo.X;
					c.Y += room.Y - w.ConTo.Y;
					c.Z += (room.Z - w.ConTo.Z) * 1500;
					c.PlayerRoom = w.ConTo;
					break;
				}

			c.dz += Gravity;
			c.Z += c.dz;
			double floor = c.PlayerRoom.GetFloor(c).slope.b;
			if (c.Z >= floor)
			{
				c.Z = floor;
				c.dz = 0;
			}
			VData.VData.Camera = c;
		}
	}
}
