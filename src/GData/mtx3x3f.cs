namespace GData
{
    /// <summary>
    /// 3x3 matrix, a[r][c] is row r, column c; each row is one axis of a surface basis.
    /// </summary>
    public struct mtx3x3f
    {
        public float a00, a01, a02, a10, a11, a12, a20, a21, a22;
        public mtx3x3f(vec3f r0, vec3f r1, vec3f r2)
        {
            a00 = r0.X; a01 = r0.Y; a02 = r0.Z;
            a10 = r1.X; a11 = r1.Y; a12 = r1.Z;
            a20 = r2.X; a21 = r2.Y; a22 = r2.Z;
        }
        /// <summary>
        /// Prepares the matrix as the identity.
        /// </summary>
        public void init()
        {
            this = new mtx3x3f(new vec3f(1, 0, 0), new vec3f(0, 1, 0), new vec3f(0, 0, 1));
        }
        public void Finalizer()
        {
        }
        /// <summary>
        /// v taken into the basis: each component is v's projection on one row.
        /// </summary>
        public static vec3f operator *(vec3f v, mtx3x3f m)
        {
            return new vec3f(v.X * m.a00 + v.Y * m.a01 + v.Z * m.a02, v.X * m.a10 + v.Y * m.a11 + v.Z * m.a12, v.X * m.a20 + v.Y * m.a21 + v.Z * m.a22);
        }
    }
}
