/*
 * Three Segment subclasses that describe room pieces by their shared static geometry. Each piece
 * is used in a fixed order. Static Init builds the wall hitboxes, map outline and draw objects
 * once. RarityOk filters by rarity. PosOk fills the static Pre (and for Treasury also w and E_Shb)
 * for a proposed connection. The constructor then reads those statics, so PosOk must run for the
 * same connection just before it. Per-instance state is limited to which side openings of TSeg are
 * still open and the lists the base class keeps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static CFData.CFData;
using static CFData_implementation______.CFData_implementation______;
using static PABCSystem_implementation______.PABCSystem_implementation______;
using static glObjectData.glObjectData;
using CFData;
using PABCSystem;
using REData;
using TCData;
using glObjectData;
using GData;
namespace RData
{
/// <summary>
/// Round room whose arc wall leaves a gap toward negative Y. A corridor runs from the gap to a
/// north exit, and two slanted side branches are mirrored across the Y axis. CloseWay can close
/// each branch separately.
/// </summary>
public sealed class TSeg : REData.Segment
{
internal static REData.SegmentPreData Pre;
internal static GData.vec2i TexSize;
internal static GData.vec2f[] Spts;
internal static GData.vec2f[] Npts;
internal static GData.vec2f[] Wpts1;
internal static GData.vec2f[] Wpts2;
internal static GData.vec2f[] Epts1;
internal static GData.vec2f[] Epts2;
internal static System.Collections.Generic.List<CFData.HitBoxT> W_Shb;
internal static System.Collections.Generic.List<CFData.HitBoxT> W_WChb;
internal static System.Collections.Generic.List<CFData.HitBoxT> W_EChb;
internal static System.Collections.Generic.List<CFData.HitBoxT> W_WOhb;
internal static System.Collections.Generic.List<CFData.HitBoxT> W_EOhb;
internal static CFData.HitBoxT E_Nhb;
internal static CFData.HitBoxT E_Whb;
internal static CFData.HitBoxT E_Ehb;
internal static System.Collections.Generic.List<CFData.HitBoxT> StMapHB;
internal static glObjectData.glCObject MapDrawObj1;
internal static glObjectData.glObject F_Wdo;
internal static glObjectData.glObject F_Mdo;
internal static glObjectData.glObject F_Edo;
internal static System.Collections.Generic.List<glObjectData.glObject> W_Sdo;
internal static System.Collections.Generic.List<glObjectData.glObject> W_WCdo;
internal static System.Collections.Generic.List<glObjectData.glObject> W_ECdo;
internal static System.Collections.Generic.List<glObjectData.glObject> W_WOdo;
internal static System.Collections.Generic.List<glObjectData.glObject> W_EOdo;
/// <summary>
/// True while the west (Wc) or east (Ec) branch is open; CloseWay reads the other flag so that
/// closing both, in either order, leaves both closed.
/// </summary>
internal bool Wc;
internal bool Ec;
internal const double CW=11250d;
internal const double TL1=2250d;
internal const double TL2=4650d;
/// <summary>
/// Length of each side branch, measured from Base along its slant.
/// </summary>
internal const double STL=12450.000000000002;
/// <summary>
/// Slant angle of the side branches; the branch direction is (-cos STA, sin STA) for the west one.
/// </summary>
internal const double STA=0.2617993877991494;
internal const int SPC=64;
/// <summary>
/// Angle step between neighbouring arc points; it also sets the corridor half-width, since
/// 22500*sin(APCP)/2 equals CW*sin(APCP), which is Spts[0].X.
/// </summary>
internal const double APCP=0.09817477042468103;
internal const int SPS=1;
internal static double TW;
internal static double STWd2;
public const string Name="GA.TSeg";
public void init()
{
 }
/// <summary>
/// Runs once to fill every static field of TSeg; PosOk and the constructor rely on these lists and
/// hitboxes being present.
/// </summary>
internal static void Init()
{
 double Ang;
GData.vec2f Base;
GData.vec2f Arm;
GData.vec2f Off1;
GData.vec2f Off2;
Ang=APCP;
// 63 arc points, the I-th at angle (I+1)*APCP on radius CW with Y=-CW*cos; the first and last
// points sit just either side of X=0 near Y=-CW, leaving the gap the corridor attaches to.
Spts=new GData.vec2f[21*3];
foreach (var I in PABCSystem.PABCSystem.Range(0, (Spts.Length-1)))
{
 Spts[I]=new vec2f((float)(CW*PABCSystem.PABCSystem.Sin(Ang)),(float)(-CW*PABCSystem.PABCSystem.Cos(Ang)));
 Ang+=APCP;
}
Npts=new GData.vec2f[2];
// North exit corners lie TL1+TL2 below the first arc point, at the same X magnitude as the gap, so
// the corridor keeps the gap's width.
Npts[0]=new vec2f(-Spts[0].X,(float)(Spts[0].Y-TL1-TL2));
Npts[1]=new vec2f(-Npts[0].X,Npts[0].Y);
Base=new vec2f(-Spts[0].X,(float)(Spts[0].Y-TL1));
// Base is the west branch root on the corridor's west side, TL1 below the gap; Arm is the branch
// far end, STL along the slant.
Arm=new vec2f((float)(Base.X-STL*PABCSystem.PABCSystem.Cos(STA)),(float)(Base.Y+STL*PABCSystem.PABCSystem.Sin(STA)));
// Off1 is vertical so the branch edges land on the corridor wall; dividing by cos STA keeps the
// perpendicular half-width equal to the corridor's. Off2 is perpendicular to the branch direction,
// as its dot product with (-cos STA, sin STA) is zero.
Off1=new vec2f(0.0f,(float)(22500.0d*PABCSystem.PABCSystem.Sin(APCP)/PABCSystem.PABCSystem.Cos(STA)/2.0d));
Off2=new vec2f((float)(22500.0d*PABCSystem.PABCSystem.Sin(APCP)*PABCSystem.PABCSystem.Sin(STA)/2.0d),(float)(22500.0d*PABCSystem.PABCSystem.Sin(APCP)*PABCSystem.PABCSystem.Cos(STA)/2.0d));
Wpts1=new GData.vec2f[2];
Epts1=new GData.vec2f[2];
Wpts2=new GData.vec2f[2];
Epts2=new GData.vec2f[2];
Wpts1[0]=Base+Off1;
Wpts1[1]=Arm+Off2;
Wpts2[1]=Base-Off1;
Wpts2[0]=Arm-Off2;
// East branch points are the west ones with X negated, taken in swapped order so the edges keep
// the same winding after mirroring.
Epts1[0]=new vec2f(-Wpts2[1].X,Wpts2[1].Y);
Epts1[1]=new vec2f(-Wpts2[0].X,Wpts2[0].Y);
Epts2[0]=new vec2f(-Wpts1[1].X,Wpts1[1].Y);
Epts2[1]=new vec2f(-Wpts1[0].X,Wpts1[0].Y);
W_Shb=Spts.PTHB();
W_WChb=new List<CFData.HitBoxT>(1);
W_EChb=new List<CFData.HitBoxT>(1);
W_WOhb=new List<CFData.HitBoxT>(2);
W_EOhb=new List<CFData.HitBoxT>(2);
// Closed-variant walls: one segment seals each side of the corridor straight from the arc end to
// the north exit corner.
W_WChb.Add(new CFData.HitBoxT(Spts[Spts.Length-1],Npts[0]));
W_EChb.Add(new CFData.HitBoxT(Npts[1],Spts[0]));
W_WOhb.Add(new CFData.HitBoxT(Wpts1[0],Wpts1[1]));
W_WOhb.Add(new CFData.HitBoxT(Wpts2[0],Wpts2[1]));
W_EOhb.Add(new CFData.HitBoxT(Epts1[0],Epts1[1]));
W_EOhb.Add(new CFData.HitBoxT(Epts2[0],Epts2[1]));
// Open-variant walls: branch edges plus the short pieces joining the arc end to the branch and the
// branch to the north exit.
W_WOhb.Add(new CFData.HitBoxT(Spts[Spts.Length-1],Wpts1[0]));
W_WOhb.Add(new CFData.HitBoxT(Wpts2[1],Npts[0]));
W_EOhb.Add(new CFData.HitBoxT(Epts2[1],Spts[0]));
W_EOhb.Add(new CFData.HitBoxT(Npts[1],Epts1[0]));
// Opening segments across the far end of each branch and across the north exit; PosOk offers them
// as the three connections.
E_Whb=new CFData.HitBoxT(Wpts1[1],Wpts2[0]);
E_Ehb=new CFData.HitBoxT(Epts1[1],Epts2[0]);
E_Nhb=new CFData.HitBoxT(Npts[0],Npts[1]);
// Registers each opening width with the base class together with this class's rarity.
REData.Segment.AddRandW(E_Whb.w(),TSeg.Rarity());
REData.Segment.AddRandW(E_Ehb.w(),TSeg.Rarity());
REData.Segment.AddRandW(E_Nhb.w(),TSeg.Rarity());
GData.vec2f[] MapPts;
// Closed map outline of 8 points; MapPts[7] repeats MapPts[0].
MapPts=new GData.vec2f[5+2+1];
MapPts[3]=new vec2f(0.0f,(float)CW);
// The slope from the top of the circle is the larger of -tan(APCP) and the slope toward the west
// branch end, so MapPts[2] above that end stays on or above the line to it.
double Slope=PABCSystem.PABCSystem.Max(-PABCSystem.PABCSystem.Tan(APCP),(CW-Wpts1[1].Y)/Wpts1[1].X);
MapPts[2]=new vec2f(Wpts2[0].X,(float)(CW-Wpts2[0].X*Slope));
MapPts[4]=new vec2f(-MapPts[2].X,MapPts[2].Y);
MapPts[1]=Wpts2[0];
MapPts[5]=new vec2f(-MapPts[1].X,MapPts[1].Y);
MapPts[0]=Npts[0];
MapPts[6]=Npts[1];
MapPts[7]=MapPts[0];
// Outline shrunk by 0.99; PosOk shrinks it once more before placement checks.
StMapHB=MapPts.PTHB().Mlt(0.99f);
GData.Tvec3d[] FloorM = new Tvec3d[Spts.Length+2];
GData.Tvec3d[] FloorW = new Tvec3d[4];
GData.Tvec3d[] FloorE = new Tvec3d[4];
int Idx;
int Cell;
GData.vec2f Min;
GData.vec2f Max;
GData.vec2f Size;
Idx=0;

Min=Spts[0];
Max=Spts[0];
// Fills the corridor-and-circle floor polygon (arc points then north corners, 65 vertices) and
// grows a bounding box that the two branch loops below extend.
foreach (var Pt in Spts.Concat(Npts))
{
 FloorM[Idx]=new Tvec3d(Pt.X,Pt.Y,0.0d,0.0f,0.0f);
 
 if (Pt.X<Min.X)
  Min.X=Pt.X;
 
 if (Pt.X>Max.X)
  Max.X=Pt.X;
 
 if (Pt.Y<Min.Y)
  Min.Y=Pt.Y;
 
 if (Pt.Y>Max.Y)
  Max.Y=Pt.Y;
 
 Idx++;
}
Idx=0;

foreach (var Pt in Wpts1.Concat(Wpts2))
{
 FloorW[Idx]=new Tvec3d(Pt.X,Pt.Y,0.0d,0.0f,0.0f);
 
 if (Pt.X<Min.X)
  Min.X=Pt.X;
 
 if (Pt.X>Max.X)
  Max.X=Pt.X;
 
 if (Pt.Y<Min.Y)
  Min.Y=Pt.Y;
 
 if (Pt.Y>Max.Y)
  Max.Y=Pt.Y;
 
 Idx++;
}
Idx=0;

foreach (var Pt in Epts1.Concat(Epts2))
{
 FloorE[Idx]=new Tvec3d(Pt.X,Pt.Y,0.0d,0.0f,0.0f);
 
 if (Pt.X<Min.X)
  Min.X=Pt.X;
 
 if (Pt.X>Max.X)
  Max.X=Pt.X;
 
 if (Pt.Y<Min.Y)
  Min.Y=Pt.Y;
 
 if (Pt.Y>Max.Y)
  Max.Y=Pt.Y;
 
 Idx++;
}
Size=Max-Min;
Cell=256;
// Texture size in cells, rounded up to a multiple of 4; e.g. a span of 22500 gives
// ceil(22500/4/256)=22, shifted to 88.
TexSize=new vec2i((PABCSystem.PABCSystem.Ceil(Size.X/4.0f/Cell)<<2),(PABCSystem.PABCSystem.Ceil(Size.Y/4.0f/Cell)<<2));
foreach (var I in PABCSystem.PABCSystem.Range(0,(FloorM.Length-1)))
{
 // Texture coordinates place each vertex by its offset from Min in units of the whole texture, so
 // all three floor pieces share one continuous mapping.
 FloorM[I].TX=(float)((FloorM[I].X-Min.X)/TexSize.X/Cell);
 FloorM[I].TY=(float)((FloorM[I].Y-Min.Y)/TexSize.Y/Cell);
}
foreach (var I in PABCSystem.PABCSystem.Range(0,3))
{
 FloorW[I].TX=(float)((FloorW[I].X-Min.X)/TexSize.X/Cell);
 FloorW[I].TY=(float)((FloorW[I].Y-Min.Y)/TexSize.Y/Cell);
 FloorE[I].TX=(float)((FloorE[I].X-Min.X)/TexSize.X/Cell);
 FloorE[I].TY=(float)((FloorE[I].Y-Min.Y)/TexSize.Y/Cell);
}
GData.Texture FloorTex = TCData.RTG.NextFloor((uint)TexSize.X,(uint)TexSize.Y);
F_Wdo=new glTObject(OpenGL.OpenGL.GL_QUADS,FloorTex,FloorW);
F_Edo=new glTObject(OpenGL.OpenGL.GL_QUADS,FloorTex,FloorE);
F_Mdo=new glTObject(OpenGL.OpenGL.GL_POLYGON,FloorTex,FloorM);
double TexStart;
double TexEnd;
GData.Texture WallTex;
TexStart=0.0d;
TexEnd=0.0d;
WallTex=TCData.RTG.NextWall(128,128);
// Both east wall variants start at texture offset 0, so either can replace the other; the west
// variants start at the TexEnd left after the arc walls.
W_ECdo=HBTDOReverse(TexStart,ref TexEnd,WallTex,W_EChb);
W_EOdo=HBTDOReverse(TexStart,ref TexEnd,WallTex,W_EOhb);
W_Sdo=HBTDO(TexStart,ref TexEnd,WallTex,W_Shb);
TexStart=TexEnd;
W_WCdo=HBTDOReverse(TexStart,ref TexEnd,WallTex,W_WChb);
W_WOdo=HBTDOReverse(TexStart,ref TexEnd,WallTex,W_WOhb);
GData.vec3d[] MapVerts = MapPts.ToVec3dArr();
MapDrawObj1=new glCObject(OpenGL.OpenGL.GL_POLYGON,0.5f,0.5f,0.5f,1.0f,MapVerts);
}

/// <summary>
/// Looks up this class's entry in the base class rarity table under the same key as Name.
/// </summary>
public static int Rarity()
{
return REData.Segment.StRarity["GA.TSeg"];
}

public static bool RarityOk()
{
// Passes with chance 1/Rarity when Random returns values in [0,1); e.g. rarity 4 passes for draws
// below 0.25, and a rarity of 1 or less always passes.
return PABCSystem.PABCSystem.Random()*Rarity()<1.0f;
}

public static bool PosOk(ref REData.ConnectionT nC)
{
// Only a single level is allowed for this room.
Pre.ZMin=0;
Pre.ZMax=0;
REData.ConnectionT[] Conns = new REData.ConnectionT[3];
// Connection order west, north, east matches the labels the constructor gives to
// Connections[0..2].
Conns[0]=new REData.ConnectionT(0,E_Whb,null,null);
Conns[1]=new REData.ConnectionT(0,E_Nhb,null,null);
Conns[2]=new REData.ConnectionT(0,E_Ehb,null,null);
return REData.Segment.PreInit(ref Pre,nC.Whose.DangeonIn,nC,Conns.ToList(),StMapHB.ToList().Mlt(0.99f));
}

public TSeg(ref REData.ConnectionT nC)
{
init();
Wc=true;
Ec=true;
// Starts with both branches open: arc walls plus both open wall sets.
Init(ref Pre,ref nC,W_Shb.Concat(W_EOhb).Concat(W_WOhb),3,1);
Connections[0].lbl=0;
Connections[1].lbl=1;
Connections[2].lbl=2;
// DrawObj starts with the open branch walls and all three floor pieces; CloseWay swaps them.
DrawObj=W_WOdo.Concat(W_Sdo).Concat(W_EOdo);
DrawObj.Add(F_Wdo);
DrawObj.Add(F_Mdo);
DrawObj.Add(F_Edo);
MapDrawObj.Add(MapDrawObj1);
}

public override void CloseWay(REData.ConnectionT C)
{
// The connection is removed before the label is checked, so an unknown label still loses it.
if (!Connections.Remove(C))
 throw new System.ArgumentException("No such connection of this room");
switch (C.lbl)
{
 case 1:
 {
  // Moves the north opening into room-local coordinates by subtracting the position and undoing
  // rot, then spans it with a WPWTex quad one level (1500 units) tall at the connection's height
  // relative to the room.
  CFData.HitBoxT HB=C.HB.sub(new GData.vec2f((float)X,(float)Y)).Rotate(-rot);
  DrawObj.Add(new glTObject(OpenGL.OpenGL.GL_QUADS,REData.Segment.WPWTex,new GData.Tvec3d[]
  {
   new GData.Tvec3d(HB.p1.X,HB.p1.Y,(C.Z-Z-1)*1500,0.0f,0.0f),
   new GData.Tvec3d(HB.p2.X,HB.p2.Y,(C.Z-Z-1)*1500,1.0f,0.0f),
   new GData.Tvec3d(HB.p2.X,HB.p2.Y,(C.Z-Z)*1500,1.0f,1.0f),
   new GData.Tvec3d(HB.p1.X,HB.p1.Y,(C.Z-Z)*1500,0.0f,1.0f)
  }));
  WallHitBox.Add(C.HB.sub(new GData.vec2f((float)X,(float)Y)));
  break;
 }
 case 0:
  Wc=false;
  DrawObj.Remove(F_Wdo);
  foreach (var O in W_WOdo)
   DrawObj.Remove(O);
  foreach (var O in W_WCdo)
   DrawObj.Add(O);
  // Rebuilds the wall hitboxes from scratch, keeping the east side as it currently is.
  WallHitBox=W_Shb.Concat(Ec ? W_EOhb : W_EChb).Concat(W_WChb).Rotate(rot);
  break;
 case 2:
  Ec=false;
  DrawObj.Remove(F_Edo);
  foreach (var O in W_EOdo)
   DrawObj.Remove(O);
  foreach (var O in W_ECdo)
   DrawObj.Add(O);
  WallHitBox=W_Shb.Concat(W_EChb).Concat(Wc ? W_WOhb : W_WChb).Rotate(rot);
  break;
}
}

public override string ClassName()
{
return "GA.TSeg";
}

protected internal TSeg()
{
init();
}

static TSeg()
{
// Static struct fields need their init() before Init or PosOk touch them.
Pre.init();
TexSize.init();
E_Nhb.init();
E_Whb.init();
E_Ehb.init();
MapDrawObj1.init();
}

}
/// <summary>
/// Square room of side TW, open along Y=0, with a single entrance whose width is taken from the
/// connection it is attached to.
/// </summary>
public sealed class Treasury : REData.Segment
{
internal static int TW;
internal static ushort MinW;
internal static REData.SegmentPreData Pre;
internal static GData.vec2f[] pts;
internal static double w;
internal static GData.Texture WTex;
internal static CFData.HitBoxT E_Shb;
internal static System.Collections.Generic.List<CFData.HitBoxT> W_Nhb;
internal static System.Collections.Generic.List<CFData.HitBoxT> StMapHB;
internal static System.Collections.Generic.List<glObjectData.glObject> StDrawObjs;
internal static glObjectData.glCObject MapDrawObj1;
public const string Name="GA.Treasury";
public void init()
{
 }

internal static void Init()
{
 double TexOff=0.0d;
pts=new vec2f[4];
// Corners run (-TW/2,0), (-TW/2,-TW), (TW/2,-TW), (TW/2,0); the side between the last and first is
// the open one.
pts[0]=new vec2f((-TW/2.0f),0.0f);
pts[1]=new vec2f((-TW/2.0f),(-TW));
pts[2]=new vec2f((TW/2.0f),(-TW));
pts[3]=new vec2f((TW/2.0f),0.0f);
W_Nhb=pts.PTHB();
StMapHB=W_Nhb.ToList();
StMapHB.Capacity=4;
// The map outline adds the open side back to close the square.
StMapHB.Add(new CFData.HitBoxT(pts[3],pts[0]));
WTex=TCData.RTG.NextWall(128,128);
StDrawObjs=HBTDO(0.0d,ref TexOff,WTex,W_Nhb);
StDrawObjs.Capacity=4;
StDrawObjs.Add(new glTObject(OpenGL.OpenGL.GL_QUADS,TCData.RTG.NextFloor(128,128),PABCSystem_implementation______.PABCSystem_implementation______.ConvertAll<GData.vec2f, GData.Tvec3d>(pts,new System.Func<GData.vec2f, GData.Tvec3d>(P=>
new GData.Tvec3d(P.X,P.Y,0.0d,(P.X-pts[0].X)/TW,(P.Y-pts[0].Y)/TW)))));
MapDrawObj1=new glCObject(OpenGL.OpenGL.GL_QUADS,1.0f,0.84313726f,0.0f,1.0f,pts.ToVec3dArr());
}

public static int Rarity()
{
return REData.Segment.StRarity["GA.Treasury"];
}

public static bool RarityOk()
{
return PABCSystem.PABCSystem.Random()*Rarity()<1.0f;
}

public static bool PosOk(ref REData.ConnectionT nC)
{
bool Ok;
// Rejects connections narrower than MinW (3750 for TW=7500).
if (nC.w<MinW)
 {
 Ok=false;
}
else
 {
 // Sets the static half-width w and entrance E_Shb for the constructor; e.g. a 5000-wide
 // connection gives an entrance from (2500,0) to (-2500,0).
 w=nC.HB.w()/2.0d;
 E_Shb=new CFData.HitBoxT(new GData.vec2f((float)w,0.0f),new GData.vec2f((float)(-w),0.0f));
 Pre.ZMin=0;
 Pre.ZMax=0;
 Ok=REData.Segment.PreInit(ref Pre,nC.Whose.DangeonIn,nC,PABCSystem.PABCSystem.Lst<REData.ConnectionT>(new REData.ConnectionT(0,E_Shb,null,null)),0,StMapHB.ToList().Mlt(0.99f));
}
return Ok;
}

public Treasury(ref REData.ConnectionT nC)
{
init();
System.Collections.Generic.List<CFData.HitBoxT> Walls;
Walls=W_Nhb.ToList();
Walls.Capacity=5;
// Two stub walls fill the open side between the square's corners and the entrance ends at ±w.
Walls.Add(new CFData.HitBoxT(pts[3],new GData.vec2f((float)(w),0.0f)));
Walls.Add(new CFData.HitBoxT(new GData.vec2f((float)(-w),0.0f),pts[0]));
Init(ref Pre,ref nC,Walls,3,1);
DrawObj=StDrawObjs.ToList();
DrawObj.Capacity=5;
// Wall quads for the stubs are built in local coordinates by rotating by -rot.
DrawObj.Add(new glTObject(Walls[3].Rotate(-rot),WTex));
DrawObj.Add(new glTObject(Walls[4].Rotate(-rot),WTex));
MapDrawObj.Add(MapDrawObj1);
}

public override void CloseWay(REData.ConnectionT C)
{
// Throws ArgumentException in both branches; a matching connection is removed first.
if (!Connections.Remove(C))
 {
 throw new System.ArgumentException("No such connection of this room");
}
 else
 {
 throw new System.ArgumentException("Этого не должно было случиться...");
}
}

public override string ClassName()
{
return "GA.Treasury";
}

protected internal Treasury()
{
init();
}

static Treasury()
{
TW=7500;
// MinW is half of TW, rounded.
MinW=(ushort)PABCSystem.PABCSystem.Round(TW/2.0d);
Pre.init();
E_Shb.init();
MapDrawObj1.init();
}

}
/// <summary>
/// Placement-only piece: Init builds nothing and PosOk offers two connections with empty hitboxes
/// on a single level.
/// </summary>
public sealed class StairTube : REData.Segment
{
internal const int TW=1500;
internal static REData.SegmentPreData Pre;
internal static System.Collections.Generic.List<CFData.HitBoxT> StMapHB;
internal static glObjectData.glCObject MapDrawObj1;
internal static glObjectData.glObject F_do;
internal static System.Collections.Generic.List<glObjectData.glObject> W_do;
public const string Name="GA.StairTube";
public void init()
{
 }

internal static void Init()
{
}

public static int Rarity()
{
return REData.Segment.StRarity["GA.StairTube"];
}

public static bool RarityOk()
{
return PABCSystem.PABCSystem.Random()*Rarity()<1.0f;
}

public static bool PosOk(ref REData.ConnectionT nC)
{
Pre.ZMin=0;
Pre.ZMax=0;
return REData.Segment.PreInit(ref Pre,nC.Whose.DangeonIn,nC,PABCSystem.PABCSystem.Lst<REData.ConnectionT>(new REData.ConnectionT(0,CFData.HitBoxT.Empty,null,null),new REData.ConnectionT(0,CFData.HitBoxT.Empty,null,null)),0,StMapHB.ToList().Mlt(0.99f));
}

public override string ClassName()
{
return "GA.StairTube";
}

protected internal StairTube()
{
init();
}

static StairTube()
{
Pre.init();
MapDrawObj1.init();
}

}
}
