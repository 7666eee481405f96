// The tween library's small types: delegates, axis mask, loop type and the lerp functions.
using UnityEngine;

namespace DorvoRa
{
    public delegate void CompleteAction();
    public delegate void TweenExecuteAction<T>(T value);
    public delegate object LerpFunction(object from, object to, float t);

    public enum LoopType
    {
        Restart,
        PingPong
    }

    [System.Flags]
    public enum AffectAxis
    {
        X = 1,
        Y = 2,
        Z = 4,
        XY = X | Y,
        XZ = X | Z,
        YZ = Y | Z,
        XYZ = X | Y | Z
    }

    public static class AffectAxisExtensions
    {
        public static bool HasX(this AffectAxis axis)
        {
            return (axis & AffectAxis.X) != 0;
        }

        public static bool HasY(this AffectAxis axis)
        {
            return (axis & AffectAxis.Y) != 0;
        }

        public static bool HasZ(this AffectAxis axis)
        {
            return (axis & AffectAxis.Z) != 0;
        }

        /// <summary>
        /// The current vector with the masked axes taken from the value.
        /// </summary>
        internal static Vector3 Apply(this AffectAxis axis, Vector3 current, Vector3 value)
        {
            if (axis.HasX()) current.x = value.x;
            if (axis.HasY()) current.y = value.y;
            if (axis.HasZ()) current.z = value.z;
            return current;
        }
    }

    /// <summary>
    /// Interpolations between boxed values; the clamped ones are the defaults of the tweens.
    /// </summary>
    public static class LerpFunctions
    {
        public static readonly LerpFunction FloatClamped = delegate(object from, object to, float t)
        {
            return Mathf.Lerp((float)from, (float)to, t);
        };

        public static readonly LerpFunction Vector2Clamped = delegate(object from, object to, float t)
        {
            return Vector2.Lerp((Vector2)from, (Vector2)to, t);
        };

        public static readonly LerpFunction Vector3Clamped = delegate(object from, object to, float t)
        {
            return Vector3.Lerp((Vector3)from, (Vector3)to, t);
        };

        public static readonly LerpFunction ColorClamped = delegate(object from, object to, float t)
        {
            return Color.Lerp((Color)from, (Color)to, t);
        };

        /// <summary>
        /// Goes past the ends when t leaves 0..1, so overshooting easings overshoot.
        /// </summary>
        public static readonly LerpFunction Vector2Unclamped = delegate(object from, object to, float t)
        {
            Vector2 a = (Vector2)from;
            return a + ((Vector2)to - a) * t;
        };

        /// <summary>
        /// Jumps to the end value at t = 1; for types without an interpolation.
        /// </summary>
        public static readonly LerpFunction Step = delegate(object from, object to, float t)
        {
            return t < 1f ? from : to;
        };

        internal static LerpFunction For(System.Type type)
        {
            if (type == typeof(float)) return FloatClamped;
            if (type == typeof(Vector2)) return Vector2Clamped;
            if (type == typeof(Vector3)) return Vector3Clamped;
            if (type == typeof(Color)) return ColorClamped;
            return Step;
        }
    }
}
