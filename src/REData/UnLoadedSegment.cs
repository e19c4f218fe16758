/*
 * Stands in for a segment that is not loaded. It answers floor and hitbox queries with empty
 * values and throws InvalidOperationException when asked to draw or tick.
 */
using System;
using System.Collections.Generic;
using CFData;
using static CFData.CFData;
using static PABCSystem.PABCSystem;
using static GData.GData;
namespace REData
{
/// <summary>
/// Заглушка для границ "обработанного" пространства (для генерации помещений)
/// </summary>
public sealed class UnLoadedSegment : ISegment
{
	public void init()
	{
	}
	public string ClassName()
	{
		return "UnLoadedSegment";
	}
	public FloorData GetFloor(CameraT nCamera)
	{
		// Every caller gets the same shared Empty floor.
		return FloorData.Empty;
	}
	/// <summary>
	/// Each call returns a fresh empty list, so a caller that adds to it changes no other caller's
	/// list.
	/// </summary>
	public List<HitBoxT> GetAllHB() => new List<HitBoxT>();
	public void Draw(float dx, float dy)
	{
		throw new InvalidOperationException("Попытка нарисовать отгруженную комнату");
	}
	public bool DrawForMap(float dx, float dy, float dz)
	{
		// Unlike Draw, this returns false rather than throwing.
		return false;
	}
	public void PlayerTick()
	{
		throw new InvalidOperationException("Попытка нарисовать отгруженную комнату");
	}
	public void DangeonTick()
	{
		throw new InvalidOperationException("Попытка нарисовать отгруженную комнату");
	}
	public UnLoadedSegment()=>init();
}
}
