namespace REData
{
/// <summary> Агрессивные враждебные сущности </summary>
public abstract class Mob : Entity
{
	public void iz()
	{
	}
	/// <summary>
	/// Runs before any subclass constructor body.
	/// </summary>
	public Mob()=>iz();
}
}
