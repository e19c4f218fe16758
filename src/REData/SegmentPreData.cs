using System;
using System.Collections.Generic;
using GData;
using static PABCSystem.PABCSystem;
using static GData.GData;
using static CFData.CFData;
using static System.Console;
using static OpenGL.OpenGL;
namespace REData
{
public struct SegmentPreData
{
	/// <summary> координаты помещения задаются по сетке ушироной средней длины ребра  </summary>
	public double X, Y;
	/// <summary> Z - это высота ("текущий этаж"), а ZMin/ZMax - верхний и нижняя границы помещения </summary>
	public short Z, ZMin, ZMax;
	public float rot;
	public List<CFData.HitBoxT> MapHitBox;
	public List<ConnectionT> Connections;
	public byte ConN;
	/// <summary>Section the Segment Belongs To </summary>
	public List<vec3i> Regs;
	public void init()
	{
	}
	/// <summary>
	/// The list fields are compared by reference, so equal contents in different lists count as
	/// unequal.
	/// </summary>
	public static bool operator ==(SegmentPreData a, SegmentPreData b)
	{
		if (a.X != b.X) return false;
		if (a.Y != b.Y) return false;
		if (a.Z != b.Z) return false;
		if (a.ZMin != b.ZMin) return false;
		if (a.ZMax != b.ZMax) return false;
		if (a.rot != b.rot) return false;
		if (a.MapHitBox != b.MapHitBox) return false;
		if (a.Connections != b.Connections) return false;
		if (a.ConN != b.ConN) return false;
		if (a.Regs != b.Regs) return false;
		return true;
	}
	/// <summary>
	/// Exact negation of ==, field by field.
	/// </summary>
	public static bool operator !=(SegmentPreData a, SegmentPreData b)
	{
		if (a.X != b.X) return true;
		if (a.Y != b.Y) return true;
		if (a.Z != b.Z) return true;
		if (a.ZMin != b.ZMin) return true;
		if (a.ZMax != b.ZMax) return true;
		if (a.rot != b.rot) return true;
		if (a.MapHitBox != b.MapHitBox) return true;
		if (a.Connections != b.Connections) return true;
		if (a.ConN != b.ConN) return true;
		if (a.Regs != b.Regs) return true;
		return false;
	}
}
}
