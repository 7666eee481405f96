// The tween library's easing functions: t in 0..1 to an eased 0..1 (Back overshoots).
using UnityEngine;

namespace DorvoRa
{
    public delegate float EasingFunction(float t);

    /// <summary>
    /// One member per function of Ease, in the same order (Linear first, the default).
    /// </summary>
    public enum EaseType
    {
        Linear,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart,
        InQuint, OutQuint,
        InSine, OutSine, InOutSine,
        InExpo, OutExpo, InOutExpo,
        InBack, OutBack, InOutBack
    }

    public static class Ease
    {
        private const float Back = 1.70158f;
        private const float BackInOut = Back * 1.525f;

        /// <summary>
        /// Enum looks up functions in this array by (int)EaseType, so its order must match EaseType
        /// entry for entry. A mismatch quietly gives a type the wrong curve, and a missing last
        /// entry throws IndexOutOfRangeException.
        /// </summary>
        private static readonly EasingFunction[] ByType =
        {
            Linear,
            InQuad, OutQuad, InOutQuad,
            InCubic, OutCubic, InOutCubic,
            InQuart, OutQuart,
            InQuint, OutQuint,
            InSine, OutSine, InOutSine,
            InExpo, OutExpo, InOutExpo,
            InBack, OutBack, InOutBack
        };

        public static EasingFunction Enum(EaseType type)
        {
            // An integer cast to EaseType that falls outside the array throws here rather than
            // falling back to Linear.
            return ByType[(int)type];
        }

        /// <summary>
        /// Evaluates the curve at t.
        /// </summary>
        public static EasingFunction Curve(AnimationCurve curve)
        {
            // The delegate holds a reference to the curve, so later edits to its keys change how
            // running tweens ease.
            return delegate(float t) { return curve.Evaluate(t); };
        }

        #region Functions
        public static float Linear(float t) { return t; }

        public static float InQuad(float t) { return t * t; }
        public static float OutQuad(float t) { return t * (2f - t); }
        /// <summary>
        /// The two halves meet at t = 0.5: 2 * 0.25 = 0.5 on the left, and 1 - 2 * 0.25 = 0.5 on
        /// the right.
        /// </summary>
        public static float InOutQuad(float t) { return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t); }

        public static float InCubic(float t) { return t * t * t; }
        /// <summary>
        /// Each Out curve mirrors its In curve as 1 - In(1 - t), e.g. OutCubic(0.5) = 1 - 0.125 =
        /// 0.875.
        /// </summary>
        public static float OutCubic(float t) { return 1f - InCubic(1f - t); }
        public static float InOutCubic(float t) { return t < 0.5f ? 4f * t * t * t : 1f - 4f * InCubic(1f - t); }

        public static float InQuart(float t) { return t * t * t * t; }
        public static float OutQuart(float t) { return 1f - InQuart(1f - t); }

        public static float InQuint(float t) { return t * t * t * t * t; }
        public static float OutQuint(float t) { return 1f - InQuint(1f - t); }

        public static float InSine(float t) { return 1f - Mathf.Cos(t * Mathf.PI / 2f); }
        public static float OutSine(float t) { return Mathf.Sin(t * Mathf.PI / 2f); }
        public static float InOutSine(float t) { return (1f - Mathf.Cos(t * Mathf.PI)) / 2f; }

        /// <summary>
        /// Without the t &lt;= 0 case, t = 0 would give 2^-10 ≈ 0.001 instead of exactly 0.
        /// </summary>
        public static float InExpo(float t) { return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f)); }
        public static float OutExpo(float t) { return 1f - InExpo(1f - t); }
        public static float InOutExpo(float t) { return t < 0.5f ? InExpo(2f * t) / 2f : 1f - InExpo(2f - 2f * t) / 2f; }

        /// <summary>
        /// The curve dips below zero before rising, e.g. InBack(0.5) = 0.25 * (2.70158 * 0.5 -
        /// 1.70158) ≈ -0.088.
        /// </summary>
        public static float InBack(float t) { return t * t * ((Back + 1f) * t - Back); }
        public static float OutBack(float t) { return 1f - InBack(1f - t); }

        public static float InOutBack(float t)
        {
            // u rises toward the midpoint from either side, so t = 0.25 and t = 0.75 both give u =
            // 0.5. The second half then returns 1 - v, making the curve point-symmetric about
            // (0.5, 0.5).
            float u = t < 0.5f ? 2f * t : 2f - 2f * t;
            float v = u * u * ((BackInOut + 1f) * u - BackInOut) / 2f;
            return t < 0.5f ? v : 1f - v;
        }
        #endregion
    }
}
