/*
 * Defines small value-type vectors with int, float and double components, in two and three
 * dimensions, plus records that pair a double position with extra float values, and a float
 * rectangle. The types are linked by conversion operators. Conversions that add a dimension set Z
 * to zero. Those that drop Z, or that narrow double to float, are still implicit. Only the
 * conversions into the int vectors are explicit; they round through Convert.ToInt32. Every struct
 * keeps a static Empty copy built in its static constructor and a read-only byte indexer that maps
 * 0, 1, 2 onto X, Y, Z.
 */
using System;

using System.Windows.Forms;

using System.Runtime.Remoting.Messaging;


namespace GData
{
	/// <summary>
	/// Two int components; as a struct it is copied on every assignment, so changing X or Y on a
	/// copy leaves the original untouched.
	/// </summary>
	public struct vec2i
	{
        public int X,Y;

        /// <summary>
        /// Set to the all-zero default by the static constructor; Empty returns a copy of it, but
        /// code inside this assembly can reassign this field and so change what Empty returns.
        /// </summary>
        internal static vec2i _Empty;
        public static vec2i Empty { get { return _Empty; } }

        public vec2i(int X, int Y)
        {
            this.X = X; this.Y = Y;
        }
        /// <summary>
        /// Only index 0 is checked: 0 gives X and any other byte gives Y, so an index of 5 returns
        /// Y rather than failing.
        /// </summary>
        internal int GetByIdx(byte i)
        {
            return i == 0 ? X : Y;
        }

        /// <summary>
        /// Renames the indexer's underlying property from the default Item to ByIdx; C# callers
        /// still write v[i], and there is no setter, so components can only be written through the
        /// fields.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("ByIdx")]
        internal int this[byte i]
        {
            get { return GetByIdx(i); }
        }
        public void init()
        {
        }
        static vec2i()
        {
            _Empty = new vec2i();
        }
    }

    public struct vec3i
    {
        public int X, Y, Z;

        internal static vec3i _Empty;
        public static vec3i Empty { get { return _Empty; } }
        public vec3i(int X, int Y, int Z)
        {
            this.X = X; this.Y = Y; this.Z = Z;
        }
        /// <summary>
        /// Index 0 gives X, 1 gives Y, and every other byte value falls through to Z.
        /// </summary>
        internal int GetByIdx(byte i)
        {
            return i == 0 ? X : (i == 1 ? Y : Z);
        }

        [System.Runtime.CompilerServices.IndexerName("ByIdx")]
        internal int this[byte i]
        {
            get { return GetByIdx(i); }
        }
        public void init()
        {
        }
        static vec3i()
        {
            _Empty = new vec3i();
        }

        /// <summary>
        /// Widening to three components puts the point on the Z = 0 plane, so (3,4) becomes
        /// (3,4,0).
        /// </summary>
        public static implicit operator vec3i(vec2i v)
        { 
          return new vec3i(v.X,v.Y,0);
        }
        /// <summary>
        /// Implicit even though it silently discards Z: (3,4,9) becomes (3,4).
        /// </summary>
        public static implicit operator vec2i(vec3i v)
        {
            return new vec2i(v.X, v.Y);
        }

    }

    public struct vec2f
    {
        public float X, Y;

        internal static vec2f _Empty;
        public static vec2f Empty { get { return _Empty; } }

        public vec2f(float X, float Y)
        {
            this.X = X; this.Y = Y;
        }
        internal float GetByIdx(byte i)
        {
            return i == 0 ? X : Y;
        }

        [System.Runtime.CompilerServices.IndexerName("ByIdx")]
        internal float this[byte i]
        {
            get { return GetByIdx(i); }
        }
        public void init()
        {
        }
        static vec2f()
        {
            _Empty = new vec2f();
        }

        /// <summary>
        /// Each int becomes a float, which holds integers exactly only up to 2^24; beyond that the
        /// value is rounded, e.g. 16777217 turns into 16777216.
        /// </summary>
        public static implicit operator vec2f(vec2i v)
        {
            return new vec2f(v.X, v.Y);
        }
        public static implicit operator vec2f(vec3i v)
        {
            return new vec2f(v.X, v.Y);
        }
        public static vec2f operator +(vec2f v1, vec2f v2)
        {
            return new vec2f(v1.X + v2.X, v1.Y + v2.Y);
        }
        public static vec2f operator -(vec2f v1, vec2f v2)
        {
            return new vec2f(v1.X - v2.X, v1.Y - v2.Y);
        }
        public static vec2f operator *(vec2f v, float r)
        {
            return new vec2f(v.X *r, v.Y * r);
        }
        /// <summary>
        /// Float division by zero raises no exception; it yields infinity, or NaN for a zero
        /// component, in the result.
        /// </summary>
        public static vec2f operator /(vec2f v, float r)
        {
            return new vec2f(v.X / r, v.Y / r);
        }
        /// <summary>
        /// Convert.ToInt32 rounds to the nearest integer with ties going to the even value, so 2.5
        /// becomes 2 and 3.5 becomes 4; NaN or a value outside the Int32 range throws
        /// OverflowException.
        /// </summary>
        public static explicit operator vec2i(vec2f v)
        {
            return new vec2i(Convert.ToInt32(v.X), Convert.ToInt32(v.Y));
        }
        public static explicit operator vec3i(vec2f v)
        {
            return new vec3i(Convert.ToInt32(v.X), Convert.ToInt32(v.Y), 0);
        }
    }

    public struct vec3f
    {
        public float X, Y, Z;
        internal static vec3f _Empty;
        public static vec3f Empty { get { return _Empty; } }
        public vec3f(float X, float Y, float Z)
        {
            this.X = X; this.Y = Y; this.Z = Z;
        }
        internal float GetByIdx(byte i)
        {
            return i == 0 ? X : (i == 1 ? Y : Z);
        }

        [System.Runtime.CompilerServices.IndexerName("ByIdx")]
        internal float this[byte i]
        {
            get { return GetByIdx(i); }
        }
        public void init()
        {
        }
        static vec3f()
        {
            _Empty = new vec3f();
        }

        public static vec3f operator *(vec3f v, float r)
        {
            return new vec3f(v.X * r, v.Y * r, v.Z * r);
        }
        /// <summary>
        /// Vector-by-vector multiplication is the cross product, so operand order matters:
        /// (1,0,0)*(0,1,0) gives (0,0,1), and swapping the operands gives (0,0,-1).
        /// </summary>
        public static vec3f operator *(vec3f v1, vec3f v2)
        {
            return new vec3f(v1.Y * v2.Z - v1.Z * v2.Y, v1.Z * v2.X - v1.X * v2.Z, v1.X * v2.Y - v1.Y * v2.X);
        }

        public static implicit operator vec3f(vec2f v)
        {
            return new vec3f(v.X, v.Y, 0);
        }
        public static implicit operator vec3f(vec2i v)
        {
            return new vec3f(v.X, v.Y, 0);
        }
        public static implicit operator vec3f(vec3i v)
        {
            return new vec3f(v.X, v.Y, v.Z);
        }
        /// <summary>
        /// Drops Z implicitly, so a vec3f passed where a vec2f is expected loses its depth without
        /// a cast.
        /// </summary>
        public static implicit operator vec2f(vec3f v)
        {
            return new vec2f(v.X, v.Y);
        }
        public static explicit operator vec2i(vec3f v)
        {
            return new vec2i(Convert.ToInt32(v.X), Convert.ToInt32(v.Y));
        }
        public static explicit operator vec3i(vec3f v)
        {
            return new vec3i(Convert.ToInt32(v.X), Convert.ToInt32(v.Y), Convert.ToInt32(v.Z));
        }

    }

    public struct vec2d
    {
        public double X, Y;

        internal static vec2d _Empty;
        public static vec2d Empty { get { return _Empty; } }

        public vec2d(double X, double Y)
        {
            this.X = X; this.Y = Y;
        }
        internal double GetByIdx(byte i)
        {
            return i == 0 ? X : Y;
        }

        [System.Runtime.CompilerServices.IndexerName("ByIdx")]
        internal double this[byte i]
        {
            get { return GetByIdx(i); }
        }
        static vec2d()
        {
            _Empty = new vec2d();
        }

        public static vec2d operator *(vec2d v, double r)
        {
            return new vec2d(v.X * r, v.Y * r);
        }

        public static implicit operator vec2d(vec2i v)
        {
            return new vec2d(v.X, v.Y);
        }
        public static implicit operator vec2d(vec3i v)
        {
            return new vec2d(v.X, v.Y);
        }
        public static implicit operator vec2d(vec2f v)
        {
            return new vec2d(v.X, v.Y);
        }
        public static implicit operator vec2d(vec3f v)
        {
            return new vec2d(v.X, v.Y);
        }
        /// <summary>
        /// Narrowing from double to float is implicit here, so precision is lost without a cast,
        /// and magnitudes beyond the float range become infinity.
        /// </summary>
        public static implicit operator vec2f(vec2d v)
        {
            return new vec2f((float)v.X, (float)v.Y);
        }
        public static implicit operator vec3f(vec2d v)
        {
            return new vec3f((float)v.X, (float)v.Y, 0.0f);
        }
        public static explicit operator vec2i(vec2d v)
        {
            return new vec2i(Convert.ToInt32(v.X), Convert.ToInt32(v.Y));
        }
        public static explicit operator vec3i(vec2d v)
        {
            return new vec3i(Convert.ToInt32(v.X), Convert.ToInt32(v.Y), 0);
        }
    }

    public struct vec3d
    {
        public double X, Y, Z;
        internal static vec3d _Empty;
        public static vec3d Empty { get { return _Empty; } }
        public vec3d(double X, double Y, double Z)
        {
            this.X = X; this.Y = Y; this.Z = Z;
        }
        internal double GetByIdx(byte i)
        {
            return i == 0 ? X : (i == 1 ? Y : Z);
        }

        [System.Runtime.CompilerServices.IndexerName("ByIdx")]
        internal double this[byte i]
        {
            get { return GetByIdx(i); }
        }
        public void init()
        {
        }
        public void Finalizer()
        {
        }
        static vec3d()
        {
            _Empty = new vec3d();
        }

        public static vec3d operator *(vec3d v, double r)
        {
            return new vec3d(v.X * r, v.Y * r, v.Z * r);
        }
        /// <summary>
        /// Same cross product as vec3f, computed in double; the result is perpendicular to both
        /// inputs, and it is all zero when they are parallel.
        /// </summary>
        public static vec3d operator *(vec3d v1, vec3d v2)
        {
            return new vec3d(v1.Y * v2.Z - v1.Z * v2.Y, v1.Z * v2.X - v1.X * v2.Z, v1.X * v2.Y - v1.Y * v2.X);
        }

        public static implicit operator vec3d(vec2i v)
        {
            return new vec3d(v.X, v.Y, 0);
        }
        public static implicit operator vec3d(vec3i v)
        {
            return new vec3d(v.X, v.Y, v.Z);
        }
        public static implicit operator vec3d(vec2f v)
        {
            return new vec3d(v.X, v.Y, 0);
        }
        public static implicit operator vec3d(vec3f v)
        {
            return new vec3d(v.X, v.Y, v.Z);
        }
        public static implicit operator vec3d(vec2d v)
        {
            return new vec3d(v.X, v.Y, 0.0);
        }
        /// <summary>
        /// Both Z and double precision are dropped in one implicit step.
        /// </summary>
        public static implicit operator vec2f(vec3d v)
        {
            return new vec2f((float)v.X, (float)v.Y);
        }
        public static implicit operator vec3f(vec3d v)
        {
            return new vec3f((float)v.X, (float)v.Y, (float)v.Z);
        }
        public static implicit operator vec2d(vec3d v)
        {
            return new vec2d(v.X, v.Y);
        }
        /// <summary>
        /// Rounds half to even like the float versions; a component outside the Int32 range throws
        /// OverflowException.
        /// </summary>
        public static explicit operator vec2i(vec3d v)
        {
            return new vec2i(Convert.ToInt32(v.X), Convert.ToInt32(v.Y));
        }
        public static explicit operator vec3i(vec3d v)
        {
            return new vec3i(Convert.ToInt32(v.X), Convert.ToInt32(v.Y), Convert.ToInt32(v.Z));
        }

    }

    /// <summary>
    /// A double position paired with two float values TX and TY; it has no conversion operators to
    /// or from the plain vectors.
    /// </summary>
    public struct Tvec2d
    {
        public double X, Y;
        public float TX,TY;
        internal static Tvec2d _Empty;
        public static Tvec2d Empty { get { return _Empty; } }
        public Tvec2d(double X, double Y, float TX, float TY)
        {
            this.X = X; this.Y = Y; this.TX = TX; this.TY = TY;
        }
        /// <summary>
        /// The nested conditional has type double, so TX and TY are widened before boxing; every
        /// index returns a boxed double, and callers must unbox with (double), not (float).
        /// </summary>
        internal object GetByIdx(byte i)
        {
            return i == 0 ? X : (i == 1 ? Y: (i==2?TX:TY));
        }

        [System.Runtime.CompilerServices.IndexerName("ByIdx")]
        internal object this[byte i]
        {
            get { return GetByIdx(i); }
        }
        static Tvec2d()
        {
            _Empty = new Tvec2d();
        }
    }

    public struct Tvec3d
    {
        public double X, Y, Z;
        public float TX, TY;
        internal static Tvec3d _Empty;
        public static Tvec3d Empty { get { return _Empty; } }
        public Tvec3d(double X, double Y, double Z, float TX, float TY)
        {
            this.X = X; this.Y = Y; this.Z = Z; this.TX = TX; this.TY = TY;
        }
        /// <summary>
        /// Indices 0 to 3 pick X, Y, Z and TX, and any higher byte gives TY; as with Tvec2d, the
        /// result is always a boxed double.
        /// </summary>
        internal object GetByIdx(byte i)
        {
            return i == 0 ? X : (i == 1 ? Y : (i == 2 ? Z : (i==3?TX:TY)));
        }

        [System.Runtime.CompilerServices.IndexerName("ByIdx")]
        internal object this[byte i]
        {
            get { return GetByIdx(i); }
        }
        public void init()
        {
        }
        public void Finalizer()
        {
        }
        static Tvec3d()
        {
            _Empty = new Tvec3d();
        }
    }

    /// <summary>
    /// A double position followed by four floats cr, cg, cb, ca.
    /// </summary>
    public struct Cvec3d
    {
        public double X, Y, Z;
        public float cr,cg,cb,ca;
        internal static Cvec3d _Empty;
        public static Cvec3d Empty { get { return _Empty; } }
        public Cvec3d(double X, double Y, double Z, float cr, float cg, float cb, float ca)
        {
            this.X = X; this.Y = Y; this.Z = Z; this.cr = cr; this.cg = cg; this.cb = cb; this.ca = ca;
        }
        /// <summary>
        /// Indices 0 to 5 map to X, Y, Z, cr, cg, cb, and anything above 5 returns ca; the float
        /// fields are widened, so each result is a boxed double.
        /// </summary>
        internal object GetByIdx(byte i)
        {
            return i == 0 ? X : (i == 1 ? Y : (i == 2 ? Z : (i==3?cr:(i==4?cg:(i==5?cb:ca)))));
        }

        [System.Runtime.CompilerServices.IndexerName("ByIdx")]
        internal object this[byte i]
        {
            get { return GetByIdx(i); }
        }
        public void init()
        {
        }
        static Cvec3d()
        {
            _Empty = new Cvec3d();
        }
    }


    public struct rect2f
    {
        public float X,Y,W,H;
        public rect2f(float X, float Y, float W,float H)
        {
            this.X = X; this.Y = Y; this.W = W; this.H = H;
        }
        /// <summary>
        /// The edges are inclusive. For X=0 and W=10, a point with p.X=10 is inside. The int
        /// coordinates are compared as floats. With a negative W or H, no point can satisfy both
        /// bounds on that axis.
        /// </summary>
        public bool Contains(vec2i p)
        {
            if (p.X >= X && p.Y >= Y && p.X <= X + W && p.Y <= Y + H) return true;
            return false;
        }
    }
}
