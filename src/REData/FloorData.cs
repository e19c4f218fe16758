using CFData;
using static CFData.CFData;
using static PABCSystem.PABCSystem;
using static GData.GData;
namespace REData
{
/// <summary>Данные пола в точке</summary>
public struct FloorData
{
	/// <summary>Угол по которому ориентируется ходьба по этому сегменту</summary>
	public double rot;
	/// <summary>Прямая склона (Угловой коэкфицент и свободный член) на уровень пола</summary>
	public SLine slope;
	/// <summary>Скорость передвижений по этому полу</summary>
	public double Friction;
	/// <summary>
	/// SurfMtx is left at its default here.
	/// </summary>
	public FloorData(double rot, double Friction, SLine slope)
	{
		this.rot = rot;
		this.Friction = Friction;
		this.slope = slope;
	}
	public static FloorData Empty;
	///отдельная матрица для поверхности
	public GData.mtx3x3f SurfMtx;
	public void init()
	{
		slope.init();
		SurfMtx.init();
	}
	/// <summary>
	/// Runs once, before the first use of any static member, so Empty is prepared before it is
	/// handed out.
	/// </summary>
	static FloorData() => Empty.init();
}
/// <summary>Данные о возможной ширине данного помещения</summary>
public struct WidthData
{
	/// <summary>Ширина коридора</summary>
	public ushort w;
	/// <summary>Вероятность данного варианта</summary>
	public double Rarity;
	public void init()
	{
	}
	public WidthData(ushort w, double Rarity)
	{
		this.w = w;
		this.Rarity = Rarity;
	}
	/// <summary>
	/// Rarity is compared as an exact double.
	/// </summary>
	public static bool operator ==(WidthData a, WidthData b)
	{
		if (a.w != b.w) return false;
		if (a.Rarity != b.Rarity) return false;
		return true;
	}
	public static bool operator !=(WidthData a, WidthData b)
	{
		if (a.w != b.w) return true;
		if (a.Rarity != b.Rarity) return true;
		return false;
	}
}
}
