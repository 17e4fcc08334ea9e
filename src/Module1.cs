/*
 * Static helpers that read and write small float records through raw pointers: four-float colors
 * in two channel orders, four-float vectors whose first three slots take part in arithmetic and
 * whose fourth slot is a w component, and 4x4 matrices read as sixteen consecutive floats. Most
 * vector routines write into a caller-supplied target and return that same pointer, so calls can
 * be nested, as DistanceSquaredBetween does by passing SubtractTo's stack-buffer result straight
 * into GetLengthSquared. Products and sums are widened to double and narrowed back to float when
 * stored. A few static float fields hold factors that the setters at the top derive from other
 * fields, and scalar helpers cover clamping, range checks, approximate equality and swaps.
 */
using System;
using System.Runtime.InteropServices;
using ml;
using NativeStandard;

internal partial class Module1
{
    /// <summary>
    /// Shared static state; each setter below derives one field from another, so the source field
    /// must be assigned before its setter runs, e.g. ko = 8 gives kh = 2 and kl = 4, and kd = 2
    /// gives ke = 3.
    /// </summary>
    internal static float kh, ko, kl, kb, kc, ke, kd, jy, kn;

    internal static void SetHalfScaleFactor()
    {
        Module1.kh = (float)(Module1.ko / 4.0);
    }

    internal static void SetHalfWidthFactor()
    {
        Module1.kl = (float)(Module1.ko / 2.0);
    }

    internal static void SetBaseScale()
    {
        Module1.kb = Module1.kc;
    }

    internal static void SetOneAndHalfScale()
    {
        Module1.ke = (float)(Module1.kd * 1.5);
    }

    internal static void SetDefaultScale()
    {
        Module1.jy = Module1.kn;
    }

    /// <summary>
    /// Sets all four channels to zero through SetColorA and returns the same pointer, so the result
    /// can be passed straight into another call.
    /// </summary>
    internal unsafe static ColorA* ClearColorA(ColorA* color)
    {
        Module1.SetColorA(color, 0f, 0f, 0f, 0f);
        return color;
    }

    internal unsafe static ColorB* ClearColorB(ColorB* color)
    {
        Module1.SetColorB(color, 0f, 0f, 0f, 0f);
        return color;
    }

    /// <summary>
    /// ColorB stores its channels as r, g, b, a in four consecutive floats; any struct passed here
    /// must have at least that much room.
    /// </summary>
    internal unsafe static ColorB* SetColorB(ColorB* d, float r, float g, float b, float a)
    {
        *(float*)d = r;
        *((float*)d + 1) = g;
        *((float*)d + 2) = b;
        *((float*)d + 3) = a;
        return d;
    }

    internal unsafe static ColorB* ConstructColorB(ColorB* d, float r, float g, float b, float a)
    {
        Module1.SetColorB(d, r, g, b, a);
        return d;
    }

    /// <summary>
    /// ColorA uses a different order from ColorB: alpha comes first, then r, g, b, so the two color
    /// types cannot be filled by the same setter.
    /// </summary>
    internal unsafe static ColorA* SetColorA(ColorA* d, float a, float r, float g, float b)
    {
        *(float*)d = a;
        *((float*)d + 1) = r;
        *((float*)d + 2) = g;
        *((float*)d + 3) = b;
        return d;
    }

    internal unsafe static ColorA* ConstructColorA(ColorA* d, float a, float r, float g, float b)
    {
        Module1.SetColorA(d, a, r, g, b);
        return d;
    }

    internal unsafe static float DegreesToRadians(float degrees)
    {
        // Multiplies by pi/180 computed in double and rounds to float, e.g. 180 becomes about
        // 3.1415927.
        float result = (float)((double)degrees * 0.01745329238474369);
        return result;
    }

    /// <summary>
    /// Converts only the first three components; the fourth is copied unchanged into target, so a w
    /// of 1 stays 1. All four source values are read before target is written, so source and target
    /// may be the same vector.
    /// </summary>
    internal unsafe static vector3d* ConvertDegreesToRadiansVector(vector3d* source, vector3d* target)
    {
        Module1.SetComponentsAndReturn(target, Module1.DegreesToRadians(*(float*)source), Module1.DegreesToRadians(*((float*)source + 1)), Module1.DegreesToRadians(*((float*)source + 2)), *((float*)source + 3));
        return target;
    }

    internal static float RadiansToDegrees(float radians)
    {
        // Multiplies by 180/pi, so 3.1415927 radians yields about 180 degrees.
        float result = (float)((double)radians * 57.2957763671875);
        return result;
    }

    internal unsafe static vector3d* ConvertRadiansToDegreesVector(vector3d* source, vector3d* target)
    {
        Module1.SetComponentsAndReturn(target, Module1.RadiansToDegrees(*(float*)source), Module1.RadiansToDegrees(*((float*)source + 1)), Module1.RadiansToDegrees(*((float*)source + 2)), *((float*)source + 3));
        return target;
    }

    internal unsafe static vector3d* DivideScalar(vector3d* target, vector3d* v, float f)
    {
        // Division is done as one reciprocal times each component; f = 0 gives an infinite factor,
        // so nonzero components become infinite and zero components become NaN. The w slot of
        // target is not touched.
        float factor = Module1.ReciprocalFloat(f);
        *(float*)target = (float)((double)(*(float*)v) * (double)factor);
        *((float*)target + 1) = (float)((double)(*((float*)v + 1)) * (double)factor);
        *((float*)target + 2) = (float)((double)(*((float*)v + 2)) * (double)factor);
        return target;
    }

    internal unsafe static vector3d* DivideScalarInPlace(vector3d* target, float f)
    {
        float factor = Module1.ReciprocalFloat(f);
        *(float*)target *= factor;
        *((float*)target + 1) *= factor;
        *((float*)target + 2) *= factor;
        return target;
    }

    /// <summary>
    /// Component-wise division through per-component reciprocals, e.g. (6, 8, 9) / (2, 4, 3) gives
    /// (3, 2, 3); a zero divisor component yields infinity or NaN in that slot only. The w slot is
    /// left as it was.
    /// </summary>
    internal unsafe static vector3d* DivideTo(vector3d* target, vector3d* v0, vector3d* v1)
    {
        *(float*)target = (float)((double)(*(float*)v0) * (double)Module1.ReciprocalFloat(*(float*)v1));
        *((float*)target + 1) = (float)((double)(*((float*)v0 + 1)) * (double)Module1.ReciprocalFloat(*((float*)v1 + 1)));
        *((float*)target + 2) = (float)((double)(*((float*)v0 + 2)) * (double)Module1.ReciprocalFloat(*((float*)v1 + 2)));
        return target;
    }

    internal unsafe static vector3d* DivideInPlace(vector3d* target, vector3d* v)
    {
        *(float*)target = (float)((double)(*(float*)target) * (double)Module1.ReciprocalFloat(*(float*)v));
        *((float*)target + 1) = (float)((double)(*((float*)target + 1)) * (double)Module1.ReciprocalFloat(*((float*)v + 1)));
        *((float*)target + 2) = (float)((double)(*((float*)target + 2)) * (double)Module1.ReciprocalFloat(*((float*)v + 2)));
        return target;
    }

    /// <summary>
    /// Every arithmetic helper from here through AddInPlace touches only x, y and z; target's w
    /// keeps whatever it held, so callers that need a particular w must set it themselves.
    /// </summary>
    internal unsafe static vector3d* ScaleTo(vector3d* target, vector3d* v, float f)
    {
        *(float*)target = (float)((double)(*(float*)v) * (double)f);
        *((float*)target + 1) = (float)((double)(*((float*)v + 1)) * (double)f);
        *((float*)target + 2) = (float)((double)(*((float*)v + 2)) * (double)f);
        return target;
    }

    internal unsafe static vector3d* ScaleSelf(vector3d* target, float f)
    {
        *(float*)target *= f;
        *((float*)target + 1) *= f;
        *((float*)target + 2) *= f;
        return target;
    }

    /// <summary>
    /// Component-wise product, e.g. (1, 2, 3) times (4, 5, 6) gives (4, 10, 18); useful for
    /// non-uniform scaling.
    /// </summary>
    internal unsafe static vector3d* HadamardTo(vector3d* target, vector3d* v0, vector3d* v1)
    {
        *(float*)target = (float)((double)(*(float*)v0) * (double)(*(float*)v1));
        *((float*)target + 1) = (float)((double)(*((float*)v0 + 1)) * (double)(*((float*)v1 + 1)));
        *((float*)target + 2) = (float)((double)(*((float*)v0 + 2)) * (double)(*((float*)v1 + 2)));
        return target;
    }

    internal unsafe static vector3d* HadamardSelf(vector3d* target, vector3d* v)
    {
        *(float*)target = (float)((double)(*(float*)target) * (double)(*(float*)v));
        *((float*)target + 1) = (float)((double)(*((float*)target + 1)) * (double)(*((float*)v + 1)));
        *((float*)target + 2) = (float)((double)(*((float*)target + 2)) * (double)(*((float*)v + 2)));
        return target;
    }

    /// <summary>
    /// Subtracts the same scalar from each of the three components, e.g. (5, 6, 7) minus 2 gives
    /// (3, 4, 5).
    /// </summary>
    internal unsafe static vector3d* SubtractScalar(vector3d* target, vector3d* v, float f)
    {
        *(float*)target = (float)((double)(*(float*)v) - (double)f);
        *((float*)target + 1) = (float)((double)(*((float*)v + 1)) - (double)f);
        *((float*)target + 2) = (float)((double)(*((float*)v + 2)) - (double)f);
        return target;
    }

    internal unsafe static vector3d* SubtractScalarInPlace(vector3d* target, float f)
    {
        *(float*)target = (float)((double)(*(float*)target) - (double)f);
        *((float*)target + 1) = (float)((double)(*((float*)target + 1)) - (double)f);
        *((float*)target + 2) = (float)((double)(*((float*)target + 2)) - (double)f);
        return target;
    }

    internal unsafe static vector3d* SubtractTo(vector3d* target, vector3d* v0, vector3d* v1)
    {
        *(float*)target = (float)((double)(*(float*)v0) - (double)(*(float*)v1));
        *((float*)target + 1) = (float)((double)(*((float*)v0 + 1)) - (double)(*((float*)v1 + 1)));
        *((float*)target + 2) = (float)((double)(*((float*)v0 + 2)) - (double)(*((float*)v1 + 2)));
        return target;
    }

    internal unsafe static vector3d* SubtractInPlace(vector3d* target, vector3d* v)
    {
        *(float*)target = (float)((double)(*(float*)target) - (double)(*(float*)v));
        *((float*)target + 1) = (float)((double)(*((float*)target + 1)) - (double)(*((float*)v + 1)));
        *((float*)target + 2) = (float)((double)(*((float*)target + 2)) - (double)(*((float*)v + 2)));
        return target;
    }

    internal unsafe static vector3d* AddScalar(vector3d* target, vector3d* v, float f)
    {
        *(float*)target = (float)((double)(*(float*)v) + (double)f);
        *((float*)target + 1) = (float)((double)(*((float*)v + 1)) + (double)f);
        *((float*)target + 2) = (float)((double)(*((float*)v + 2)) + (double)f);
        return target;
    }

    internal unsafe static vector3d* AddScalarInPlace(vector3d* target, float f)
    {
        *(float*)target = (float)((double)(*(float*)target) + (double)f);
        *((float*)target + 1) = (float)((double)(*((float*)target + 1)) + (double)f);
        *((float*)target + 2) = (float)((double)(*((float*)target + 2)) + (double)f);
        return target;
    }

    internal unsafe static vector3d* AddTo(vector3d* target, vector3d* v0, vector3d* v1)
    {
        *(float*)target = (float)((double)(*(float*)v0) + (double)(*(float*)v1));
        *((float*)target + 1) = (float)((double)(*((float*)v0 + 1)) + (double)(*((float*)v1 + 1)));
        *((float*)target + 2) = (float)((double)(*((float*)v0 + 2)) + (double)(*((float*)v1 + 2)));
        return target;
    }

    internal unsafe static vector3d* AddInPlace(vector3d* target, vector3d* v)
    {
        *(float*)target = (float)((double)(*(float*)target) + (double)(*(float*)v));
        *((float*)target + 1) = (float)((double)(*((float*)target + 1)) + (double)(*((float*)v + 1)));
        *((float*)target + 2) = (float)((double)(*((float*)target + 2)) + (double)(*((float*)v + 2)));
        return target;
    }

    /// <summary>
    /// Treats v as a row vector times a matrix stored row by row: output j is the sum over i of
    /// v[i] * m[4i + j], so floats 12 to 14 act as translation when w = 1. Example: an identity
    /// matrix with m[12] = 5 maps (1, 2, 3, 1) to (6, 2, 3, 1). Target must be a different vector
    /// from v, because x is overwritten before later rows read it.
    /// </summary>
    internal unsafe static vector3d* TransformPointTo(vector3d* target, vector3d* v, matrix44* m)
    {
        *(float*)target = (float)((double)(*(float*)v) * (double)(*(float*)m) + (double)(*((float*)v + 1)) * (double)(*((float*)m + 4)) + (double)(*((float*)v + 2)) * (double)(*((float*)m + 8)) + (double)(*((float*)v + 3)) * (double)(*((float*)m + 12)));
        *((float*)target + 1) = (float)((double)(*(float*)v) * (double)(*((float*)m + 1)) + (double)(*((float*)v + 1)) * (double)(*((float*)m + 5)) + (double)(*((float*)v + 2)) * (double)(*((float*)m + 9)) + (double)(*((float*)v + 3)) * (double)(*((float*)m + 13)));
        *((float*)target + 2) = (float)((double)(*(float*)v) * (double)(*((float*)m + 2)) + (double)(*((float*)v + 1)) * (double)(*((float*)m + 6)) + (double)(*((float*)v + 2)) * (double)(*((float*)m + 10)) + (double)(*((float*)v + 3)) * (double)(*((float*)m + 14)));
        *((float*)target + 3) = (float)((double)(*(float*)v) * (double)(*((float*)m + 3)) + (double)(*((float*)v + 1)) * (double)(*((float*)m + 7)) + (double)(*((float*)v + 2)) * (double)(*((float*)m + 11)) + (double)(*((float*)v + 3)) * (double)(*((float*)m + 15)));
        return target;
    }

    internal unsafe static vector3d* TransformPointInPlace(vector3d* target, matrix44* m)
    {
        // The four inputs are copied to locals first so that writing the new x does not change the
        // value the y, z and w rows still need.
        float x = *(float*)target;
        float y = *((float*)target + 1);
        float z = *((float*)target + 2);
        float w = *((float*)target + 3);
        *(float*)target = (float)((double)x * (double)(*(float*)m) + (double)y * (double)(*((float*)m + 4)) + (double)z * (double)(*((float*)m + 8)) + (double)w * (double)(*((float*)m + 12)));
        *((float*)target + 1) = (float)((double)x * (double)(*((float*)m + 1)) + (double)y * (double)(*((float*)m + 5)) + (double)z * (double)(*((float*)m + 9)) + (double)w * (double)(*((float*)m + 13)));
        *((float*)target + 2) = (float)((double)x * (double)(*((float*)m + 2)) + (double)y * (double)(*((float*)m + 6)) + (double)z * (double)(*((float*)m + 10)) + (double)w * (double)(*((float*)m + 14)));
        *((float*)target + 3) = (float)((double)x * (double)(*((float*)m + 3)) + (double)y * (double)(*((float*)m + 7)) + (double)z * (double)(*((float*)m + 11)) + (double)w * (double)(*((float*)m + 15)));
        return target;
    }

    /// <summary>
    /// Uses only the upper-left 3x3 block, so translation and v's w have no effect; the output w is
    /// always set to 1. Target must not be v, since each written component is read again by the
    /// following rows.
    /// </summary>
    internal unsafe static vector3d* TransformDirectionTo(vector3d* target, vector3d* v, matrix44* m)
    {
        *(float*)target = (float)((double)(*(float*)v) * (double)(*(float*)m) + (double)(*((float*)v + 1)) * (double)(*((float*)m + 4)) + (double)(*((float*)v + 2)) * (double)(*((float*)m + 8)));
        *((float*)target + 1) = (float)((double)(*(float*)v) * (double)(*((float*)m + 1)) + (double)(*((float*)v + 1)) * (double)(*((float*)m + 5)) + (double)(*((float*)v + 2)) * (double)(*((float*)m + 9)));
        *((float*)target + 2) = (float)((double)(*(float*)v) * (double)(*((float*)m + 2)) + (double)(*((float*)v + 1)) * (double)(*((float*)m + 6)) + (double)(*((float*)v + 2)) * (double)(*((float*)m + 10)));
        *((float*)target + 3) = 1f;
        return target;
    }

    internal unsafe static vector3d* TransformDirectionInPlace(vector3d* target, matrix44* m)
    {
        // Copied first for the same reason as in TransformPointInPlace; the incoming w is ignored
        // entirely.
        float x = *(float*)target;
        float y = *((float*)target + 1);
        float z = *((float*)target + 2);
        *(float*)target = (float)((double)x * (double)(*(float*)m) + (double)y * (double)(*((float*)m + 4)) + (double)z * (double)(*((float*)m + 8)));
        *((float*)target + 1) = (float)((double)x * (double)(*((float*)m + 1)) + (double)y * (double)(*((float*)m + 5)) + (double)z * (double)(*((float*)m + 9)));
        *((float*)target + 2) = (float)((double)x * (double)(*((float*)m + 2)) + (double)y * (double)(*((float*)m + 6)) + (double)z * (double)(*((float*)m + 10)));
        *((float*)target + 3) = 1f;
        return target;
    }

    internal unsafe static float DistanceBetween(vector3d* vector, vector3d* v)
    {
        // Euclidean distance over x, y and z only, e.g. (1, 2, 3) and (4, 6, 3) are 5 apart.
        float result = Module1.SquareRoot(Module1.DistanceSquaredBetween(vector, v));
        return result;
    }

    internal static float DivideFloat(float dividend, float divisor)
    {
        // Plain float division with no guard; a zero divisor gives an infinity or NaN by IEEE
        // rules.
        float result = (float)((double)dividend / (double)divisor);
        return result;
    }

    internal unsafe static vector3d* ScaleToLength(vector3d* vector, float length)
    {
        // Rescales x, y and z so their length becomes the requested value, e.g. (3, 4, 0) with
        // length 10: current length 5, factor 2, result (6, 8, 0).
        float factor = Module1.GetLength(vector);
        // A zero-length vector has no direction to keep, so it is returned unchanged instead of
        // dividing by zero.
        if (factor > 0f)
        {
            factor = Module1.DivideFloat(length, factor);
            *(float*)vector = (float)((double)(*(float*)vector) * (double)factor);
            *((float*)vector + 1) = (float)((double)(*((float*)vector + 1)) * (double)factor);
            *((float*)vector + 2) = (float)((double)(*((float*)vector + 2)) * (double)factor);
        }
        return vector;
    }

    internal unsafe static float GetLength(vector3d* vector)
    {
        float result = Module1.SquareRoot(Module1.GetLengthSquared(vector));
        return result;
    }

    internal unsafe static float DotProduct(vector3d* left, vector3d* right)
    {
        // Dot product of x, y and z only; the fourth slot never takes part.
        float result = (float)((double)(*(float*)left) * (double)(*(float*)right) + (double)(*((float*)left + 1)) * (double)(*((float*)right + 1)) + (double)(*((float*)left + 2)) * (double)(*((float*)right + 2)));
        return result;
    }

    /// <summary>
    /// The output pointer is the middle parameter, between the two operands. All three components
    /// are computed before anything is stored, so result may alias left or right; w is set to 1.
    /// Example: x (1, 0, 0) cross y (0, 1, 0) gives (0, 0, 1).
    /// </summary>
    internal unsafe static vector3d* CrossProductTo(vector3d* left, vector3d* result, vector3d* right)
    {
        Module1.SetComponentsAndReturn(result, (float)((double)(*((float*)left + 1)) * (double)(*((float*)right + 2)) - (double)(*((float*)left + 2)) * (double)(*((float*)right + 1))), (float)((double)(*((float*)left + 2)) * (double)(*(float*)right) - (double)(*(float*)left) * (double)(*((float*)right + 2))), (float)((double)(*(float*)left) * (double)(*((float*)right + 1)) - (double)(*((float*)left + 1)) * (double)(*(float*)right)), 1f);
        return result;
    }

    internal unsafe static float GetLengthSquared(vector3d* vector)
    {
        float result = (float)((double)(*(float*)vector) * (double)(*(float*)vector) + (double)(*((float*)vector + 1)) * (double)(*((float*)vector + 1)) + (double)(*((float*)vector + 2)) * (double)(*((float*)vector + 2)));
        return result;
    }

    internal static float ReciprocalFloat(float value)
    {
        // Zero gives positive or negative infinity depending on the sign of the zero, and every
        // caller that divides here inherits that behavior.
        float result = (float)(1.0 / (double)value);
        return result;
    }

    internal static float SquareRootFloat(float value)
    {
        // Negative input yields NaN, as Math.Sqrt does.
        return (float)Math.Sqrt(value);
    }

    internal static float SquareRoot(float value)
    {
        float result = Module1.SquareRootFloat(value);
        return result;
    }

    internal static float InverseSquareRoot(float value)
    {
        // Used by NormalizeInPlace; e.g. 25 gives 0.2.
        float result = Module1.ReciprocalFloat(Module1.SquareRoot(value));
        return result;
    }

    internal unsafe static vector3d* NormalizeInPlace(vector3d* vector)
    {
        // Works from the squared length so the square root is taken only once inside
        // InverseSquareRoot.
        float lengthSquared = Module1.GetLengthSquared(vector);
        // Zero length is left untouched instead of producing NaN; e.g. (3, 4, 0) becomes (0.6,
        // 0.8, 0), and w is not changed.
        if (lengthSquared > 0f)
        {
            float factor = Module1.InverseSquareRoot(lengthSquared);
            *(float*)vector = (float)((double)(*(float*)vector) * (double)factor);
            *((float*)vector + 1) = (float)((double)(*((float*)vector + 1)) * (double)factor);
            *((float*)vector + 2) = (float)((double)(*((float*)vector + 2)) * (double)factor);
        }
        return vector;
    }

    internal unsafe static vector3d* SetComponents(vector3d* vector, float x, float y, float z, float w)
    {
        *(float*)vector = x;
        *((float*)vector + 1) = y;
        *((float*)vector + 2) = z;
        *((float*)vector + 3) = w;
        return vector;
    }

    internal unsafe static vector3d* SetComponentsAndReturn(vector3d* vector, float x, float y, float z, float w)
    {
        Module1.SetComponents(vector, x, y, z, w);
        return vector;
    }

    internal unsafe static vector3d* ZeroVector(vector3d* vector)
    {
        // Despite the name, this writes (0, 0, 0, 1) through SetUnitVector, keeping w at 1 rather
        // than 0.
        Module1.SetUnitVector(vector);
        return vector;
    }

    internal static float ClampFloat(float value, float min_v, float max_v)
    {
        // Applies the lower bound first and then the upper bound, e.g. ClampFloat(7, 0, 5) gives
        // max(7, 0) = 7, then min(7, 5) = 5. If min_v exceeds max_v the upper bound wins.
        float result = Module1.MinFloat(Module1.MaxFloat(value, min_v, default(false_type)), max_v, default(false_type));
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInRange(float value, float min, float max)
    {
        bool result;
        // Both bounds are inclusive, so value == min or value == max counts as in range. A NaN
        // value fails both comparisons and falls through to true.
        if ((double)value < (double)min)
        {
            result = false;
        }
        else if ((double)value > (double)max)
        {
            result = false;
        }
        else
        {
            result = true;
        }
        return result;
    }

    internal unsafe static void SwapFloats(float* first, float* second)
    {
        float temp = *first;
        *first = *second;
        *second = temp;
    }

    internal static float AbsoluteValue(float value)
    {
        float absolute;
        // Negative zero is not below zero, so -0.0 is returned as -0.0; NaN is returned unchanged.
        if (value < 0f)
        {
            absolute = -value;
        }
        else
        {
            absolute = value;
        }
        return absolute;
    }

    internal static float MaxFloat(float first, float second, false_type tag)
    {
        // Picks first when first - second is zero or positive, e.g. MaxFloat(3, 5): difference -2
        // selects 5. If either input is NaN the difference is NaN, the test fails and second is
        // returned.
        float result = Module1.SelectByCondition((float)((double)first - (double)second), first, second);
        return result;
    }

    internal static float SelectByCondition(float cond, float positive, float negative)
    {
        float result;
        // The comparison is inclusive, so a zero condition selects positive; MaxFloat and MinFloat
        // rely on this to return first when the inputs are equal.
        if ((double)cond >= 0.0)
        {
            result = positive;
        }
        else
        {
            result = negative;
        }
        return result;
    }

    internal static float MinFloat(float first, float second, false_type tag)
    {
        // Same difference as MaxFloat with the picks reversed, e.g. MinFloat(3, 5): difference -2
        // selects first, 3. Equal inputs return second, which has the same value.
        float result = Module1.SelectByCondition((float)((double)first - (double)second), second, first);
        return result;
    }

    internal unsafe static void delete(void* block)
    {
        // Releases memory through Marshal.FreeHGlobal, so the block must have come from the
        // matching HGlobal allocator and must not be used afterwards.
        Marshal.FreeHGlobal((IntPtr)block);
    }

    internal unsafe static float DistanceSquaredBetween(vector3d* vector, vector3d* v)
    {
        // A four-float scratch vector on the stack holds the difference, so nothing is allocated
        // on the heap and the buffer vanishes when the method returns.
        float* difference = stackalloc float[4];
        float result = Module1.GetLengthSquared(Module1.SubtractTo((vector3d*)difference, vector, v));
        return result;
    }

    internal unsafe static vector3d* SetUnitVector(vector3d* vector)
    {
        // Sets x, y and z to 0 and w to 1, the form TransformPointTo treats as a position that
        // receives translation.
        Module1.SetComponents(vector, 0f, 0f, 0f, 1f);
        return vector;
    }

    /// <summary>
    /// Linear blend per component: v0 + (v1 - v0) * rate, so rate 0 gives v0, 1 gives v1, and
    /// values outside 0 to 1 extrapolate. Example: v0 (0, 0, 0), v1 (10, 20, 0), rate 0.25 gives
    /// (2.5, 5, 0). Each slot reads v0 and v1 before writing that slot, so target may alias either
    /// input; w is not touched.
    /// </summary>
    internal unsafe static vector3d* Interpolate(vector3d* target, float rate, vector3d* v0, vector3d* v1)
    {
        *(float*)target = (float)((double)(*(float*)v0) + (double)(*(float*)v1 - *(float*)v0) * (double)rate);
        *((float*)target + 1) = (float)((double)(*((float*)v0 + 1)) + (double)(*((float*)v1 + 1) - *((float*)v0 + 1)) * (double)rate);
        *((float*)target + 2) = (float)((double)(*((float*)v0 + 2)) + (double)(*((float*)v1 + 2) - *((float*)v0 + 2)) * (double)rate);
        return target;
    }

    internal unsafe static vector3d* Interpolate(vector3d* target, float rate, vector3d* v)
    {
        // Moves target toward v in place by passing target as the start point.
        return Module1.Interpolate(target, rate, target, v);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNear(float a, float b, int maxUlps)
    {
        // Reads the raw IEEE bit patterns as integers; for positive floats neighboring values
        // differ by exactly 1, e.g. 1.0f and the next float up.
        int ia = *(int*)&a;
        int ib = *(int*)&b;
        if (ia < 0)
        {
            // Negative floats have the sign bit set and their integer values grow away from zero
            // the wrong way; subtracting from int.MinValue flips them so the integers order the
            // same as the floats, and -0.0 maps to 0 like +0.0.
            ia = int.MinValue - ia;
        }
        if (ib < 0)
        {
            ib = int.MinValue - ib;
        }
        // The difference is taken in long so that widely separated values such as a large positive
        // and a large negative float cannot overflow int.
        bool result = Math.Abs((long)ia - (long)ib) <= (long)maxUlps;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNearZero(float a, int maxUlps)
    {
        // Near zero the bit distance is meaningless, so this uses an absolute tolerance of maxUlps
        // times 2^-23 instead, e.g. maxUlps 4 accepts values up to about 4.8e-7 in magnitude.
        bool result = Module1.AbsoluteValue(a) <= (float)maxUlps * 1.1920929E-07f;
        return result;
    }

    internal unsafe static void AssignBk(NativeBlockSwap* left, NativeBlockSwap* right)
    {
        // Swaps the whole struct by value through a temporary copy, so every field of both blocks
        // moves together.
        NativeBlockSwap temp = *left;
        *left = *right;
        *right = temp;
    }

    internal unsafe static void AssignData(NativeDataSwap* left, NativeDataSwap* right)
    {
        // Same whole-struct swap as AssignBk, for the other record type.
        NativeDataSwap temp = *left;
        *left = *right;
        *right = temp;
    }
}
