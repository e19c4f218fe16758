/*
 * Extension and static helpers for the vector types (vec2f/vec2d/vec3f/vec3d and their Tvec3d and
 * Cvec3d variants), HitBoxT boxes, lists and arrays. Turns in the plane are handed to
 * CFData.CFData.Rotate on copied components, while the 3D Rotate overloads build a rotation matrix
 * from an axis and angle themselves. The array and list helpers that rotate, shift or scale
 * overwrite each slot in place and return the same instance, so calls can be chained. The ToXxxArr
 * and Add3rd helpers instead allocate a new array and leave the source untouched.
 */
using CFData;
using GData;
using static PABCSystem.PABCSystem;
using PABCSystem;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using static PABCSystem_implementation______.PABCSystem_implementation______;

namespace CFData_implementation______
{
	public static class CFData_implementation______
	{
		/// <summary>
		/// CFData.CFData.Rotate works on ref parameters, so X and Y are copied into locals, turned
		/// there and packed into a new vector.
		/// </summary>
		public static vec2f Rotate(this vec2f Self, float rot)
		{
			float x=Self.X;
			float y=Self.Y;
			CFData.CFData.Rotate(ref x,ref y,rot);
			return new vec2f(x,y);
		}
		/// <summary>
		/// Each component is rounded separately with PABCSystem.Round.
		/// </summary>
		public static vec2i Round(this vec2f Self)
		{
			return new vec2i(PABCSystem.PABCSystem.Round(Self.X),PABCSystem.PABCSystem.Round(Self.Y));
		}
		/// <summary>
		/// Rotates Self about the axis vec by angle w (in radians, as Sin and Cos take them)
		/// through the unit quaternion (vec·sin(w/2), cos(w/2)). Give a unit-length axis for the
		/// angle to be exactly w; a longer or shorter axis changes the effective angle. A zero axis
		/// leaves Self unchanged unless cos(w/2) is zero.
		/// </summary>
		public static vec3f Rotate(this vec3f Self, vec3f vec, float w)
		{
			// Quaternions encode half the rotation angle, so w is halved before the sine and
			// cosine are taken.
			w/=2.0f;
			vec*=(float)(Sin(w));
			w=(float)(Cos(w));
			// The factor is 2 divided by the squared quaternion length, which is exactly 2 for a
			// unit axis. Dividing by the length keeps the matrix a pure rotation even when the
			// axis is not normalised.
			var m=2.0f/(vec.X*vec.X+vec.Y*vec.Y+vec.Z*vec.Z+w*w);
			var x_s=vec.X*m;
			var y_s=vec.Y*m;
			var z_s=vec.Z*m;
			
			var x_x_s=vec.X*x_s;
			var x_y_s=vec.X*y_s;
			var x_z_s=vec.X*z_s;
			var y_y_s=vec.Y*y_s;
			var y_z_s=vec.Y*z_s;
			var z_z_s=vec.Z*z_s;
			
			var w_x_s=w*x_s;
			var w_y_s=w*y_s;
			var w_z_s=w*z_s;
			
			// The rows are the transpose of the usual quaternion matrix, which decides the sense
			// of rotation. Example: axis (0,0,1), w=π/2 gives m=2, z_z_s=1 and w_z_s=1, so (1,0,0)
			// maps to (0,-1,0).
			return new vec3f(
	(1-(y_y_s+z_z_s))*Self.X+(x_y_s+w_z_s)*Self.Y+(x_z_s-w_y_s)*Self.Z,
	(x_y_s-w_z_s)*Self.X+(1-(x_x_s+z_z_s))*Self.Y+(y_z_s+w_x_s)*Self.Z,
	(x_z_s+w_y_s)*Self.X+(y_z_s-w_x_s)*Self.Y+(1-(x_x_s+y_y_s))*Self.Z);}
		/// <summary>
		/// Only X and Y go through the planar rotation; Z is copied unchanged.
		/// </summary>
		public static vec3f RotateZ(this vec3f Self, float rot)
		{
			float x=Self.X;
			float y=Self.Y;
			CFData.CFData.Rotate(ref x,ref y,rot);
			return new vec3f(x,y,Self.Z);
		}
		public static vec3i Round(this vec3f Self)
		{
			return new vec3i(PABCSystem.PABCSystem.Round(Self.X),PABCSystem.PABCSystem.Round(Self.Y),PABCSystem.PABCSystem.Round(Self.Z));
		}
		/// <summary>
		/// The float angle is widened to double so the double overload of CFData.CFData.Rotate is
		/// used.
		/// </summary>
		public static vec2d Rotate(this vec2d Self, float rot)
		{
			double x=Self.X;
			double y=Self.Y;
			CFData.CFData.Rotate(ref x,ref y,(double)rot);
			return new vec2d(x,y);
		}
		public static vec2i Round(this vec2d Self)
		{
			return new vec2i(PABCSystem.PABCSystem.Round(Self.X),PABCSystem.PABCSystem.Round(Self.Y));
		}
		/// <summary>
		/// Double-precision copy of the vec3f axis-angle Rotate, with the same matrix and therefore
		/// the same sense of rotation.
		/// </summary>
		public static vec3d Rotate(this vec3d Self, vec3d vec, double w)
		{
			w/=2.0;
			vec*=(double)(Sin(w));
			w=Cos(w);
			var m=2.0/(vec.X*vec.X+vec.Y*vec.Y+vec.Z*vec.Z+w*w);
			var x_s=vec.X*m;
			var y_s=vec.Y*m;
			var z_s=vec.Z*m;
			
			var x_x_s=vec.X*x_s;
			var x_y_s=vec.X*y_s;
			var x_z_s=vec.X*z_s;
			var y_y_s=vec.Y*y_s;
			var y_z_s=vec.Y*z_s;
			var z_z_s=vec.Z*z_s;
			
			var w_x_s=w*x_s;
			var w_y_s=w*y_s;
			var w_z_s=w*z_s;
			
			return new vec3d(
	(1-(y_y_s+z_z_s))*Self.X+(x_y_s+w_z_s)*Self.Y+(x_z_s-w_y_s)*Self.Z,
	(x_y_s-w_z_s)*Self.X+(1-(x_x_s+z_z_s))*Self.Y+(y_z_s+w_x_s)*Self.Z,
	(x_z_s+w_y_s)*Self.X+(y_z_s-w_x_s)*Self.Y+(1-(x_x_s+y_y_s))*Self.Z);}
		public static vec3d RotateZ(this vec3d Self, double rot)
		{
			double x=Self.X;
			double y=Self.Y;
			CFData.CFData.Rotate(ref x,ref y,rot);
			return new vec3d(x,y,Self.Z);
		}
		public static vec3i Round(this vec3d Self)
		{
			return new vec3i(PABCSystem.PABCSystem.Round(Self.X),PABCSystem.PABCSystem.Round(Self.Y),PABCSystem.PABCSystem.Round(Self.Z));
		}
		/// <summary>
		/// Same matrix as the vec3d overload applied to X, Y, Z. TX and TY are passed into the
		/// result untouched.
		/// </summary>
		public static Tvec3d Rotate(this Tvec3d Self, vec3d vec, double w)
		{
			w/=2.0;
			vec*=(double)(Sin(w));
			w=Cos(w);
			var m=2.0/(vec.X*vec.X+vec.Y*vec.Y+vec.Z*vec.Z+w*w);
			var x_s=vec.X*m;
			var y_s=vec.Y*m;
			var z_s=vec.Z*m;
			
			var x_x_s=vec.X*x_s;
			var x_y_s=vec.X*y_s;
			var x_z_s=vec.X*z_s;
			var y_y_s=vec.Y*y_s;
			var y_z_s=vec.Y*z_s;
			var z_z_s=vec.Z*z_s;
			
			var w_x_s=w*x_s;
			var w_y_s=w*y_s;
			var w_z_s=w*z_s;
			
			return new Tvec3d(
	(1-(y_y_s+z_z_s))*Self.X+(x_y_s+w_z_s)*Self.Y+(x_z_s-w_y_s)*Self.Z,
	(x_y_s-w_z_s)*Self.X+(1-(x_x_s+z_z_s))*Self.Y+(y_z_s+w_x_s)*Self.Z,
	(x_z_s+w_y_s)*Self.X+(y_z_s-w_x_s)*Self.Y+(1-(x_x_s+y_y_s))*Self.Z,Self.TX,Self.TY);}
		/// <summary>
		/// Turns only X and Y; Z, TX and TY are carried over as they are.
		/// </summary>
		public static Tvec3d RotateZ(this Tvec3d Self, double rot)
		{
			double x=Self.X;
			double y=Self.Y;
			CFData.CFData.Rotate(ref x,ref y,rot);
			return new Tvec3d(x,y,Self.Z,Self.TX,Self.TY);
		}
		/// <summary>
		/// Shifts both stored points by p. Unlike sub this is a plain static method, not an
		/// extension, and AddToHB calls it per box.
		/// </summary>
		public static HitBoxT add(HitBoxT HB, vec2f p)
		{
			return new HitBoxT(HB.p1+p,HB.p2+p);
		}
		public static HitBoxT sub(this HitBoxT HB, vec2f p)
		{
			return new HitBoxT(HB.p1-p,HB.p2-p);
		}
		/// <summary>
		/// Multiplies both points by r. mul and div are plain static methods as well.
		/// </summary>
		public static HitBoxT mul(HitBoxT HB, float r)
		{
			return new HitBoxT(HB.p1*r,HB.p2*r);
		}
		public static HitBoxT div(HitBoxT HB, float r)
		{
			return new HitBoxT(HB.p1/r,HB.p2/r);
		}
		/// <summary>
		/// Each stored point is turned separately by the vec2f Rotate overload.
		/// </summary>
		public static HitBoxT Rotate(this HitBoxT Self, float rot)
		{
			return new HitBoxT(Rotate(Self.p1,rot),Rotate(Self.p2,rot));
		}
		public static HitBoxT Round(this HitBoxT Self)
		{
			return new HitBoxT(Round(Self.p1),Round(Self.p2));
		}
		/// <summary>
		/// Picks one element with an index drawn from PABCSystem.Random(Count()). Count and
		/// ElementAt each walk the sequence unless it is a collection or list that LINQ can index
		/// directly.
		/// </summary>
		public static T Rand<T>(this IEnumerable<T> Self)
		{
			return Self.ElementAt(PABCSystem.PABCSystem.Random(Self.Count()));
		}
		/// <summary>
		/// Returns a new list with a appended, presized to hold every element; l itself is not
		/// modified.
		/// </summary>
		public static List<T> add<T>(List<T> l, T a)
		{
			var r=new List<T>(l.Count+1);
            r.AddRange(l);
            r.Add(a);
			return r;
		}
		/// <summary>
		/// Same as the other add, but a is placed before the elements of l.
		/// </summary>
		public static List<T> add<T>(T a, List<T> l)
		{
			var r=new List<T>(l.Count+1);
            r.Add(a);
            r.AddRange(l);
			return r;
		}
		/// <summary>
		/// List.Remove drops only the first match for each item, so an item listed twice in l
		/// removes two occurrences. Items not present are skipped without error.
		/// </summary>
		public static void RemoveRange<T>(this List<T> Self, List<T> l)
		{
			foreach (var item in l)
			  Self.Remove(item);
		}
		/// <summary>
		/// Replaces the caller's array reference with the result of Concat, so other references to the
		/// old array do not see the change.
		/// </summary>
		public static void add<T>(ref T[] a, T[] b)
		{
			a=a.Concat(b);
		}
		/// <summary>
		/// Overwrites each slot of Self, narrowing rot to float, and returns the same array.
		/// </summary>
		public static vec2f[] Rotate(this vec2f[] Self, double rot)
		{
			
for (var i = 0; i < Self.Length; ++i)
  Self[i] = Rotate(Self[i], (float)rot);
			return Self;
		}
		/// <summary>
		/// Only the planar turn (RotateZ) is applied; Z, TX and TY of every element keep their
		/// values.
		/// </summary>
		public static Tvec3d[] Rotate(this Tvec3d[] Self, double rot)
		{
			
for (var i = 0; i < Self.Count(); ++i)
  Self[i] = RotateZ(Self[i], rot);
			return Self;
		}
		/// <summary>
		/// Replaces each box in place with its rotated copy; the list object returned is Self.
		/// </summary>
		public static List<HitBoxT> Rotate(this List<HitBoxT> Self, double rot)
		{
			
for (var i = 0; i < Self.Count; ++i)
  Self[i] = Rotate(Self[i], (float)rot);
			return Self;
		}
		/// <summary>
		/// Rounds every box in place through the HitBoxT Round overload.
		/// </summary>
		public static List<HitBoxT> Round(this List<HitBoxT> Self)
		{
			
for (var i = 0; i < Self.Count; ++i)
  Self[i] = Round(Self[i]);
			return Self;
		}
		/// <summary>
		/// The sums are computed in double and then narrowed to float, so large offsets can lose
		/// precision.
		/// </summary>
		public static vec2f[] Add(this vec2f[] Self, double dX, double dY)
		{
			
for (var i = 0; i < Self.Count(); ++i)
{
  var p=Self[i];
  Self[i] = new vec2f((float)(p.X + dX), (float)(p.Y + dY));
}
			return Self;
		}
		/// <summary>
		/// Shifts every point in place; the same array is returned for chaining.
		/// </summary>
		public static vec3d[] Add(this vec3d[] Self, double dX, double dY, double dZ)
		{
			
for (var i = 0; i < Self.Count(); ++i)
{
  var p=Self[i];
  Self[i] = new vec3d(p.X + dX, p.Y + dY, p.Z + dZ);
}
			return Self;
		}
		/// <summary>
		/// Only the position is shifted; the colour components cr, cg, cb and ca are copied
		/// unchanged into each new element.
		/// </summary>
		public static Cvec3d[] Add(this Cvec3d[] Self, double dX, double dY, double dZ)
		{
			
for (var i = 0; i < Self.Count(); ++i)
{
  var p=Self[i];
            Self[i] = new Cvec3d(p.X + dX, p.Y + dY, p.Z + dZ, p.cr, p.cg, p.cb, p.ca);
}
			return Self;
		}
		/// <summary>
		/// Translates every box in place using the static add.
		/// </summary>
		public static List<HitBoxT> AddToHB(this List<HitBoxT> Self, vec2f d)
		{
			
for (var i = 0; i < Self.Count; ++i)
  Self[i] = add(Self[i], d);
			return Self;
		}
		/// <summary>
		/// Builds a new array of the same length in which every point gets the same Z.
		/// </summary>
		public static vec3f[] Add3rd(this vec2f[] Self, float Z)
		{
			vec3f[] result = new vec3f[Self.Count()];
			
for (var i = 0; i < result.Length; ++i)
  result[i] = new vec3f(Self[i].X, Self[i].Y, Z);
			return result;
		}
		/// <summary>
		/// Double version of Add3rd; Self is only read.
		/// </summary>
		public static vec3d[] Add3rd(this vec2d[] Self, double Z)
		{
			vec3d[] result = new vec3d[Self.Count()];
			
for (var i = 0; i < result.Length; ++i)
  result[i] = new vec3d(Self[i].X, Self[i].Y, Z);
			return result;
		}
		/// <summary>
		/// Scales in place; a factor of 1 leaves values the same but still rewrites each slot.
		/// </summary>
		public static vec2f[] Mlt(this vec2f[] Self, float r)
		{
			
for (var i = 0; i < Self.Count(); ++i)
  Self[i] = Self[i] * r;
			return Self;
		}
		public static vec2d[] Mlt(this vec2d[] Self, double r)
		{
			
for (var i = 0; i < Self.Count(); ++i)
  Self[i] = Self[i] * r;
			return Self;
		}
		public static vec3f[] Mlt(this vec3f[] Self, float r)
		{
			
for (var i = 0; i < Self.Count(); ++i)
  Self[i] = Self[i] * r;
			return Self;
		}
		public static vec3d[] Mlt(this vec3d[] Self, double r)
		{
			
for (var i = 0; i < Self.Count(); ++i)
  Self[i] = Self[i] * r;
			return Self;
		}
		/// <summary>
		/// Scales every box in place through mul.
		/// </summary>
		public static List<HitBoxT> Mlt(this List<HitBoxT> Self, float r)
		{
			
for (var i = 0; i < Self.Count; ++i)
  Self[i] = mul(Self[i], r);
			return Self;
		}
		/// <summary>
		/// Every ToXxxArr helper allocates a new array of Self's length, even when the element type
		/// does not change. Writes to the result therefore never reach Self's slots.
		/// </summary>
		public static vec2i[] ToVec2iArr(this vec2i[] Self)
		{
			vec2i[] result = new vec2i[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		/// <summary>
		/// Where no implicit conversion to the target type is used, the vector type's explicit cast
		/// operator converts each element.
		/// </summary>
		public static vec2i[] ToVec2iArr(this vec3i[] Self)
		{
			vec2i[] result = new vec2i[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = (vec2i)Self[i];
			return result;
		}
		public static vec2i[] ToVec2iArr(this vec2f[] Self)
		{
			vec2i[] result = new vec2i[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = (vec2i)Self[i];
			return result;
		}
		public static vec2i[] ToVec2iArr(this vec3f[] Self)
		{
			vec2i[] result = new vec2i[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = (vec2i)Self[i];
			return result;
		}
		public static vec2i[] ToVec2iArr(this vec2d[] Self)
		{
			vec2i[] result = new vec2i[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = (vec2i)Self[i];
			return result;
		}
		public static vec2i[] ToVec2iArr(this vec3d[] Self)
		{
			vec2i[] result = new vec2i[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = (vec2i)Self[i];
			return result;
		}
		public static vec3i[] ToVec3iArr(this vec2i[] Self)
		{
			vec3i[] result = new vec3i[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		public static vec3i[] ToVec3iArr(this vec3i[] Self)
		{
			vec3i[] result = new vec3i[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		public static vec3i[] ToVec3iArr(this vec2f[] Self)
		{
			vec3i[] result = new vec3i[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = (vec3i)Self[i];
			return result;
		}
		public static vec3i[] ToVec3iArr(this vec3f[] Self)
		{
			vec3i[] result = new vec3i[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = (vec3i)Self[i];
			return result;
		}
		public static vec3i[] ToVec3iArr(this vec2d[] Self)
		{
			vec3i[] result = new vec3i[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = (vec3i)Self[i];
			return result;
		}
		public static vec3i[] ToVec3iArr(this vec3d[] Self)
		{
			vec3i[] result = new vec3i[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = (vec3i)Self[i];
			return result;
		}
		/// <summary>
		/// Relies on implicit conversions from each source vector type to vec2f.
		/// </summary>
		public static vec2f[] ToVec2fArr(this vec2i[] Self)
		{
			vec2f[] result = new vec2f[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		public static vec2f[] ToVec2fArr(this vec3i[] Self)
		{
			vec2f[] result = new vec2f[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		public static vec2f[] ToVec2fArr(this vec2f[] Self)
		{
			vec2f[] result = new vec2f[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		public static vec2f[] ToVec2fArr(this vec3f[] Self)
		{
			vec2f[] result = new vec2f[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		public static vec2f[] ToVec2fArr(this vec2d[] Self)
		{
			vec2f[] result = new vec2f[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		public static vec2f[] ToVec2fArr(this vec3d[] Self)
		{
			vec2f[] result = new vec2f[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		/// <summary>
		/// The conversions with no cast rely on an implicit operator to vec3f; those with an
		/// explicit cast use the vector type's cast operator.
		/// </summary>
		public static vec3f[] ToVec3fArr(this vec2i[] Self)
		{
			vec3f[] result = new vec3f[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		public static vec3f[] ToVec3fArr(this vec3i[] Self)
		{
			vec3f[] result = new vec3f[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		public static vec3f[] ToVec3fArr(this vec2f[] Self)
		{
			vec3f[] result = new vec3f[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = (vec3f)Self[i];
			return result;
		}
		public static vec3f[] ToVec3fArr(this vec3f[] Self)
		{
			vec3f[] result = new vec3f[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		public static vec3f[] ToVec3fArr(this vec2d[] Self)
		{
			vec3f[] result = new vec3f[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = (vec3f)Self[i];
			return result;
		}
		public static vec3f[] ToVec3fArr(this vec3d[] Self)
		{
			vec3f[] result = new vec3f[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = (vec3f)Self[i];
			return result;
		}
		/// <summary>
		/// Every overload builds its result by assigning each element into a new vec2d array, so
		/// Self is left unchanged.
		/// </summary>
		public static vec2d[] ToVec2dArr(this vec2i[] Self)
		{
			vec2d[] result = new vec2d[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		public static vec2d[] ToVec2dArr(this vec3i[] Self)
		{
			vec2d[] result = new vec2d[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		public static vec2d[] ToVec2dArr(this vec2f[] Self)
		{
			vec2d[] result = new vec2d[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		public static vec2d[] ToVec2dArr(this vec3f[] Self)
		{
			vec2d[] result = new vec2d[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		public static vec2d[] ToVec2dArr(this vec2d[] Self)
		{
			vec2d[] result = new vec2d[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		public static vec2d[] ToVec2dArr(this vec3d[] Self)
		{
			vec2d[] result = new vec2d[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		/// <summary>
		/// Same per-element copy into a new vec3d array; only the vec2d source uses an explicit
		/// cast.
		/// </summary>
		public static vec3d[] ToVec3dArr(this vec2i[] Self)
		{
			vec3d[] result = new vec3d[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		public static vec3d[] ToVec3dArr(this vec3i[] Self)
		{
			vec3d[] result = new vec3d[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		public static vec3d[] ToVec3dArr(this vec2f[] Self)
		{
			vec3d[] result = new vec3d[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		public static vec3d[] ToVec3dArr(this vec3f[] Self)
		{
			vec3d[] result = new vec3d[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		public static vec3d[] ToVec3dArr(this vec2d[] Self)
		{
			vec3d[] result = new vec3d[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = (vec3d)Self[i];
			return result;
		}
		public static vec3d[] ToVec3dArr(this vec3d[] Self)
		{
			vec3d[] result = new vec3d[Self.Count()];
			
for (var i = 0; i < Self.Count(); ++i)
  result[i] = Self[i];
			return result;
		}
		public static Tuple<float, float, float> Split(int a, int b)
		{
			return Tuple.Create(0f, 0f, 0f);
		}
		public static ChainHBT Chain(HitBoxT a)
		{
			return new ChainHBT(a, false);
		}
	}
}
