/*
 * Slides this object along local X with eased one-second tweens. After play starts it goes to
 * -1030 after a 1.5 s delay, and after game over it goes to -1150 after a 1 s delay. Each handler
 * stops the current tween before creating its own, so the two tweens do not drive the position at
 * the same time.
 */
using UnityEngine;
using DorvoRa;

public class CatchingSpikes : MonoBehaviour
{
    Tweener<Vector3> _tweener;

    void Awake()
    {
        Game.Gameplay.GameOverEvent += OnGameOver;
        Game.Gameplay.StartPlayEvent += OnStartPlay;
    }

    void OnStartPlay()
    {
        // Stopping the running game-over tween first keeps it from competing with the play-start
        // move.
        if (_tweener != null)
            _tweener.Stop(-1.0f);

        // StartValue is read at the moment play starts, so the move begins wherever the previous
        // tween left the object.
        _tweener = MiratraTween.TweenLocalPosition(transform, new TweenSettings<Vector3>
                                                                {
                                                                    StartValue = transform.localPosition,
                                                                    EndValue = Vector3.left * 1030f,
                                                                    AffectAxis = AffectAxis.X,
                                                                    Duration = 1f,
                                                                    Easing =
                                                                        new EasingFunction(Ease.OutQuad),
                                                                    Delay = 1.5f
                                                                }
                                                 );
    }

    void OnGameOver()
    {
        if (_tweener != null)
            _tweener.Stop(-1.0f);

        // The game-over target lies further left than the play-start target (-1150 versus -1030),
        // so the object moves past its playing position.
        _tweener = MiratraTween.TweenLocalPosition(transform, new TweenSettings<Vector3>
                                                                {
                                                                    StartValue = transform.localPosition,
                                                                    EndValue = Vector3.left * 1150f,
                                                                    AffectAxis = AffectAxis.X,
                                                                    Duration = 1f,
                                                                    Easing =
                                                                        new EasingFunction(Ease.OutQuad),
                                                                    Delay = 1f
                                                                }
                                                 );
    }
}
