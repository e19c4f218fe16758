/*
 * Builds RGB textures procedurally, three bytes per pixel at index (x + y * w) * 3. GetStFloorTex
 * wraps Perlin-noise bytes from CFData, and GetStWallTex tiles the resource image WallTexPart that
 * the static constructor loads. The two test variants build a wall pattern from random points: one
 * colours each pixel by its inverse squared distance to the nearest point, the other stamps values
 * around random centres.
 */
using System;
using System.Collections.Generic;
using OpenGL;
using PABCSystem;


namespace TCData
{
    public class TCData
	{
		public static int CM1 = 3;

		/// <summary>
		/// CM2 scales three noise arguments of GetStFloorTex: at the default 2, the values 0.005,
		/// 0.02 and 0.04 become 0.01, 0.04 and 0.08.
		/// </summary>
		public static int CM2 = 2;

		/// <summary>
		/// Sample image that GetStWallTex tiles; it is read once, in the static constructor.
		/// </summary>
		public static CFData.SavedImage WallTexPart;

		/// <summary>
		/// In GetStWallTex_test2, Z is SrMRad plus CFData.Rand(MRad), and pixels farther than
		/// MaxMRad from a centre are left untouched.
		/// </summary>
		public const int SrMRad = 30;

		public const int MRad = 20;

		public const int MaxMRad = 50;

		public static GData.Texture GetStFloorTex(uint w, uint h)
		{
			GData.Texture result = default(GData.Texture);
            try
            {
                // On failure the error is logged and default(GData.Texture) is returned.
                result = new GData.Texture((ushort)w, (ushort)h, CFData.CFData.GetPerlinNoisePaternBytes2(w, h, 0.5f, 0.5f, 0.5f, (float)(0.005 * CM2), (float)(0.02 * CM2), (float)(0.04 * CM2), 0.1f, 3, 0.5f), false, true, false, false);
            }
            catch (Exception ex)
            {
				GData.GData.SaveError(new object[] { "GetStFloorTex:", ex });
            }
			return result;
		}
   
        
		public static GData.Texture GetStWallTex_test1(uint w, uint h)
		{
			DateTime now = DateTime.Now;
			byte[] pattern = new byte[w * h * 3L];
			float[] patternF = new float[w * h * 3L];
			int count = PABCSystem.PABCSystem.Round(w * h / 40.0);
			count = 1;
			List<GData.Cvec3d> li = new List<GData.Cvec3d>(count);
			for (int i = 1; i <= count; i++) {
				li.Add(new GData.Cvec3d(
						PABCSystem.PABCSystem.Random((int)w), 
						PABCSystem.PABCSystem.Random((int)h), 
						0.0, 
						(float)(0.7 + CFData.CFData.Rand(0.0)),
						(float)(0.7 + CFData.CFData.Rand(0.0)), 
						(float)(0.7 + CFData.CFData.Rand(0.0)),
						0.0f
						));
            }
			float mx = 0;
			for (uint x = 0; x <= w - 1; x++) {
				for (uint y = 0; y <= h - 1; y++) {
					GData.Cvec3d max = new GData.Cvec3d();
					int cur = (int)((x + y * w) * 3);
					patternF[cur] = 0.0f;
					GData.Cvec3d cpt = new GData.Cvec3d();
                    foreach (GData.Cvec3d item in li) {
						cpt = item;
						// Intensity is the inverse squared distance with a half-pixel offset: a
						// point at (10, 10) gives 2 at pixel (10, 10) and 0.4 at pixel (12, 10).
						// Point coordinates are whole numbers, so the offset keeps the denominator
						// above zero.
						float time = (float)(1.0 / (PABCSystem.PABCSystem.Sqr(cpt.X - x + 0.5) + PABCSystem.PABCSystem.Sqr(cpt.Y - y + 0.5)));
						if (time > 3.4028235E+37f)
                        {
							time = 3.4028235E+37f;
						}
						// The closest point seen so far decides the pixel's colour.
						if (time > patternF[cur]) {
							patternF[cur] = time;
							max = cpt;
						}
						// mx holds the largest value seen and is used below to normalise the
						// bytes.
						if (patternF[cur] > mx) {
							mx = patternF[cur];
                        }
						// Channel 0 is written last because patternF[cur] still holds the
						// intensity that channels 1 and 2 read.
						patternF[cur + 2] = patternF[cur] * max.cb;
						patternF[cur + 1] = patternF[cur] * max.cg;
						patternF[cur + 0] = patternF[cur] * max.cr;
					}
				}
			}
			for (int i = 0; i <= patternF.Length - 1; i++) {
				// Values are scaled against the maximum, so every byte stays within 0..255.
				pattern[i] = (byte)PABCSystem.PABCSystem.Round(patternF[i] / mx * 255);
			}
			GData.GData.Log( new object[]{Tuple.Create<uint, uint>(w, h), DateTime.Now - now });
			return new GData.Texture((ushort)w, (ushort)h, pattern, false, true, false, false);
        }

        public static GData.Texture GetStWallTex_test2(uint w, uint h)
		{
			DateTime now = DateTime.Now;
			byte[] pattern = new byte[w * h * 3L];
			List<GData.vec3d> li = new List<GData.vec3d>();
			byte col = 0;
			// The number of centres grows with area: a 256 by 256 texture with divisor 300 gets
			// 65536 / 300 ≈ 218 centres.
			int count = PABCSystem.PABCSystem.Round((double)(w * h) / (300 + PABCSystem.PABCSystem.Random(21)));
			for (int i = 1; i <= count; i++)
			{
				// Centres may fall up to 30 pixels outside the texture, so stamps can cross its
				// edges; Z only sets the drawing order below.
				li.Add(new GData.vec3d(PABCSystem.PABCSystem.Random() * (w + 60) - 30, PABCSystem.PABCSystem.Random() * (h + 60) - 30, SrMRad + CFData.CFData.Rand(MRad)));
            }
			// Each pass removes the entry with the largest Z, so lower-Z entries are stamped
			// later, over earlier ones, until the list is empty.
			while (true) {
                if (li.Count == 0) {
					break;
				}
				GData.vec3d max = new GData.vec3d(0.0, 0.0, 0.0);
                foreach (GData.vec3d item in li)
                {
                    if (item.Z > max.Z)
                    {
                        max = item;
                    }
                }
				li.Remove(max);
				for (uint x = 0; x <= w - 1; x++)
				{
					// A square bounding test skips whole columns and rows before the exact
					// distance is computed.
					if (!(PABCSystem.PABCSystem.Abs(max.X - x) > MaxMRad)) {
						for (uint y = 0; y <= h - 1; y++)
						{
							if (!(PABCSystem.PABCSystem.Abs(max.Y - y) > MaxMRad)) {
								long cur = (x + y * w) * 3;
								double rad = PABCSystem.PABCSystem.Sqrt(PABCSystem.PABCSystem.Sqr(max.X - x) + PABCSystem.PABCSystem.Sqr(max.Y - y));
                                if (rad > MaxMRad)
                                {
                                    continue;
                                }
								// Brightness falls with the inverse square of the distance
								// measured in tens of pixels: rad 10 gives 1, and rad 20 gives
								// 0.25.
								double time = 1.0 / PABCSystem.PABCSystem.Sqr(rad / 10.0);
								if (time > 3.4028234663852886E+37) time = 3.4028234663852886E+37;
                                try
                                {
                                    col = (byte)Convert.ToInt64(Math.Round(time * 25000.0));
                                }
								catch (Exception)
								{
									GData.GData.SaveError(new object[] { time });
								}
								// time2 is the blend weight toward col, so rad 15 gives 0.5^0.01 ≈
								// 0.993. Only the first byte of each pixel is blended; the other
								// two stay 0.
								double time2 = PABCSystem.PABCSystem.Power(1.0 - rad / SrMRad, 0.01);
								if (time2 > 0.0) pattern[cur] = (byte)PABCSystem.PABCSystem.Round((pattern[cur] + (col - pattern[cur]) * time2));
							}
						}
                    }
                }
            }
			GData.GData.WTF( "Log.txt", new object[]{Tuple.Create<uint, uint>(w, h), DateTime.Now - now});
			return new GData.Texture((ushort)w, (ushort)h, pattern, false, true, false, false);
		}
        
		
		public static GData.Texture GetStWallTex(uint w, uint h)
		{
			byte[] pattern = new byte[w * h * 3L];
			int randX = PABCSystem.PABCSystem.Random((int)WallTexPart.w);
			int randY = PABCSystem.PABCSystem.Random((int)WallTexPart.w);
			randX = 0;
			randY = 0;
			for (uint x = 0; x <= w - 1; x++) {
				for (uint y = 0; y <= h - 1; y++) {
					(new CFData.SColor()).init();
					long cur = (x + y * w) * 3;
					// Both axes wrap by WallTexPart.w, so the part is read as a square tile; with
					// w 64, pixel x 70 samples column 6.
					CFData.SColor scol = WallTexPart.pts[(x + randX) % WallTexPart.w, (y + randY) % WallTexPart.w];
					pattern[cur + 0] = scol.R;
					pattern[cur + 1] = scol.G;
					pattern[cur + 2] = scol.B;
				}
			}
			return new GData.Texture((ushort)w, (ushort)h, pattern, false, true, false, false);
		}

		static TCData()
		{
			// An exception here surfaces as TypeInitializationException on every later access to
			// TCData.
			WallTexPart = new CFData.SavedImage(PABCSystem.PABCSystem.GetResourceStream("WallTexPart.im"), false);
		}
	}
}
