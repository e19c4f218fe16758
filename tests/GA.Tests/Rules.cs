/*
 * Checks the geometry and level-building rules through xunit facts, each built from small
 * hand-made points and outlines with the expected numbers worked out by hand. Most facts call the
 * static helpers of CFData directly. The room facts first set up shared world state through
 * World.Quiet or World.Start, then ask the room types to place, close or rate themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CFData;
using CFData_implementation______;
using GData;
using REData;
using Xunit;
using static CFData.CFData;

namespace GA.Tests
{
	public class Rules
	{
		static vec2f V(float x, float y) => new vec2f(x, y);
		/// <summary>Closed outline of the square from (x, y) with side s</summary>
		static List<HitBoxT> Square(float x, float y, float s) => new[] { V(x, y), V(x + s, y), V(x + s, y + s), V(x, y + s), V(x, y) }.PTHB();

		[Fact]
		public void AnglesStayInTheirRanges()
		{
			// ArcTg keeps results in [0, 2π), so (1, -1) comes back as 1.75π, not -π/4.
			Assert.Equal(0, ArcTg(1, 0), 6);
			Assert.Equal(Math.PI, ArcTg(-1, 0), 6);
			Assert.Equal(1.5 * Math.PI, ArcTg(0, -1), 6);
			Assert.Equal(1.75 * Math.PI, ArcTg(1, -1), 6);
			// Negative angles are brought up by whole turns: -1.5π becomes 0.5π.
			Assert.Equal(Math.PI, NormAng(-Math.PI), 6);
			Assert.Equal(0.5 * Math.PI, NormAng(-1.5 * Math.PI), 6);
			// An infinite angle cannot be normalised and throws.
			Assert.Throws<InvalidOperationException>(() => NormAng(double.PositiveInfinity));
			// The short way round: from 3 to -3 turns up through π.
			float a = 3;
			ChAngDif(ref a, -3, 0.5f);
			// The short gap from 3 to -3 is 2π - 6 ≈ 0.283; a factor of 0.5 moves half of it, so a
			// ends near 3.1416.
			Assert.Equal(3 + (2 * Math.PI - 6) / 2, a, 4);
			a = 1;
			// A gap of 0.002 is not halved: a lands exactly on the target.
			ChAngDif(ref a, 1.002f, 0.5f);
			Assert.Equal(1.002f, a);
		}

		[Fact]
		public void LinesCrossWhetherSteepOrFlat()
		{
			// With slope 10 the steep line is stored as x = a·y + b, so a = 0.1; the flat one is y
			// = 0.5x + 1.
			var steep = SLine.LineData(V(0, 0), V(1, 10));
			var flat = SLine.LineData(V(0, 1), V(10, 6));
			Assert.True(steep.XYSwaped);
			Assert.False(flat.XYSwaped);
			Assert.Equal(0.1f, steep.a, 5);
			Assert.Equal(1f, flat.b, 5);
			// Either order gives x = 0.1y and y = 0.05y + 1, so y = 1/0.95.
			foreach (var p in new[] { Isept(steep, flat), Isept(flat, steep) })
			{
				Assert.Equal(0.1 / 0.95, p.X, 4);
				Assert.Equal(1 / 0.95, p.Y, 4);
			}
			// The diagonals of the box (0,0)-(2,8) meet at its centre, (1, 4).
			var both = Isept(V(0, 0), V(2, 8), V(0, 8), V(2, 0));
			Assert.Equal(1, both.X, 4);
			Assert.Equal(4, both.Y, 4);
			// The perpendicular through a point keeps that point.
			var per = flat.Perpend(V(3, 4));
			Assert.True(per.XYSwaped);
			Assert.Equal(3, per.a * 4 + per.b, 4);
		}

		[Fact]
		public void PointsAndSegmentsMeetOnlyInside()
		{
			Assert.True(POL(V(0, 0), V(10, 0), V(5, 0)));
			// An end point of the segment does not count as on it.
			Assert.False(POL(V(0, 0), V(10, 0), V(10, 0)));
			Assert.True(POL(V(0, 10), V(0, 0), V(0, 5)));
			Assert.True(HaveIseptPPPP(V(0, 0), V(10, 10), V(0, 10), V(10, 0)));
			Assert.False(HaveIseptPPPP(V(0, 0), V(10, 10), V(0, 1), V(10, 11)));
			// The lines meet at (10, 10), but the second segment stops at (11, 9) before reaching
			// it.
			Assert.False(HaveIseptPPPP(V(0, 0), V(10, 10), V(20, 0), V(11, 9)));
			// A way is crossed only from its left-hand side.
			Assert.True(HaveIseptPPPD(V(0, 0), V(10, 0), V(5, 5), V(0, -10)));
			Assert.False(HaveIseptPPPD(V(0, 0), V(10, 0), V(5, -5), V(0, 10)));
			// Going only by (0, -4) stops at y = 1, short of the wall.
			Assert.False(HaveIseptPPPD(V(0, 0), V(10, 0), V(5, 5), V(0, -4)));
			Assert.Equal(5, LTL(V(0, 0), V(10, 0), V(3, 5)), 4);
			// Past the end, the distance is taken to (10, 0): √(3² + 4²) = 5.
			Assert.Equal(5, LTL(V(0, 0), V(10, 0), V(13, 4)), 4);
			Assert.Equal(2, LBL(V(0, 0), V(10, 0), V(4, 2), V(4, 9)), 4);
		}

		[Fact]
		public void HitsPushTheMoveBackToTheWallDistance()
		{
			var move = V(0, -10);
			// With a wall distance of 1, the fall from y = 5 is cut to -4 so it stops at y = 1.
			TestHit(1, new List<HitBoxT> { new HitBoxT(V(0, 0), V(10, 0)) }, V(5, 5), ref move);
			Assert.Equal(0, move.X, 4);
			Assert.Equal(-4, move.Y, 4);
			var free = V(3, 0);
			// A move along the wall is left as it is.
			TestHit(1, new List<HitBoxT> { new HitBoxT(V(0, 0), V(10, 0)) }, V(5, 5), ref free);
			Assert.Equal(3, free.X);
		}

		[Fact]
		public void OutlinesOverlapWhenCrossingOrNested()
		{
			Assert.True(TRO(Square(0, 0, 10), Square(5, 5, 10)));
			Assert.True(TRO(Square(0, 0, 10), Square(2, 3, 3)));
			// The square at (2, 3) lies fully inside the one at (0, 0).
			Assert.True(TRI(Square(2, 3, 3), Square(0, 0, 10)));
			Assert.False(TRO(Square(0, 0, 10), Square(20, 20, 10)));
			Assert.False(TRI(Square(0, 0, 10), Square(20, 0, 10)));
		}

		[Fact]
		public void LinesBecomeCellsAndPointsBecomeWalls()
		{
			var cells = new List<vec2i>();
			LineToPts(new HitBoxT(V(0, 0), V(2400, 0)), 1000, ref cells);
			Assert.Equal(new[] { "0,0", "1,0", "2,0" }, cells.Select(c => c.X + "," + c.Y).Distinct().OrderBy(s => s));
			cells.Clear();
			LineToPts(new HitBoxT(V(0, 2400), V(100, 0)), 1000, ref cells);
			Assert.Equal(new[] { "0,0", "0,1", "0,2" }, cells.Select(c => c.X + "," + c.Y).Distinct().OrderBy(s => s));
			// Three points make two walls, one for each pair of neighbours.
			var walls = new[] { V(0, 0), V(1, 0), V(1, 1) }.PTHB();
			Assert.Equal(2, walls.Count);
			Assert.Equal(V(1, 0), walls[1].p1);
			Assert.Equal(V(1, 1), walls[1].p2);
		}

		[Fact]
		public void WallStripsRunTheTextureOnFromBoxToBox()
		{
			var boxes = new List<HitBoxT> { new HitBoxT(V(0, 0), V(750, 0)), new HitBoxT(V(750, 0), V(750, 1500)) };
			double end = 0;
			var strip = global::glObjectData.glObjectData.HBTDO(0, ref end, null, boxes);
			// The run adds up the box lengths, 750 + 1500.
			Assert.Equal(2250, end, 3);
			// The second box runs from 1 to 3 in texture, its span from 750 to 2250 in units of
			// 750.
			Assert.Equal(new[] { 1f, 3f, 3f, 1f }, ((global::glObjectData.glTObject)strip[1]).pts.Select(p => p.TX));
			// The reverse strip counts down over the boxes taken from the last.
			strip = global::glObjectData.glObjectData.HBTDOReverse(0, ref end, null, boxes);
			Assert.Equal(-2250, end, 3);
			// Taken last, the first box spans -1500 to -2250, or -2 to -3.
			Assert.Equal(new[] { -3f, -2f, -2f, -3f }, ((global::glObjectData.glTObject)strip[1]).pts.Select(p => p.TX));
		}

		[Fact]
		public void ChannelSlopeHeightFollowsTheCamera()
		{
			World.Quiet(out var e);
			var way = e.Connections.Single();
			// A channel one level up, from the entrance's way on.
			bool placed = false;
			// Each PosOk call may settle on another dZ, so it is retried until a one-level climb
			// is found.
			for (int i = 0; i < 1000 && !placed; i++)
				placed = RData.Canal.PosOk(ref way) && RData.Canal.dZ == 1;
			Assert.True(placed);
			var k = new RData.Canal(ref way);
			foreach (var t in new[] { 0.25f, 0.75f })
			{
				var q = k.p1 + (k.p2 - k.p1) * t;
				// At a quarter and three quarters along, the height is near 375 and 1125 over a
				// climb of 1500.
				Assert.InRange(k.GetFloor(new CameraT { X = q.X, Y = q.Y }).slope.b, t * 1500 - 1, t * 1500 + 1);
			}
		}

		[Fact]
		public void MatrixTakesAVectorIntoItsRows()
		{
			var m = new mtx3x3f();
			m.init();
			var p = new vec3f(1, 2, 3) * m;
			Assert.Equal((1f, 2f, 3f), (p.X, p.Y, p.Z));
			p = new vec3f(1, 2, 3) * new mtx3x3f(new vec3f(0, 1, 0), new vec3f(1, 0, 0), new vec3f(0, 0, 2));
			// The result is 1·(0,1,0) + 2·(1,0,0) + 3·(0,0,2) = (2, 1, 6).
			Assert.Equal((2f, 1f, 6f), (p.X, p.Y, p.Z));
		}

		[Fact]
		public void PlacingRefusesLowLevelsAndOverlapsAndClosingRefusesStrangers()
		{
			World.Quiet(out var e);
			var way = e.Connections.Single();
			var low = new ConnectionT(0, way.HB, e);
			// A way at level 0 is refused.
			Assert.False(RData.Hall.PosOk(ref low));
			// Facing back over the entrance, a hall would cover it.
			var back = new ConnectionT(1, way.HB.Reverse(), e);
			Assert.False(RData.Hall.PosOk(ref back));
			Assert.True(RData.Hall.PosOk(ref way));
			// A way not in the entrance's own list is refused, and the list keeps its one way.
			Assert.Throws<ArgumentException>(() => e.CloseWay(back));
			Assert.Single(e.Connections);
		}

		[Fact]
		public void RarityAndWidthTablesKnowEveryRoom()
		{
			// The rarity and width tables are read only after World.Start.
			World.Start();
			Assert.Equal(30, RData.Hall.Rarity());
			Assert.Equal(110, RData.TSeg.Rarity());
			Assert.Equal(100, RData.Treasury.Rarity());
			Assert.Equal(0, RData.StairTube.Rarity());
			foreach (Segment s in new Segment[] { new RData.EntranceT1(), new RData.Hall(), new RData.Canal(), new RData.TSeg(), new RData.Treasury(), new RData.StairTube() })
				Assert.True(s.CCRarity() >= 0);
			Assert.True(new RData.EntranceT1().ForceConnecting());
			Assert.False(new RData.Hall().ForceConnecting());
			Assert.Contains(Segment.GetRandW(), Segment.WUsed.Select(w => w.w));
		}
	}
}
