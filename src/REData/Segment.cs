/*
 * Abstract base for the room classes here; it holds a room's position, rotation, level range, draw
 * lists, hit boxes and connections. A room placed onto a free connection CF is built in two steps.
 * A static PreInit turns and moves a candidate's connections and map outline so one opening meets
 * CF. It rejects the candidate if its lowest level falls below 1 or its outline hits a room found
 * through the dungeon's grid. Init then copies that data in, registers the room and links both
 * openings. Static tables keyed by ClassName give per-class connection chances, and CloseWay walls
 * up an opening.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace REData
{
	public abstract partial class Segment
		: ISegment
	{
		/// <summary>
		/// Set in AddToDangeon from the dungeon's counter, so the first room gets 1.
		/// </summary>
		protected internal ulong id;
		/// <summary>
		/// Texture of the wall quads that CloseWay adds over closed openings.
		/// </summary>
		protected internal static GData.Texture WPWTex;
		/// <summary>
		/// Largest Z of any room placed through Init with PreInit data; static, so it is shared
		/// across Dangeon instances.
		/// </summary>
		protected internal static short MaxZGen;
		/// <summary>
		/// Integer weight per class name, turned into StRarity by the static constructor.
		/// </summary>
		protected internal static Tuple<string, int>[] RarityTable;
		protected internal static Dictionary<string, int> StRarity;
		/// <summary>
		/// Per class name, a connection rarity (Item1, read by CCRarity) and a force flag (Item2,
		/// read by ForceConnecting).
		/// </summary>
		protected internal static Tuple<string, Tuple<double, bool>>[] CCRarityTable;
		protected internal static Dictionary<string, Tuple<double, bool>> StССRarity;
		/// <summary>
		/// Pool of opening widths with rarities; AddRandW fills it and GetRandW draws from it.
		/// </summary>
		protected internal static List<WidthData> WUsed;
		public double X;
		public double Y;
		/// <summary>
		/// Level of the room; drawing turns one level of difference into 1500 units of height.
		/// </summary>
		public short Z;
		/// <summary>
		/// Lowest and highest level whose grid cells the room is registered in, inclusive.
		/// </summary>
		public short ZMin;
		public short ZMax;
		/// <summary>
		/// Rotation in radians; drawing converts it to degrees.
		/// </summary>
		public float rot;
		public bool PlayerSeen;
		public Dangeon DangeonIn;
		public List<glObjectData.glObject> DrawObj;
		public List<glObjectData.glCObject> MapDrawObj;
		public List<Entity> Entities;
		public List<CFData.HitBoxT> WallHitBox;
		public List<CFData.HitBoxT> MapHitBox;
		public List<ConnectionT> Connections;
		protected internal const short MaxZ = 32767;

		public abstract string ClassName();

		public virtual FloorData GetFloor(CameraT nCamera)
		{
			return default(FloorData);
		}

		/// <summary>
		/// Walls plus each opening whose Empty() is true. Opening lines are in world coordinates,
		/// so X, Y is subtracted to bring them to the room's origin, the frame the walls use.
		/// </summary>
		public virtual List<CFData.HitBoxT> GetAllHB()
		{
			return WallHitBox
				.Concat(Connections
					.Where(c => c.Empty())
					.Select(c => c.HB - new GData.vec2f((float)X, (float)Y)))
				.ToList();
		}

		protected internal List<ConnectionT> RoomWait()
		{
			return DangeonIn.RoomWait;
		}

		protected internal static void AddRandW(ushort w, double Rarity)
		{
			WUsed.Add(new WidthData(w, Rarity));
		}

		protected internal static void AddRandW(double w, double Rarity)
		{
			WUsed.Add(new WidthData((ushort)PABCSystem.PABCSystem.Round(w), Rarity));
		}

		/// <summary>
		/// Draws entries until Rarity times a random number exceeds 1. For Random() in [0,1),
		/// Rarity 4 passes when the number is above 0.25, and Rarity 1 or less never passes. The
		/// loop therefore ends only once an entry with Rarity above 1 is drawn.
		/// </summary>
		protected internal static ushort GetRandW()
		{
			WidthData width;
			do
			{
				width = CFData_implementation______.CFData_implementation______.Rand<WidthData>(WUsed);
			}
			while (!(width.Rarity * PABCSystem.PABCSystem.Random() > 1d));
			return width.w;
		}

		/// <summary>
		/// Draws each cell key in Regs, including ones SegmentsAt created empty, as a filled square
		/// of side RegW. The squares are lifted 7500 units and placed relative to this room; Z only
		/// changes the colour.
		/// </summary>
		public void DrawDangeonRegs()
		{
			OpenGL.OpenGL.glPushMatrix();
			OpenGL.OpenGL.glTranslatef(0f, 0f, 7500f);
			foreach (GData.vec3i reg in DangeonIn.Regs.Keys.ToArray())
			{
				// Colour is the fractional part, so cell X = 1 gives 100.76452, so red 0.76452,
				// and neighbouring cells differ.
				double red = reg.X * 0.76452 + 100d;
				double green = reg.Y * 0.65637 + 100d;
				double blue = reg.Z * 0.347636 + 100d;
				GData.Shapes.Rectangle(true,
					(float)(red - Math.Truncate(red)),
					(float)(green - Math.Truncate(green)),
					(float)(blue - Math.Truncate(blue)),
					1f,
					(float)(reg.X * DangeonIn.RegW - X),
					(float)(reg.Y * DangeonIn.RegW - Y),
					DangeonIn.RegW,
					DangeonIn.RegW);
			}
			OpenGL.OpenGL.glPopMatrix();
		}

		/// <summary>
		/// Draws this room with its entities, rotated about its origin, then each linked
		/// neighbour's DrawObj offset by the position difference, with one level of difference as
		/// 1500 units.
		/// </summary>
		public virtual void Draw(float dx, float dy)
		{
			OpenGL.OpenGL.glPushMatrix();
			OpenGL.OpenGL.glRotatef((float)(rot / Math.PI * 180d), 0f, 0f, 1f);
			foreach (glObjectData.glObject obj in DrawObj.ToArray())
				obj.Draw();
			foreach (Entity entity in Entities.ToArray())
				entity.Draw();
			OpenGL.OpenGL.glPopMatrix();

			// Neighbours get only their DrawObj drawn, not their entities or their own neighbours.
			foreach (ConnectionT connection in Connections)
			{
				if (connection.ConTo == null)
					continue;
				Segment next = connection.ConTo;
				OpenGL.OpenGL.glPushMatrix();
				OpenGL.OpenGL.glTranslatef((float)(next.X - X), (float)(next.Y - Y), (next.Z - Z) * 1500);
				OpenGL.OpenGL.glRotatef((float)(next.rot / Math.PI * 180d), 0f, 0f, 1f);
				foreach (glObjectData.glObject obj in next.DrawObj.ToArray())
					obj.Draw();
				OpenGL.OpenGL.glPopMatrix();
			}
		}

		/// <summary>
		/// Returns false without drawing unless the ShowNewRooms option is on or the player has
		/// seen the room. Dangeon.DrawMap relies on that result to stop its walk at unseen rooms.
		/// dx, dy, dz are the negated map centre, so the room lands at its offset from it.
		/// </summary>
		public virtual bool DrawForMap(float dx, float dy, float dz)
		{
			if (!(CFData.CFData.ShowNewRooms || PlayerSeen))
				return false;
			OpenGL.OpenGL.glPushMatrix();
			OpenGL.OpenGL.glTranslatef((float)(dx + X), (float)(dy + Y), (dz + Z) * 1500f);
			OpenGL.OpenGL.glRotatef((float)(rot / Math.PI * 180d), 0f, 0f, 1f);
			foreach (glObjectData.glCObject obj in MapDrawObj.ToList())
				obj.Draw();
			OpenGL.OpenGL.glPopMatrix();
			return true;
		}

		/// <summary>
		/// Marks this room and each directly linked neighbour as seen, which lets DrawForMap show
		/// them.
		/// </summary>
		public virtual void PlayerTick()
		{
			PlayerSeen = true;
			foreach (ConnectionT connection in Connections.ToList())
			{
				if (connection.ConTo != null)
					connection.ConTo.PlayerSeen = true;
			}
		}

		public virtual void DangeonTick()
		{
		}

		/// <summary>
		/// Removes C, throwing ArgumentException if it is not a connection of this room. It then
		/// adds a textured quad and a wall hit box along C's line. The quad's line is moved to the
		/// room's origin and rotated by -rot into the room's frame. It spans from one level below
		/// C.Z up to C.Z, relative to Z, so C.Z = Z gives heights -1500 to 0.
		/// </summary>
		public virtual void CloseWay(ConnectionT C)
		{
			if (!Connections.Remove(C))
				throw new ArgumentException("No such connection of this room");
			CFData.HitBoxT local = CFData_implementation______.CFData_implementation______.Rotate(C.HB - new GData.vec2f((float)X, (float)Y), -rot);
			int bottom = (C.Z - Z - 1) * 1500;
			int top = (C.Z - Z) * 1500;
			GData.Tvec3d[] wall = new GData.Tvec3d[]
			{
				new GData.Tvec3d(local.p1.X, local.p1.Y, bottom, 0f, 0f),
				new GData.Tvec3d(local.p2.X, local.p2.Y, bottom, 1f, 0f),
				new GData.Tvec3d(local.p2.X, local.p2.Y, top, 1f, 1f),
				new GData.Tvec3d(local.p1.X, local.p1.Y, top, 0f, 1f)
			};
			DrawObj.Add(new glObjectData.glTObject(7, WPWTex, wall));
			WallHitBox.Add(C.HB - new GData.vec2f((float)X, (float)Y));
		}

		/// <summary>
		/// Throws KeyNotFoundException if ClassName is missing from CCRarityTable; ForceConnecting
		/// below does the same.
		/// </summary>
		public virtual double CCRarity()
		{
			return StССRarity[ClassName()].Item1;
		}

		public virtual bool ForceConnecting()
		{
			return StССRarity[ClassName()].Item2;
		}

		/// <summary>
		/// True if either room forces connecting. Otherwise each side must separately pass "random
		/// times its rarity below 1", so a rarity of 0 always passes. For Random() in [0,1), two
		/// rarity 1.5 rooms pass with chance (1/1.5)² ≈ 0.44.
		/// </summary>
		public virtual bool WantConnect(Segment T)
		{
			return ForceConnecting()
				|| T.ForceConnecting()
				|| (PABCSystem.PABCSystem.Random() * CCRarity() < 1d
					&& PABCSystem.PABCSystem.Random() * T.CCRarity() < 1d);
		}

		/// <summary>
		/// Places a room at a given spot without PreInit's checks; MapHitBox and rot must be set
		/// beforehand. The outline is rotated and moved to X, Y, and the cells of its lines are
		/// repeated for every level from ZMin to ZMax and registered. Connections starts empty, and
		/// WallHitBox and MaxZGen are not touched.
		/// </summary>
		protected internal void Init(Dangeon DangeonIn, double X, double Y, short Z, short ZMin, short ZMax, ushort MinDrawObjC, ushort MinMapDrawObjC, ushort MinConnections)
		{
			this.X = X;
			this.Y = Y;
			this.Z = Z;
			this.ZMin = ZMin;
			this.ZMax = ZMax;
			DrawObj = new List<glObjectData.glObject>(MinDrawObjC);
			MapDrawObj = new List<glObjectData.glCObject>(MinMapDrawObjC);
			Connections = new List<ConnectionT>(MinConnections);
			Entities = new List<Entity>();
			PlayerSeen = false;
			// The DangeonIn parameter is used here, since the field is only set later by
			// AddToDangeon.
			CFData_implementation______.CFData_implementation______.Rotate(MapHitBox, (double)rot);
			CFData_implementation______.CFData_implementation______.AddToHB(MapHitBox, new GData.vec2f((float)X, (float)Y));

			List<GData.vec2i> points = new List<GData.vec2i>();
			foreach (CFData.HitBoxT hitBox in MapHitBox)
				CFData.CFData.LineToPts(hitBox, DangeonIn.RegW, ref points);

			List<GData.vec3i> regs = new List<GData.vec3i>();
			foreach (GData.vec2i point in points)
			{
				for (int z = ZMin; z <= ZMax; z++)
					regs.Add(new GData.vec3i(point.X, point.Y, z));
			}
			AddToDangeon(DangeonIn, regs);
		}

		/// <summary>
		/// Registers this segment in the dungeon: a new id, a place in Rooms and in the list of
		/// every given cell.
		/// </summary>
		protected internal void AddToDangeon(Dangeon D, List<GData.vec3i> regs)
		{
			DangeonIn = D;
			// Pre-increment, so idused always holds the last id given out.
			id = ++D.idused;
			D.Rooms.Add(this);
			// Distinct keeps a room from being listed twice in one cell when its lines share
			// cells.
			foreach (GData.vec3i reg in regs.Distinct())
				D.SegmentsAt(reg).Add(this);
		}

		/// <summary>
		/// Pre.ZMin and Pre.ZMax must already hold the candidate's own level range, since the level
		/// shift is added to them. rot turns the candidate so opening CN faces CF: their angle
		/// difference plus pi, normalized by NormAng. Equal angles give a turn of pi. The offset is
		/// CF.HB.p1 minus own.HB.p2, and the level shift is CF.Z - own.Z.
		/// </summary>
		protected internal static bool PreInit(ref SegmentPreData Pre, Dangeon DangeonIn, ConnectionT CF, List<ConnectionT> Conns, int CN, List<CFData.HitBoxT> MapHitBox)
		{
			Pre.MapHitBox = MapHitBox;
			Pre.ConN = (byte)CN;
			ConnectionT own = Conns[Pre.ConN];
			Pre.rot = (float)CFData.CFData.NormAng(CF.rot() - own.rot() + Math.PI);
			Pre.Connections = REData_implementation______.REData_implementation______.Rotate(Conns, Pre.rot);
			GData.vec2f from = CF.HB.p1;
			GData.vec2f to = own.HB.p2;
			Pre.X = from.X - to.X;
			Pre.Y = from.Y - to.Y;
			Pre.Z = (short)(CF.Z - own.Z);
			Pre.ZMin = (short)(Pre.ZMin + Pre.Z);
			// Returns with Pre only partly filled; callers must not pass it to Init.
			if (Pre.ZMin < 1)
				return false;

			Pre.ZMax = (short)(Pre.ZMax + Pre.Z);
			// Connections and outline are now moved into world coordinates with the same rot and
			// offset that Init copies.
			REData_implementation______.REData_implementation______.AddToHB(Pre.Connections, new GData.vec2f((float)Pre.X, (float)Pre.Y));
			foreach (ConnectionT connection in Pre.Connections)
				connection.Z = (short)(connection.Z + Pre.Z);
			CFData_implementation______.CFData_implementation______.Rotate(Pre.MapHitBox, (double)Pre.rot);
			CFData_implementation______.CFData_implementation______.AddToHB(Pre.MapHitBox, new GData.vec2f((float)Pre.X, (float)Pre.Y));

			List<GData.vec2i> points = new List<GData.vec2i>();
			foreach (CFData.HitBoxT hitBox in Pre.MapHitBox)
				CFData.CFData.LineToPts(hitBox, DangeonIn.RegW, ref points);

			// Each neighbour is tested once even when it shares many cells with the candidate.
			List<Segment> checkedSegments = new List<Segment>();
			Pre.Regs = new List<GData.vec3i>(points.Count * (Pre.ZMax - Pre.ZMin + 1));
			foreach (GData.vec2i point in points)
			{
				for (int z = Pre.ZMin; z <= Pre.ZMax; z++)
					Pre.Regs.Add(new GData.vec3i(point.X, point.Y, z));
			}

			foreach (GData.vec3i reg in Pre.Regs)
			{
				foreach (Segment other in DangeonIn.SegmentsAt(reg))
				{
					if (checkedSegments.Contains(other))
						continue;
					checkedSegments.Add(other);
					// A true TRO result for the rounded outlines of the candidate and any
					// registered room in a shared cell rejects the placement.
					if (CFData.CFData.TRO(CFData_implementation______.CFData_implementation______.Round(Pre.MapHitBox), CFData_implementation______.CFData_implementation______.Round(other.MapHitBox)))
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Checks first that some connection has CF's width w, which guarantees the random retry
		/// below finds one and ends. It then passes that connection's index on.
		/// </summary>
		protected internal static bool PreInit(ref SegmentPreData Pre, Dangeon DangeonIn, ConnectionT CF, List<ConnectionT> Conns, List<CFData.HitBoxT> MapHitBox)
		{
			if (!Conns.Any(c => c.w == CF.w))
				return false;
			Pre.ConN = (byte)PABCSystem.PABCSystem.Random(Conns.Count);
			while (CF.w != Conns[Pre.ConN].w)
				Pre.ConN = (byte)PABCSystem.PABCSystem.Random(Conns.Count);
			return PreInit(ref Pre, DangeonIn, CF, Conns, Pre.ConN, MapHitBox);
		}

		/// <summary>
		/// Second step, valid only after PreInit returned true for this Pre and CF. Wall hit boxes
		/// are rotated but kept at the room's origin, the frame GetAllHB and CloseWay also use. The
		/// room registers in CF's dungeon.
		/// </summary>
		protected internal void Init(ref SegmentPreData Pre, ref ConnectionT CF, List<CFData.HitBoxT> WallHitBox, int MinDrawObj, int MinMapDrawObj)
		{
			Connections = Pre.Connections;
			MapHitBox = Pre.MapHitBox;
			ZMax = Pre.ZMax;
			ZMin = Pre.ZMin;
			rot = Pre.rot;
			X = Pre.X;
			Y = Pre.Y;
			Z = Pre.Z;
			MaxZGen = Math.Max(MaxZGen, Z);
			// Must come before the linking below, which reads own.Whose to make CF's room point at
			// this one.
			for (int i = 0; i < Connections.Count; i++)
				Connections[i].Whose = this;
			this.WallHitBox = CFData_implementation______.CFData_implementation______.Rotate(WallHitBox, (double)rot);
			Entities = new List<Entity>();
			DrawObj = new List<glObjectData.glObject>(MinDrawObj);
			MapDrawObj = new List<glObjectData.glCObject>(MinMapDrawObj);
			AddToDangeon(CF.Whose.DangeonIn, Pre.Regs);
			PlayerSeen = false;

			ConnectionT own = Pre.Connections[Pre.ConN];
			// Links both ways, so each opening knows its partner and the room behind it.
			CF.Next = own;
			own.Next = CF;
			CF.ConTo = own.Whose;
			own.ConTo = CF.Whose;
			// Runs for every connection, including the one just linked to CF.
			foreach (ConnectionT connection in Connections)
				connection.AddToWait();
		}

		public Segment()
		{
		}

		/// <summary>
		/// Loads the wall texture from the "WPW.im" resource and builds the class-keyed lookup
		/// dictionaries.
		/// </summary>
		static Segment()
		{
			WPWTex = new GData.Texture(PABCSystem.PABCSystem.GetResourceStream("WPW.im"), false, false, true, true);
			RarityTable = new Tuple<string, int>[]
			{
				Tuple.Create("GA.Hall", 30),
				Tuple.Create("GA.Canal", 10),
				Tuple.Create("GA.TSeg", 110),
				Tuple.Create("GA.Treasury", 100),
				Tuple.Create("GA.StairTube", 0),
				Tuple.Create("Void.SegVoid", 0)
			};
			StRarity = PABCSystem.PABCSystem.Dict<string, int>(RarityTable);
			// EntranceT1 and Canal have rarity 0 and force connections; every other class here
			// uses 1.5 without forcing.
			CCRarityTable = new Tuple<string, Tuple<double, bool>>[]
			{
				Tuple.Create("GA.EntranceT1", Tuple.Create(0d, true)),
				Tuple.Create("GA.Hall", Tuple.Create(1.5, false)),
				Tuple.Create("GA.Canal", Tuple.Create(0d, true)),
				Tuple.Create("GA.TSeg", Tuple.Create(1.5, false)),
				Tuple.Create("GA.Treasury", Tuple.Create(1.5, false)),
				Tuple.Create("GA.StairTube", Tuple.Create(1.5, false)),
				Tuple.Create("Void.SegVoid", Tuple.Create(1.5, false))
			};
			StССRarity = PABCSystem.PABCSystem.Dict<string, Tuple<double, bool>>(CCRarityTable);
			WUsed = new List<WidthData>();
		}
	}
}
