namespace CFData
{
	/// <summary>
	/// One pixel of a SavedImage. A stays 0 for images read without alpha.
	/// </summary>
	public struct SColor
	{
		public byte R, G, B, A;
		public void init()
		{
		}
	}
	/// <summary>
	/// Image in the .im format: little-endian UInt16 width and height, then the pixels row by row
	/// (y outer, x inner) as R,G,B bytes, or R,G,B,A when alpha is true. The stream is left open.
	/// </summary>
	public class SavedImage
	{
		public uint w, h;
		public SColor[,] pts;
		public SavedImage(System.IO.Stream s, bool alpha)
		{
			System.IO.BinaryReader bRead = new System.IO.BinaryReader(s);
			w = bRead.ReadUInt16();
			h = bRead.ReadUInt16();
			int bpp = alpha ? 4 : 3;
			byte[] data = bRead.ReadBytes((int)(w * h) * bpp);
			pts = new SColor[w, h];
			int cur = 0;
			for (uint y = 0; y < h; y++)
			{
				for (uint x = 0; x < w; x++)
				{
					pts[x, y].R = data[cur + 0];
					pts[x, y].G = data[cur + 1];
					pts[x, y].B = data[cur + 2];
					if (alpha)
						pts[x, y].A = data[cur + 3];
					cur += bpp;
				}
			}
		}
	}
}
