/*
 * Defines the contract for text input and output. Typed reads fill a caller variable passed by
 * ref, and writes accept an object or a raw pointer.
 */
using OpenGL;
using OpenGL;

using System.IO.Compression;

namespace PABCSystem
{
    public interface IOSystem
	{
		int peek();

		char read_symbol();

		void read(ref int x);

		void read(ref double x);

		void read(ref char x);

		void read(ref string x);

		void read(ref byte x);

		void read(ref sbyte x);

		void read(ref short x);

		void read(ref ushort x);

		void read(ref uint x);

		void read(ref long x);

		void read(ref ulong x);

		void read(ref float x);

		void read(ref bool x);

		void readln();

		void write(object obj);

		/// <summary>
		/// Implementations and callers of this overload need an unsafe context.
		/// </summary>
		unsafe void write(void* p);

		void writeln();
	}
}
