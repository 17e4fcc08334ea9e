/*
 * Builds and combines 4×4 float matrices stored as 16 contiguous row-major floats behind a
 * matrix44 pointer. Translation sits in elements 12–14, so points are row vectors multiplied on
 * the left. Most Set methods overwrite the whole target and return the same pointer so calls can
 * be chained. The rotation, translation and scaling Multiply methods build a temporary matrix on
 * the stack and post-multiply the target by it through MultiplyMatrix. MultiplyMatrix and Invert
 * work in stack scratch space and copy back only at the end, so a destination may also be an
 * operand. GetRow and GetTranslation return pointers into the matrix itself, not copies.
 */
using System;
using ml;

internal partial class Module1
{
    /// <summary>
    /// Writes the sixteen arguments row by row, so mRC lands at index R*4+C, and returns m
    /// unchanged as a pointer so callers can chain further calls on it.
    /// </summary>
    internal unsafe static matrix44* SetElements(matrix44* m, float m00, float m01, float m02, float m03, float m10, float m11, float m12, float m13, float m20, float m21, float m22, float m23, float m30, float m31, float m32, float m33)
    {
        float* e = (float*)m;
        e[0] = m00;
        e[1] = m01;
        e[2] = m02;
        e[3] = m03;
        e[4] = m10;
        e[5] = m11;
        e[6] = m12;
        e[7] = m13;
        e[8] = m20;
        e[9] = m21;
        e[10] = m22;
        e[11] = m23;
        e[12] = m30;
        e[13] = m31;
        e[14] = m32;
        e[15] = m33;
        return m;
    }

    internal unsafe static matrix44* SetIdentity(matrix44* m)
    {
        return Module1.SetElements(m, 1f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, 1f);
    }

    /// <summary>
    /// Sets only columns 0–2 of every row to identity values and leaves column 3 (elements 3, 7,
    /// 11, 15) as it was; starting from all 2s gives rows (1,0,0,2), (0,1,0,2), (0,0,1,2),
    /// (0,0,0,2).
    /// </summary>
    internal unsafe static matrix44* SetIdentity43(matrix44* m)
    {
        for (int row = 0; row < 4; row++)
        {
            for (int column = 0; column < 3; column++)
            {
                *((float*)m + row * 4 + column) = (row == column) ? 1f : 0f;
            }
        }
        return m;
    }

    /// <summary>
    /// Rows 1 and 2 are (0,c,s) and (0,−s,c); with r = π/2 the row vector (0,1,0) times this matrix
    /// picks row 1, (0,0,1), turning +Y into +Z.
    /// </summary>
    internal unsafe static matrix44* SetRotationX(matrix44* m, float r)
    {
        float c = (float)Math.Cos(r);
        float s = (float)Math.Sin(r);
        return Module1.SetElements(m, 1f, 0f, 0f, 0f, 0f, c, s, 0f, 0f, -s, c, 0f, 0f, 0f, 0f, 1f);
    }

    /// <summary>
    /// Row 2 is (s,0,c), so at r = π/2 the vector +Z becomes (1,0,0).
    /// </summary>
    internal unsafe static matrix44* SetRotationY(matrix44* m, float r)
    {
        float c = (float)Math.Cos(r);
        float s = (float)Math.Sin(r);
        return Module1.SetElements(m, c, 0f, -s, 0f, 0f, 1f, 0f, 0f, s, 0f, c, 0f, 0f, 0f, 0f, 1f);
    }

    /// <summary>
    /// Row 0 is (c,s,0), so at r = π/2 the vector +X becomes (0,1,0).
    /// </summary>
    internal unsafe static matrix44* SetRotationZ(matrix44* m, float r)
    {
        float c = (float)Math.Cos(r);
        float s = (float)Math.Sin(r);
        return Module1.SetElements(m, c, s, 0f, 0f, -s, c, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, 1f);
    }

    /// <summary>
    /// Axis-angle rotation with t = 1 − cos r, built from a normalized copy of the axis so the
    /// caller's vector keeps its length. For axis (0,0,1), row 0 reduces to (c, s, 0) and row 1 to
    /// (−s, c, 0), matching SetRotationZ.
    /// </summary>
    internal unsafe static matrix44* SetRotationAxis(matrix44* m, float r, vector3d* axis)
    {
        // Scratch holds the four components written below, with w forced to 1; only x, y and z are
        // read back after normalizing.
        float* a = stackalloc float[4];
        Module1.NormalizeInPlace(Module1.SetComponentsAndReturn((vector3d*)a, *(float*)axis, *((float*)axis + 1), *((float*)axis + 2), 1f));
        float x = a[0];
        float y = a[1];
        float z = a[2];
        float c = (float)Math.Cos(r);
        float s = (float)Math.Sin(r);
        float t = 1f - c;
        return Module1.SetElements(m, t * x * x + c, t * x * y + s * z, t * x * z - s * y, 0f, t * x * y - s * z, t * y * y + c, t * y * z + s * x, 0f, t * x * z + s * y, t * y * z - s * x, t * z * z + c, 0f, 0f, 0f, 0f, 1f);
    }

    /// <summary>
    /// Reads only the first three floats of v; its fourth component is ignored.
    /// </summary>
    internal unsafe static matrix44* SetTranslation(matrix44* m, vector3d* v)
    {
        return Module1.SetTranslation(m, *(float*)v, *((float*)v + 1), *((float*)v + 2));
    }

    /// <summary>
    /// Replaces the whole matrix with an identity carrying x, y, z in the last row, so any earlier
    /// rotation or scaling is lost.
    /// </summary>
    internal unsafe static matrix44* SetTranslation(matrix44* m, float x, float y, float z)
    {
        return Module1.SetElements(m, 1f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, 1f, 0f, x, y, z, 1f);
    }

    internal unsafe static matrix44* SetScaling(matrix44* m, vector3d* v)
    {
        return Module1.SetScaling(m, *(float*)v, *((float*)v + 1), *((float*)v + 2));
    }

    /// <summary>
    /// Replaces the whole matrix, so an earlier translation is dropped and the last row becomes
    /// (0,0,0,1).
    /// </summary>
    internal unsafe static matrix44* SetScaling(matrix44* m, float x, float y, float z)
    {
        return Module1.SetElements(m, x, 0f, 0f, 0f, 0f, y, 0f, 0f, 0f, 0f, z, 0f, 0f, 0f, 0f, 1f);
    }

    /// <summary>
    /// Computes m = m × Rx, so for row vectors the rotation is applied after whatever m already
    /// did; the stack matrix exists only for this call.
    /// </summary>
    internal unsafe static matrix44* MultiplyRotationX(matrix44* m, float r)
    {
        float* t = stackalloc float[16];
        return Module1.MultiplyMatrix(m, Module1.SetRotationX((matrix44*)t, r));
    }

    internal unsafe static matrix44* MultiplyRotationY(matrix44* m, float r)
    {
        float* t = stackalloc float[16];
        return Module1.MultiplyMatrix(m, Module1.SetRotationY((matrix44*)t, r));
    }

    internal unsafe static matrix44* MultiplyRotationZ(matrix44* m, float r)
    {
        float* t = stackalloc float[16];
        return Module1.MultiplyMatrix(m, Module1.SetRotationZ((matrix44*)t, r));
    }

    internal unsafe static matrix44* MultiplyRotationAxis(matrix44* m, float r, vector3d* axis)
    {
        float* t = stackalloc float[16];
        return Module1.MultiplyMatrix(m, Module1.SetRotationAxis((matrix44*)t, r, axis));
    }

    /// <summary>
    /// Post-multiplies by a translation. The other order, as with MultiplyScaling after a
    /// translation of (1,2,3), scales the translation row: scaling by (2,3,4) gives (2,6,12).
    /// </summary>
    internal unsafe static matrix44* MultiplyTranslation(matrix44* m, float x, float y, float z)
    {
        float* t = stackalloc float[16];
        return Module1.MultiplyMatrix(m, Module1.SetTranslation((matrix44*)t, x, y, z));
    }

    internal unsafe static matrix44* MultiplyScaling(matrix44* m, float x, float y, float z)
    {
        float* t = stackalloc float[16];
        return Module1.MultiplyMatrix(m, Module1.SetScaling((matrix44*)t, x, y, z));
    }

    /// <summary>
    /// Uses the vector's x, y and z as the angles about X, Y and Z; the fourth component is unused.
    /// </summary>
    internal unsafe static matrix44* MultiplyRotationXyz(matrix44* m, vector3d* v)
    {
        return Module1.MultiplyRotationXyz(m, *(float*)v, *((float*)v + 1), *((float*)v + 2));
    }

    /// <summary>
    /// Equivalent to m × Rx × Ry × Rz; in every order variant the letters give the order of
    /// multiplication, while x, y and z always stay the angles about X, Y and Z.
    /// </summary>
    internal unsafe static matrix44* MultiplyRotationXyz(matrix44* m, float x, float y, float z)
    {
        return Module1.MultiplyRotationZ(Module1.MultiplyRotationY(Module1.MultiplyRotationX(m, x), y), z);
    }

    internal unsafe static matrix44* MultiplyRotationXzy(matrix44* m, vector3d* v)
    {
        return Module1.MultiplyRotationXzy(m, *(float*)v, *((float*)v + 1), *((float*)v + 2));
    }

    /// <summary>
    /// Multiplication order X, Z, Y, although the parameters keep x, y, z order.
    /// </summary>
    internal unsafe static matrix44* MultiplyRotationXzy(matrix44* m, float x, float y, float z)
    {
        return Module1.MultiplyRotationY(Module1.MultiplyRotationZ(Module1.MultiplyRotationX(m, x), z), y);
    }

    internal unsafe static matrix44* MultiplyRotationYxz(matrix44* m, vector3d* v)
    {
        return Module1.MultiplyRotationYxz(m, *(float*)v, *((float*)v + 1), *((float*)v + 2));
    }

    internal unsafe static matrix44* MultiplyRotationYxz(matrix44* m, float x, float y, float z)
    {
        return Module1.MultiplyRotationZ(Module1.MultiplyRotationX(Module1.MultiplyRotationY(m, y), x), z);
    }

    internal unsafe static matrix44* MultiplyRotationYzx(matrix44* m, vector3d* v)
    {
        return Module1.MultiplyRotationYzx(m, *(float*)v, *((float*)v + 1), *((float*)v + 2));
    }

    internal unsafe static matrix44* MultiplyRotationYzx(matrix44* m, float x, float y, float z)
    {
        return Module1.MultiplyRotationX(Module1.MultiplyRotationZ(Module1.MultiplyRotationY(m, y), z), x);
    }

    internal unsafe static matrix44* MultiplyRotationZxy(matrix44* m, vector3d* v)
    {
        return Module1.MultiplyRotationZxy(m, *(float*)v, *((float*)v + 1), *((float*)v + 2));
    }

    internal unsafe static matrix44* MultiplyRotationZxy(matrix44* m, float x, float y, float z)
    {
        return Module1.MultiplyRotationY(Module1.MultiplyRotationX(Module1.MultiplyRotationZ(m, z), x), y);
    }

    internal unsafe static matrix44* MultiplyRotationZyx(matrix44* m, vector3d* v)
    {
        return Module1.MultiplyRotationZyx(m, *(float*)v, *((float*)v + 1), *((float*)v + 2));
    }

    internal unsafe static matrix44* MultiplyRotationZyx(matrix44* m, float x, float y, float z)
    {
        return Module1.MultiplyRotationX(Module1.MultiplyRotationY(Module1.MultiplyRotationZ(m, z), y), x);
    }

    /// <summary>
    /// Stores s × d into m. Each element is the dot product of row "row" of s with column "column"
    /// of d; for example, element 12 is s12·d0 + s13·d4 + s14·d8 + s15·d12.
    /// </summary>
    internal unsafe static matrix44* MultiplyMatrix(matrix44* m, matrix44* s, matrix44* d)
    {
        float* t = stackalloc float[16];
        for (int row = 0; row < 4; row++)
        {
            for (int column = 0; column < 4; column++)
            {
                // Sums in double and rounds to float once per element, which limits accumulated
                // rounding over the four products.
                double sum = 0.0;
                for (int i = 0; i < 4; i++)
                {
                    sum += (double)(*((float*)s + row * 4 + i)) * (double)(*((float*)d + i * 4 + column));
                }
                t[row * 4 + column] = (float)sum;
            }
        }
        // The copy runs only after all 16 results exist; writing into m during the loop would
        // change inputs still needed when m is the same matrix as s or d.
        Buffer.MemoryCopy(t, m, sizeof(matrix44), sizeof(matrix44));
        return m;
    }

    /// <summary>
    /// In-place post-multiply, m = m × other; safe when other is m, because the three-pointer form
    /// buffers its result.
    /// </summary>
    internal unsafe static matrix44* MultiplyMatrix(matrix44* m, matrix44* other)
    {
        return Module1.MultiplyMatrix(m, m, other);
    }

    /// <summary>
    /// Transposes in place by swapping each element above the diagonal with its mirror.
    /// </summary>
    internal unsafe static matrix44* Transpose(matrix44* m)
    {
        for (int row = 0; row < 4; row++)
        {
            // Starting at row + 1 visits each off-diagonal pair once and skips the diagonal;
            // starting at 0 would swap every pair twice and undo it.
            for (int column = row + 1; column < 4; column++)
            {
                Module1.SwapFloats((float*)m + row * 4 + column, (float*)m + column * 4 + row);
            }
        }
        return m;
    }

    /// <summary>
    /// Gauss–Jordan elimination with partial pivoting. The same row operations reduce m's own
    /// elements toward identity and turn b, which starts as identity, into the inverse. b then
    /// replaces m, so the input is destroyed along the way.
    /// </summary>
    internal unsafe static matrix44* Invert(matrix44* m)
    {
        float* a = (float*)m;
        float* b = stackalloc float[16];
        Module1.SetIdentity((matrix44*)b);
        for (int column = 0; column < 4; column++)
        {
            // Picks the row at or below the diagonal with the largest absolute value in this
            // column. A zero on the diagonal, as in a matrix whose first row is (0,2,0,0) and
            // second (3,0,0,0), is replaced by swapping in the 3.
            int pivot = column;
            for (int row = column + 1; row < 4; row++)
            {
                if (Module1.AbsoluteValue(a[row * 4 + column]) > Module1.AbsoluteValue(a[pivot * 4 + column]))
                {
                    pivot = row;
                }
            }
            // Swaps whole rows in both a and b so they stay in step; when pivot equals column each
            // swap is a no-op.
            for (int j = 0; j < 4; j++)
            {
                Module1.SwapFloats(a + column * 4 + j, a + pivot * 4 + j);
                Module1.SwapFloats(b + column * 4 + j, b + pivot * 4 + j);
            }
            // Scales the pivot row so its diagonal entry becomes 1.
            float factor = Module1.ReciprocalFloat(a[column * 4 + column]);
            for (int j = 0; j < 4; j++)
            {
                a[column * 4 + j] *= factor;
                b[column * 4 + j] *= factor;
            }
            for (int row = 0; row < 4; row++)
            {
                // f is read before the inner loop changes this row. Because the pivot row now has
                // 1 in this column, subtracting f times it zeroes the column in every other row.
                float f = a[row * 4 + column];
                if (row != column)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        a[row * 4 + j] -= f * a[column * 4 + j];
                        b[row * 4 + j] -= f * b[column * 4 + j];
                    }
                }
            }
        }
        // b holds the inverse only after all four columns are eliminated, so it is copied back at
        // the end.
        Buffer.MemoryCopy(b, m, sizeof(matrix44), sizeof(matrix44));
        return m;
    }

    /// <summary>
    /// Inverse for a matrix whose upper 3×3 is a pure rotation: the rotation is transposed and the
    /// translation becomes −t·Rᵀ. Scaling or a non-standard last column would make the result
    /// differ from Invert.
    /// </summary>
    internal unsafe static matrix44* InvertOrthogonal(matrix44* m)
    {
        float* a = (float*)m;
        float* t = stackalloc float[4];
        // The old translation is saved first, because the translation row is the destination of
        // the transform below.
        Module1.SetComponentsAndReturn((vector3d*)t, a[12], a[13], a[14], 1f);
        // Three swaps transpose only the upper-left 3×3 block (pairs 1↔4, 2↔8, 6↔9); row 3 and
        // column 3 are untouched.
        Module1.SwapFloats(a + 1, a + 4);
        Module1.SwapFloats(a + 2, a + 8);
        Module1.SwapFloats(a + 6, a + 9);
        // With the rotation already transposed, the saved translation is transformed as a
        // direction by m. The result is written straight into m's translation row, which
        // GetTranslation points into, and then negated.
        Module1.ScaleSelf(Module1.TransformDirectionTo(Module1.GetTranslation(m), (vector3d*)t, m), -1f);
        return m;
    }

    internal unsafe static vector3d* GetTranslation(matrix44* m)
    {
        return Module1.GetRow(m, matrix44.row.type.translate);
    }

    /// <summary>
    /// Returns the address of the four floats starting at index type*4, so the enum's numeric value
    /// is the row index. Writes through the result change the matrix.
    /// </summary>
    internal unsafe static vector3d* GetRow(matrix44* m, matrix44.row.type type)
    {
        return (vector3d*)((float*)m + (int)type * 4);
    }
}
