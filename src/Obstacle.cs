/*
 * Makes an obstacle's glow sprites pulse and ends the game when a collider tagged "Hero" enters
 * its trigger. The first time the hero's distance passes the obstacle's position, it adds one
 * point and plays a sound. OnSpawned clears _initialized, so the next Update clears _overcomed
 * again for the reused obstacle.
 */
using UnityEngine;
using DorvoRa;

public class Obstacle : MonoBehaviour
{
    [SerializeField]
    private GameObject _hitEffect;

    [SerializeField]
    private SpriteRenderer[] GlowSprites;

    private bool _overcomed;
    private bool _initialized;

    private void OnSpawned()
    {
        _initialized = false;
    }

    private void Initialize()
    {
        _initialized = true;
        _overcomed = false;
    }

    private void OnEnable()
    {
        foreach (SpriteRenderer sprite in GlowSprites)
        {
            // Each sprite ping-pongs forever on a 0.4 second leg. The alpha becomes the tween
            // value times Game.Decoration.ObstacleShineValue, so that value caps the glow.
            MiratraTween.Tween<SpriteRenderer, float>(sprite, new TweenSettings<float>()
            {
                EndValue = 1,
                Easing = new EasingFunction(Ease.InOutSine),
                Duration = 0.4f,
                LoopCount = -1,
                LoopType = LoopType.PingPong,
                OnExecute = (value) =>
                {
                    sprite.color = sprite.color.WithAlpha(value * Game.Decoration.ObstacleShineValue);
                },
            });
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Hero")
        {
            // The hit effect is placed 83.8 units from the hero's position, toward the obstacle.
            Vector3 hitDirection = (transform.position - other.transform.position).normalized;
            Instantiate(_hitEffect, other.transform.position + hitDirection * 83.8f, Quaternion.identity);
            Game.Gameplay.GameOver();
        }
    }

    private void Update()
    {
        if (!_initialized)
            Initialize();

        if (!_overcomed)
        {
            // The obstacle counts as passed once DeltaDistance between its polar x and the hero's
            // distance turns negative. _overcomed limits this to one point per obstacle life.
            if (Game.Field.DeltaDistance(Game.Field.ToPolar(transform.position).x, Game.Hero.Runner.CurrentDistance) < 0)
            {
                _overcomed = true;
                Game.Score.IncrementScore();
                Game.Sound.PlayObstaclePass(0.1f);
            }
        }
    }
}
