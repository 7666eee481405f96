/*
 * Spawns pooled objects ahead of the camera along the field and despawns them once they fall
 * behind it, while subclasses pick each object and its spacing. Play start, or the tutorial image
 * disappearing, resets the score, clears earlier objects and schedules the first spawn. Game over
 * stops new spawns but leaves existing objects in place. Spawned objects sit in a queue in spawn
 * order, so the oldest one is checked for removal first.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public abstract class GameObjectGenerator : MonoBehaviour
{
    public SpawnPool Pool;

    [SerializeField]
    private float _visibleDistance;

    private float _nextGameObjectPosition;

    private GameObject _nextGameObject;

    private readonly Queue<GameObject> _spawnedGameObjects = new Queue<GameObject>();

    private bool _spawning;

    void Awake()
    {
        Game.Gameplay.StartPlayEvent += OnStartPlay;
        Game.Gameplay.GameOverEvent += OnGameOver;
        Game.Tutorial.OnTutorialImageDisappear += OnStartPlay;
    }

    void OnDestroy()
    {
        Game.Gameplay.StartPlayEvent -= OnStartPlay;
        Game.Gameplay.GameOverEvent -= OnGameOver;
        Game.Tutorial.OnTutorialImageDisappear -= OnStartPlay;
    }

    void OnStartPlay()
    {
        Game.Score.ResetScore();
        ClearGameObjects();
        _spawning = true;
        // The first object is scheduled one spacing beyond the front edge, which lies half the
        // visible distance ahead of the camera.
        _nextGameObjectPosition = Game.Field.CameraPosition + _visibleDistance/2f;
        DecideNextSpawn();
    }

    private void ClearGameObjects()
    {
        while (_spawnedGameObjects.Count > 0)
        {
            var spawned = _spawnedGameObjects.Dequeue();
            if (Pool.IsSpawned(spawned.transform))
                Pool.Despawn(spawned.transform);
        }
    }

    void OnGameOver()
    {
        _spawning = false;
    }

    private void Update()
    {
        // At most one object spawns per frame, even if the camera has passed several spawn
        // positions.
        if (_spawning && _nextGameObjectPosition < Game.Field.CameraPosition + _visibleDistance/2f)
        {
            Spawn();
            DecideNextSpawn(Game.Score.Current);
        }
        RemovePassedGameObjects();
    }

    private void Spawn()
    {
        var go = Pool.Spawn(_nextGameObject.transform).gameObject;
        go.transform.SetParent(transform, false);
        go.transform.position = Game.Field.ToCartesian(_nextGameObjectPosition, 0f);
        go.transform.rotation = Game.Field.RotationLength(_nextGameObjectPosition);

        _spawnedGameObjects.Enqueue(go);
    }

    private void DecideNextSpawn(int score=0)
    {
        _nextGameObject = GetRandomGameObject(score);
        var distance = GetNextDistance();
        // Below a score of 10 the spacing is stretched by 1.3, so a drawn distance of 10 becomes
        // 13.
        if (score < 10)
            distance *= 1.3f;
        _nextGameObjectPosition += distance;
    }


    private void RemovePassedGameObjects()
    {
        if (_spawnedGameObjects.Count > 0)
        {
            var gameObject = _spawnedGameObjects.Peek();
            // Entries that were destroyed or already despawned elsewhere are dropped before the
            // distance check.
            while (_spawnedGameObjects.Count >= 1 && (gameObject == null || !Pool.IsSpawned(gameObject.transform)))
            {
                _spawnedGameObjects.Dequeue();
                gameObject = _spawnedGameObjects.Count == 0 ? null : _spawnedGameObjects.Peek();
            }

            if (gameObject == null)
                return;
            var deltaDistance = Game.Field.DeltaDistance(Game.Field.ToPolar(gameObject.transform.position).x,
                                                         Game.Field.CameraPosition);

            // Only the oldest object is removed per frame, once it lies more than half the visible
            // distance behind the camera.
            if (deltaDistance < -_visibleDistance/2)
            {
                Pool.Despawn(gameObject.transform);
                _spawnedGameObjects.Dequeue();
            }
        }
    }

    protected abstract float GetNextDistance();

    protected abstract GameObject GetRandomGameObject(int score);
}
