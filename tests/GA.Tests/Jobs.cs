using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using GData;
using REData;
using Xunit;
using CFData_implementation______;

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
	}

	public class Jobs
	{
		[Fact]
		public void StartOpensTheWindowAndWritesTheLog()
		{
			var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ga-start-" + Guid.NewGuid())).FullName;
			var exe = typeof(Program).Assembly.Location;
			var p = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"") { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true });
			try
			{

				World.Start();
				Assert.True(World.Until(() => Process.Start(new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true }).StandardOutput.ReadToEnd().Contains(GData.GData.WW + "x" + GData.GData.WH + "+"), 30), "no window of the screen's size");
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
		public void FloorAndWallTexturesAndTextTextures()
		{
			World.Start();
			var b = CFData.CFData.GetPerlinNoisePaternBytes2(16, 8, 0.5f, 0.5f, 0.5f, 0.2f, 0.2f, 0.2f, 0.1f, 3);
			Assert.Equal(16 * 8 * 3, b.Length);
			Assert.True(b.Distinct().Count() > 3);
			var b1 = CFData.CFData.GetPerlinNoisePaternBytes1(2, 16, 8, 0.5f, 0.5f, 0.5f, 0.2f, 0.2f, 0.2f, 4, 1);
			Assert.Equal(16 * 8 * 3, b1.Length);
			Assert.True(b1.Distinct().Count() > 3);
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

			var oldIn = Console.In;
			var oldIo = PABCSystem.PABCSystem.CurrentIOSystem;
			try
			{
				Console.SetIn(new StringReader("12 3.5\nhello world\n"));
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
