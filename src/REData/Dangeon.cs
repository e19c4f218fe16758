using System;
using System.Collections.Generic;
using System.Linq;
using OpenGL;
using PABCSystem;
using System.Threading;
using GData;
using static PABCSystem.PABCSystem;
using static GData.GData;
using static CFData.CFData;

namespace REData
{
/// <summary>
/// Это основной объект подземелья
/// </summary>
public partial class Dangeon
{
	///<summary>Хранит последний занятый ID</summary>
	internal ulong idused = 0;
	///<summary>Для дальнейшей генерации помещений</summary>
	internal Thread WaitRoomsCreationThread;
	///<summary>Камера, относительно которой идёт генерация</summary>
	internal CameraT nCamera;
	/// <summary> Сгенерированные помещения </summary>
	public List<Segment> Rooms;
	/// <summary>Список точек сшивки для дальнейшей генерации</summary>
	public List<ConnectionT> RoomWait;
	/// <summary> Сегментирование координат. Шаг решётки</summary>
	public ushort RegW;
	/// <summary> Приблизительный радиус будущего подземелья </summary>
	public double MaxR;
	/// <summary>
	/// Вертикальный множитель скорости генерации. Границы решётки увеличиватся не больше чем на (RegW * VRmlt)
	/// А так же 'вертикальный радиус' помещения будет в VRmlt раз больше
	/// </summary>
	public double VRmlt;
	///<summary>Решётка, содержащая связки позиция -> сегменты</summary>
	public Dictionary<vec3i, List<Segment>> Regs;
	public void init() => nCamera.init();
	/// <summary> Возвращает список сегментов в точке или если их нет создаёт их </summary>
	public List<Segment> SegmentsAt(vec3i p)
	{
		// A miss creates and stores an empty list, so this never returns null and every lookup can
		// grow Regs.
		List<Segment> r;
		if (Regs.ContainsKey(p))
			r = Regs[p];
		else
		{
			List<Segment> l = new List<Segment>();
			r = l;
			Regs.Add(p,l);
		}
		return r;
	}
	public List<Segment> SegmentsAt(int X, int Y, short Z) => SegmentsAt(new vec3i(X,Y,Z));
	/// <summary> Возвращает список сегментов из ближайшей решётки или если их нет создаёт их </summary>
	public List<Segment> SegmentsAt(double X, double Y, short Z) => SegmentsAt(Round(X / RegW), Round(Y / RegW), Z);
	/// <summary> Пытается нарисовать карту с точки зрения игрока </summary>
	public void DrawMap(float X, float Y, float Z, float R)
	{
		gl.PushMatrix(); gl.LoadIdentity();
		Segment a = nCamera.PlayerRoom;
		// Z is scaled by 1500 and offset by the room's floor. Example: Z 750 in a room at Z 2
		// gives 2.5, so floors 2 to 3 are shown.
		X += (float)a.X; Y += (float)a.Y; Z = Z / 1500 + a.Z;
		int Zb = Ceil(Z), Zs = Floor(Z);
		var L = new List<Segment>(); var C = new List<Segment>();
		C.Add(a); L.Add(a);
		a.DrawForMap(-X,-Y,-Z);
		// Breadth-first walk over connections; L stops revisits, so the loop ends once a layer
		// adds no room.
		while (true)
		{
			var T = C.ToList();
			C.Clear();
			foreach (Segment Seg in T)
			{
				foreach (ConnectionT s in Seg.Connections.ToList())
				{
					if (s.ConTo!=null)
					if (s.ConTo.ZMin <= Zb && s.ConTo.ZMax >= Zs)
					{
						// Only horizontal distance is checked against R.
						if (Sqrt(Sqr(s.ConTo.X - X) + Sqr(s.ConTo.Y - Y)) < R)
						if (!L.Contains(s.ConTo))
						if (s.ConTo.DrawForMap(-X,-Y,-Z))
						{
							L.Add(s.ConTo); C.Add(s.ConTo);
						}
						else continue;
					}
				}
			}
			if (C.Count == 0) break;
		}
		gl.PopMatrix();
	}
	/// <summary>Тик подземелья</summary>
	public void Tick(CameraT Camera)
	{
		// CameraT is a struct, so this stores a copy; the generation thread follows the PlayerRoom
		// of the last camera passed here.
		nCamera = Camera;
		nCamera.PlayerRoom.PlayerTick();
		// Rooms is iterated through a copy, so the list may change during ticks.
		foreach (Segment f in Rooms.ToList()) f.DangeonTick();
	}
	public static EntranceBuilder GetNewEntrance;
	public static SegmentPicker GetRandSegment;
	/// <summary> Генерацию комнат выносим в отдельный, более низкоприоритетный поток </summary>
	public void WaitRoomsCreation()
	{
		// Background, so the thread never keeps the process alive; lowest priority so rendering
		// wins.
		Thread.CurrentThread.IsBackground = true;
		Thread.CurrentThread.Priority = ThreadPriority.Lowest;
		DateTime LL = DateTime.Now;
		while (true)
		{
			try
			{
				var Seg = nCamera.PlayerRoom;
				// Status is printed at most once per 100 ms.
				if ((DateTime.Now - LL).TotalMilliseconds>100)
				{
					Console.Clear();
					Writeln("Комнат сгенерировано:                ",Rooms.Count);
					Writeln("Комнат ожидает генерации:            ",RoomWait.Count);
					Writeln("Глубина погружения:                  ",Seg.Z);
					Writeln("Глубина сгенерированого подземелья:  ",Segment.MaxZGen);
					Writeln("Примерная максимальная глубина:      ",MaxR/VRmlt);
					LL = DateTime.Now;
				}
				// RoomWait is non-empty past this point, which Rand(RoomWait) relies on.
				if (RoomWait.Count == 0) { Sleep(100); continue; }
				ConnectionT ct = RoomWait[0];
				bool br = false;
				List<Segment> lre = new List<Segment>();
				List<Segment> vre = new List<Segment>();
				// Open ways (ConTo null) are searched in the player's room, then rooms one step
				// away, then two steps away, so generation fills the player's surroundings first.
				foreach (ConnectionT tre in Seg.Connections)
				{
					if (tre.ConTo==null) {ct = tre; br = true; break;}
					lre.Add(tre.ConTo);
				}
				if (!br)
				{
					foreach (Segment ve in lre)
					{
						foreach (ConnectionT dd in ve.Connections)
						{
							if (dd.ConTo==null) {ct = dd; br = true; break;}
							vre.Add(dd.ConTo);
						}
					}
				}
				if (!br)
				{
					lre.Clear();
					foreach (Segment er in vre)
					{
						foreach (ConnectionT er2 in er.Connections)
						{
							if (er2.ConTo==null) {ct = er2; br = true; break;}
						}
					}
				}
				// Otherwise the farthest of three random waiting connections is taken, with Z
				// weighted by VRmlt. Example: dx 3, dy 4, dz 1, VRmlt 2 gives 3+4+2 = 9. If every
				// sample scores 0, ct stays RoomWait[0].
				if (!br)
				{
					double tr = 0;
					for (int erw=1,wef=3;erw<=wef;erw++)
					{
						ConnectionT g = CFData_implementation______.CFData_implementation______.Rand(RoomWait);
						double er = Abs(g.Whose.X - Seg.X) + Abs(g.Whose.Y - Seg.Y) + Abs(g.Whose.Z - Seg.Z) * VRmlt;
						if (er>tr)
						{
							tr = er;
							ct = g;
						}
					}
				}
				// ct may come from the player's surroundings rather than RoomWait; Remove then
				// changes nothing.
				RoomWait.Remove(ct);
				// A connection that is no longer empty is dropped without generating.
				if (!ct.Empty()) continue;
				// Closing chance is (distance / MaxR)^10, so the dungeon stays soft-bounded near
				// MaxR. At half MaxR it is about 0.001, and at MaxR or beyond it is certain. When
				// it closes, GetRandSegment is not called; the way is also closed when
				// GetRandSegment yields no Segment.
				if (Random() < Power(Sqrt(Sqr(ct.Whose.X)+Sqr(ct.Whose.Y)+Sqr(ct.Whose.Z*VRmlt))/MaxR,10) || 
				!(GetRandSegment(ref ct) is Segment Ret))
				{
					Log("Gen ",ct.ConTo,"...",ct.Empty(),"...",ns('-',50));
					ct.Whose.CloseWay(ct);
				}
			}
			catch (ThreadAbortException) {break;}
			catch (Exception ex)
			{
				SaveError("WaitRoomsCreation Thread:" , ex);
			}
		}
	}
	public Dangeon(ushort RegW, double MaxR, double VRmlt)
	{
		init();
		this.RegW = RegW;
		this.MaxR = MaxR;
		this.VRmlt = VRmlt;
		Regs = new Dictionary<vec3i, List<Segment>>();
		Rooms = new List<Segment>(1024);
		RoomWait = new List<ConnectionT>();
		// The entrance must exist before Tick and before the thread starts, since both read
		// nCamera.PlayerRoom. GetNewEntrance must be assigned before construction.
		nCamera.PlayerRoom = GetNewEntrance(this);
		Tick(nCamera);
		WaitRoomsCreationThread = new Thread(WaitRoomsCreation);
		WaitRoomsCreationThread.Start();
	}
	public void destroy()
	{
		Rooms.Clear();
		RoomWait.Clear();
		Regs.Clear();
		WaitRoomsCreationThread.Abort();
	}
	public void Dispose() => destroy();
	protected internal Dangeon() => init();
}
}
namespace REData
{
/// <summary>Строит вход нового подземелья</summary>
public delegate Segment EntranceBuilder(Dangeon D);
/// <summary>Подбирает помещение к свободному проходу или null</summary>
public delegate Segment SegmentPicker(ref ConnectionT C);
/// <summary>
/// Матрица карты. DrawMap3D keeps its view in the projection matrix, so the map's own moves go to
/// the model matrix, saved on PushMatrix and given back with the projection mode on PopMatrix.
/// </summary>
public static class gl
{
	public static void PushMatrix()
	{
		OpenGL.OpenGL.glMatrixMode(OpenGL.OpenGL.GL_MODELVIEW);
		OpenGL.OpenGL.glPushMatrix();
	}
	public static void LoadIdentity() => OpenGL.OpenGL.glLoadIdentity();
	public static void PopMatrix()
	{
		OpenGL.OpenGL.glPopMatrix();
		OpenGL.OpenGL.glMatrixMode(OpenGL.OpenGL.GL_PROJECTION);
	}
}
}
