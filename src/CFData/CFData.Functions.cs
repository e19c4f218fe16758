using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;
using PABCSystem;
using PABCSystem_implementation______;
using PerlinNoiseData;
using GData;
using CFData;
using static PABCSystem.PABCSystem;
using Color3f = System.Tuple<float, float, float>;

namespace CFData{
public static partial class CFData {
/// <summary>Коэффициент трения пола</summary>
public const int FloorFriction = 1;
/// <summary>Полупериод лабиринта</summary>
public const int RW = 1500;
/// <summary>Радиус лабиринта</summary>
public const byte MazeRad = MazeMaxRad+8;
/// <summary>Максимальный радиус лабиринта</summary>
public const byte MazeMaxRad = 240;
/// <summary>Количество попыток подключения к комнате</summary>
public const uint RoomGetAttempts = 10000;
/// <summary>Высота камеры</summary>
public const int CameraHeigth = 8500;
/// <summary>Растояние камеры от игрока (от земли)</summary>
public const int CameraHover = 50;
/// <summary>Высота стен лабиринта</summary>
public const int WallHeigth = 750;
/// <summary>Игровой режим для создания комнаты для игры. 0 - звуки, 1 - изображение, 1 || 2 - клиент, 1 && 2 - сервер</summary>
public static byte GM;
/// <summary>Режим главного меню. нет - нет сети.</summary>
public static byte MM = 0;
/// <summary>Режим отображения счёта FPS</summary>
public static bool FPSShow;
/// <summary>Режим отображения счётчика здоровья игрока</summary>
public static bool LHShow;
/// <summary>Режим отображения новых комнат</summary>
public static bool ShowNewRooms;
/// <summary>Режим постоянного отображения ожидаемых комнат</summary>
public static bool ShowWaitRooms;
/// <summary>Режим того, что игрок проходит стены</summary>
public static bool PlayerNotClipping;

/// <summary>Значение числа 2•Пи</summary>
public const double dPi = 6.283185307179586;
[DllImport("User32.dll", CharSet = CharSet.Ansi)]
public static extern byte GetKeyState(byte nVirtKey);
[DllImport("User32.dll", CharSet = CharSet.Ansi)]
public static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, uint dwExtraInfo);

/// <summary>Отметка отрезка при проверке столкновений</summary>
private class HitMark
{
	public HitBoxT HB;
	public bool Hited;
}

/// <summary>Точка пересечения прямой центров с отрезком фигуры</summary>
private struct Crossing
{
	public bool fst;
	public byte idx;
	public float l;
	public Crossing(bool fst, byte idx, float l)
	{
		this.fst = fst;
		this.idx = idx;
		this.l = l;
	}
}

private static Color3f Add3(Color3f a, Color3f b) { return new Color3f(a.Item1 + b.Item1, a.Item2 + b.Item2, a.Item3 + b.Item3); }
private static Color3f Sub3(Color3f a, Color3f b) { return new Color3f(a.Item1 - b.Item1, a.Item2 - b.Item2, a.Item3 - b.Item3); }
private static Color3f Mul3(Color3f a, float k) { return new Color3f(a.Item1 * k, a.Item2 * k, a.Item3 * k); }

/// <summary>ArcTg, для двух чисел</summary>
/// <param name="dx">Часть X</param>
/// <param name="dy">Часть Y</param>
/// <returns>Арктангенс (угол) для х и у координат [0,2π)</returns>
public static double ArcTg(double dx, double dy)
{
    // Adding Pi for negative dx and 2π for negative dy with positive dx maps the atan result into
    // [0, 2π); dx of zero gives ±π/2, so (0,0) yields 3π/2.
    return (dx != 0 ? ArcTan(dy / dx) : (dy > 0 ? Pi / 2 : -Pi / 2))
        + (dx < 0 ? Pi : (dy < 0 ? dPi : 0));
}
/// <summary>Фунция нормализации угла в диапазон (-π, π]</summary>
/// <param name="ang">Входной угол</param>
/// <returns>Угол с нормированным значением (-π, π]</returns>
public static double NormAng(double ang)
{
    // An infinite angle would never leave the loops below, so it is rejected up front; NaN fails
    // both loop tests and comes back unchanged.
    if (double.IsInfinity(ang))
        throw new System.InvalidOperationException();
    // Written as !(ang > -Pi) so that exactly -π is lifted to +π, keeping the range half-open at
    // the low end.
    while (!(ang>-Pi))
        ang += dPi;
    while (ang>Pi)
        ang-=dPi;
    return ang;
}
/// <summary>Функция поворота вектора. (X,Y) поворачивается на угол rot.</summary>
/// <param name="X">Часть X числа комплексной плоскости</param>
/// <param name="Y">Часть Y числа комплексной плоскости</param>
/// <param name="rot">Угол, который необходимо придать числу комплексной плоскости</param>
public static void Rotate(ref float X, ref float Y, float rot)
{
    var si = Sin(rot); var co = Cos(rot);
    var a = Tuple.Create((X * co - Y * si), (X * si + Y * co));
    X = (float)a.Item1; Y = (float)a.Item2;
}
/// <param name="X">Часть X числа комплексной плоскости</param>
/// <param name="Y">Часть Y числа комплексной плоскости</param>
/// <param name="rot">Угол, который необходимо придать числу комплексной плоскости</param>
public static void Rotate(ref double X, ref double Y, double rot)
{
    var si = Sin(rot); var co = Cos(rot);
    var a = Tuple.Create((X * co - Y * si), (X * si + Y * co));
    X = a.Item1; Y = a.Item2;
}
/// <summary>Функция приближения угла от текущего к требуемому со скоростью, для правильного отображения поворотов без оборотов назад</summary>
/// <param name="nCh">Текущий угол</param>
/// <param name="tCh">Требуемый угол</param>
/// <param name="ante">Скорость [0:100]</param>
public static void ChAngDif(ref float nCh, float tCh, float ante)
{
    // The difference is wrapped into [-π, π] so the turn always goes the short way, e.g. from 3.0
    // to -3.0 the step is about +0.28, not -6.0.
    var CAngle = tCh - nCh;
    while (CAngle < -Pi) CAngle += (float)dPi;
    while (CAngle > Pi) CAngle -= (float)dPi;
    // Within 0.003 rad the angle snaps to the target, so repeated proportional steps end instead
    // of creeping forever.
    if (Abs(CAngle) < 0.003)
    {
        nCh = tCh;
        return;
    }
    // Each call moves a fraction ante of the remaining difference, so ante is expected as a
    // fraction; 1 jumps straight to the target and values above 1 overshoot.
    nCh += CAngle * ante;
}
/// <summary>Функция псевдо-случайного генератора чистел с распределением [-r•1, r•1 ]</summary>
/// <param name="r">Параметр распределения случайных чисел</param>
public static double Rand(double r) { return (Random() * 2 - 1) * r; }
/// <summary>Преобразует float координату в int</summary>
/// <param name="p">Координата для округления</param>
/// <returns>Округлённая координата</returns>
public static vec2i Round(vec2f p) {
    return new vec2i((int)Math.Round(p.X), (int)Math.Round(p.Y));
}
/// <summary>Преобразует координаты структуры HitBoxT в int</summary>
/// <param name="HB">Структура для округления</param>
/// <returns>Округлённая структура</returns>
public static HitBoxT Round(HitBoxT HB) {
    return new HitBoxT(Round(HB.p1), Round(HB.p2));
}
public static void MO2DChain(vec2f ConTo, MObject2D[] obj) {}

///<summary>Проверка, что точка справа от отрезка (Рабочая функция)</summary>
/// <param name="p1">Первая точка отрезка</param>
/// <param name="p2">Вторая точка отрезка</param>
/// <returns>Справа ли точка от отрезка</returns>
/// <param name="pt">Точка проверки положения</param>
/// <param name="LD">Уматематической линии</param>
public static bool OnLeft(vec2f p1, vec2f p2, vec2f pt, SLine LD) {
	// SLine is a struct copy here, so LDO keeps the original intercept while LD is re-based to
	// pass through pt.
	var LDO=LD;
	// Comparing the intercept of the parallel line through pt with the segment's intercept tells
	// which side pt lies on; the XOR with the segment direction flips the answer when the segment
	// runs backwards.
	LD.BLineData(pt);
	if(LD.XYSwaped)
		return LD.b<LDO.b ^ p2.Y>p1.Y;
	else
		return LD.b>LDO.b ^ p2.X>p1.X;
}
///<summary>Проверка, что точка справа от отрезка (Проверочная функция)</summary>
/// <param name="p1">Первая точка отрезка</param>
/// <param name="p2">Вторая точка отрезка</param>
/// <returns>Справа ли точка от отрезка</returns>
/// <param name="pt">Точка проверки положения</param>
public static bool OnLeft(vec2f p1, vec2f p2, vec2f pt) {return OnLeft(p1, p2, pt, SLine.LineData(p1, p2));}
/// <summary>Перевод прямой заданной ограничивающими точками в набор точек попадающих в эту прямую</summary>
/// <param name="HB">Прямая в формате: координаты первой точки, координаты второй точки</param>
/// <param name="nl">Набор точек, куда помещается результат</param>
/// <param name="CellW">Ширина ячеек</param>
public static void LineToPts(HitBoxT HB, ushort CellW, ref List<vec2i> nl) {
	var pts=nl;
	// Points are added in cell units; a point is divided by CellW and rounded, so 2400 with CellW
	// 1000 becomes cell 2.
	Action<vec2f> toP=p=>pts.Add(Round(p/(float)CellW));
	var p1x=HB.p1.X;
	var p2x=HB.p2.X;
	var p1y=HB.p1.Y;
	var p2y=HB.p2.Y;
	var dx=p2x-p1x;
	var dy=p2y-p1y;
	if (dx!=0 || dy!=0){
		float l;
		// When the line is steeper than 45° the axes are swapped so stepping always goes along the
		// longer axis and no cell is skipped.
		var a=Abs(dx)<Abs(dy);
		if(a) {Swap(ref dx,ref dy); Swap(ref p1x,ref p1y); Swap(ref p2x,ref p2y);}
		// Endpoints are reordered so dx is positive and the loop below can run upwards.
		if(dx<0){Swap(ref p1x,ref p2x); Swap(ref p1y,ref p2y); dx=-dx; dy=-dy;}
		if(a){
			// Both endpoints are always recorded, with axes swapped back if they were swapped.
			toP(new vec2f(p1y,p1x));
			toP(new vec2f(p2y,p2x));
		}else{
			toP(new vec2f(p1x,p1y));
			toP(new vec2f(p2x,p2y));
		}
		// Slope along the stepped axis; dx is nonzero here because the longer axis was chosen and
		// not both deltas are zero.
		l=dy/dx;
		var z1=PABCSystem.PABCSystem.Round(p2x)-1;
		for (var x = PABCSystem.PABCSystem.Round(p1x); x <= z1; x++){
			if (a)
			{
				// For each unit step the line height at the column centre (x+0.5) is added at both
				// column edges, so cells the line crosses on either side are covered.
				toP(new vec2f((float)((x + 0.5 - p1x) * l + p1y), (float)(x + 0)));
				toP(new vec2f((float)((x + 0.5 - p1x) * l + p1y), (float)(x + 1)));
			}
			else
			{
				toP(new vec2f((float)(x + 0), (float)((x + 0.5 - p1x) * l + p1y)));
				toP(new vec2f((float)(x + 1), (float)((x + 0.5 - p1x) * l + p1y)));
			}
		}
	}else toP(HB.p1);//Добавление последней точки
	// pts and nl refer to the same list, so the points are appended to the caller's list.
	nl=pts;
}
/// <summary>Перевод вершин -> в список HitBoxT</summary>
/// <param name="p">Координаты вершин</param>
/// <returns>Список гитбоксов</returns>
public static List<HitBoxT> PTHB(this vec2f [] p) {
	// Consecutive vertices form an open chain: n points give n-1 segments, and the last vertex is
	// not joined back to the first.
	var res=new List<HitBoxT>(p.Length-1);
	for(int i=0; i<=p.Length-2; i++)
		res.Add(new HitBoxT(p[i+0], p[i+1]));
	return res;
}
/// <summary>Перевод вершин -> в список HitBoxT, forLen-вариант</summary>
/// <param name="p">Координаты вершин</param>
/// <returns>Список гитбоксов</returns>
/// <param name="c">Размер для установки</param>
public static List<HitBoxT> PTHB(vec2f [] p, int c) {
	// c only sets the initial capacity; the number of segments still follows p.Length.
	var res=new List<HitBoxT>(c);
	for(int i=0; i<=p.Length-2; i++)
		res.Add(new HitBoxT(p[i+0], p[i+1]));
	return res;
}
public static byte [] GetPerlinNoisePaternBytes1(ushort DetLvl, uint w, uint h, float cr, float cg, float cb, float dcr, float dcg, float dcb, float Frq, float Amp, float Step = 2)//Step - линейная свертка
{
	byte[] Result;
	var Zero = new Func<int,int,Color3f>((i,j)=>new Color3f(0, 0, 0));
	var Grad = new Func<int,int,Color3f>((i,j)=>new Color3f((float)(Rand(dcr) * Amp), (float)(Rand(dcg) * Amp), (float)(Rand(dcb) * Amp)));
	// Map accumulates the sum of all octaves per pixel; it starts at zero for each channel.
	var Map = new Color3f[w, h];
	Map.Fill(Zero);
	// Noised is grid cells per pixel; Frq 4 on a 256-pixel side gives 4/256, so one random value
	// every 64 pixels.
	var Noised = (float)Frq / (float)Min(w, h);
	float Range = 0;
	for (var DL = 1; DL <= DetLvl; DL++)
	{
		// A fresh random colour grid per octave; the +1 leaves room for the Ceil index at the far
		// edge.
		var Gr = new Color3f[(uint)(Ceil((float)w * Noised)) + 1u, (uint)(Ceil((float)h * Noised)) + 1u];
		Gr.Fill(Grad);
		for (var j = 0u; j <= h - 1; ++j)
			for (var i = 0u; i <= w - 1; ++i)
			{
				var fi = Floor((float)i * Noised);
				var ci = Ceil((float)i * Noised);
				var fj = Floor((float)j * Noised);
				var cj = Ceil((float)j * Noised);
				var kfi = (float)fi / Noised;
				var kci = (float)ci / Noised;
				var kfj = (float)fj / Noised;
				var kcj = (float)cj / Noised;
				Color3f up, dn;
				// When the pixel lies exactly on a grid column, floor and ceil match and the
				// interpolation would divide by zero, so the grid value is taken directly.
				if (kfi == kci)
				{
					up = Gr[fi, fj];
					dn = Gr[fi, cj];
				}
				else
				{
					var f = ((float)i - kfi) / (kci - kfi);
					up = Add3(Gr[fi, fj], Mul3(Sub3(Gr[ci, fj], Gr[fi, fj]), f));
					dn = Add3(Gr[fi, cj], Mul3(Sub3(Gr[ci, cj], Gr[fi, cj]), f));
				}
				Color3f p;
				if (kfj == kcj)
					p = up;
				else
				{
					var f = ((float)j - kfj) / (kcj - kfj);
					p = Add3(up, Mul3(Sub3(dn, up), f));
				}
				// Each octave adds its bilinearly interpolated value to the running sum.
				Map[i, j] = Add3(Map[i, j], p);
			}
		// Range sums the octave amplitudes so the total can be scaled back; with Amp 1 and Step 2
		// over 3 levels, Range is 1.75.
		Range = Range + Amp;
		Amp = Amp / Step;
		// Each octave halves amplitude and doubles frequency with the default Step, so the next
		// grid is Step times finer.
		Frq *= Step;
		Noised = (float)Frq / (float)Min(w, h);
	}
	Result = new byte[(uint)(w * h) * 3];
	int k = 0;
	for (var j = 0u; j <= h - 1; ++j)
		for (var i = 0u; i <= w - 1; ++i)
		{
			// The base colour is expected in [0,1]; values pushed outside by the noise are cast to
			// byte without clamping.
			Result[k+0]=(byte)PABCSystem.PABCSystem.Round((cr + Map[i, j].Item1 / Range) * 255);// Значения возвращаются в диапозоне [0:255]
			Result[k+1]=(byte)PABCSystem.PABCSystem.Round((cg + Map[i, j].Item2 / Range) * 255);
			Result[k+2]=(byte)PABCSystem.PABCSystem.Round((cb + Map[i, j].Item3 / Range) * 255);
			k=k+3;
		}
	return Result;
}
public static Byte [] GetPerlinNoisePaternBytes2(uint w, uint h, float cr, float cg, float cb, float dcr, float dcg, float dcb, float scale, int octaves, float persistence = 0.5f )
{
	var perlin = new Perlin2D(Random(65536));
	perlin = new Perlin2D(0);
	float cx, cy, cx1, cy1, cx2, cy2;
	// Random offsets move each channel to a separate far-apart area of the noise field, so the
	// red, green and blue patterns differ.
	cx = (float)(Random() * 9000 + 1000);
	cy = (float)(Random() * 9000 + 1000);
	cx1 = (float)(Random() * 900000 + 100000);
	cy1 = (float)(Random() * 900000 + 100000);
	cx2 = (float)(Random() * 90000000 + 10000000);
	cy2 = (float)(Random() * 90000000 + 10000000);

	// Generate texture data as a 2D-image encoded in 1-dim array
    var noise = new Byte[((uint)(w * h))*3];

    // Генерация данных текстуры
	for (uint x = 0; x <= w-1; ++x)
	    for (uint y = 0; y <= h-1; ++y)
	    {
			// Pixels are stored row by row, three bytes per pixel, matching the layout of the
			// first generator.
			var addr = (x + (y * w)) * 3;
		    noise[addr + 0] = (byte)PABCSystem.PABCSystem.Round(255 * (cr + dcr * perlin.Noise((x + cx) * scale, (y + cy) * scale, octaves, persistence)));
			noise[addr + 1] = (byte)PABCSystem.PABCSystem.Round(255 * (cg + dcg * perlin.Noise((x + cx1) * scale, (y + cy1) * scale, octaves, persistence)));
			noise[addr + 2] = (byte)PABCSystem.PABCSystem.Round(255 * (cb + dcb * perlin.Noise((x + cx2) * scale, (y + cy2) * scale, octaves, persistence)));
    	}

    return noise;
}

/// <summary>Поиск точки пересечения двух математических прямых</summary>
/// <param name="LD1">Первая прямая</param>
/// <param name="LD2">Вторая прямая</param>
/// <returns>Точка пересечения</returns>
public static vec2f Isept(SLine LD1, SLine LD2) {
	var res=new vec2f();
	// Both lines are stored in the same axis order, so equating a·x+b gives the crossing; parallel
	// lines give division by zero and a NaN or infinite X.
	if (LD1.XYSwaped == LD2.XYSwaped)
		res.X = (LD2.b - LD1.b) / (LD1.a - LD2.a);
	else
		res.X = (LD1.b * LD2.a + LD2.b) / (1 - LD1.a * LD2.a);
	// On NaN the point comes back with Y at zero, so callers must check X.
	if (Single.IsNaN(res.X)){ return res;}
	res.Y = LD1.a * res.X + LD1.b;
	// A result computed in swapped axes is turned back to normal x,y.
	if (LD1.XYSwaped)
		res = new vec2f(res.Y, res.X);
	return res;
}
/// <summary>Функция поиска точки пересечения прямых, заданных отрезками</summary>
/// <param name="p11">Первая точка первой прямой</param>
/// <param name="p12">Вторая точка первой прямой</param>
/// <param name="p21">Первая точка второй прямой</param>
/// <param name="p22">Вторая точка второй прямой</param>
/// <returns>Точка пересечения</returns>
public static vec2f Isept(vec2f p11,vec2f p12,vec2f p21,vec2f p22) {
    var sp=Isept(SLine.LineData(p11,p12),SLine.LineData(p21,p22));return sp;}
/// <summary>Расчет горизонтальной дистанции между двух точек</summary>
/// <param name="p1">Первая точка</param>
/// <param name="p2">Вторая точка</param>
/// <returns>Дистанция между точками</returns>
public static float LBP(vec2f p1, vec2f p2) {
    return (float)(Sqrt(Sqr((double)(p2.X - p1.X)) + Sqr((double)(p2.Y - p1.Y))));
}
/// <summary>Расчет дистанции до отрезка от точки</summary>
/// <param name="p1">Ограничивающая точка</param>
/// <param name="p2">Ограничивающая точка</param>
/// <returns>Расстояние до отрезка</returns>
/// <param name="p">Точка</param>
public static float LTL(vec2f p1, vec2f p2, vec2f p) {
	var LD=SLine.LineData(p1,p2);
	return LTL(p1,p2,p,LD,LD.Perpend(p));
}
/// <summary>Расчет минимальной расстояния между двух отрезков</summary>
/// <param name="p11">Первая ограничивающая точка первого отрезка</param>
/// <param name="p12">Вторая ограничивающая точка первого отрезка</param>
/// <returns>Минимальная дистанция между отрезками</returns>
/// <param name="p21">Первая ограничивающая точка второго отрезка</param>
/// <param name="p22">Вторая ограничивающая точка второго отрезка</param>
public static float LBL(vec2f p11, vec2f p12, vec2f p21, vec2f p22) {
	return LBL(p11,p12,p21,p22,SLine.LineData(p11,p12),SLine.LineData(p21,p22));
}
/// <summary>Проверка, что точка попадает в область отрезка</summary>
/// <param name="p1">Ограничивающая точка</param>
/// <param name="p2">Ограничивающая точка</param>
/// <param name="p">Точка для проверки</param>
/// <returns>Попадает ли точка в область отрезка</returns>
/// <param name="ver">Перемещение вверх-вниз</param>
/// <param name="hor">Перемещение по горизонтали</param>
public static bool POL(vec2f p1, vec2f p2, vec2f p, bool ver, bool hor) {
	// An axis along which the segment does not change is skipped; otherwise the point must lie
	// strictly between the endpoints, so the endpoints themselves do not count.
	return (ver || (p1.X < p2.X ? p1.X < p.X && p.X < p2.X : p1.X > p.X && p.X > p2.X))
	       && (hor || (p1.Y < p2.Y ? p1.Y < p.Y && p.Y < p2.Y : p1.Y > p.Y && p.Y > p2.Y));
}
/// <summary>Проверка, что точка попадает в область отрезка (Использующий параметры)</summary>
/// <param name="p1">Ограничивающая точка</param>
/// <param name="p2">Ограничивающая точка</param>
/// <param name="p">Точка для проверки</param>
/// <returns>Попадает ли точка в область отрезка</returns>
public static bool POL(vec2f p1, vec2f p2, vec2f p) {return POL(p1,p2,p,p2.X==p1.X,p2.Y==p1.Y);}
/// <summary>Поиск точки пересечения выхода прямоугольника за пределы (отрезок p1->p2, вектор d2 проходящий через p2)</summary>
/// <param name="p11">Первая ограничивающая точка первого отрезка</param>
/// <param name="p12">Вторая ограничивающая точка первого отрезка</param>
/// <param name="p21">Ограничивающая точка второго отрезка</param>
/// <param name="d2">Вектор второго отрезка</param>
/// <returns>Пересекает ли отрезок прямую</returns>
public static bool HaveIseptPPPD(vec2f p11, vec2f p12, vec2f p21, vec2f d2) {
	var _Result_ = false;
	var p1d=p12-p11;
	// Only movement that goes against the segment's left-hand side is checked; a move from behind
	// or parallel returns false.
	if (NormAng(ArcTg(p1d.X,p1d.Y) - ArcTg(d2.X,d2.Y) - Pi) >= 0) return false;
	var LD1=new SLine();
	LD1.ALineData(p1d.X,p1d.Y);
	// A degenerate segment or zero move yields a NaN slope and counts as no hit.
	if(Single.IsNaN(LD1.a)) return false;
	var LD2=new SLine();
	LD2.ALineData(d2.X,d2.Y);
	if(Single.IsNaN(LD2.a)) return false;
	// Parallel lines never cross.
	if(LD1.a==LD2.a && LD1.XYSwaped==LD2.XYSwaped){ return false;}
	LD1.BLineData(p11);
	LD2.BLineData(p21);
	var sp=Isept(LD1,LD2);
	if(POL(p11,p12,sp,p1d.X==0,p1d.Y==0)){
		var p2dt=p21+d2;
		_Result_=POL(p21,p2dt,sp,d2.X==0,d2.Y==0);
	}
	return _Result_;
}
/// <summary>Поиск точки пересечения под прямоугольником (отрезок p11->p12, отрезок p21->p22)</summary>
/// <param name="p11">Первая ограничивающая точка первого отрезка</param>
/// <param name="p12">Вторая ограничивающая точка первого отрезка</param>
/// <param name="p21">Первая ограничивающая точка второго отрезка</param>
/// <param name="p22">Вторая ограничивающая точка второго отрезка</param>
/// <returns>Пересекает ли отрезок отрезок</returns>
public static bool HaveIseptPPPP(vec2f p11, vec2f p12, vec2f p21, vec2f p22) {
	var p1d=p12-p11;
	var p2d=p22-p21;
	var LD1=new SLine();
	LD1.ALineData(p1d.X,p1d.Y);
	if(Single.IsNaN(LD1.a)) return false;
	var LD2=new SLine();
	LD2.ALineData(p2d.X,p2d.Y);
	if(Single.IsNaN(LD2.a)) return false;
	if(LD1.a==LD2.a && LD1.XYSwaped==LD2.XYSwaped){ return false;}
	LD1.BLineData(p11);
	LD2.BLineData(p21);
	var sp=Isept(LD1,LD2);
	if(Single.IsNaN(sp.X)) return false;
	return POL(p11,p12,sp,p1d.X==0,p1d.Y==0) && true & POL(p21,p22,sp,p2d.X==0,p2d.Y==0);
}
/// <summary>Поиск точки пересечения внутри прямоугольника (расширенная)</summary>
/// <param name="dr">Расширенный радиус прямоугольника для проверки</param>
/// <param name="p11">Первая ограничивающая точка первого отрезка</param>
/// <param name="p12">Вторая ограничивающая точка первого отрезка</param>
/// <param name="p21">Первая ограничивающая точка второго отрезка</param>
/// <param name="d2">Вектор второго отрезка</param>
/// <returns>Пересекает ли отрезок отрезок</returns>
public static bool Isept(float dr, vec2f p11, vec2f p12, vec2f p21, ref vec2f d2) {
	var _Result_ = false;
	var p1d=new vec2f(p12.X-p11.X,p12.Y-p11.Y);
	if (NormAng(ArcTg(p1d.X,p1d.Y) - ArcTg(d2.X,d2.Y) - Pi) >= 0) return false;
	var LD1=new SLine();
	LD1.ALineData(p1d.X,p1d.Y);
	if(Single.IsNaN(LD1.a)) return false;
	var LD2=new SLine();
	LD2.ALineData(d2.X,d2.Y);
	if(Single.IsNaN(LD2.a)) return false;
	if(LD1.a==LD2.a && LD1.XYSwaped==LD2.XYSwaped){ return false;}
	LD1.BLineData(p11);
	LD2.BLineData(p21);
	var p2dt=p21+d2;
    // The move is checked only when the moving segment passes within dr of the wall.
    if(!(LBL(p11,p12,p21,p2dt,LD1,LD2)<dr)) return false;//Если это не в прямоугольнике, то пересечения нет
    _Result_=true;
	// The end point is projected onto the wall along the perpendicular through the move's end.
	LD2=LD1.Perpend(p2dt);//Пересчёт от сторон прямоугольника
	var sp=Isept(LD1,LD2);
	if(LD2.XYSwaped)
	{
		// The projection is then pushed dr away from the wall along the perpendicular; which way
		// depends on wall direction, so walls must be wound consistently.
		if(p11.X>p12.X) sp.Y=(float)(sp.Y-dr/Sqrt(Sqr(LD2.a)+1));
		else sp.Y=(float)(sp.Y+dr/Sqrt(Sqr(LD2.a)+1));
		sp.X=LD2.a*sp.Y+LD2.b;
	}
	else
	{
		if(p11.Y<p12.Y) sp.X=(float)(sp.X-dr/Sqrt(Sqr(LD2.a)+1));
		else sp.X=(float)(sp.X+dr/Sqrt(Sqr(LD2.a)+1));
		sp.Y=LD2.a*sp.X+LD2.b;
	}	
	// d2 is rewritten so that the move ends dr off the wall instead of going through it.
	d2=sp-p21;
	return _Result_;
}
/// <summary>Находит все точки пересечения и "отходит" от них (ПРОИЗВОДИТ ПОЛИРОВКУ НЕ НУЖНОГО ДВИЖЕНИЯ)</summary>
/// <param name="dr">Радиус игрока</param>
/// <param name="l">Набор проверяющих отрезков</param>
/// <param name="from">Вектор проверки</param>
/// <param name="Sp">Результирующая точка с которой нужно проверять остальные точки</param>
public static void TestHit(float dr, List<HitBoxT> l, vec2f from, ref vec2f Sp) {
var cont=true;
int n=0;
var ll=l.ConvertAll(i=>new HitMark{HB=i,Hited=false});
// At most four passes; each pass handles one wall that is hit and marks it so it is not checked
// again, since pushing off one wall can push into another.
while (cont && n <= 3)// Защита от вечного цикла
{
	cont=false;
	foreach(var t in ll)
		if (!t.Hited) if (Isept(dr, t.HB.p1, t.HB.p2, from, ref Sp)) {cont = true;t.Hited=true; break;}
	n++;
}
}
/// <summary>Проверка на пересечение фигуры из HB1l с фигурой из HB2l.</summary>
/// <param name="HB1l">!!! СВязанный временной список HitBoxT фигуры 1</param>
/// <param name="HB2l">!!! СВязанный временной список HitBoxT фигуры 2</param>
/// <returns>Результат выполнения: true - пересекаются, false - не пересекаются</returns>
public static bool TRI(List<HitBoxT> HB1l, List<HitBoxT> HB2l) {
	var Res=false;
	SLine sl=new SLine();
	vec2f c1=default(vec2f);
	foreach (HitBoxT i in HB1l)
		c1=c1+i.p1;
	vec2f c2=default(vec2f);
	foreach (HitBoxT i in HB2l)	
		c2=c2+i.p1;
	// Centres are the mean of segment start points; an empty list divides by zero.
	c1=c1/(float)HB1l.Count;
	c2=c2/(float)HB2l.Count;
	sl=SLine.LineData(c1,c2);
	// Coinciding centres give a degenerate line and are treated as overlapping.
	if (Single.IsNaN(sl.a)) {Res=true;}
	else
	{
		var ln=new List<Crossing>();//Динамичный список
		// Crossing points are stored as their position along the centre line, with c1 at 0 and c2
		// at 1.
		float Dist=sl.XYSwaped ? (c2.Y-c1.Y) : (c2.X-c1.X);//Двигаемая дистанция по направлению прямой
		for(int i=0; i<HB1l.Count; i++)//Попадание в первую фигуру
		{
			var HB=HB1l[i];
			var Sp=Isept(SLine.LineData(HB.p1,HB.p2),sl);
			// Only crossings inside a side are kept, so the indices run along the line in order.
			if (POL(HB.p1,HB.p2,Sp,HB.p1.X==HB.p2.X,HB.p1.Y==HB.p2.Y))//Если точка пересечения попадает в отрезок
				ln.Add(new Crossing(true,(byte)i,sl.XYSwaped ? (Sp.Y-c1.Y)/Dist : (Sp.X-c1.X)/Dist));
		}
		for(int i=0; i<HB2l.Count; i++)//Попадание во вторую фигуру
		{
			var HB=HB2l[i];
			var Sp=Isept(SLine.LineData(HB.p1,HB.p2),sl);
			if (POL(HB.p1,HB.p2,Sp,HB.p1.X==HB.p2.X,HB.p1.Y==HB.p2.Y))
				ln.Add(new Crossing(false,(byte)i,sl.XYSwaped ? (Sp.Y-c1.Y)/Dist : (Sp.X-c1.X)/Dist));
		}
		var Cdir1=false;//Установка в начальное положение
		var Cdir2=false;//Установка в начальное положение
		while (ln.Count>0)
		{
			Crossing TIK=ln[0];
			for(int i=1; i<ln.Count; i++)//Получение ближайшей точки
				if (ln[i].l<TIK.l)
					TIK=ln[i];
			// Walking along the line, each crossing toggles inside/outside of its shape; being
			// inside both at once means the shapes overlap.
			if (TIK.fst)//Получение числа пересечений. Эти переменнные меняются синхронно с проходом через точку TIK.
				Cdir1=!Cdir1;
			else
				Cdir2=!Cdir2;
			if (Cdir1 && Cdir2)// ---++---> Timeline
            {
                Res = true;
                break;
            }
			else
				ln.Remove(TIK);
		}
	}
	return Res;
}
/// <summary>Проверка на пересечение фигур: пересечение сторон или вложенность одной фигуры в другую</summary>
/// <param name="HB1l">Список HitBoxT фигуры 1</param>
/// <param name="HB2l">Список HitBoxT фигуры 2</param>
/// <returns>Результат выполнения: true - пересекаются, false - не пересекаются</returns>
public static bool TRO(List<HitBoxT> HB1l, List<HitBoxT> HB2l) {
	// Any pair of sides crossing is an overlap; when no sides cross, TRI tests whether one shape
	// contains the other.
	foreach (HitBoxT HB1 in HB1l)
		foreach (HitBoxT HB2 in HB2l)
			if (HaveIseptPPPP(HB1.p1, HB1.p2, HB2.p1, HB2.p2))
				return true;
	return TRI(HB1l, HB2l);
}
}
}
