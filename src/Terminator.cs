/*
 * On the first LateUpdate after each spawn, sinks the object Distance units down in polar y over
 * Time seconds, after Delay. It then despawns into the "Lava" pool if it is still spawned. Hide
 * triples the speed of that tween, and Show does nothing.
 */
using PathologicalGames;
using DorvoRa;
using System.Collections;
using UnityEngine;

public class Terminator : MonoBehaviour, IShowAndHideAnimation
{
	public float Delay;

	public float Time;

	public float Distance;

	public Tweener<Vector2> _tween;

	private SpawnPool _pool;

	private bool _initialized;

	private void OnSpawned()
	{
		_initialized = false;
	}

	private void LateUpdate()
	{
		if (!_initialized)
		{
			Initialize();
		}
	}

	private void Initialize()
	{
		_pool = PoolManager.Pools["Lava"];
		_initialized = true;
		Vector2 startPosition = Game.Field.ToPolar(transform.position);
		_tween = transform.TweenPolarPosition(new TweenSettings<Vector2>
		{
			StartValue = startPosition,
			EndValue = startPosition - Vector2.up * Distance,
			Delay = Delay,
			Duration = Time,
			OnComplete = delegate
			{
				// Despawns only an instance the pool still counts as spawned.
				if (_pool.IsSpawned(transform))
				{
					H.DestroyOrDespawn(gameObject, _pool, 0f);
				}
			}
		});
	}

	public IEnumerator Show(float delay, SpawnPool pool = null)
	{
		yield break;
	}

	public void Common()
	{
	}

	public IEnumerator Hide(float delay, SpawnPool pool, bool destroy = false)
	{
		// Needs Initialize to have run, since it sets _tween.
		_tween.Settings.TimeScale = 3f;
		yield break;
	}
}
