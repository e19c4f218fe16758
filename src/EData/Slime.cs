/*
 * Defines a mob whose only visual is a flattened, translucent green ellipsoid mesh subdivided four
 * times. Its per-tick update does nothing.
 */
using System;
using GData;
using REData;
using AdvglObjData;
using static PABCSystem.PABCSystem;
using static GData.GData;
using static CFData.CFData;
using static glObjectData.glObject;

namespace EData
{
/// <summary>
/// Враг, перкреющий путь по полу прыжками
/// </summary>
public sealed class Slime : Mob
{
	internal byte[,][] CBuffer;
	public float sz;
	internal const double MaxAcs = 0.5;
	internal const int MaxVel = 3;
	internal const double RotSp = 0.03;
	internal const int pc = 50;
	public const string Name = "GA.Slime";
	public new void init()
	{
	}
	public Slime(float sz, vec2f Pos, Segment Room)
	{
		init();
		this.sz = sz;
		Init(Room, Pos.X, Pos.Y, 0, 1, Random() * 2 * Pi);
		// For sz = 1 the radii are 200, 200 and 120, and the mesh holds 20·4⁴ = 5120 triangles,
		// offset 75 units down along Z.
		DrawObj.Add(new PIcosahedron(0, 0, -75, 200 * sz, 200 * sz, 120 * sz, 0, 0.5f, 0, 0.6f, 0, 0.01f, 0, 0.05f, (byte)4));
	}
	public override string ClassName()
	{
		return Name;
	}
	public override void Tick()
	{
	}
	protected internal Slime() => init();
}
}
