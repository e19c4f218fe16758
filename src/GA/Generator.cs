/*
 * Drives a windowed OpenGL game through three screens: a menu (GM 0), gameplay (GM 1) and a 3D map
 * shown over gameplay while MM is 1. Main runs module setup, vector setup and RunGame in that
 * order. RunGame starts an exit-key watcher thread and blocks in Init until the form closes. The
 * Draw* methods read input at the end of each frame and call SwapMode or SwapMapMode, which
 * rebuild or tear down the shared VData dungeon, camera and cursor. A console reader with one
 * character of lookahead and a small range struct follow in the PABCSystem namespace.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PABCSystem;

using GData;
using CData;
using VData;
using REData;
using OpenGL;
using static OpenGL.OpenGL;
using glObjectData;

namespace GA
{
	public partial class Program
	{
		/// <summary>
		/// Two vectors drawn from the player as extra debug lines when LHShow is on; InitVectors
		/// calls init on both at startup.
		/// </summary>
		public static vec3d nSp1;
		public static vec3d nSp2;
		public static object[] TempArgs1;
		public static object[] TempArgs2;
		public static object[] TempArgs3;
		public static object[] TempArgs4;
		public static object[] TempArgs5;
		public static object[] TempArgs6;
		/// <summary>
		/// Argument arrays handed to the logging and error helpers; RunGame sizes and fills each
		/// one just before its call.
		/// </summary>
		public static object[] DebugOnArgs;
		public static object[] SeparatorArgs;
		public static object[] InitErrorArgs;
		/// <summary>
		/// SwapMode tears down gameplay state when the current mode is 1, so switching from 1 to 1
		/// rebuilds the dungeon. GM is assigned last because the teardown check must see the old
		/// mode. Entering mode 1 builds a new dungeon and camera, puts the camera in the first room
		/// and turns it to face against that room's rot. Every switch resets the map mode and the
		/// wheel counter.
		/// </summary>
		public static void SwapMode(byte smto)
		{
			if (CFData.CFData.GM == 1)
			{
				VData.VData.PlayerDangeon.destroy();
				Currsor2.Close();
			}
			if (smto == 1)
			{
				VData.VData.PlayerDangeon = new Dangeon(6000, 255000, 500);
				VData.VData.Camera = new CameraT();
				VData.VData.Camera.PlayerRoom = VData.VData.PlayerDangeon.Rooms.First();
				VData.VData.Camera.RotX = -VData.VData.Camera.PlayerRoom.rot;
				// A key state shifted left by 7 equals 128 only when the state value is exactly 1.
				// In that case a Tab down and up pair is sent to change it, because DrawGameM1
				// opens the map whenever this test holds.
				if (GData.GData.GetKeyState((byte)Keys.Tab) << 7 == 128)
				{
					CFData.CFData.keybd_event((byte)Keys.Tab, 0x3B, 1u, 0);
					CFData.CFData.keybd_event((byte)Keys.Tab, 0x3B, 2u, 0);
				}
				Currsor2.Open();
			}
			CFData.CFData.MM = 0;
			VData.VData.MW = 0;
			CFData.CFData.GM = smto;
		}
		/// <summary>
		/// Entering the map resets the current matrix, turns on depth testing and selects the
		/// projection matrix before DrawMap3D runs. Both directions clear the wheel counter.
		/// </summary>
		public static void SwapMapMode(byte smto)
		{
			if (smto == 1)
			{
				OpenGL.OpenGL.glLoadIdentity();
				OpenGL.OpenGL.glEnable(GL_DEPTH_TEST);
				OpenGL.OpenGL.glMatrixMode(GL_PROJECTION);
			}
			CFData.CFData.MM = smto;
			VData.VData.MW = 0;
		}
		/// <summary>
		/// Counts wheel steps only by sign, so a Delta of 240 still adds just 1 to MW. Outside
		/// gameplay, wheel events are ignored.
		/// </summary>
		public static void OnMouseWheel(object sender, MouseEventArgs e)
		{
			if (CFData.CFData.GM != 1)
				return;
			if (e.Delta > 0) ++VData.VData.MW;
			else if (e.Delta < 0) --VData.VData.MW;
		}
		public static void CalcGameM1()
		{
			VData.VData.PlayerDangeon.Tick(VData.VData.Camera);
		}
		/// <summary>
		/// Places the eye on a sphere of radius R around (X,Y,Z), with -Z treated as up. For
		/// example, RX=0, RY=0 and R=100 put the eye at (X, Y+100, Z). When cos(RY) is not
		/// positive, the eye drops to (X,Y,Z-R) looking straight along +Z. The up vector then comes
		/// from RX instead of the fixed (0,0,-1), because that fixed vector would be parallel to
		/// the view direction.
		/// </summary>
		public static void SetUpCamera(double X,double Y,double Z,float RX,float RY,float R)
		{
			if (!(PABCSystem.PABCSystem.Cos(RY) > 0))	OpenGL.OpenGL.gluLookAt(X, Y, -R + Z, X, Y, Z, -PABCSystem.PABCSystem.Sin(RX), -PABCSystem.PABCSystem.Cos(RX), 0);
			else OpenGL.OpenGL.gluLookAt(X + R * PABCSystem.PABCSystem.Cos(RY) * PABCSystem.PABCSystem.Sin(RX), Y + R * PABCSystem.PABCSystem.Cos(RY) * PABCSystem.PABCSystem.Cos(RX), -PABCSystem.PABCSystem.Sin(RY) * R + Z, X, Y, Z, 0, 0, -1);
		}
		/// <summary>
		/// Draws the menu frame. The depth-tested block only sets a perspective and a viewport on
		/// the right half and draws nothing itself. The four buttons and the cursor are drawn in a
		/// full-window 2D ortho with y growing downward.
		/// </summary>
		public static void DrawGameM0()
		{
			vec2i CurPos = GData.GData.GetCursorPos();
			OpenGL.OpenGL.glClearColor(0, 0, 0, 0);
			OpenGL.OpenGL.glClear(GL_COLOR_BUFFER_BIT | GL_DEPTH_BUFFER_BIT);
			OpenGL.OpenGL.glLoadIdentity();
			OpenGL.OpenGL.glEnable(GL_DEPTH_TEST);
			OpenGL.OpenGL.glPushMatrix();
				OpenGL.OpenGL.glMatrixMode(GL_PROJECTION);
				OpenGL.OpenGL.gluPerspective(45.0f, GData.GData.WW / (double)GData.GData.WH, 0.1, double.MaxValue);
				// With WW=1920 and WH=1080, vpw=860 and vph=483.75, so the viewport is placed at
				// (1010, 298) with size 860x484.
				int vpw = GData.GData.WW / 2 - 100;
				double vph = (double)vpw / GData.GData.WW * GData.GData.WH;
				OpenGL.OpenGL.glViewport(GData.GData.WW / 2 + 50, PABCSystem.PABCSystem.Round((GData.GData.WH - vph) / 2), PABCSystem.PABCSystem.Round(vpw), PABCSystem.PABCSystem.Round(vph));
			OpenGL.OpenGL.glPopMatrix();
			OpenGL.OpenGL.glLoadIdentity();
			OpenGL.OpenGL.glDisable(GL_DEPTH_TEST);
			OpenGL.OpenGL.glPushMatrix();
				OpenGL.OpenGL.glMatrixMode(GL_MODELVIEW);
				OpenGL.OpenGL.gluOrtho2D(0, GData.GData.WW, GData.GData.WH, 0);
				OpenGL.OpenGL.glViewport(0, 0, GData.GData.WW, GData.GData.WH);
				VData.VData.M0B1.Draw();
				VData.VData.M0B2.Draw();
				VData.VData.M0B3.Draw();
				VData.VData.M0B4.Draw();
			Shapes.DrawCurrsor(1, ref VData.VData.CAct, CurPos);
			OpenGL.OpenGL.glPopMatrix();
			// A press is read as the high bit of the left-button state. A press inside the first
			// button's rectangle starts gameplay, and a press inside the fourth button's rectangle
			// ends the process at once.
			if (GData.GData.GetKeyState((byte)Keys.LButton) >> 7 == 1)
			if ((VData.VData.M0B1rect.Contains(CurPos)))
			{
				SwapMode(1);
			}
			if (GData.GData.GetKeyState((byte)Keys.LButton) >> 7 == 1) if ((VData.VData.M0B4rect.Contains(CurPos)))
						System.Diagnostics.Process.GetCurrentProcess().Kill();
		}
		/// <summary>
		/// Renders one gameplay frame. It draws the 3D room around the camera, then the 2D cursor,
		/// then reads Tab to open the map and Escape to return to the menu.
		/// </summary>
		public static void DrawGameM1()
		{
			CameraT Camera = VData.VData.Camera;
			OpenGL.OpenGL.glLoadIdentity();
			OpenGL.OpenGL.glEnable(GL_DEPTH_TEST);
			OpenGL.OpenGL.glPushMatrix();
				OpenGL.OpenGL.glMatrixMode(GL_PROJECTION);
				// The near plane is 256 and the far plane 262144, so geometry farther than that
				// from the eye is clipped.
				OpenGL.OpenGL.gluPerspective(45.0f, GData.GData.WW / (double)GData.GData.WH, 256.0, 256.0*1024);
				SetUpCamera(Camera.X, Camera.Y, Camera.Z-CFData.CFData.CameraHover, Camera.RotX, Camera.RotY, CFData.CFData.CameraHeigth);
				Segment PlayerRoom = Camera.PlayerRoom;
				PlayerRoom.Draw(0, 0);
				// The player sphere is centred PlayerR above the camera point along -Z, which is
				// up here, so its bottom touches the camera point.
				Shapes.Sphere(true, 1,0,0,1,(float)Camera.X, (float)Camera.Y, (float)(-VData.VData.PlayerR + Camera.Z), (float)VData.VData.PlayerR, (float)VData.VData.PlayerR, (float)VData.VData.PlayerR, 15);
				// Debug overlay. It draws 100-unit world axes from the sphere centre, then the
				// velocity (dx,dy,dz) taken through the floor's SurfMtx. Each matrix row is drawn
				// scaled by the matching component of the product. After those come the raw
				// velocity in magenta and nSp1 and nSp2 in cyan and yellow.
				if (CFData.CFData.LHShow)
				{
					FloorData Floor = Camera.PlayerRoom.GetFloor(Camera);
					mtx3x3f SurfMtx = Floor.SurfMtx;					
					Shapes.Lines(1,0,0,1, new vec3d(Camera.X, Camera.Y,-VData.VData.PlayerR + Camera.Z), new vec3d(Camera.X+100, Camera.Y, -VData.VData.PlayerR + Camera.Z));
					Shapes.Lines(0,1,0,1, new vec3d(Camera.X, Camera.Y,-VData.VData.PlayerR + Camera.Z), new vec3d(Camera.X, Camera.Y+100, -VData.VData.PlayerR + Camera.Z));
					Shapes.Lines(0,0,1,1, new vec3d(Camera.X, Camera.Y, -VData.VData.PlayerR + Camera.Z), new vec3d(Camera.X, Camera.Y, -VData.VData.PlayerR + Camera.Z + 100));
					vec3f P = new vec3f((float)Camera.dx, (float)Camera.dy, (float)Camera.dz) * SurfMtx;
					Shapes.Lines(1,0,0,1, new vec3d(Camera.X, Camera.Y, -VData.VData.PlayerR + Camera.Z), new vec3d(Camera.X + SurfMtx.a00 * P.X, Camera.Y + SurfMtx.a01 * P.X, -VData.VData.PlayerR + Camera.Z + SurfMtx.a02 * P.X));
					Shapes.Lines(0,1,0,1, new vec3d(Camera.X, Camera.Y, -VData.VData.PlayerR + Camera.Z), new vec3d(Camera.X + SurfMtx.a10 * P.Y, Camera.Y + SurfMtx.a11 * P.Y, -VData.VData.PlayerR + Camera.Z + SurfMtx.a12 * P.Y));
					Shapes.Lines(0,0,1,1, new vec3d(Camera.X, Camera.Y, -VData.VData.PlayerR + Camera.Z), new vec3d(Camera.X + SurfMtx.a20 * P.Z, Camera.Y + SurfMtx.a21 * P.Z, -VData.VData.PlayerR + Camera.Z + SurfMtx.a22 * P.Z));
					Shapes.Lines(1,0,1,1, new vec3d(Camera.X, Camera.Y, -VData.VData.PlayerR + Camera.Z), new vec3d(Camera.X + Camera.dx, Camera.Y + Camera.dy, -VData.VData.PlayerR + Camera.Z + Camera.dz));
					Shapes.Lines(0,1,1,1, new vec3d(Camera.X, Camera.Y, -VData.VData.PlayerR + Camera.Z), new vec3d(Camera.X + nSp1.X, Camera.Y + nSp1.Y, -VData.VData.PlayerR + Camera.Z + nSp1.Z));
					Shapes.Lines(1,1,0,1, new vec3d(Camera.X, Camera.Y, -VData.VData.PlayerR + Camera.Z), new vec3d(Camera.X + nSp2.X, Camera.Y + nSp2.Y, -VData.VData.PlayerR + Camera.Z + nSp2.Z));
				}
			OpenGL.OpenGL.glPopMatrix();
			OpenGL.OpenGL.glLoadIdentity();
			OpenGL.OpenGL.glDisable(GL_DEPTH_TEST);
			OpenGL.OpenGL.glPushMatrix();
				OpenGL.OpenGL.glMatrixMode(GL_MODELVIEW);
				OpenGL.OpenGL.gluOrtho2D(0, GData.GData.WW, GData.GData.WH, 0);
				OpenGL.OpenGL.glViewport(0, 0, GData.GData.WW, GData.GData.WH);
				OpenGL.OpenGL.glDisable(GL_DEPTH_TEST);
				CData.Currsor2.Draw(VData.VData.MP);
			OpenGL.OpenGL.glPopMatrix();
			// Uses the same exactly-1 state test that SwapMode clears. DrawMap3D leaves the map
			// when the shifted value becomes 0.
			if (GData.GData.GetKeyState((byte)Keys.Tab) << 7 == 128)
				SwapMapMode(1);
			if (GData.GData.GetKeyState((byte)Keys.Escape) >> 7 == 1)
				SwapMode(0);
		}
		/// <summary>
		/// Draws the map from an eye orbiting the origin at radius 255000, using only the camera's
		/// rotation. The far plane of 256*0x10000 = 16777216 keeps such distant geometry in view.
		/// The red line marks 3000 units along -Z at the origin.
		/// </summary>
		public static void DrawMap3D()
		{
			OpenGL.OpenGL.glLoadIdentity();
			OpenGL.OpenGL.glEnable(GL_DEPTH_TEST);
			OpenGL.OpenGL.glPushMatrix();
			OpenGL.OpenGL.glMatrixMode(GL_PROJECTION);
			OpenGL.OpenGL.gluPerspective(45.0f, (double)GData.GData.WW / GData.GData.WH, 256, 256 * 0x10000);
			CameraT Camera = VData.VData.Camera;
			SetUpCamera(0, 0, 0, Camera.RotX, Camera.RotY, 255000);
			Shapes.Lines(1, 0, 0, 1, new vec3d(0, 0, 0), new vec3d(0, 0, -3000));
			VData.VData.PlayerDangeon.DrawMap((float)Camera.X, (float)Camera.Y, (float)Camera.Z, 1500000);
			OpenGL.OpenGL.glPopMatrix();
			OpenGL.OpenGL.glLoadIdentity();
			OpenGL.OpenGL.glDisable(GL_DEPTH_TEST);
			OpenGL.OpenGL.glPushMatrix();
			OpenGL.OpenGL.glMatrixMode(GL_MODELVIEW);
			OpenGL.OpenGL.gluOrtho2D(0, GData.GData.WW, GData.GData.WH, 0);
			OpenGL.OpenGL.glViewport(0, 0, GData.GData.WW, GData.GData.WH);
			OpenGL.OpenGL.glDisable(GL_DEPTH_TEST);
			CData.Currsor2.Draw(VData.VData.MP);
			OpenGL.OpenGL.glPopMatrix();
			if (GData.GData.GetKeyState((byte)Keys.Tab) << 7 == 0)
				SwapMapMode(0);
		}
		/// <summary>
		/// Builds the four menu buttons as two-layer objects: an outline rectangle plus a text
		/// texture fitted into the same rectangle. DrawGameM0 draws them and tests clicks against
		/// these same VData rectangles.
		/// </summary>
		public static void FormInit()
		{
			glObject[] Button1 = null;
			// Resizing a null array creates a new two-element array for the two layers.
			Array.Resize(ref Button1, 2);
			Button1[0] = glObjectData.NewGlObj.Rectangle(false, 1f, 1f, 1f, 1f, VData.VData.M0B1rect);
			Button1[1] = glObjectData.NewGlObj.TexInRectangle(Texture.GetTextTexture("Играть", 255, 255, 255, 255, 0, 0, 0, 0), VData.VData.M0B1rect);
			VData.VData.M0B1 = new glOObject(Button1);
			glObject[] Button2 = null;
			Array.Resize(ref Button2, 2);
			Button2[0] = glObjectData.NewGlObj.Rectangle(false, 1f, 1f, 1f, 1f, VData.VData.M0B2rect);
			Button2[1] = glObjectData.NewGlObj.TexInRectangle(Texture.GetTextTexture("*Заглушка*", 255, 255, 255, 255, 0, 0, 0, 0), VData.VData.M0B2rect);
			VData.VData.M0B2 = new glOObject(Button2);
			glObject[] Button3 = null;
			Array.Resize(ref Button3, 2);
			Button3[0] = glObjectData.NewGlObj.Rectangle(false, 1f, 1f, 1f, 1f, VData.VData.M0B3rect);
			Button3[1] = glObjectData.NewGlObj.TexInRectangle(Texture.GetTextTexture("*Заглушка*", 255, 255, 255, 255, 0, 0, 0, 0), VData.VData.M0B3rect);
			VData.VData.M0B3 = new glOObject(Button3);
			glObject[] Button4 = null;
			Array.Resize(ref Button4, 2);
			Button4[0] = glObjectData.NewGlObj.Rectangle(false, 1f, 1f, 1f, 1f, VData.VData.M0B4rect);
			Button4[1] = glObjectData.NewGlObj.TexInRectangle(Texture.GetTextTexture("Выход", 255, 255, 255, 255, 0, 0, 0, 0), VData.VData.M0B4rect);
			VData.VData.M0B4 = new glOObject(Button4);
			Texture.CreateWaitTextures();
		}
		/// <summary>
		/// Every close reason ends the same way: buffers are swapped once, then the process is
		/// killed rather than returning through Application.Run.
		/// </summary>
		public static void FormExit(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.WindowsShutDown)
			{
				OpenGL.OpenGL.SwapBuffers(GData.GData._hdc);
				System.Diagnostics.Process.GetCurrentProcess().Kill();
			}
			OpenGL.OpenGL.SwapBuffers(GData.GData._hdc);
			System.Diagnostics.Process.GetCurrentProcess().Kill();
		}
		/// <summary>
		/// CameraTracking is started before the form exists. FormInit and Redrawing are given to
		/// the form as callbacks, and Application.Run blocks this thread until the form closes.
		/// </summary>
		public static void Init()
		{
			CameraTracking.Start();
			GData.GData.MF = new MyFormType(0, 0, GData.GData.WW, GData.GData.WH, 15, FormInit, Redrawing);
			GData.GData.MF.WindowState = FormWindowState.Maximized;
    		GData.GData.MF.FormBorderStyle = FormBorderStyle.None;
    		// A 1x1 bitmap turned into an icon handle gives the borderless window an effectively
    		// blank icon.
    		GData.GData.MF.Icon = System.Drawing.Icon.FromHandle(new Bitmap(1, 1).GetHicon());
			GData.GData.MF.MouseWheel += OnMouseWheel;
			GData.GData.MF.Cursor.Dispose();
            GData.GData.MF.FormClosing += FormExit;
            Application.Run(GData.GData.MF);
		}
        /// <summary>
        /// Runs forever on its own thread, polling every 30 ms. It kills the process as soon as
        /// Ctrl, Alt (Menu) and Escape are all held, each tested by its high bit.
        /// </summary>
        public static void WatchExitKeys()
        {
            while (true)
				if (GData.GData.GetKeyState((byte)Keys.ControlKey) >> 7 == 1 && GData.GData.GetKeyState((byte)Keys.Menu) >> 7 == 1 && GData.GData.GetKeyState((byte)Keys.Escape) >> 7 == 1)
					System.Diagnostics.Process.GetCurrentProcess().Kill();
				else
					PABCSystem.PABCSystem.Sleep(30);
        }
		public static void Main()
        {
        InitModules();
        InitVectors();
        RunGame();
        PABCSystem_implementation______.PABCSystem_implementation______.FinalizeModule();
        }
        /// <summary>
        /// Log files from earlier runs are deleted before the first log line. File.Delete does
        /// nothing when a file is absent. Any exception thrown during Init is saved with an
        /// "Initialization:" tag, and the process is killed 300 ms later.
        /// </summary>
        public static void RunGame()
        {
        System.IO.File.Delete("Errors.txt");
        System.IO.File.Delete("Log.txt");
        System.IO.File.Delete("Log2.txt");
        System.IO.File.Delete("Log3.txt");
        System.Array.Resize(ref DebugOnArgs, 1);
        DebugOnArgs[0] = "Debug ON";
        GData.GData.Log(DebugOnArgs);
        System.Array.Resize(ref SeparatorArgs, 1);
        SeparatorArgs[0] = PABCSystem.PABCSystem.ns('-', 50);
        GData.GData.Log(SeparatorArgs);
        new System.Threading.Thread(new System.Threading.ThreadStart(WatchExitKeys)).Start();
        try
        {
        Init();
        }
        catch (System.Exception e)
        {
        System.Array.Resize(ref InitErrorArgs, 2);
        InitErrorArgs[0] = "Initialization:";
        InitErrorArgs[1] = e;
        GData.GData.SaveError(InitErrorArgs);
        PABCSystem.PABCSystem.Sleep(300);
        System.Diagnostics.Process.GetCurrentProcess().Kill();
        }
        }
        public static bool del_inited = false;
        /// <summary>
        /// The del_inited guard makes repeated calls do nothing. The locale entries are added
        /// before the modules initialise, so those modules can read them.
        /// </summary>
        public static void InitModules()
        {
        if (del_inited == false)
        {
        del_inited = true;
        PABCSystem.PABCSystem.IsConsoleApplication = true;
        PABCSystem.PABCSystem.__CONFIG__.Add("locale","ru");
        PABCSystem.PABCSystem.__CONFIG__.Add("full_locale","ru-RU");
        PABCSystem_implementation______.PABCSystem_implementation______.InitModule();
        PABCExtensions_implementation______.PABCExtensions_implementation______.InitModule();
        __RunMode_implementation______.__RunMode_implementation______.InitModule();
        OpenGL_implementation______.OpenGL_implementation______.InitModule();
        TData_implementation______.TData_implementation______.InitModule();
        GData_implementation______.GData_implementation______.InitModule();
        CData_implementation______.CData_implementation______.InitModule();
        RData_implementation______.RData_implementation______.InitModule();
        }
        }
        public static void InitVectors()
        {
        nSp1.init();
        nSp2.init();
        }
        public Program()
        {
        }
	}
}
namespace PABCSystem
{
	/// <summary>
	/// Console reader with a one-character lookahead. When state is 1, sym holds a character that
	/// peek has read but nobody has consumed yet. The console is allocated lazily on the first read
	/// or write.
	/// </summary>
	public class IOStandardSystem : IOSystem
	{
		internal int state;
		internal int sym;
		public void init()
		{
			state = 0;
		}
		public IOStandardSystem()
		{
			this.init();
		}
		/// <summary>
		/// Repeated peeks return the same cached value without reading again. At end of input
		/// Console.Read gives -1, which callers cast to char as char.MaxValue.
		/// </summary>
		public int peek()
		{
			if (!PABCSystem_implementation______.PABCSystem_implementation______.console_alloc)
				PABCSystem_implementation______.PABCSystem_implementation______.AllocConsole();
			if (state == 1)
				return sym;
			else
			{
				state = 1;
				sym = Console.Read();
				return sym;
			}
		}
		/// <summary>
		/// Consumes the cached character if there is one and resets sym to -1. Otherwise it reads
		/// straight from the console.
		/// </summary>
		public char read_symbol()
		{
			if (!PABCSystem_implementation______.PABCSystem_implementation______.console_alloc)
				PABCSystem_implementation______.PABCSystem_implementation______.AllocConsole();
			char ret;
			if (state == 1)
			{
				state = 0;
				ret = ((char)sym);
				sym = -1;
			}
			else
				ret = (char)Console.Read();
			return ret;
		}
		public void read(ref int x)
		{
			x = Convert.ToInt32(PABCSystem_implementation______.PABCSystem_implementation______.read_lexem());
		}
		public void read(ref double x)
		{
			x = Convert.ToDouble(PABCSystem_implementation______.PABCSystem_implementation______.read_lexem(), PABCSystem_implementation______.PABCSystem_implementation______.nfi);
		}
		/// <summary>
		/// Reads through CurrentIOSystem rather than this instance, so whichever reader is current
		/// supplies the character.
		/// </summary>
		public void read(ref char x)
		{
			x = PABCSystem.CurrentIOSystem.read_symbol();
		}
		/// <summary>
		/// In the WDE branch the first character is always consumed. A line that starts with '\r'
		/// or '\n' returns "" with that break already taken. A non-empty line stops with the break
		/// left in the lookahead.
		/// </summary>
		public void read(ref string x)
		{
			if (PABCSystem_implementation______.PABCSystem_implementation______.IsWDE())
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				char ch = read_symbol();
				if (ch != '\r' && ch != '\n' && ch != char.MaxValue)
				{
					sb.Append(ch);
					ch = (char)peek();
				}
				while (!(ch == '\r' || ch == '\n' || ch == char.MaxValue))
				{
					ch = (char)read_symbol();
					sb.Append(ch);
					ch = (char)peek();
				}
				x = sb.ToString();
				return;
			}
			System.Text.StringBuilder sb_ = new System.Text.StringBuilder();
			char ch_ = (char)peek();
			// Reads up to the line break or the end of input but leaves the break itself in the
			// lookahead. On an empty line nothing is consumed and "" is returned, so a following
			// readln is needed to move on.
			while (!(ch_ == '\r' || ch_ == '\n' || ch_ == char.MaxValue))
			{
				ch_ = read_symbol();
				if (ch_ != '\r' && ch_ != '\n')
					sb_.Append(ch_);
				ch_ = (char)peek();
			}
			x = sb_.ToString();
		}
		public void read(ref byte x)
		{
			x = Convert.ToByte(PABCSystem_implementation______.PABCSystem_implementation______.read_lexem());
		}
		public void read(ref sbyte x)
		{
			x = Convert.ToSByte(PABCSystem_implementation______.PABCSystem_implementation______.read_lexem());
		}
		public void read(ref short x)
		{
			x = Convert.ToInt16(PABCSystem_implementation______.PABCSystem_implementation______.read_lexem());
		}
		public void read(ref ushort x)
		{
			x = Convert.ToUInt16(PABCSystem_implementation______.PABCSystem_implementation______.read_lexem());
		}
		public void read(ref uint x)
		{
			x = Convert.ToUInt32(PABCSystem_implementation______.PABCSystem_implementation______.read_lexem());
		}
		public void read(ref long x)
		{
			x = Convert.ToInt64(PABCSystem_implementation______.PABCSystem_implementation______.read_lexem());
		}
		public void read(ref ulong x)
		{
			x = Convert.ToUInt64(PABCSystem_implementation______.PABCSystem_implementation______.read_lexem());
		}
		public void read(ref float x)
		{
			x = Convert.ToSingle(PABCSystem_implementation______.PABCSystem_implementation______.read_lexem(), PABCSystem_implementation______.PABCSystem_implementation______.nfi);
		}
		/// <summary>
		/// Matching ignores case, so "TRUE" and "False" are accepted. Any other lexeme throws
		/// FormatException.
		/// </summary>
		public void read(ref bool x)
		{
			string q = PABCSystem_implementation______.PABCSystem_implementation______.read_lexem().ToLower();
			if (q == "true")
				x = true;
			else
				if (q == "false")
				x = false;
			else
				throw new System.FormatException("Входная строка имела неверный формат");
		}
		/// <summary>
		/// Discards characters through the next '\n' or end of input. A '\r' is dropped like any
		/// other character, which handles both CRLF and LF endings.
		/// </summary>
		public void readln()
		{
			while (true)
			{
				char ch = PABCSystem.CurrentIOSystem.read_symbol();
				if (ch == '\n' || ch == char.MaxValue)
					break;
			}
		}
		public void write(object obj)
		{
			if (!PABCSystem_implementation______.PABCSystem_implementation______.console_alloc)
				PABCSystem_implementation______.PABCSystem_implementation______.AllocConsole();
			Console.Write(PABCSystem_implementation______.PABCSystem_implementation______.StructuredObjectToString(obj, 0));
		}
		public unsafe void write(void* p)
		{
			write((object)PABCSystem.PointerToString(p));
		}
		/// <summary>
		/// Also writes an empty line to the debug output.
		/// </summary>
		public void writeln()
		{
			if (!PABCSystem_implementation______.PABCSystem_implementation______.console_alloc)
				PABCSystem_implementation______.PABCSystem_implementation______.AllocConsole();
			Console.WriteLine();
			System.Diagnostics.Debug.WriteLine("");
		}
	}
    /// <summary>
    /// Holds a writer, file info and reader for a text file; construction leaves all three unset.
    /// </summary>
    public sealed class Text
    {
		internal System.IO.StreamWriter sw;
		internal System.IO.FileInfo fi;
		internal System.IO.StreamReader sr;
		public void init()
		{
		}
		public Text()
		{
			this.init();
		}
    }
	/// <summary>
	/// A range held either as two ints or as two objects. Each constructor fills one pair and
	/// leaves the other pair at its default.
	/// </summary>
	public struct Diapason
	{
		public int low;
		public int high;
		public object clow;
		public object chigh;
		public void init()
		{
		}
		public void init1()
		{
		}
		public Diapason(int _low, int _high)
		{
			// Assigning a fresh default value first gives every field a value, so the constructor
			// may then set only the pair it uses.
			this=new Diapason();
			this.low =_low;
			this.high =_high;
		}
		public Diapason(object _low, object _high)
		{
			this=new Diapason();
			this.clow =_low;
			this.chigh =_high;
		}
	}
}
