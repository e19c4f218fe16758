namespace REData
{
/// <summary> Агрессивные враждебные сущности </summary>
public abstract class Mob : Entity
{
	public void init()
	{
	}
	/// <summary>
	/// Runs before any subclass constructor body.
	/// </summary>
	public Mob()=>init();
}
}
