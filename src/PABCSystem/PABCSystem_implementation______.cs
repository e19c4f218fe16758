namespace PABCSystem_implementation______
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public static class PABCSystem_implementation______
    {
        public static System.Globalization.NumberFormatInfo nfi = System.Globalization.NumberFormatInfo.InvariantInfo;
        public static bool console_alloc;

        /// <summary>
        /// Takes the program's language from __CONFIG__, which Program.InitModules fills first.
        /// </summary>
        public static void InitModule()
        {
            if (PABCSystem.PABCSystem.__CONFIG__.TryGetValue("full_locale", out var locale))
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo((string)locale);
        }
        public static void FinalizeModule() => Console.Out.Flush();

        /// <summary>
        /// The console exists from the start here; this readies it for the Cyrillic texts.
        /// </summary>
        public static void AllocConsole()
        {
            Console.OutputEncoding = Encoding.UTF8;
            console_alloc = true;
        }
        /// <summary>
        /// True when the program was started from the development environment, which passes
        /// "[RUNMODE]" first (see __RunMode).
        /// </summary>
        public static bool IsWDE() => Environment.GetCommandLineArgs().Skip(1).FirstOrDefault() == "[RUNMODE]";

        /// <summary>
        /// Skips blanks and reads the next blank-separated word; "" at the end of input.
        /// </summary>
        public static string read_lexem()
        {
            var io = PABCSystem.PABCSystem.CurrentIOSystem;
            while (io.peek() != -1 && char.IsWhiteSpace((char)io.peek()))
                io.read_symbol();
            var sb = new StringBuilder();
            while (io.peek() != -1 && !char.IsWhiteSpace((char)io.peek()))
                sb.Append(io.read_symbol());
            return sb.ToString();
        }

        /// <summary>
        /// Integer values of every size become one key type, int, so a set element stored as byte
        /// and looked up as int match. Enums and other values are kept as they are.
        /// </summary>
        public static object convert_elem(object elem)
        {
            switch (elem)
            {
                case byte b: return (int)b;
                case sbyte sb: return (int)sb;
                case short s: return (int)s;
                case ushort us: return (int)us;
                default: return elem;
            }
        }
        public static string FormatStr(object o) => PABCSystem.PABCSystem._ObjectToString(o);
        public static string StructuredObjectToString(object o, int level) => PABCSystem.PABCSystem._ObjectToString(o);

        public static TOut[] ConvertAll<TIn, TOut>(this TIn[] a, Func<TIn, TOut> f) => Array.ConvertAll(a, new Converter<TIn, TOut>(f));
        /// <summary>New array of a's items followed by b's</summary>
        public static T[] Concat<T>(this T[] a, T[] b) => Enumerable.Concat(a, b).ToArray();
        /// <summary>New list of a's items followed by b's</summary>
        public static List<T> Concat<T>(this List<T> a, List<T> b) => Enumerable.Concat(a, b).ToList();
        /// <summary>Sets each cell [i, j] to f(i, j)</summary>
        public static void Fill<T>(this T[,] a, Func<int, int, T> f)
        {
            for (int i = 0; i < a.GetLength(0); i++)
                for (int j = 0; j < a.GetLength(1); j++)
                    a[i, j] = f(i, j);
        }
    }
}

namespace PABCExtensions_implementation______
{
    public static class PABCExtensions_implementation______
    {
        /// <summary>
        /// The extensions rest on the system module, so that one is started first.
        /// </summary>
        public static void InitModule() => PABCSystem_implementation______.PABCSystem_implementation______.InitModule();
    }
}
