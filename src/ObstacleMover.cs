/*
 * Moves an obstacle back and forth between two local positions with an endless sine-eased
 * ping-pong tween. Setup runs on the first Update after spawn and starts at a random point in the
 * cycle, so copies placed together move out of step.
 */
using UnityEngine;
using DorvoRa;

public class ObstacleMover : MonoBehaviour
{
    public Vector2 StartPosition;
    public Vector2 EndPosition;
    public MinMaxFloat MoveTime;

    /// <summary>
    /// If moving is vertical (OX), sets y as random for x axis
    /// </summary>
    public bool YAsRandom;

    /// <summary>
    /// Movement time is random within limits
    /// </summary>
    private float _randomMoveTime;

    private bool _initialized;

    private void OnSpawned()
    {
        _initialized = false;
    }
    private void Update()
    {
        if (!_initialized)
            Initialize();
    }

    private void Initialize()
    {
        _initialized = true;
        // The one-way time is a random pick from MoveTime divided by the obstacle speed. A pick of
        // 2 with ObstacleSpeed 1.25 gives 1.6 seconds each way.
        _randomMoveTime = MoveTime.Random() / Game.Difficulty.ObstacleSpeed;
        Vector3 start;
        Vector3 end;
        if (YAsRandom)
        {
            // With YAsRandom, both ends share one random y between the two given y values, so the
            // path runs straight along x.
            float y = Random.Range(StartPosition.y, EndPosition.y);
            start = new Vector3(StartPosition.x, y);
            end = new Vector3(EndPosition.x, y);
        }
        else
        {
            start = StartPosition;
            end = EndPosition;
        }
        MiratraTween.TweenLocalPosition(transform, new TweenSettings<Vector3>()
        {
            StartValue = start,
            EndValue = end,
            LoopType = LoopType.PingPong,
            LoopCount = -1,
            Easing = new EasingFunction(Ease.InOutSine),
            FastForward = Random.Range(0, _randomMoveTime * 2),
            Duration = _randomMoveTime,
            AffectAxis = AffectAxis.XY,
        });
    }
}
