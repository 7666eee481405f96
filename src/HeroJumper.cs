/*
 * Moves the hero holder along a sine wave in height, aligned with the camera's gap, and animates
 * its first child on entry and game over. StartPlayEvent slides the child in. GameOverEvent
 * disables the hero's collision and animation, shakes the camera and drops the child along the
 * polar axis. AfterFall then shakes again, waits and deactivates the object. _gameOverAnimating
 * stops Update from overwriting the position while the fall is tweened.
 */
using static Game;
using DorvoRa;
using UnityEngine;

public class HeroJumper : MonoBehaviour
{
    [SerializeField]
    private float MinJumpHeight;

    [SerializeField]
    private float MaxJumpHeight;

    [SerializeField]
    private float JumpAngle;

    [SerializeField]
    private float JumpSpeed;

    private float _currentJumpState;
    /// <summary>
    /// Set during the game-over fall and cleared when the final tween completes or play starts
    /// again.
    /// </summary>
    private bool _gameOverAnimating;
    private Vector3 _hitPosition;

    private CameraFollow _camera;

    public float CurrentJumpState
    {
        get { return _currentJumpState; }
    }

    private void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy so the static events do not call into a
        // destroyed object.
        Gameplay.StartPlayEvent += OnStartPlay;
        Gameplay.GameOverEvent += OnGameOver;
    }

    private void Start()
    {
        _camera = Field.CameraHolder;
    }

    private void OnDestroy()
    {
        Gameplay.StartPlayEvent -= OnStartPlay;
        Gameplay.GameOverEvent -= OnGameOver;
    }

    private void OnStartPlay()
    {
        _gameOverAnimating = false;
        StartCoroutine(AnimateBirdAppear());
    }

    private void OnGameOver()
    {
        if (Game.Hero.Image == null)
        {
            return;
        }

        // The invincibility cheat removes the collider, so it may be missing.
        if (Game.Hero.Image.GetComponent<Collider2D>() != null)
            Game.Hero.Image.GetComponent<Collider2D>().enabled = false;
        Game.Hero.Image.GetComponent<BirdAnimation>().enabled = false;
        _gameOverAnimating = true;
        // Stores the hit point in polar form; the fall keeps its first component and moves the
        // second to 100.
        _hitPosition = Field.ToPolar(transform.GetChild(0).position);

        MiratraTween.TweenShakeLocalPosition(Camera.main.transform, new TweenSettings<float>()
        {
            StartValue = 50,
            Easing = Ease.InOutQuad,
            Duration = .6f,
            AffectAxis = AffectAxis.XY
        });

        transform.GetChild(0).TweenPolarPosition(new TweenSettings<Vector2>()
        {
            StartValue = _hitPosition,
            EndValue = new Vector2(_hitPosition.x, 100),
            Duration = .7f,
            Easing = Ease.InQuad,
            OnComplete = AfterFall
        });
    }

    private void AfterFall()
    {
        Game.Sound.PlayClip(Game.Sound.HitGround);
        MiratraTween.TweenShakeLocalPosition(Camera.main.transform, new TweenSettings<float>()
        {
            StartValue = 30,
            Magnitude = 30,
            Easing = Ease.OutQuad,
            Duration = .7f,
            AffectAxis = AffectAxis.XY,
            OnComplete = () =>
            {
                // Puts the camera back at its resting local position once the shake ends.
                Camera.main.transform.localPosition = Vector3.forward * -500;
            }
        });

        // Start and end values are equal, so this tween only holds the child still for five
        // seconds before deactivating the hero.
        transform.GetChild(0).TweenPolarPosition(new TweenSettings<Vector2>()
        {
            StartValue = new Vector2(_hitPosition.x, 100),
            EndValue = new Vector2(_hitPosition.x, 100),
            Duration = 5,
            Easing = Ease.OutQuad,
            OnComplete = () =>
            {
                _gameOverAnimating = false;
                gameObject.SetActive(false);
            }
        });
    }

    private System.Collections.IEnumerator AnimateBirdAppear()
    {
        // Waits one frame, then re-enables the collider and slides the child in from 1500 units to
        // the left.
        yield return null;
        if (transform.GetChild(0).GetComponent<Collider2D>() != null)
        {
            transform.GetChild(0).GetComponent<Collider2D>().enabled = true;
        }
        MiratraTween.TweenLocalPosition(transform.GetChild(0), new TweenSettings<Vector3>()
        {
            StartValue = Vector3.left * 1500,
            EndValue = Vector3.zero,
            Duration = 1.5f,
            Easing = Ease.OutQuad
        });
    }
    private void Update()
    {
        if (MaxJumpHeight < MinJumpHeight)
        {
            MaxJumpHeight = MinJumpHeight;
        }
        _currentJumpState += JumpSpeed * Time.deltaTime * Game.Difficulty.BirdVerticalSpeed;
        // The sine is mapped from -1..1 to 0..1, so with heights 2 and 6 and a sine of 0 the
        // height is 4.
        var height = MinJumpHeight + ((Mathf.Sin(_currentJumpState) + 1) / 2) * (MaxJumpHeight - MinJumpHeight);
        // When LengthToAngle returns 0 the angle is -90 degrees, and the position below becomes
        // (0, height), straight up.
        var angle = -(Field.LengthToAngle(-_camera.CurrentGap) + 90) * Mathf.Deg2Rad;
        if (!_gameOverAnimating)
            transform.localPosition = new Vector3(Mathf.Cos(angle), -Mathf.Sin(angle)) * height;
    }
}
