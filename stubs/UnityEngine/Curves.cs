// Stand-in for Unity's curve types (Gradient with its keys, Keyframe, AnimationCurve), written for this project.
using System;

namespace UnityEngine
{
    #region Gradient
    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }

    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    public class Gradient
    {
        private GradientColorKey[] _colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        private GradientAlphaKey[] _alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public GradientColorKey[] colorKeys
        {
            get { return (GradientColorKey[])_colorKeys.Clone(); }
            set { _colorKeys = value == null ? new GradientColorKey[0] : (GradientColorKey[])value.Clone(); Array.Sort(_colorKeys, delegate(GradientColorKey p, GradientColorKey q) { return p.time.CompareTo(q.time); }); }
        }

        public GradientAlphaKey[] alphaKeys
        {
            get { return (GradientAlphaKey[])_alphaKeys.Clone(); }
            set { _alphaKeys = value == null ? new GradientAlphaKey[0] : (GradientAlphaKey[])value.Clone(); Array.Sort(_alphaKeys, delegate(GradientAlphaKey p, GradientAlphaKey q) { return p.time.CompareTo(q.time); }); }
        }

        /// <summary>
        /// Keys are always blended here; Unity also has GradientMode.Fixed, which holds each key's
        /// colour and which this stub lacks.
        /// </summary>
        public Color Evaluate(float time)
        {
            Color c = Color.white;
            int n = _colorKeys.Length;
            if (n > 0)
            {
                int i = 0;
                while (i < n && _colorKeys[i].time < time) i++;
                if (i == 0) c = _colorKeys[0].color;
                else if (i == n) c = _colorKeys[n - 1].color;
                else c = Color.LerpUnclamped(_colorKeys[i - 1].color, _colorKeys[i].color, Mathf.InverseLerp(_colorKeys[i - 1].time, _colorKeys[i].time, time));
            }
            c.a = 1f;
            n = _alphaKeys.Length;
            if (n > 0)
            {
                int i = 0;
                while (i < n && _alphaKeys[i].time < time) i++;
                if (i == 0) c.a = _alphaKeys[0].alpha;
                else if (i == n) c.a = _alphaKeys[n - 1].alpha;
                else c.a = Mathf.Lerp(_alphaKeys[i - 1].alpha, _alphaKeys[i].alpha, Mathf.InverseLerp(_alphaKeys[i - 1].time, _alphaKeys[i].time, time));
            }
            return c;
        }
    }
    #endregion

    #region AnimationCurve
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    public class AnimationCurve
    {
        private Keyframe[] _keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get { return (Keyframe[])_keys.Clone(); }
            set { _keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone(); Array.Sort(_keys, delegate(Keyframe p, Keyframe q) { return p.time.CompareTo(q.time); }); }
        }

        public int length { get { return _keys.Length; } }

        // Adds a key with smooth tangents (the slope across its neighbours); -1 when a key already has that time.
        public int AddKey(float time, float value)
        {
            int i = 0;
            while (i < _keys.Length && _keys[i].time < time) i++;
            if (i < _keys.Length && _keys[i].time == time) return -1;
            Keyframe prev = i > 0 ? _keys[i - 1] : new Keyframe(time, value), next = i < _keys.Length ? _keys[i] : new Keyframe(time, value);
            float slope = next.time > prev.time ? (next.value - prev.value) / (next.time - prev.time) : 0f;
            Keyframe[] k = new Keyframe[_keys.Length + 1];
            Array.Copy(_keys, 0, k, 0, i);
            Array.Copy(_keys, i, k, i + 1, _keys.Length - i);
            k[i] = new Keyframe(time, value, slope, slope);
            _keys = k;
            return i;
        }

        public float Evaluate(float time)
        {
            int n = _keys.Length;
            if (n == 0) return 0f;
            // Times outside the keys always clamp to the end values, while Unity's preWrapMode and
            // postWrapMode can also loop or ping-pong.
            if (time <= _keys[0].time) return _keys[0].value;
            if (time >= _keys[n - 1].time) return _keys[n - 1].value;
            int i = 1;
            while (_keys[i].time < time) i++;
            Keyframe a = _keys[i - 1], b = _keys[i];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            float m0 = a.outTangent * dt, m1 = b.inTangent * dt;
            if (float.IsInfinity(m0) || float.IsInfinity(m1)) return a.value;
            float s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * m0 + (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * m1;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float slope = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }
    }
    #endregion
}
