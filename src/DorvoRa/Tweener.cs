// The tween library's runner: one tween played as a coroutine on a MonoBehaviour of its target's object.
using System.Collections;
using UnityEngine;

namespace DorvoRa
{
    public class Tweener<T>
    {
        public TweenSettings<T> Settings;

        /// <summary>
        /// The default setter, used when Settings.OnExecute is not set (null: no setter).
        /// </summary>
        internal TweenExecuteAction<T> Setter;
        /// <summary>
        /// Called when it plays, with whether it was playing before.
        /// </summary>
        internal System.Action<bool> OnStart;
        /// <summary>
        /// Called when the last pass ends, before OnComplete.
        /// </summary>
        internal CompleteAction OnEnd;

        private bool _running;
        /// <summary>
        /// Counts the runs, so a coroutine left from an older run stops at its next step.
        /// </summary>
        private int _run;
        /// <summary>
        /// The frame of the coroutine's last step; a coroutine ended by its object's deactivation steps no more.
        /// </summary>
        private int _lastFrame;
        private readonly LerpFunction _defaultLerp = LerpFunctions.For(typeof(T));

        internal Tweener(TweenSettings<T> settings, Component target, TweenExecuteAction<T> setter)
        {
            Settings = settings;
            Settings.Target = target;
            Setter = setter;
        }

        /// <summary>
        /// True from Play until it completes or is stopped, while its holder object is alive and active and
        /// its coroutine still steps (deactivating the object ends the coroutine).
        /// </summary>
        public bool IsPlaying
        {
            get
            {
                MonoBehaviour holder = Settings.CoroutineHolder;
                return _running && holder != null && holder.gameObject.activeInHierarchy && Time.frameCount - _lastFrame <= 1;
            }
        }

        #region Control
        /// <summary>
        /// Starts from the beginning, ending the current run first. Nothing starts on an inactive object.
        /// </summary>
        public void Play()
        {
            bool wasPlaying = IsPlaying;
            Halt();
            MonoBehaviour holder = FindHolder();
            if (holder == null) return;

            if (OnStart != null) OnStart(wasPlaying);
            if (Settings.Prepare) Apply(ValueAt(Settings.FastForward));
            int run = _run;
            _running = true;
            Coroutine coroutine = holder.StartCoroutine(Run(run));
            // A run that ended within StartCoroutine keeps no coroutine.
            if (run == _run && _running) Settings.Coroutine = coroutine;
        }

        /// <summary>
        /// Ends it, leaving the value at that point of the tween (0 the start, 1 the end), or where it is
        /// for a negative position. OnComplete is not called.
        /// </summary>
        public void Stop(float position)
        {
            Halt();
            if (position >= 0f) Apply(Evaluate(position));
        }

        private void Halt()
        {
            _run++;
            _running = false;
            if (Settings.Coroutine != null && Settings.CoroutineHolder != null)
            {
                Settings.CoroutineHolder.StopCoroutine(Settings.Coroutine);
            }
            Settings.Coroutine = null;
        }

        /// <summary>
        /// The target itself if it is a MonoBehaviour, else one on its object, else a holder added to it.
        /// </summary>
        private MonoBehaviour FindHolder()
        {
            Component target = Settings.Target;
            if (target == null || !target.gameObject.activeInHierarchy) return null;

            MonoBehaviour holder = Settings.CoroutineHolder;
            if (holder != null && holder.gameObject == target.gameObject) return holder;

            holder = target as MonoBehaviour;
            if (holder == null) holder = target.GetComponent<MonoBehaviour>();
            Settings.IsCustomCoroutineHolder = holder == null;
            if (holder == null) holder = target.gameObject.AddComponent<TweenHolder>();
            Settings.CoroutineHolder = holder;
            return holder;
        }
        #endregion

        #region Running
        private IEnumerator Run(int run)
        {
            _lastFrame = Time.frameCount;
            float wait = Settings.Delay;
            while (wait > 0f)
            {
                yield return null;
                if (run != _run) yield break;
                _lastFrame = Time.frameCount;
                wait -= Step();
            }

            // Time left over from the delay's last frame counts towards the tween.
            float elapsed = Settings.FastForward - wait;
            int passes = Passes();
            float total = passes > 0 ? passes * Mathf.Max(Settings.Duration, 0f) : float.PositiveInfinity;
            while (elapsed < total)
            {
                Apply(ValueAt(elapsed));
                if (run != _run) yield break;
                yield return null;
                if (run != _run) yield break;
                _lastFrame = Time.frameCount;
                elapsed += Step();
            }

            Apply(ValueAt(total));
            if (run != _run) yield break;
            _running = false;
            Settings.Coroutine = null;
            if (OnEnd != null) OnEnd();
            if (Settings.OnComplete != null) Settings.OnComplete();
        }

        /// <summary>
        /// This frame's time step, read each frame so a changed TimeScale takes effect at once.
        /// </summary>
        private float Step()
        {
            return (Settings.IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) * Settings.TimeScale;
        }

        /// <summary>
        /// The number of passes; 0 for ever.
        /// </summary>
        private int Passes()
        {
            if (Settings.LoopCount < 0) return 0;
            return Mathf.Max(Settings.LoopCount, 1);
        }

        /// <summary>
        /// The value after the given seconds of tweening (delay not counted), over all passes.
        /// </summary>
        private T ValueAt(float elapsed)
        {
            int passes = Passes();
            float duration = Settings.Duration;
            int pass;
            float position;
            if (duration > 0f)
            {
                float passesDone = Mathf.Max(elapsed, 0f) / duration;
                pass = passes > 0 && passesDone >= passes ? passes : (int)passesDone;
                position = passesDone - pass;
            }
            else
            {
                pass = passes;
                position = 1f;
            }
            // The end of the last pass.
            if (passes > 0 && pass >= passes)
            {
                pass = passes - 1;
                position = 1f;
            }
            if (Settings.LoopType == LoopType.PingPong && pass % 2 == 1) position = 1f - position;
            return Evaluate(position);
        }

        /// <summary>
        /// The value at a point of one pass: 0 its start, 1 its end.
        /// </summary>
        private T Evaluate(float position)
        {
            if (Settings.Backward) position = 1f - position;
            float eased = Settings.Easing != null ? Settings.Easing(position) : position;
            LerpFunction lerp = Settings.LerpFunction != null ? Settings.LerpFunction : _defaultLerp;
            return (T)lerp(Settings.StartValue, Settings.EndValue, eased);
        }

        private void Apply(T value)
        {
            if (Settings.OnExecute != null)
            {
                Settings.OnExecute(value);
            }
            else if (Setter != null && Settings.Target != null)
            {
                Setter(value);
            }
        }
        #endregion
    }

    /// <summary>
    /// Runs the tweens of an object that has no MonoBehaviour of its own.
    /// </summary>
    public class TweenHolder : MonoBehaviour
    {
    }
}
