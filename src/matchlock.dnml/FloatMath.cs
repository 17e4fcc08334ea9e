namespace Matchlock.Dnml
{
    public class FloatMath
    {
        public static float Min(float a, float b)
        {
            float _e5;
            _e5 = Module1.MinFloat(a, b, default(ml.false_type));
            return _e5;
        }
        
        public static float Max(float a, float b)
        {
            float _e5;
            _e5 = Module1.MaxFloat(a, b, default(ml.false_type));
            return _e5;
        }
        
        public static float clamp(float a, float min, float max)
        {
            float _e7;
            _e7 = Module1.ClampFloat(a, min, max);
            return _e7;
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool is_between(float a, float min, float max)
        {
            bool _e7;
            _e7 = Module1.IsInRange(a, min, max);
            return _e7;
        }
        
        public static unsafe void Swap(float* a, float* b)
        {
            Module1.SwapFloats(a, b);
        }
        
        public static float inverse(float a)
        {
            float _e5;
            _e5 = Module1.ReciprocalFloat(a);
            return _e5;
        }
        
        public static float Abs(float a)
        {
            float _e5;
            _e5 = Module1.AbsoluteValue(a);
            return _e5;
        }
        
        public static float select(float cond, float positive, float negative)
        {
            float _e8;
            _e8 = Module1.SelectByCondition(cond, positive, negative);
            return _e8;
        }

        public static float SqrtSingle(float a)
        {
            float _e5;
            _e5 = Module1.SquareRoot(a);
            return _e5;
        }

        public static float inverse_sqrtf(float a)
        {
            float _e5;
            _e5 = Module1.InverseSquareRoot(a);
            return _e5;
        }

        public static float to_degree(float a)
        {
            float _e5;
            _e5 = Module1.RadiansToDegrees(a);
            return _e5;
        }

        public static float to_radian(float a)
        {
            float _e5;
            _e5 = Module1.DegreesToRadians(a);
            return _e5;
        }

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool is_near_zero(float a, int maxUlps)
        {
            bool _e6;
            _e6 = Module1.IsNearZero(a, maxUlps);
            return _e6;
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool is_near(float a, float b, int maxUlps)
        {
            bool _e8;
            _e8 = Module1.IsNear(a, b, maxUlps);
            return _e8;
        }
    }
}
