/*
 * Generates random wall cracks and caches procedurally built wall and floor textures by size.
 * WallCrack places one crack shape at a random position and angle, and GetCracksList makes a batch
 * sized by area. RTG keeps one texture list per (width, height) pair. The first request for a size
 * creates that list, starts a generator thread that fills it, and blocks until it holds a texture;
 * later requests hand the cached list to CFData_implementation______.Rand.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using PABCSystem;
using static PABCSystem.PABCSystem;

using GData;

namespace TCData
{
    public class WallCrack
    {
        /// <summary>
        /// Crack outline relative to X, Y: the corners of a 2*z2 by 2*z1 rectangle, then the two
        /// ends of its centre line; z1 = 5 and z2 = 15 give (±15, ±5) and (±15, 0).
        /// </summary>
        internal GData.vec2f[] pts;
        internal GData.vec2f[] rpts;
        internal float X, Y;
        internal float rot;

        internal WallCrack(uint nw, uint nh)
        {
            X = PABCSystem.PABCSystem.Random((int)nw);
            Y = PABCSystem.PABCSystem.Random((int)nh);

            // z1 is the half-height and z2 the half-length; if Random(n) yields 0..n-1, z1 spans
            // 3..9 and z2 spans 10..29, so a crack is always wider than it is tall.
            var z1 = 3 + PABCSystem.PABCSystem.Random(7);
            var z2 = 10 + PABCSystem.PABCSystem.Random(20);

            pts = new GData.vec2f[6]
            {
                new GData.vec2f(z2, z1),
                new GData.vec2f(-z2, z1),
                new GData.vec2f(-z2, -z1),
                new GData.vec2f(z2, -z1),
                new GData.vec2f(-z2, 0),
                new GData.vec2f(z2, 0),
            };

            rot = (float)(PABCSystem.PABCSystem.Random() * Math.PI);
        }

        internal static List<WallCrack> GetCracksList(uint nw, uint nh)
        {
            // The count scales with area: 800 by 600 gives 480000 * 0.00025 = 120 before the
            // random factor is applied.
            var tt = new List<WallCrack>(Round((nw * nh) * 0.00025 * (1 + CFData.CFData.Rand(0.1))));
            // Capacity serves as the target count, and it stays fixed here because the adds never
            // exceed it.
            for (int i = 1; i <= tt.Capacity; ++i)
                tt.Add(new WallCrack(nw, nh));
            return tt;
        }
    }
    public static class RTG
    {
        /// <summary>
        /// Tuple keys compare by value, so every request with the same width and height reaches the
        /// same list.
        /// </summary>
        internal static Dictionary<Tuple<uint, uint>, List<Texture>> Walls = new Dictionary<Tuple<uint, uint>, List<Texture>>();
        internal static Dictionary<Tuple<uint, uint>, List<Texture>> Floors = new Dictionary<Tuple<uint, uint>, List<Texture>>();
        public static Dictionary<Tuple<uint, uint>, List<Texture>> WallTextures
        {
            get
            {
                return Walls;
            }

            set
            {
                Walls = value;
            }
        }
        public static Dictionary<Tuple<uint, uint>, List<Texture>> FloorTextures
        {
            get
            {
                return Floors;
            }

            set
            {
                Floors = value;
            }
        }
        public static ushort TCTC = 0;
        internal const int TexSamples = 1;

        public static Texture NextWall(uint w, uint h)
        {
            Texture tex = null;
            var key = new Wall(w, h);
            var key1 = Tuple.Create(key.w, key.h);
            try
            {
                // A size not yet cached throws KeyNotFoundException, which sends the first request
                // into the generator branch.
                tex = CFData_implementation______.CFData_implementation______.Rand(Walls[key1]);
            }
            catch (KeyNotFoundException)
            {
                var tctc = new OldTCWall()
                {
                    key = key
                };
                // The list is stored in the dictionary before the thread starts, so the generator
                // fills the same instance that later requests read.
                Walls.Add(key1, new List<Texture>(TexSamples));
                tctc.WW = Walls[key1];
                tctc.lt = TexSamples;
                tctc.tr = new System.Threading.Thread(tctc.SetTex);
                tctc.tr.Start();
                // The caller blocks, polling with Sleep(10), until the generator has added at
                // least one texture.
                while (tctc.WW.Count == 0)
                    Sleep(10);
                tex = tctc.WW[0];
            }
            catch (Exception er)
            {
                GData.GData.SaveError("RandTexGenerator.NextFloor:", er);
            }
            return tex;
        }
        /// <summary>
        /// Same flow as NextWall, but with Floors, a Floor key and OldTCFloor.
        /// </summary>
        public static Texture NextFloor(uint w, uint h)
        {
            Texture tex = null;
            var key = new Floor(w, h);
            var key1 = Tuple.Create(key.w, key.h);
            try
            {
                tex = CFData_implementation______.CFData_implementation______.Rand(Floors[key1]);
            }
            catch (KeyNotFoundException)
            {
                var tctc = new OldTCFloor()
                {
                    key = key
                };
                Floors.Add(key1, new List<Texture>(TexSamples));
                tctc.WW = Floors[key1];
                tctc.lt = TexSamples;
                tctc.tr = new System.Threading.Thread(tctc.SetTex);
                tctc.tr.Start();
                while (tctc.WW.Count == 0)
                    Sleep(10);
                tex = tctc.WW[0];
            }
            catch (Exception er)
            {
                GData.GData.SaveError("RandTexGenerator.NextFloor:", er);
            }
            return tex;
        }
    }
}
