using System.Collections.Generic;
using System.Threading;
using GData;

namespace TCData
{
    /// <summary>
    /// Size key of the wall texture cache.
    /// </summary>
    public struct Wall
    {
        public uint w, h;
        public Wall(uint w, uint h)
        {
            this.w = w; this.h = h;
        }
    }
    /// <summary>
    /// Size key of the floor texture cache.
    /// </summary>
    public struct Floor
    {
        public uint w, h;
        public Floor(uint w, uint h)
        {
            this.w = w; this.h = h;
        }
    }
    /// <summary>
    /// Body of a generator thread: SetTex adds lt new textures of the key's size to WW, one by one,
    /// so a waiting reader can take the first as soon as it is there.
    /// </summary>
    public abstract class OldTC
    {
        public List<Texture> WW;
        public int lt;
        public Thread tr;
        protected abstract Texture NewTex();
        public void SetTex()
        {
            for (int i = 0; i < lt; i++)
            {
                Texture t = NewTex();
                lock (WW)
                    WW.Add(t);
            }
        }
    }
    public class OldTCWall : OldTC
    {
        public Wall key;
        protected override Texture NewTex() => TCData.GetStWallTex(key.w, key.h);
    }
    public class OldTCFloor : OldTC
    {
        public Floor key;
        protected override Texture NewTex() => TCData.GetStFloorTex(key.w, key.h);
    }
}
