using System;
namespace REData
{
/// <summary>
/// A struct: every assignment copies all fields, and only PlayerRoom is shared between copies.
/// </summary>
public struct CameraT
{
	///<summary> абсолютные координаты камеры </summary>
	public double X, Y, Z;
	///<summary> Инкременты координат, используются для задания движения </summary>
	public double dx, dy, dz;
	///<summary> Углы поворота </summary>
	public float RotX, RotY;
	///<summary> Инкременты углов, используются для задания движения </summary>
	public float drx, dry;
	///<summary> Указатель на комнату с игроком </summary>
	public Segment PlayerRoom;
	///<summary> Скорость передвижения </summary>
	public const double Speed=4, Boost=1.9;
	///<summary> Скорость поворота вслед за курсором </summary>
	public const double RotSpeed=0.0004;
	public void init()
	{
	}
	/// <summary>
	/// Writes position with its increments and rotation with its increments to the game log.
	/// </summary>
	public void SaveToLog()
	{
		GData.GData.Log(
			"pos:[",Tuple.Create(X,Y,Z),"->",Tuple.Create(dx,dy,dz),"],dir:[",Tuple.Create(RotX,RotY),"->",Tuple.Create(drx,dry),']');
	}
	/// <summary>
	/// Coordinates and angles are compared exactly, so any difference in a movement increment makes
	/// two cameras unequal.
	/// </summary>
	public static bool operator ==(CameraT a, CameraT b)
	{
		if (a.X != b.X) return false;
		if (a.Y != b.Y) return false;
		if (a.Z != b.Z) return false;
		if (a.dx != b.dx) return false;
		if (a.dy != b.dy) return false;
		if (a.dz != b.dz) return false;
		if (a.RotX != b.RotX) return false;
		if (a.RotY != b.RotY) return false;
		if (a.drx != b.drx) return false;
		if (a.dry != b.dry) return false;
		if (a.PlayerRoom != b.PlayerRoom) return false;
		return true;
	}
	/// <summary>
	/// Exact negation of ==.
	/// </summary>
	public static bool operator !=(CameraT a, CameraT b)
	{
		if (a.X != b.X) return true;
		if (a.Y != b.Y) return true;
		if (a.Z != b.Z) return true;
		if (a.dx != b.dx) return true;
		if (a.dy != b.dy) return true;
		if (a.dz != b.dz) return true;
		if (a.RotX != b.RotX) return true;
		if (a.RotY != b.RotY) return true;
		if (a.drx != b.drx) return true;
		if (a.dry != b.dry) return true;
		if (a.PlayerRoom != b.PlayerRoom) return true;
		return false;
	}
}
}
