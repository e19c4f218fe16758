using System;

namespace PerlinNoiseData
{
    /// <summary>
    /// Gradient noise on a square lattice; the seed fixes the lattice's gradients.
    /// </summary>
    public class Perlin2D
    {
        internal int[] perm = new int[512];
        public Perlin2D(int seed)
        {
            var r = new Random(seed);
            for (int i = 0; i < 256; i++)
                perm[i] = i;
            for (int i = 255; i > 0; i--)
            {
                int j = r.Next(i + 1);
                int t = perm[i]; perm[i] = perm[j]; perm[j] = t;
            }
            for (int i = 0; i < 256; i++)
                perm[i + 256] = perm[i];
        }
        internal static double Fade(double t) => t * t * t * (t * (t * 6 - 15) + 10);
        /// <summary>Dot product of the corner's gradient (±1, ±1) with the offset (x, y)</summary>
        internal static double Grad(int h, double x, double y) => ((h & 1) == 0 ? x : -x) + ((h & 2) == 0 ? y : -y);
        /// <summary>One octave, in [-1, 1]; 0 on every lattice point</summary>
        public double Noise(double x, double y)
        {
            double fx = Math.Floor(x), fy = Math.Floor(y);
            int X = (int)((long)fx & 255), Y = (int)((long)fy & 255);
            x -= fx; y -= fy;
            double u = Fade(x), v = Fade(y);
            double n00 = Grad(perm[perm[X] + Y], x, y), n10 = Grad(perm[perm[X + 1] + Y], x - 1, y);
            double n01 = Grad(perm[perm[X] + Y + 1], x, y - 1), n11 = Grad(perm[perm[X + 1] + Y + 1], x - 1, y - 1);
            double n0 = n00 + u * (n10 - n00), n1 = n01 + u * (n11 - n01);
            return n0 + v * (n1 - n0);
        }
        /// <summary>
        /// Octaves summed, each of double the frequency and persistence times the amplitude of the
        /// one before, scaled back into [-1, 1].
        /// </summary>
        public float Noise(float x, float y, int octaves, float persistence)
        {
            double sum = 0, amp = 1, range = 0, f = 1;
            for (int i = 0; i < octaves; i++)
            {
                sum += Noise(x * f, y * f) * amp;
                range += amp;
                amp *= persistence;
                f *= 2;
            }
            return (float)(sum / range);
        }
    }
}
