/*
 * Builds and manages a square dungeon room with a short, narrowing doorway on each of its four
 * sides. The static Init computes the geometry once, in units scaled by 1500, and stores hitboxes,
 * textured draw objects and minimap shapes in static fields that every Hall shares. PosOk fills
 * the static Pre for a candidate placement. The constructor then hands that same Pre to the base
 * Init, so PosOk is expected to run first. CloseWay later seals one doorway by swapping its open
 * wall pieces for a straight wall.
 */
namespace RData
{
  using System.Linq;
  using System.Collections.Generic;

  using GData;
  using CFData;
  using glObjectData;

  using PT = System.Tuple<bool, bool, bool, bool>;
  using REData;
  
  using CFData_implementation______;
  using PABCSystem_implementation______;
  using TCData;
  using PABCSystem;
  using System;
  
  
  public sealed class Hall : Segment
  {
    // Данные для предобработки
    internal static SegmentPreData Pre;
    /// <summary>
    /// Room width in grid units. With the 1500 scale the square spans ±4.5*1500 = ±6750 on each
    /// axis.
    /// </summary>
    internal static int TW = 9;
    /// <summary>
    /// Wall hitboxes for each side, with the doorway open (O lists) or fully walled (C lists).
    /// CloseWay picks one of the two for each side.
    /// </summary>
    internal static List<HitBoxT> W_NOhb, W_EOhb, W_SOhb, W_WOhb;
    internal static List<HitBoxT> W_NChb, W_EChb, W_SChb, W_WChb;
    /// <summary>
    /// Exit hitboxes, one across the outer end of each doorway.
    /// </summary>
    internal static HitBoxT E_Nhb, E_Shb, E_Whb, E_Ehb;
    /// <summary>
    /// Square perimeter from corner to corner, without the doorway stubs. PosOk passes a copy of it
    /// to PreInit.
    /// </summary>
    internal static List<HitBoxT> StMapHB;
    // Вершины
    internal static Tvec3d[] F_pts, W_ENpts, W_ESpts, W_WNpts, W_WSpts;
    // Данные для рисования
    internal static glTObject F_Mdo;
    internal static glObject F_Ndo, F_Edo, F_Sdo, F_Wdo;
    internal static List<glObject> W_NOdo, W_EOdo, W_SOdo, W_WOdo;
    internal static glObject W_NCdo, W_ECdo, W_SCdo, W_WCdo;

    internal static glCObject M_Mdo, M_Ndo, M_Edo, M_Sdo, M_Wdo;

    
    // Состояние проходов
    internal bool cN, cE, cS, cW;
    
    public const string Name = "GA.Hall";

    public void init(){}
    
    internal static void Init()
    {
      // Each doorway jamb is two points. The opening is 2 units wide at the wall and narrows to 1
      // unit one unit outside it. For example, nDoorW runs from (-1500,-6750) to (-750,-8250).
      var
        nDoorW = new vec2f[] { new vec2f(-1f, -0.5f * TW), new vec2f(-0.5f, -(0.5f * TW + 1)) }.Mlt(1500f);
      var nDoorE = new vec2f[] { new vec2f(0.5f, -(0.5f * TW + 1)), new vec2f(1f, -0.5f * TW) }.Mlt(1500f);
      var neCorner = new vec2f[] { new vec2f(0.5f * TW, -0.5f * TW) }.Mlt(1500f);
      var eDoorN = new vec2f[] { new vec2f(0.5f * TW, -1), new vec2f(0.5f * TW + 1, -0.5f) }.Mlt(1500f);
      var eDoorS = new vec2f[] { new vec2f(0.5f * TW + 1, 0.5f), new vec2f(0.5f * TW, 1) }.Mlt(1500f);
      var seCorner = new vec2f[] { new vec2f(0.5f * TW, 0.5f * TW) }.Mlt(1500f);
      var sDoorE = new vec2f[] { new vec2f(1f, 0.5f * TW), new vec2f(0.5f, 0.5f * TW + 1) }.Mlt(1500f);
      var sDoorW = new vec2f[] { new vec2f(-0.5f, 0.5f * TW + 1), new vec2f(-1f, 0.5f * TW) }.Mlt(1500f);
      var swCorner = new vec2f[] { new vec2f(-0.5f * TW, 0.5f * TW) }.Mlt(1500f);
      var wDoorS = new vec2f[] { new vec2f(-0.5f * TW, 1), new vec2f(-(0.5f * TW + 1), 0.5f) }.Mlt(1500f);
      var wDoorN = new vec2f[] { new vec2f(-(0.5f * TW + 1), -0.5f), new vec2f(-0.5f * TW, -1) }.Mlt(1500f);
      var nwCorner = new vec2f[] { new vec2f(-0.5f * TW, -0.5f * TW) }.Mlt(1500f);
      // Хитбоксы стен
      W_NOhb = (nwCorner.Concat(nDoorW).PTHB()).Concat((nDoorE.Concat(neCorner).PTHB()));
      W_EOhb = (neCorner.Concat(eDoorN).PTHB()).Concat((eDoorS.Concat(seCorner).PTHB()));
      W_SOhb = (seCorner.Concat(sDoorE).PTHB()).Concat((sDoorW.Concat(swCorner).PTHB()));
      W_WOhb = (swCorner.Concat(wDoorS).PTHB()).Concat((wDoorN.Concat(nwCorner).PTHB()));
      
      W_NChb = nwCorner.Concat(neCorner).PTHB();
      W_EChb = neCorner.Concat(seCorner).PTHB();
      W_SChb = seCorner.Concat(swCorner).PTHB();
      W_WChb = swCorner.Concat(nwCorner).PTHB();
      // Хитбоксы выходов
      E_Nhb = new HitBoxT(nDoorW[1], nDoorE[0]);
      Segment.AddRandW(E_Nhb.w(), Rarity());
      E_Ehb = new HitBoxT(eDoorN[1], eDoorS[0]);
      Segment.AddRandW(E_Ehb.w(), Rarity());
      E_Shb = new HitBoxT(sDoorE[1], sDoorW[0]);
      Segment.AddRandW(E_Shb.w(), Rarity());
      E_Whb = new HitBoxT(wDoorS[1], wDoorN[0]);
      Segment.AddRandW(E_Whb.w(), Rarity());

      StMapHB = PABCSystem.Lst(new HitBoxT[] { new(neCorner[0], seCorner[0]), new(seCorner[0], swCorner[0]), new(swCorner[0], nwCorner[0]), new(nwCorner[0], neCorner[0]) });
      
      // Вершины модели и хитбоксов пола
      var
        Fpts = (neCorner.Concat(seCorner)).Concat(swCorner).Concat(nwCorner).ToVec3dArr();
      var WN = (nDoorW.Concat(nDoorE)).ToVec3dArr();
      var WE = (eDoorN.Concat(eDoorS)).ToVec3dArr();
      var WS = (sDoorE.Concat(sDoorW)).ToVec3dArr();
      var WW = (wDoorS.Concat(wDoorN)).ToVec3dArr();
      var fT = RTG.NextFloor((uint)(32 * TW), (uint)(32 * TW));
      var wT1 = RTG.NextWall(128, 128);
      var wT2 = RTG.NextWall(128, 128);
      var wT3 = RTG.NextWall(128, 128);
      var wT4 = RTG.NextWall(128, 128);
      // A local, separate from the cW field. It is passed by ref to every wall call, so each call
      // starts from whatever value the previous call left in it.
      double cW = default;
      // Объекты для рисования
      F_Mdo = new glTObject(OpenGL.OpenGL.GL_QUADS, fT, Fpts.ConvertAll(a => new Tvec3d(a.X, a.Y, a.Z, (float)(a.X / TW / 1500), (float)(a.Y / TW / 1500))));
      F_Ndo = new glTObject(OpenGL.OpenGL.GL_QUADS, fT, WN.ConvertAll(a => new Tvec3d(a.X, a.Y, a.Z, (float)(a.X / TW / 1500), (float)(a.Y / TW / 1500))));
      F_Edo = new glTObject(OpenGL.OpenGL.GL_QUADS, fT, WE.ConvertAll(a => new Tvec3d(a.X, a.Y, a.Z, (float)(a.X / TW / 1500), (float)(a.Y / TW / 1500))));
      F_Sdo = new glTObject(OpenGL.OpenGL.GL_QUADS, fT, WS.ConvertAll(a => new Tvec3d(a.X, a.Y, a.Z, (float)(a.X / TW / 1500), (float)(a.Y / TW / 1500))));
      F_Wdo = new glTObject(OpenGL.OpenGL.GL_QUADS, fT, WW.ConvertAll(a => new Tvec3d(a.X, a.Y, a.Z, (float)(a.X / TW / 1500), (float)(a.Y / TW / 1500))));
      // Both wall pieces next to a corner share one texture. For example, wT1 is used on both
      // sides of the north-east corner.
      W_NOdo = glObjectData.HBTDO(0, ref cW, wT4, nwCorner.Concat(nDoorW).PTHB()).Concat(glObjectData.HBTDOReverse(0, ref cW, wT1, nDoorE.Concat(neCorner).PTHB()));
      W_EOdo = glObjectData.HBTDO(0, ref cW, wT1, neCorner.Concat(eDoorN).PTHB()).Concat(glObjectData.HBTDOReverse(0, ref cW, wT2, eDoorS.Concat(seCorner).PTHB()));
      W_SOdo = glObjectData.HBTDO(0, ref cW, wT2, seCorner.Concat(sDoorE).PTHB()).Concat(glObjectData.HBTDOReverse(0, ref cW, wT3, sDoorW.Concat(swCorner).PTHB()));
      W_WOdo = glObjectData.HBTDO(0, ref cW, wT3, swCorner.Concat(wDoorS).PTHB()).Concat(glObjectData.HBTDOReverse(0, ref cW, wT4, wDoorN.Concat(nwCorner).PTHB()));
      // Each closed wall is one straight segment, so First takes its single draw object.
      W_NCdo = glObjectData.HBTDO(0, ref cW, wT4, nwCorner.Concat(neCorner).PTHB()).First();
      W_ECdo = glObjectData.HBTDO(0, ref cW, wT1, neCorner.Concat(seCorner).PTHB()).First();
      W_SCdo = glObjectData.HBTDO(0, ref cW, wT2, seCorner.Concat(swCorner).PTHB()).First();
      W_WCdo = glObjectData.HBTDO(0, ref cW, wT3, swCorner.Concat(nwCorner).PTHB()).First();
      // Объекты для миникарты
      M_Mdo = new(7, 0.5f, 0.5f, 0.5f, 1, Fpts);
      M_Ndo = new(7, 0.5f, 0.5f, 0.5f, 1, WN);
      M_Edo = new(7, 0.5f, 0.5f, 0.5f, 1, WE);
      M_Sdo = new(7, 0.5f, 0.5f, 0.5f, 1, WS);
      M_Wdo = new(7, 0.5f, 0.5f, 0.5f, 1, WW);
    }
    
    public static int Rarity() => Segment.StRarity["GA.Hall"];
    /// <summary>
    /// Passes with probability 1/Rarity when Random yields values in [0,1). For example, with
    /// Rarity 4 it passes when Random is below 0.25.
    /// </summary>
    public static bool RarityOk() => PABCSystem.Random() * Rarity() < 1;

    /// <summary>
    /// Sets the vertical range to zero, then asks PreInit whether the hall fits at nC. It offers
    /// the exits in north, east, south, west order and passes new lists made by ToList.
    /// </summary>
    public static bool PosOk(ref ConnectionT nC)
    {
      Pre.ZMin = 0;
      Pre.ZMax = 0;
      return Segment.PreInit(ref Pre, nC.Whose.DangeonIn, nC, new ConnectionT[] { new(0, E_Nhb), new(0, E_Ehb), new(0, E_Shb), new(0, E_Whb) }.ToList(), StMapHB.ToList());
    }
    /// <summary>
    /// Runs only init, so no connections, hitboxes or draw objects are set up.
    /// </summary>
    protected internal Hall() => init();
    public Hall(ref ConnectionT nC)
    {
      init();
      // All four passages start open.
      var pt = new PT(true, true, true, true);
      cN = pt.Item1;
      cE = pt.Item2;
      cS = pt.Item3;
      cW = pt.Item4;
      // The base Init takes the Pre left by the latest PosOk call. The starting wall hitboxes are
      // all four open lists.
      Init(ref Pre, ref nC, W_NOhb.Concat(W_EOhb).Concat(W_SOhb).Concat(W_WOhb), 21, 5);
      // These labels are what CloseWay switches on: 0 north, 1 east, 2 south, 3 west.
      for (byte i = 0; i <= 3; i++)
        Connections[i].lbl = i;
      // The objects added here are the static instances, so every Hall draws the same ones.
      DrawObj.Add(F_Mdo); DrawObj.Add(F_Ndo); DrawObj.Add(F_Edo); DrawObj.Add(F_Wdo); DrawObj.Add(F_Sdo);
      DrawObj.AddRange(W_NOdo); DrawObj.AddRange(W_EOdo); DrawObj.AddRange(W_SOdo); DrawObj.AddRange(W_WOdo);
      MapDrawObj.Add(M_Mdo); MapDrawObj.Add(M_Ndo); MapDrawObj.Add(M_Edo); MapDrawObj.Add(M_Sdo); MapDrawObj.Add(M_Wdo);
      
      // Each hall is created with one Slime placed at vec2f.Empty.
      Entities.Add(new EData.Slime(5, vec2f.Empty, this));
    }
    
    public override void CloseWay(ConnectionT C)
    {
      // Closing the same connection twice throws here. A label outside 0..3 still removes the
      // connection but changes no walls.
      if (!Connections.Remove(C))
        throw new ArgumentException("No such connection of this room");
      switch ((byte)C.lbl)
      {
        case 0:
          cN = false;
          // The hitboxes are rebuilt from all four flags so that sides closed earlier stay closed.
          // Rotate(rot) is applied because the static lists are in unrotated room coordinates.
          WallHitBox = (!cN ? W_NChb : W_NOhb).Concat(!cE ? W_EChb : W_EOhb).Concat(!cS ? W_SChb : W_SOhb).Concat(!cW ? W_WChb : W_WOhb).Rotate(rot);
          // The open wall pieces are swapped for the straight wall. The doorway floor and its
          // minimap stub are removed so nothing is drawn past the new wall.
          DrawObj.RemoveRange(W_NOdo);
          DrawObj.Add(W_NCdo);
          DrawObj.Remove(F_Ndo);
          MapDrawObj.Remove(M_Ndo);
          break;
        case 1:
          cE = false;
          WallHitBox = (!cN ? W_NChb : W_NOhb).Concat(!cE ? W_EChb : W_EOhb).Concat(!cS ? W_SChb : W_SOhb).Concat(!cW ? W_WChb : W_WOhb).Rotate(rot);
          DrawObj.RemoveRange(W_EOdo);
          DrawObj.Add(W_ECdo);
          DrawObj.Remove(F_Edo);
          MapDrawObj.Remove(M_Edo);
          break;
        case 2:
          cS = false;
          WallHitBox = (!cN ? W_NChb : W_NOhb).Concat(!cE ? W_EChb : W_EOhb).Concat(!cS ? W_SChb : W_SOhb).Concat(!cW ? W_WChb : W_WOhb).Rotate(rot);
          DrawObj.RemoveRange(W_SOdo);
          DrawObj.Add(W_SCdo);
          DrawObj.Remove(F_Sdo);
          MapDrawObj.Remove(M_Sdo);
          break;
        case 3:
          cW = false;
          WallHitBox = (!cN ? W_NChb : W_NOhb).Concat(!cE ? W_EChb : W_EOhb).Concat(!cS ? W_SChb : W_SOhb).Concat(!cW ? W_WChb : W_WOhb).Rotate(rot);
          DrawObj.RemoveRange(W_WOdo);
          DrawObj.Add(W_WCdo);
          DrawObj.Remove(F_Wdo);
          MapDrawObj.Remove(M_Wdo);
          break;
      }
    }
    /// <summary>
    /// Returns the same string as the Name constant.
    /// </summary>
    public override string ClassName()
    {
      string res = "";
      res = "GA.Hall";
      return res;
    }
  }
}
