/*
 * Builds a canal segment: a channel of width TW that joins a free connection either to a suitable
 * free connection of a nearby segment or to a newly made one, and may rise or fall one level along
 * a ramp. The static PosOk does all the placement work and leaves its results in the static fields
 * Pre, CF2, Epr, Wpr and dZ. The constructor reads those statics, so it must run right after PosOk
 * on the same connection and before any other PosOk call. It builds the walls, the floor and map
 * polygons and the connection links. GetFloor then uses the ramp lines the constructor cached to
 * give the floor height under the camera.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using glObjectData;
using CFData;
using CFData_implementation______;
using RData;
using REData;
using GData;
using PABCSystem;
using PABCSystem_implementation______;
using TCData;

namespace RData
{
    public sealed class Canal : Segment
    {
        /// <summary>
        /// Placement results handed from PosOk to the constructor. Pre is the pre-init data and CF2
        /// the far connection. Epr and Wpr are each wall's four points, relative to the centre of
        /// the near connection, and dZ is the level change.
        /// </summary>
        internal static SegmentPreData Pre;
        internal static ConnectionT CF2;
        internal static vec2f[] Epr, Wpr;
        internal static Int16 dZ;

        public void init()
        {
            HB1.init();
            HB2.init();
            p1.init();
            p2.init();
            LD1.init();
            LD2.init();
        }

        /// <summary>
        /// Copied from dZ. HB1, HB2, p1, p2, LD1, LD2 and SlopeA are set only when it is non-zero;
        /// at zero, GetFloor returns default floor data.
        /// </summary>
        internal Int16 nZ;
        internal HitBoxT HB1, HB2;
        internal vec2f p1, p2;
        internal SLine LD1, LD2;
        internal Single SlopeA;
        /// <summary>
        /// TW is the channel width across the middle. CL is both the height of one level and how
        /// far the narrowed cross-sections sit in from each end. ML is the shortest allowed span
        /// between the two connection centres.
        /// </summary>
        internal const Double TW = 3750;
        internal const Int32 CL = 1500,
                             ML = 10500;
        internal const Int32 TexW = 128;

        public const String Name = "GA.Canal";
        public static Int32 Rarity()
        {
            return StRarity[Name];
        }
        public static Boolean RarityOk()
        {
            // Passes with chance 1/Rarity(): a rarity of 4 needs Random() below 0.25, and a rarity
            // of 1 or less always passes.
            return PABCSystem.PABCSystem.Random() * Rarity() < 1;
        }
        public static Boolean PosOk(ref ConnectionT nC)
        {
            Boolean Result = false;
            vec2f p = default, pe = default;
            HitBoxT rez = default, RZ = default;
            vec3i r = default;
            p.init();
            pe.init();
            rez.init();

            // A canal never starts from another canal's connection.
            if ((nC.Whose.ClassName()=="GA.Canal"))
                return Result;

            p = nC.Senter();
            dZ = (Int16)(PABCSystem.PABCSystem.Random(-1, 1));
            Double L, Ly, Lx;
            // L runs from -ML to -(ML+7*CL), that is from -10500 to -21000; Random() of 0.5 gives
            // -15750. The point (Ly, L) is turned by the connection's rotation and moved to its
            // centre to give the far end pe.
            L = -ML - PABCSystem.PABCSystem.Random() * 7 * CL; Ly = L * PABCSystem.PABCSystem.Sin(CFData.CFData.Rand(PABCSystem.PABCSystem.PI / 6)*PABCSystem.PABCSystem.Cos(PABCSystem.PABCSystem.Random() * PABCSystem.PABCSystem.PI));
            pe = new vec2f((Single)Ly, (Single)L).Rotate((Single)nC.rot()) + p;
            Lx = pe.X;
            Ly = pe.Y;
            var D = nC.Whose.DangeonIn;

            List<Segment> Mrs = new List<Segment>();
            List<ConnectionT> Mr = new List<ConnectionT>();
            // Scans the 3x3 block of regions around the far end, dZ levels from the connection's,
            // for free connections of other segments.
            foreach (int x in PABCSystem.PABCSystem.Bw(-1, 1))
            {
                foreach (int y in PABCSystem.PABCSystem.Bw(-1, 1))
                {
                    r.init();
                    r = new vec3i(PABCSystem.PABCSystem.Round(Lx / (UInt32)(D.RegW)) + x, PABCSystem.PABCSystem.Round(Ly / (UInt32)(D.RegW)) + y, nC.Z + dZ);
                    if (!D.Regs.ContainsKey(r))
                        continue;
                    // Mrs makes sure each segment is examined only once, even when it is listed in
                    // several of the scanned regions.
                    foreach (Segment s in D.Regs[r])
                        if (!Mrs.Contains(s))
                        {
                            Mrs.Add(s);
                            foreach (ConnectionT c in s.Connections)
                                if (c != nC)
                                    if (c.ConTo == null)
                                    {
                                        RZ.init();
                                        RZ = new HitBoxT(nC.HB.Senter(), c.HB.Senter());
                                        // A candidate is kept only if the sine of nC's angle to
                                        // the joining line exceeds 0.86 and the sine of the
                                        // candidate's angle is below -0.86. That puts each angle
                                        // within about 31 degrees of a quarter turn, on opposite
                                        // sides.
                                        if (((PABCSystem.PABCSystem.Sin(nC.rot() - RZ.rot()) <= 0.86) || (PABCSystem.PABCSystem.Sin(c.rot() - RZ.rot()) >= -0.86)))
                                            continue;
                                        Mr.Add(c);
                                    }
                        }
                }
            }

            // Half the time, when candidates exist, the canal joins a random existing free
            // connection. Otherwise it makes a new one at pe, at level offset dZ, turned half a
            // turn from nC plus a CFData.Rand(PI/6) term.
            if (((PABCSystem.PABCSystem.Random(2) == 0) && (Mr.Count != 0)))
            {
                CF2 = Mr.Rand();
                // A candidate that belongs to a canal is refused, as at the start.
                if (CF2.Whose.ClassName()=="GA.Canal")
                    return Result;
            }
            else
                CF2 = new ConnectionT(dZ, new HitBoxT(GetRandW(), (Single)(PABCSystem.PABCSystem.PI + nC.rot() + CFData.CFData.Rand(PABCSystem.PABCSystem.PI / 6)), pe));


            {
                // Canals that are too short are rejected: the two centres must be at least ML
                // apart, as measured by w().
                if (new HitBoxT(CF2.HB.Senter(), nC.HB.Senter()).w() < ML)
                    return Result;
            }


            // Each wall runs end to end: Epr from CF2's p1 to nC's p2, and Wpr from nC's p1 to
            // CF2's p2. Wpr followed by Epr therefore walks round the whole outline, with every
            // point relative to p.
            Epr = new vec2f[4];
            Epr[0] = CF2.HB.p1 - p;
            Epr[3] = nC.HB.p2 - p;


            Wpr = new vec2f[4];
            Wpr[0] = nC.HB.p1 - p;
            Wpr[3] = CF2.HB.p2 - p;



            pe.init();
            pe = CF2.HB.Senter() - p;
            // Take θ as the angle of the line from CF2's centre to nC's centre and rt as θ plus a
            // quarter turn. Then (sin rt, -cos rt) equals (cos θ, sin θ), so pe moves CL along the
            // joining line from CF2's end, and Epr[1] and Wpr[2] sit TW/2 to either side of it.
            Double rt = new HitBoxT(CF2.HB.Senter(), nC.HB.Senter()).rot() + PABCSystem.PABCSystem.PI / 2;
            pe.X += (Single)(CL * PABCSystem.PABCSystem.Sin(rt));
            pe.Y += -(Single)(CL * PABCSystem.PABCSystem.Cos(rt));

            Epr[1] = new vec2f((Single)(pe.X - TW/2 * PABCSystem.PABCSystem.Cos(rt)), (Single)(pe.Y - TW/2 * PABCSystem.PABCSystem.Sin(rt)));
            Wpr[2] = new vec2f((Single)(pe.X + TW/2 * PABCSystem.PABCSystem.Cos(rt)), (Single)(pe.Y + TW/2 * PABCSystem.PABCSystem.Sin(rt)));

            // Adding half a turn reverses the step, which is now taken from the origin, the centre
            // of nC. This places Wpr[1] and Epr[2] CL in from the near end, TW/2 to either side.
            rt += PABCSystem.PABCSystem.PI;
            pe = new vec2f((Single)(CL * PABCSystem.PABCSystem.Sin(rt)), (Single)(-CL * PABCSystem.PABCSystem.Cos(rt)));

            Wpr[1] = new vec2f((Single)(pe.X - TW/2 * PABCSystem.PABCSystem.Cos(rt)), (Single)(pe.Y - TW/2 * PABCSystem.PABCSystem.Sin(rt)));
            Epr[2] = new vec2f((Single)(pe.X + TW/2 * PABCSystem.PABCSystem.Cos(rt)), (Single)(pe.Y + TW/2 * PABCSystem.PABCSystem.Sin(rt)));



            // The level range covers both ends: a dZ of -1 gives ZMin -1 and ZMax 0.
            Pre.ZMin = (Int16)PABCSystem.PABCSystem.Min(0, dZ);
            Pre.ZMax = (Int16)PABCSystem.PABCSystem.Max(0, dZ);

            // PreInit receives hitboxes from all eight outline points plus CF2's reversed edge
            // moved into nC-relative coordinates. It also gets two connections, the far one first
            // and then nC's reversed edge.
            List<HitBoxT> Z = CFData.CFData.PTHB(Epr.Concat(Wpr), 8);
            HitBoxT temp = (CF2.HB.Reverse()).sub(p);
            Z.Add(temp);
            // An existing CF2 gets its level relative to nC, while a new one keeps its own Z,
            // which was given as dZ.
            Result = PreInit(  ref Pre, nC.Whose.DangeonIn, nC
                             , new List<ConnectionT>() { new ConnectionT(CF2.Whose != null ? (Int16)(CF2.Z - nC.Z) : CF2.Z, temp), new ConnectionT(0, nC.HB.Reverse().sub(p)) }
                             , 1, Z);

            return Result;
        }
        static Canal()
        {
            Pre.init();
        }
        public Canal(ref ConnectionT nC)
        {
            init();
            // E and W are built from the four-point lists, and their first three entries are used
            // below as the three pieces of each wall.
            var E = CFData.CFData.PTHB(Epr);
            var W = CFData.CFData.PTHB(Wpr);


            nZ = dZ;

            if (nZ != 0)
            {
                {
                    // HB1 crosses the channel CL in from the nC end and HB2 crosses it CL in from
                    // the far end, so the ramp lies between them. LD2 runs along HB1 and LD1 is
                    // perpendicular to it; GetFloor uses both.
                    HB1 = new HitBoxT(Epr[2], Wpr[1]);
                }
                {
                    HB2 = new HitBoxT(Wpr[2], Epr[1]);
                }
                {
                    p1 = HB1.Senter();
                }
                {
                    p2 = HB2.Senter();
                }

                {
                    LD2 = CFData.SLine.LineData(HB1.p1, HB1.p2);
                }
                {
                    LD1 = LD2.Perpend();
                }
                {
                    // SlopeA is levels per unit of distance between the two cross-section centres:
                    // with nZ 1 and centres 7500 apart it is 1/7500.
                    SlopeA = nZ / (Single)PABCSystem.PABCSystem.Sqrt(PABCSystem.PABCSystem.Sqr(p1.X - p2.X) + PABCSystem.PABCSystem.Sqr(p1.Y - p2.Y));
                }
            }


            Init(ref Pre, ref nC, E.Concat(W), 2, 1);

            // When CF2 belongs to an existing segment, it and this canal's first connection are
            // linked to each other both ways through Next and ConTo. A new CF2 has no owner and is
            // not linked here.
            if (CF2.Whose != null)
            {
                CF2.Next = Connections[0];
                CF2.Next.Next = CF2;
                CF2.ConTo = CF2.Next.Whose;
                CF2.Next.ConTo = CF2.Whose;
            }
            

            {
                // Texture U advances once per CL/2 of wall length, so the texture does not stretch
                // with channel length.
                Double LAp = E[0].w() / (CL/2), LBp = E[1].w() / (CL/2), LCp = LAp+LBp + E[2].w() / (CL/2);
                // Epr starts at the far end, so its first two points sit at height offset nZ*CL
                // and its last two at level 0. Each wall spans from -CL/2 to 0 above its level,
                // and an E[0] 1500 long gives LAp 2.
                DrawObj.Add(new glTObject(OpenGL.OpenGL.GL_QUAD_STRIP, TCData.RTG.NextWall(TexW, TexW),
                    new Tvec3d((Double)Epr[0].X, (Double)Epr[0].Y, -CL/2 + nZ*CL, 0, 0), 
                    new Tvec3d((Double)Epr[0].X, (Double)Epr[0].Y, 0 + nZ*CL, 0, 1),
                    new Tvec3d((Double)Epr[1].X, (Double)Epr[1].Y, -CL/2 + nZ*CL, (Single)(LAp), 0),
                    new Tvec3d((Double)Epr[1].X, (Double)Epr[1].Y,  0       + nZ*CL, (Single)(LAp), 1),
                    new Tvec3d((Double)Epr[2].X, (Double)Epr[2].Y, -CL/2   , (Single)(LAp+LBp), 0),
                    new Tvec3d((Double)Epr[2].X, (Double)Epr[2].Y,  0        , (Single)(LAp+LBp), 1),
                    new Tvec3d((Double)Epr[3].X, (Double)Epr[3].Y, -CL/2   , (Single)(LCp), 0),
                    new Tvec3d((Double)Epr[3].X, (Double)Epr[3].Y,  0        , (Single)(LCp), 1)
                ));
            }
            

            {
                Double LAp = W[0].w() / (CL/2), LBp = W[1].w() / (CL/2), LCp = LAp + LBp + W[2].w() / (CL/2);
                // Wpr runs the other way, so here the first two points are at level 0 and the last
                // two at nZ.
                DrawObj.Add(new glTObject(OpenGL.OpenGL.GL_QUAD_STRIP, TCData.RTG.NextWall(TexW, TexW),
                    new Tvec3d((Double)Wpr[0].X, (Double)Wpr[0].Y,  -CL/2,                            0, 0),
                    new Tvec3d((Double)Wpr[0].X, (Double)Wpr[0].Y,   0,                              0, 1),
                    new Tvec3d((Double)Wpr[1].X, (Double)Wpr[1].Y,  -CL/2,                         (Single)(LAp), 0),
                    new Tvec3d((Double)Wpr[1].X, (Double)Wpr[1].Y,   0,                         (Single)(LAp), 1),
                    new Tvec3d((Double)Wpr[2].X, (Double)Wpr[2].Y, -CL/2 + nZ*CL,                (Single)(LAp+LBp), 0),
                    new Tvec3d((Double)Wpr[2].X, (Double)Wpr[2].Y,  0        + nZ*CL,            (Single)(LAp+LBp), 1),
                    new Tvec3d((Double)Wpr[3].X, (Double)Wpr[3].Y, -CL/2 + nZ*CL,                  (Single)(LCp), 0),
                    new Tvec3d((Double)Wpr[3].X, (Double)Wpr[3].Y,  0        + nZ*CL,             (Single)(LCp), 1)
                ));
            }
            

            // The floor outline is Wpr followed by Epr. High is 7, so indices 2 to 5 (Wpr[2],
            // Wpr[3], Epr[0], Epr[1]) are the far-end points, and they are raised to dZ*CL.
            vec3d[] Res = (Wpr.Concat(Epr)).ToVec3dArr();
            Tvec3d[] _Res;
            {
                for(int i = 2, _to = PABCSystem.PABCSystem.High(Res) - 2; i <= _to; i++)
                {
                    Res[i].Z = (dZ * CL);
                }
            }

            MapDrawObj.Add(new glCObject(OpenGL.OpenGL.GL_POLYGON, 0.5f, 0, 0.5f, 1, Res));

            _Res = new Tvec3d[PABCSystem.PABCSystem.High(Res)+1];
            for(int i = 0, _to = PABCSystem.PABCSystem.High(Res); i <= _to; i++)
            {
                // Floor texture coordinates are offsets from the first point divided by 5*CL, so
                // the texture repeats every 7500 units: a point 3750 to the right of Res[0] gets U
                // of 0.5.
                _Res[i] = new Tvec3d(Res[i].X, Res[i].Y, Res[i].Z, (Single)((Res[i].X - Res[0].X) / CL / 5), (Single)((Res[i].Y - Res[0].Y) / CL / 5));
            }
            DrawObj.Add(new glTObject(OpenGL.OpenGL.GL_POLYGON, TCData.RTG.NextFloor(TexW, TexW), _Res));

        }
        protected internal Canal() => init();

        public override REData.FloorData GetFloor(CameraT nCamera)
        {
            REData.FloorData Result = new REData.FloorData();
            vec2f np = default, inp = default;
            np.init();
            // A flat canal returns default floor data.
            if (nZ == 0)
                return Result;

            double x = nCamera.X, y = nCamera.Y;

            np = new vec2f((Single)(x), (Single)(y));

            // The side of HB1 that OnLeft tests is the near stretch and returns default data. The
            // matching side of HB2 is the far stretch, a flat floor at nZ*CL.
            if (CFData.CFData.OnLeft(HB1.p1, HB1.p2, np))
                return Result;

            if (CFData.CFData.OnLeft(HB2.p1, HB2.p2, np))
            {
                Result = new REData.FloorData(0, 1, new CFData.SLine(false, 0, nZ*CL));
                return Result;
            }

            inp.init();
            // On the ramp, LD2 is refitted with the camera point and crossed with LD1. The
            // crossing point inp gives the position along the ramp.
            LD2.BLineData(np);
            inp = CFData.CFData.Isept(LD1, LD2);


            {
                Int16 l0 = 0, l1 = nZ;

                // Y is used when LD1 is XYSwaped and X otherwise. The height runs linearly from
                // level l0 at s0 to l1 at s1, and swapping both pairs together keeps them matched.
                // With nZ 1, p1.X 0, p2.X 3000 and inp.X 1500, the height is (0+1*0.5)*1500 = 750.
                if (LD1.XYSwaped)
                {
                    Single s0 = p1.Y, s1 = p2.Y;
                    if (s0 > s1)
                    {
                        PABCSystem.PABCSystem.Swap(ref l0, ref l1);
                        PABCSystem.PABCSystem.Swap(ref s0, ref s1);
                    }
                    Result = new REData.FloorData(this.rot, 1, new CFData.SLine(false, SlopeA, ((l0 + (l1 - l0)*(inp.Y - s0)/(s1 - s0)) * CL)));
                }
                else
                {
                    Single s0 = p1.X, s1 = p2.X;
                    if (s0 > s1)
                    {
                        PABCSystem.PABCSystem.Swap(ref l0, ref l1);
                        PABCSystem.PABCSystem.Swap(ref s0, ref s1);
                    }
                    Result = new REData.FloorData(this.rot, 1, new CFData.SLine(false, SlopeA, ((l0 + (l1 - l0)*(inp.X - s0)/(s1 - s0)) * CL)));
                }
            }


            return Result;
        }

        public override Boolean ForceConnecting()
        {
            return true;
        }
        public override String ClassName()
        {
            // Returns Name, the string that PosOk compares against when it refuses canal-to-canal
            // links.
            String Result = "";
            Result += Name;
            return Result;
        }
    }
}
