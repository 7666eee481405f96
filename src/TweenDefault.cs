/*
 * Plays an entry animation on a target transform. Scale, position and rotation go from configured
 * start values to the state the target has in Awake, and alpha goes from a start to an end value.
 * Awake builds up to four tweens, one per enabled toggle, all sharing one duration, delay, prepare
 * flag and time-scale setting. Start marks the component started and plays them. Later enables
 * replay them unless _showOnce is set, and Show replays them on demand.
 */
using UnityEngine;
using DorvoRa;
using UnityEngine.UI;

public class TweenDefault : MonoBehaviour {
    [SerializeField]
    private bool _showOnce;

    [SerializeField]
    private bool _prepare = true;

    [SerializeField]
    private float _delay;

    [SerializeField]
    private float _duration;

    [SerializeField]
    private bool _ignoreTimeScale;

    [SerializeField]
    private Transform _target;

    [SerializeField]
    private EaseType _ease = EaseType.OutQuad;

    [SerializeField]
    private bool _animateScale = true;

    /// <summary>
    /// Absolute scale the tween begins from; it ends at the scale the target has in Awake.
    /// </summary>
    [SerializeField]
    private Vector3 _startScale = Vector3.one;

    [SerializeField]
    private bool _animateRotation = true;

    /// <summary>
    /// Euler angles the rotation starts from, not an offset from the current rotation.
    /// </summary>
    [SerializeField]
    private Vector3 _startRotation = Vector3.zero;

    [SerializeField]
    private bool _animatePositon = true;

    /// <summary>
    /// Offset added to the resting position; e.g. resting (0,100) with offset (0,-50) starts at
    /// (0,50) and ends at (0,100).
    /// </summary>
    [SerializeField]
    private Vector3 _startPosition = Vector3.zero;

    /// <summary>
    /// Only the position tween uses this mask; scale and rotation keep the settings default XYZ.
    /// </summary>
    [SerializeField]
    private AffectAxis _affectAxis = AffectAxis.XY;

    [SerializeField]
    private bool _animateAlpha = true;

    [SerializeField]
    private float _startAlpha = 1;

    [SerializeField]
    private float _endAlpha = 1;

    /// <summary>
    /// Alpha has its own easing, separate from _ease, which the other three tweens share.
    /// </summary>
    [SerializeField]
    private EaseType _alphaEase;

    /// <summary>
    /// Lets OnEnable tell the first enable, which runs before Start, from later ones.
    /// </summary>
    bool _started;

    Tweener<float> _alphaTween;
    Tweener<Vector3> _scaleTween;
    Tweener<Vector3> _positionTween;
    Tweener<Vector3> _rotationTween;

    void Awake() {
        // Falls back to this object's transform, so every tween below has a non-null target.
        if (_target == null) _target = transform;

        if (_animateAlpha) _alphaTween = MiratraTween.TweenAlpha(_target.gameObject, new TweenSettings<float>() {
            StartValue = _startAlpha,
            EndValue= _endAlpha,
            Easing = Ease.Enum( _alphaEase ),
            Duration = _duration,
            Delay = _delay,
            Prepare = _prepare,
            IgnoreTimeScale = _ignoreTimeScale
        });

        // The end scale is read here, so it is the scale the object has in Awake, before any tween
        // changes it.
        if (_animateScale) _scaleTween = MiratraTween.TweenLocalScale(_target, new TweenSettings<Vector3>() {
            StartValue = _startScale,
            EndValue = _target.localScale,
            Easing = Ease.Enum( _ease ),
            Duration = _duration,
            Delay = _delay,
            Prepare = _prepare,
            IgnoreTimeScale = _ignoreTimeScale
        });

        if (_animatePositon) {
            // UI elements are placed by anchoredPosition, so a RectTransform gets a custom tween
            // instead of localPosition.
            if (_target.GetComponent<RectTransform>() == null) {
                _positionTween = MiratraTween.TweenLocalPosition(_target, new TweenSettings<Vector3>() {
                    StartValue = _target.localPosition + _startPosition,
                    EndValue = _target.localPosition,
                    Easing = Ease.Enum( _ease ),
                    Duration = _duration,
                    Delay = _delay,
                    Prepare = _prepare,
                    AffectAxis = _affectAxis,
                    IgnoreTimeScale = _ignoreTimeScale
                });
            } else {
                RectTransform rectTransform = _target.GetComponent<RectTransform>();

                // Each tweened value goes through OnExecute, which writes only the axes in
                // _affectAxis.
                _positionTween = MiratraTween.Tween(_target, new TweenSettings<Vector3>() {
                    StartValue = rectTransform.anchoredPosition + (Vector2)_startPosition,
                    EndValue = rectTransform.anchoredPosition,
                    OnExecute = value => {
                        // Starts from the current anchored position so axes outside the mask keep
                        // their value.
                        Vector3 pos = rectTransform.anchoredPosition;
                        if(_affectAxis.HasX()) pos.x = value.x;
                        if(_affectAxis.HasY()) pos.y = value.y;
                        if(_affectAxis.HasZ()) pos.z = value.z;

                        rectTransform.anchoredPosition = pos;
                    },
                    Easing = Ease.Enum( _ease ),
                    Duration = _duration,
                    Delay = _delay,
                    Prepare = _prepare,
                    AffectAxis = _affectAxis,
                    IgnoreTimeScale = _ignoreTimeScale
                });
            }
        }

        if (_animateRotation) _rotationTween = MiratraTween.TweenLocalRotation(_target, new TweenSettings<Vector3>() {
            StartValue = _startRotation,
            EndValue = _target.localRotation.eulerAngles,
            Easing = Ease.Enum( _ease ),
            Duration = _duration,
            Delay = _delay,
            Prepare = _prepare,
            IgnoreTimeScale = _ignoreTimeScale
        });
    }

    void OnEnable() {
        // Skips the first enable, since Start plays the tweens right after it.
        if (!_started) return;
        // With _showOnce, only the play from Start happens.
        if (_showOnce) return;

        Show();
    }

    void Start() {
        _started = true;
        Show();
    }

    /// <summary>
    /// Plays whichever tweens Awake created; a null tween had its toggle off.
    /// </summary>
    public void Show() {
        if (_alphaTween != null) _alphaTween.Play();
        if (_scaleTween != null) _scaleTween.Play();
        if (_positionTween != null) _positionTween.Play();
        if (_rotationTween != null) _rotationTween.Play();
    }
}
