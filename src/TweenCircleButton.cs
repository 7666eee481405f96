using DorvoRa;
using UnityEngine;

/// <summary>
/// Grows the button in from nothing StartTime seconds after it is shown.
/// </summary>
public class TweenCircleButton : MonoBehaviour
{
    public float StartTime;

    [SerializeField]
    private float _duration = 0.3f;

    private Vector3 _scale;
    private bool _started;

    private void Awake()
    {
        _scale = transform.localScale;
    }

    /// <summary>
    /// The first show waits for Start, since StartTime is set after the button is created.
    /// </summary>
    private void OnEnable()
    {
        if (_started)
        {
            Show();
        }
    }

    private void Start()
    {
        _started = true;
        Show();
    }

    private void Show()
    {
        transform.TweenLocalScale(new TweenSettings<Vector3>()
        {
            StartValue = Vector3.zero,
            EndValue = _scale,
            Delay = StartTime,
            Duration = _duration,
            Easing = Ease.OutBack,
            Prepare = true
        });
    }
}
