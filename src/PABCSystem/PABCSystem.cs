/// Модуль времени выполнения: математика, случайные числа, вывод, ресурсы и параметры программы.
namespace PABCSystem
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class PABCSystem
    {
        public const double Pi = Math.PI;
        public const double PI = Math.PI;

        /// <summary>
        /// Every module shares one generator, so it is locked: the dungeon thread and the window
        /// thread draw from it at once.
        /// </summary>
        internal static System.Random rnd = new System.Random();

        public static IOSystem CurrentIOSystem = new IOStandardSystem();
        public static Dictionary<string, object> __CONFIG__ = new Dictionary<string, object>();
        /// <summary>
        /// The program's arguments without the exe path.
        /// </summary>
        public static string[] CommandLineArgs = Environment.GetCommandLineArgs().Skip(1).ToArray();
        public static bool IsConsoleApplication;
        public static Action<Exception> ExecuteBeforeProcessTerminateIn__Mode;

        public static double Sin(double x) => Math.Sin(x);
        public static double Cos(double x) => Math.Cos(x);
        public static double Tan(double x) => Math.Tan(x);
        public static double ArcTan(double x) => Math.Atan(x);
        public static double Sqrt(double x) => Math.Sqrt(x);
        public static double Sqr(double x) => x * x;
        public static int Sqr(int x) => x * x;
        public static double Abs(double x) => Math.Abs(x);
        public static double Power(double x, double y) => Math.Pow(x, y);
        public static double Min(double a, double b) => Math.Min(a, b);
        public static double Max(double a, double b) => Math.Max(a, b);
        /// <summary>
        /// Halves go away from zero: 2.5 gives 3, -2.5 gives -3.
        /// </summary>
        public static int Round(double x) => (int)Math.Round(x, MidpointRounding.AwayFromZero);
        public static int Ceil(double x) => (int)Math.Ceiling(x);
        public static int Floor(double x) => (int)Math.Floor(x);

        /// <summary>Random number in [0, 1)</summary>
        public static double Random()
        {
            lock (rnd) return rnd.NextDouble();
        }
        /// <summary>Random integer in [0, n)</summary>
        public static int Random(int n)
        {
            lock (rnd) return rnd.Next(n);
        }
        /// <summary>Random integer in [a, b], both ends included</summary>
        public static int Random(int a, int b)
        {
            lock (rnd) return rnd.Next(a, b + 1);
        }

        public static void Swap<T>(ref T a, ref T b)
        {
            T t = a;
            a = b;
            b = t;
        }
        public static void Sleep(int ms) => System.Threading.Thread.Sleep(ms);
        /// <summary>Last index of the array</summary>
        public static int High<T>(T[] a) => a.Length - 1;
        /// <summary>Integers from a to b inclusive</summary>
        public static IEnumerable<int> Range(int a, int b) => Enumerable.Range(a, Math.Max(b - a + 1, 0));
        public static IEnumerable<int> Bw(int a, int b) => Range(a, b);
        public static T[] Arr<T>(params T[] a) => a.ToArray();
        public static List<T> Lst<T>(params T[] a) => new List<T>(a);
        public static Dictionary<K, V> Dict<K, V>(params Tuple<K, V>[] pairs) => pairs.ToDictionary(p => p.Item1, p => p.Item2);
        /// <summary>c repeated n times</summary>
        public static string ns(char c, int n) => new string(c, n);
        public static string Format(string f, params object[] args) => string.Format(f, args);

        public static void Writeln(params object[] a)
        {
            foreach (var o in a)
                CurrentIOSystem.write(o);
            CurrentIOSystem.writeln();
        }

        /// <summary>
        /// nil for null; numbers are written with the invariant format.
        /// </summary>
        public static string _ObjectToString(object o)
        {
            if (o == null)
                return "nil";
            if (o is IFormattable f)
                return f.ToString(null, PABCSystem_implementation______.PABCSystem_implementation______.nfi);
            return o.ToString();
        }
        public static unsafe string PointerToString(void* p) => "$" + ((ulong)p).ToString("X");

        /// <summary>
        /// Bytes one element takes in a typed file: the in-memory size of a primitive, the
        /// marshalled size of a struct.
        /// </summary>
        public static long RunTimeSizeOf(Type t)
        {
            if (t.IsPrimitive)
                return Buffer.ByteLength(Array.CreateInstance(t, 1));
            return System.Runtime.InteropServices.Marshal.SizeOf(t);
        }

        /// <summary>
        /// Embedded resource of the program's own assembly, whichever assembly started the process.
        /// </summary>
        public static System.IO.Stream GetResourceStream(string name) => typeof(PABCSystem).Assembly.GetManifestResourceStream(name);

        public static string GetEXEFileName() => (System.Reflection.Assembly.GetEntryAssembly() ?? typeof(PABCSystem).Assembly).Location;
        public static string ExtractFileName(string s) => System.IO.Path.GetFileName(s);
        public static bool ExecuteAssemlyIsDll() => GetEXEFileName().EndsWith(".dll", StringComparison.OrdinalIgnoreCase);
        public static void Halt(int exitCode = 0) => Environment.Exit(exitCode);
    }
}
