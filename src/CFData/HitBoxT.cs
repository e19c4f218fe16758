using System.Collections.Generic;
using GData;
using static PABCSystem.PABCSystem;

namespace CFData
{
/// <summary>Отрезок стены или прохода p1->p2</summary>
public struct HitBoxT
{
	public vec2f p1, p2;
	public static HitBoxT Empty;
	public HitBoxT(vec2f p1, vec2f p2)
	{
		this.p1 = p1;
		this.p2 = p2;
	}
	/// <summary>Отрезок длины w через центр c под углом rot: rot() даёт rot</summary>
	public HitBoxT(double w, double rot, vec2f c)
	{
		var d = new vec2f((float)(Cos(rot) * w / 2), (float)(Sin(rot) * w / 2));
		p1 = c - d;
		p2 = c + d;
	}
	public void init()
	{
	}
	public void Finalizer()
	{
	}
	/// <summary>Длина</summary>
	public float w() => CFData.LBP(p1, p2);
	/// <summary>Направление p1->p2 в [0,2π)</summary>
	public double rot() => CFData.ArcTg(p2.X - p1.X, p2.Y - p1.Y);
	public vec2f Senter() => (p1 + p2) / 2f;
	public HitBoxT Reverse() => new HitBoxT(p2, p1);
	public static HitBoxT operator +(HitBoxT HB, vec2f d) => CFData_implementation______.CFData_implementation______.add(HB, d);
	public static HitBoxT operator -(HitBoxT HB, vec2f d) => CFData_implementation______.CFData_implementation______.sub(HB, d);
}
/// <summary>
/// Прямая y = a·x + b, или x = a·y + b при XYSwaped (круче 45°), так что |a| не больше 1.
/// </summary>
public struct SLine
{
	public bool XYSwaped;
	public float a, b;
	public SLine(bool XYSwaped, float a, float b)
	{
		this.XYSwaped = XYSwaped;
		this.a = a;
		this.b = b;
	}
	public void init()
	{
	}
	/// <summary>Наклон по направлению (dx, dy); при нулевом направлении a = NaN</summary>
	public void ALineData(float dx, float dy)
	{
		XYSwaped = System.Math.Abs(dx) < System.Math.Abs(dy);
		a = XYSwaped ? dx / dy : dy / dx;
	}
	/// <summary>Свободный член прямой через p</summary>
	public void BLineData(vec2f p)
	{
		b = XYSwaped ? p.X - a * p.Y : p.Y - a * p.X;
	}
	public static SLine LineData(vec2f p1, vec2f p2)
	{
		var LD = new SLine();
		LD.ALineData(p2.X - p1.X, p2.Y - p1.Y);
		LD.BLineData(p1);
		return LD;
	}
	/// <summary>
	/// Наклон перпендикуляра: направление (1, a) поворачивается в (-a, 1), то есть та же |a| по
	/// другой оси.
	/// </summary>
	public SLine Perpend() => new SLine(!XYSwaped, -a, 0);
	/// <summary>Перпендикуляр через p</summary>
	public SLine Perpend(vec2f p)
	{
		var LD = Perpend();
		LD.BLineData(p);
		return LD;
	}
}
/// <summary>Цепочка отрезков, начатая с одного</summary>
public class ChainHBT
{
	public List<HitBoxT> HBs;
	/// <summary>Замкнута ли цепочка</summary>
	public bool Closed;
	public ChainHBT(HitBoxT HB, bool Closed)
	{
		HBs = new List<HitBoxT> { HB };
		this.Closed = Closed;
	}
}
public class TimeReader
{
}
public class MObject2D
{
}
public static partial class CFData
{
	/// <summary>Расстояние от точки p до отрезка p1-p2</summary>
	/// <param name="LD1">Прямая отрезка</param>
	/// <param name="LD2">Перпендикуляр к ней через p</param>
	public static float LTL(vec2f p1, vec2f p2, vec2f p, SLine LD1, SLine LD2)
	{
		var sp = Isept(LD1, LD2);
		// A foot of the perpendicular inside the segment gives the distance; otherwise the nearer
		// end does.
		if (!float.IsNaN(sp.X) && POL(p1, p2, sp))
			return LBP(p, sp);
		return System.Math.Min(LBP(p, p1), LBP(p, p2));
	}
	/// <summary>Наименьшее расстояние между отрезками: 0 при пересечении, иначе от конца одного до другого</summary>
	public static float LBL(vec2f p11, vec2f p12, vec2f p21, vec2f p22, SLine LD1, SLine LD2)
	{
		if (HaveIseptPPPP(p11, p12, p21, p22))
			return 0;
		return System.Math.Min(
			System.Math.Min(LTL(p11, p12, p21, LD1, LD1.Perpend(p21)), LTL(p11, p12, p22, LD1, LD1.Perpend(p22))),
			System.Math.Min(LTL(p21, p22, p11, LD2, LD2.Perpend(p11)), LTL(p21, p22, p12, LD2, LD2.Perpend(p12))));
	}
}
}
