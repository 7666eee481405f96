using UnityEngine;

namespace DorvoRa
{
    /// <summary>
    /// Settings for tween
    /// </summary>
    public class TweenSettings<T>
    {
        /// <summary>
        /// Autoplay
        /// </summary>
        public bool AutoPlay = true;
        /// <summary>
        /// Durtaion
        /// </summary>
        public float Duration = 1f;
        /// <summary>
        /// Ease
        /// </summary>
        public EasingFunction Easing = new EasingFunction(Ease.Linear);
        /// <summary>
        /// Time scale
        /// </summary>
        public float TimeScale = 1f;
        /// <summary>
        /// Axis of influence
        /// </summary>
        public AffectAxis AffectAxis = AffectAxis.XYZ;

        /// <summary>
        /// Component to which a tween was attached
        /// </summary>
        internal Component Target;
        /// <summary>
        /// Coroutine holder
        /// </summary>
        internal MonoBehaviour CoroutineHolder;
        /// <summary>
        /// Custom coroutine holder
        /// </summary>
        internal bool IsCustomCoroutineHolder;
        /// <summary>
        /// Current coroutine
        /// </summary>
        internal Coroutine Coroutine;

        /// <summary>
        /// Start value
        /// </summary>
        public T StartValue;
        /// <summary>
        /// End value
        /// </summary>
        public T EndValue;

        /// <summary>
        /// Delay before tweenting
        /// </summary>
        public float Delay;

        /// <summary>
        /// Number of loops
        /// </summary>
        public int LoopCount;
        /// <summary>
        /// Loop type
        /// </summary>
        public LoopType LoopType;

        /// <summary>
        /// Back tweening
        /// </summary>
        public bool Backward;
        /// <summary>
        /// Jump
        /// </summary>
        public float FastForward;
        /// <summary>
        /// Magnitude for Spring
        /// </summary>
        public float Magnitude;

        /// <summary>
        /// Callback after tween is complete
        /// </summary>
        public CompleteAction OnComplete;
        /// <summary>
        /// Method that should be run during tweening
        /// </summary>
        public TweenExecuteAction<T> OnExecute;

        /// <summary>
        /// Lerp function
        /// </summary>
        public LerpFunction LerpFunction;
        /// <summary>
        /// Use pre-calculating
        /// </summary>
        public bool Prepare;

        /// <summary>
        /// Temp variable for storaging info beetween deferred updates
        /// </summary>
        public object Storage;
        /// <summary>
        /// Ignore time scale in update
        /// </summary>
        public bool IgnoreTimeScale;
    }
}
