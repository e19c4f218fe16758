/*
 * Holds the program-wide mutable state as static fields: the player's dungeon and segments, the
 * camera, worker threads, mouse state, menu buttons, the weapon, 3D map view settings and timers.
 */
using System.Collections.Generic;
using System.Threading;
using OpenGL;
using GData;
using PABCSystem;


namespace VData
{
    public class VData
	{
		public static GData.Texture TempTex;

		public static double PlayerR = 25.0;

		public static REData.Dangeon PlayerDangeon;

		public static REData.Segment[] CR;

		public static Thread BufferIOThread;

		/// <summary>
		/// Starts as a one-byte array rather than null.
		/// </summary>
		public static byte[] BufferData = new byte[1];

		public static Thread CameraMovementThread;

		public static vec2i MP = new vec2i();

		public static bool DrawMouse = true;

		public static vec2i SenterScreen = new vec2i();

		public static bool LFF = false;

		public static byte CAct;

		public static float MW;

		public static REData.CameraT Camera = new REData.CameraT();

		/// <summary>
		/// The four menu rectangles share x=50, width WW/3.2 and height WH/7.5. Their tops are
		/// centred around WH/2 and step down by 0.2·WH each. For WH=600 the tops are 80, 200, 320
		/// and 440, and each is 80 high. These are static initialisers, so they use WW and WH as
		/// they stand when the type first initialises and are not updated afterwards.
		/// </summary>
		public static rect2f M0B1rect = new rect2f(50f, (float)(GData.GData.WH / 2.0 - 0.36666666666666664 * GData.GData.WH), (float)(GData.GData.WW / 3.2), (float)(GData.GData.WH / 7.5));

		public static rect2f M0B2rect = new rect2f(50f, (float)(GData.GData.WH / 2.0 - 0.16666666666666666 * GData.GData.WH), (float)(GData.GData.WW / 3.2), (float)(GData.GData.WH / 7.5));

		public static rect2f M0B3rect = new rect2f(50f, (float)(GData.GData.WH / 2.0 + 0.03333333333333333 * GData.GData.WH), (float)(GData.GData.WW / 3.2), (float)(GData.GData.WH / 7.5));

		public static rect2f M0B4rect = new rect2f(50f, (float)(GData.GData.WH / 2.0 + 0.23333333333333334 * GData.GData.WH), (float)(GData.GData.WW / 3.2), (float)(GData.GData.WH / 7.5));

		public static glObjectData.glObject M0B1;

		public static glObjectData.glObject M0B2;

		public static glObjectData.glObject M0B3;

		public static glObjectData.glObject M0B4;

		public static List<CFData.HitBoxT> CurrentHitBox;

		public static byte Weapon;

		public static byte nWeapon;

		/// <summary>
		/// This value equals π/2.
		/// </summary>
		public static double Map3DRotX = 1.5707963267948966;

		/// <summary>
		/// This value equals π/4.
		/// </summary>
		public static double Map3DRotY = 0.7853981633974483;

		public static double Map3DScale = 15.0;

		public static CFData.TimeReader TT = new CFData.TimeReader();

		public static CFData.TimeReader RGT = new CFData.TimeReader();

		static VData()
		{
		}
	}
}
