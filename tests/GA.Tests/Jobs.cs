using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GData;
using REData;
using Xunit;
using CFData_implementation______;
using Keys = System.Windows.Forms.Keys;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GA.Tests
{
	static class World
	{
		/// <summary>Modules started as Program.Main starts them</summary>
		public static void Start() => Program.InitModules();
		/// <summary>A dungeon with no generation thread, holding only its entrance</summary>
		public static Dangeon Quiet(out RData.EntranceT1 e)
		{
			Start();
			var d = new Dangeon { RegW = 6000, Regs = new Dictionary<vec3i, List<Segment>>(), Rooms = new List<Segment>(), RoomWait = new List<ConnectionT>() };
			e = new RData.EntranceT1(d);
			return d;
		}
		public static bool Until(Func<bool> ok, int seconds)
		{
			var end = DateTime.Now.AddSeconds(seconds);
			while (!ok() && DateTime.Now < end)
				Thread.Sleep(50);
			return ok();
		}
		/// <summary>GA.exe started in a new folder, as a user starts it, on the X display or with none</summary>
		public static Process Run(out string dir, bool display = true)
		{
			dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ga-start-" + Guid.NewGuid())).FullName;
			var start = new ProcessStartInfo("mono", "\"" + typeof(Program).Assembly.Location + "\"") { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true };
			if (!display)
				start.EnvironmentVariables.Remove("DISPLAY");
			return Process.Start(start);
		}
		static string XWinInfo(string args) => Process.Start(new ProcessStartInfo("xwininfo", args) { UseShellExecute = false, RedirectStandardOutput = true }).StandardOutput.ReadToEnd();
		/// <summary>A window of the screen's size is shown; the tests' own window never is</summary>
		public static bool WindowShown() => Until(() => XWinInfo("-root -tree").Split('\n').Where(l => l.Contains(GData.GData.WW + "x" + GData.GData.WH + "+")).Any(l => XWinInfo("-id " + l.Trim().Split(' ')[0]).Contains("IsViewable")), 30);

		static readonly BlockingCollection<Action> onWindow = new BlockingCollection<Action>();
		static Thread window;
		/// <summary>
		/// Runs the action on the thread of a window made as Program.Init makes it, with its GL
		/// context current there. No message loop runs, so frames run only when a test asks.
		/// </summary>
		public static void OnWindow(Action a)
		{
			lock (onWindow)
				if (window == null)
				{
					Start();
					window = new Thread(() =>
					{
						GData.GData.MF = new MyFormType(0, 0, GData.GData.WW, GData.GData.WH, 15, Program.FormInit, Program.Redrawing);
						foreach (var job in onWindow.GetConsumingEnumerable())
							job();
					}) { IsBackground = true };
					window.Start();
				}
			Exception error = null;
			using (var done = new ManualResetEventSlim())
			{
				onWindow.Add(() => { try { a(); } catch (Exception e) { error = e; } done.Set(); });
				done.Wait();
			}
			if (error != null)
				throw new Exception("on the window's thread", error);
		}
		/// <summary>Frames by Program.Redrawing until ok holds, for the given seconds at most</summary>
		public static bool Frames(Func<bool> ok, int seconds)
		{
			OnWindow(() => Until(() => { Program.Redrawing(); return ok(); }, seconds));
			return ok();
		}
		/// <summary>A game started as the menu's first button starts it, run until its dungeon grows past the entrance</summary>
		public static Dangeon Play()
		{
			OnWindow(() => Program.SwapMode(1));
			Assert.True(Frames(() => VData.VData.PlayerDangeon.Rooms.Count > 1, 30));
			return VData.VData.PlayerDangeon;
		}
		/// <summary>The key pressed and let go; keybd_event returns once the key state shows it</summary>
		public static void Tap(Keys k)
		{
			CFData.CFData.keybd_event((byte)k, 0, 0, 0);
			CFData.CFData.keybd_event((byte)k, 0, 2, 0);
		}
	}

	public class Jobs
	{
		[Fact]
		public void StartOpensTheWindowAndWritesTheLog()
		{
			var p = World.Run(out var dir);
			try
			{
				World.Start();
				Assert.True(World.WindowShown(), "no window of the screen's size");
				Thread.Sleep(2000);
				Assert.False(p.HasExited);
				var log = File.ReadAllLines(Path.Combine(dir, "Log.txt"));
				Assert.Equal("Debug ON", log[0]);
				Assert.Equal(new string('-', 50), log[1]);
				Assert.False(File.Exists(Path.Combine(dir, "Errors.txt")));
			}
			finally
			{
				p.Kill();
			}
		}

		[Fact]
		public void PlayGrowsAJoinedDungeonAndClosesFarWays()
		{
			World.Start();
			File.Delete("Log.txt");
			var d = new Dangeon(6000, 20000, 500);
			Assert.IsType<RData.EntranceT1>(d.Rooms[0]);
			// Past MaxR every way is closed, so the generation runs out of waiting ways.
			Assert.True(World.Until(() => d.RoomWait.Count == 0 && d.Rooms.ToList().All(r => r.Connections.ToList().All(c => c.ConTo != null)), 120));
			var rooms = d.Rooms.ToList();
			Assert.True(rooms.Count > 1);
			foreach (var r in rooms)
				foreach (var c in r.Connections)
				{
					Assert.Same(c, c.Next.Next);
					Assert.Same(c.Next.Whose, c.ConTo);
				}
			foreach (var a in rooms)
				foreach (var b in rooms)
					if (a != b && a.ZMin <= b.ZMax && b.ZMin <= a.ZMax)
						Assert.False(CFData.CFData.TRO(a.MapHitBox.Select(h => h.Round()).ToList(), b.MapHitBox.Select(h => h.Round()).ToList()));
			Assert.Contains(File.ReadAllLines("Log.txt"), l => l.StartsWith("Gen "));
			d.destroy();
			Assert.True(d.WaitRoomsCreationThread.Join(5000));
		}

		static byte Held(byte key, params System.Windows.Forms.Keys[] keys) => keys.Contains((System.Windows.Forms.Keys)key) ? (byte)0x80 : (byte)0;
		static vec2f Local(RData.EntranceT1 e) => new vec2f((float)VData.VData.Camera.X, (float)VData.VData.Camera.Y).Rotate(-e.rot);

		[Fact]
		public void WalkingForwardUpTheRampAgainstAWallAndIntoTheNextRoom()
		{
			var d = World.Quiet(out var e);
			// The side walls that hold the player are drawn, each standing in its own plane x = ±750.
			var walls = e.DrawObj.OfType<glObjectData.glTObject>().Where(o => o.pts.Select(p => p.X).Distinct().Count() == 1);
			Assert.Equal(new[] { -750.0, 750.0 }, walls.Select(o => o.pts.First().X).OrderBy(x => x));
			VData.VData.Camera = new CameraT { PlayerRoom = e, RotX = -e.rot };
			CFData.CFData.GM = 1;
			try
			{
				Func<byte, byte> w = k => Held(k, System.Windows.Forms.Keys.W);
				CameraTracking.Tick(w, new vec2i());
				// Forward is the room's own -Y, toward its way on.
				Assert.True(Local(e).Y < -1 && Math.Abs(Local(e).X) < 0.01);
				for (int i = 0; i < 1000; i++)
					CameraTracking.Tick(w, new vec2i());
				// The way on is still open, so it holds the player off like a wall, on the far floor.
				Assert.InRange(Local(e).Y, -6750 + VData.VData.PlayerR - 1, -6000);
				Assert.Equal(1500, VData.VData.Camera.Z, 3);
				var way = e.Connections.Single();
				Assert.True(RData.Hall.PosOk(ref way));
				var hall = new RData.Hall(ref way);
				for (int i = 0; i < 20 && VData.VData.Camera.PlayerRoom == e; i++)
					CameraTracking.Tick(w, new vec2i());
				Assert.Same(hall, VData.VData.Camera.PlayerRoom);
				Assert.Equal(0, VData.VData.Camera.Z, 3);
			}
			finally
			{
				CFData.CFData.GM = 0;
			}
		}

		[Fact]
		public void TabOpensTheMapAndTabAgainClosesIt()
		{
			World.Play();
			try
			{
				World.Tap(Keys.Tab);
				Assert.True(World.Frames(() => CFData.CFData.MM == 1, 10));
				World.Tap(Keys.Tab);
				Assert.True(World.Frames(() => CFData.CFData.MM == 0, 10));
			}
			finally
			{
				World.OnWindow(() => Program.SwapMode(0));
			}
		}

		[Fact]
		public void EscapeGoesBackToTheMenuAndDestroysTheDungeon()
		{
			var d = World.Play();
			CFData.CFData.keybd_event((byte)Keys.Escape, 0, 0, 0);
			try
			{
				Assert.True(World.Frames(() => CFData.CFData.GM == 0, 10));
			}
			finally
			{
				CFData.CFData.keybd_event((byte)Keys.Escape, 0, 2, 0);
			}
			Assert.True(d.WaitRoomsCreationThread.Join(5000));
			Assert.Empty(d.Rooms);
			Assert.Empty(d.RoomWait);
		}

		[Fact]
		public void CtrlAltEscEndsTheProgram()
		{
			var p = World.Run(out _);
			var chord = new[] { Keys.ControlKey, Keys.Menu, Keys.Escape };
			try
			{
				Assert.True(World.WindowShown());
				foreach (var k in chord)
					CFData.CFData.keybd_event((byte)k, 0, 0, 0);
				Assert.True(p.WaitForExit(10000));
			}
			finally
			{
				foreach (var k in chord.Reverse())
					CFData.CFData.keybd_event((byte)k, 0, 2, 0);
				if (!p.HasExited)
					p.Kill();
			}
		}

		[Fact]
		public void DisplayKeysToggleTheirModesAndNoClippingWalksThroughWalls()
		{
			foreach (var (key, on) in new (Keys, Func<bool>)[] { (Keys.F9, () => CFData.CFData.LHShow), (Keys.F10, () => CFData.CFData.ShowNewRooms), (Keys.F11, () => CFData.CFData.PlayerNotClipping) })
			{
				World.Tap(key);
				Assert.True(World.Frames(on, 5), key + " on");
				if (key == Keys.F11)
				{
					// The walk that the entrance's open way stops in the movement test goes on past it.
					World.Quiet(out var e);
					VData.VData.Camera = new CameraT { PlayerRoom = e, RotX = -e.rot };
					CFData.CFData.GM = 1;
					for (int i = 0; i < 1000; i++)
						CameraTracking.Tick(k => Held(k, Keys.W), new vec2i());
					CFData.CFData.GM = 0;
					Assert.True(Local(e).Y < -6750 - VData.VData.PlayerR);
				}
				World.Tap(key);
				Assert.True(World.Frames(() => !on(), 5), key + " off");
			}
		}

		[Fact]
		public void WithNoDisplayTheStartErrorGoesToErrorsTxt()
		{
			var p = World.Run(out var dir, display: false);
			Assert.True(p.WaitForExit(30000));
			Assert.Contains(File.ReadAllLines(Path.Combine(dir, "Errors.txt")), l => l.Contains("Initialization:"));
		}

		[Fact]
		public void FloorAndWallTexturesAndTextTextures()
		{
			World.Start();
			var b = CFData.CFData.GetPerlinNoisePaternBytes2(16, 8, 0.5f, 0.5f, 0.5f, 0.2f, 0.2f, 0.2f, 0.1f, 3);
			Assert.Equal(16 * 8 * 3, b.Length);
			Assert.True(b.Distinct().Count() > 3);
			var b1 = CFData.CFData.GetPerlinNoisePaternBytes1(2, 16, 8, 0.5f, 0.5f, 0.5f, 0.2f, 0.2f, 0.2f, 4, 1);
			Assert.Equal(16 * 8 * 3, b1.Length);
			Assert.True(b1.Distinct().Count() > 3);
			// With Frq 1 the first octave is one cell across, so each row alone would be straight;
			// the second octave's grid is twice as fine and bends rows at its middle knot.
			var oct = CFData.CFData.GetPerlinNoisePaternBytes1(2, 64, 64, 0.5f, 0.5f, 0.5f, 0.4f, 0.4f, 0.4f, 1, 1);
			// at(i, r): pixel i of row r / 3 in channel r % 3.
			Func<int, int, int> at = (i, r) => oct[(i + r / 3 * 64) * 3 + r % 3];
			Assert.Contains(Enumerable.Range(0, 64 * 3), r => Math.Abs(at(32, r) - (at(0, r) + (at(63, r) - at(0, r)) * 32 / 63.0)) > 3);
			var f = TCData.TCData.GetStFloorTex(16, 8);
			Assert.Equal(16 * 8 * 3, f.data.Length);
			Assert.True(f.data.Distinct().Count() > 3);
			var part = TCData.TCData.WallTexPart;
			var wall = TCData.TCData.GetStWallTex(part.w + 5, 3);
			for (uint x = 0; x < wall.w; x++)
				Assert.Equal(part.pts[x % part.w, 2].G, wall.data[(x + 2 * wall.w) * 3 + 1]);
			Assert.Equal(3 * 8, Texture.GetTextTexture("abc", 255, 255, 255, 255, 0, 0, 0, 0).w);
			Assert.Equal(12, Texture.GetTextTexture("abcde", 255, 255, 255, 255, 0, 0, 0, 0).h);
		}

		[Fact]
		public void RuntimeSetsInputAndRunMode()
		{
			var s = new PABCSystem.TypedSet();
			s.IncludeElement(new PABCSystem.Diapason(3, 5));
			s.IncludeElement((byte)9);
			s.IncludeElement(1);
			Assert.True(s.Contains(4) && s.Contains(9) && s.Contains((byte)5));
			Assert.False(s.Contains(6));
			Assert.Equal("[1,3,4,5,9]", s.ToString());
			// Cut to two characters, "abc" and "abd" become one element.
			var cut = new PABCSystem.TypedSet(2);
			cut.IncludeElement("abc");
			cut.IncludeElement("abd");
			cut.Clip();
			Assert.True(cut.Contains("ab"));

			var oldIn = Console.In;
			var oldIo = PABCSystem.PABCSystem.CurrentIOSystem;
			try
			{
				// Readying the console resets Mono's Console.In, so it comes before the input is set.
				PABCSystem_implementation______.PABCSystem_implementation______.AllocConsole();
				Console.SetIn(new StringReader("12 3.5\nhello world\nlast"));
				var io = new PABCSystem.IOStandardSystem();
				PABCSystem.PABCSystem.CurrentIOSystem = io;
				int i = 0; double x = 0; string line = null;
				io.read(ref i);
				io.read(ref x);
				io.readln();
				io.read(ref line);
				Assert.Equal(12, i);
				Assert.Equal(3.5, x);
				Assert.Equal("hello world", line);
				// The last line ends with the input, not with a line break.
				io.readln();
				Assert.True(Task.Run(() => io.read(ref line)).Wait(5000));
				Assert.Equal("last", line);
			}
			finally
			{
				Console.SetIn(oldIn);
				PABCSystem.PABCSystem.CurrentIOSystem = oldIo;
			}

			var args = PABCSystem.PABCSystem.CommandLineArgs;
			PABCSystem.PABCSystem.CommandLineArgs = new[] { "[RUNMODE]", "a", "b" };
			__RunMode_implementation______.__RunMode_implementation______.InitModule();
			Assert.Equal(new[] { "a", "b" }, PABCSystem.PABCSystem.CommandLineArgs);
			PABCSystem.PABCSystem.CommandLineArgs = args;
		}
	}
}
