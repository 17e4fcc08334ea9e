/*
 * Exposes float helpers whose every method forwards its arguments unchanged to a Module1 routine
 * and returns that result, so all computation and edge-case handling lives there; the class keeps
 * no state and needs no call order.
 */
using System.Runtime.InteropServices;

namespace Matchlock.Dnml
{
    public class FloatMath
    {
        public static float Min(float a, float b)
        {
            // Passes a default ml.false_type value as a third argument, as Max does; callers
            // cannot choose it.
            return Module1.MinFloat(a, b, default(ml.false_type));
        }
        
        public static float Max(float a, float b)
        {
            return Module1.MaxFloat(a, b, default(ml.false_type));
        }
        
        public static float clamp(float a, float min, float max)
        {
            return Module1.ClampFloat(a, min, max);
        }
        
        /// <summary>
        /// The bool result is marshaled as a single byte when called across an interop boundary.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool is_between(float a, float min, float max)
        {
            return Module1.IsInRange(a, min, max);
        }
        
        /// <summary>
        /// Callers need an unsafe context and must pass pointers to live float storage.
        /// </summary>
        public static unsafe void Swap(float* a, float* b)
        {
            Module1.SwapFloats(a, b);
        }
        
        public static float inverse(float a)
        {
            return Module1.ReciprocalFloat(a);
        }
        
        public static float Abs(float a)
        {
            return Module1.AbsoluteValue(a);
        }
        
        public static float select(float cond, float positive, float negative)
        {
            return Module1.SelectByCondition(cond, positive, negative);
        }

        public static float SqrtSingle(float a)
        {
            return Module1.SquareRoot(a);
        }

        public static float inverse_sqrtf(float a)
        {
            return Module1.InverseSquareRoot(a);
        }

        public static float to_degree(float a)
        {
            return Module1.RadiansToDegrees(a);
        }

        public static float to_radian(float a)
        {
            return Module1.DegreesToRadians(a);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool is_near_zero(float a, int maxUlps)
        {
            return Module1.IsNearZero(a, maxUlps);
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        public bool is_near(float a, float b, int maxUlps)
        {
            return Module1.IsNear(a, b, maxUlps);
        }
    }
}
