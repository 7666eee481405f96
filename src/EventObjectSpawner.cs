/*
 * Repeatedly spawns one prefab from the Decorator's pool while the theme is shown, at random
 * intervals drawn from _appearInterval, and hides all live spawns when the theme is hidden. Each
 * Spawn schedules the next one through Invoke, so the chain continues until HideEvent cancels it.
 * Spawns go under _parent, or under this transform when it is unset, with the prefab's world
 * position used as their local position.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventObjectSpawner : MonoBehaviour
{
	[SerializeField] private Decorator _decorator;
	[SerializeField] private MinMaxFloat _appearInterval;

	[SerializeField] private GameObject _objectToSpawn;
	[SerializeField] private Transform _parent;

	private List<GameObject> _spawnedList = new List<GameObject>();

	private void Awake() {
		_decorator.ShowEvent += () => { Invoke("Spawn", _appearInterval.Random()); };
		_decorator.HideEvent += () => {
			// Cancelling first stops the chain, so no new object appears while the existing ones
			// are being hidden.
			CancelInvoke("Spawn");
			Hide();
		};
		if (_parent == null)
			_parent = transform;
	}

	/// <summary>
	/// Destroyed and despawned spawns drop out of the list, so Hide skips objects that are already gone.
	/// </summary>
	private void FixedUpdate() {
		ClearNull();
	}

	private void Spawn() {
		var decoration = _decorator.Pool.Spawn(_objectToSpawn.transform).gameObject;
		decoration.transform.SetParent(_parent, false);
		decoration.transform.localPosition = _objectToSpawn.transform.position;
		_spawnedList.Add(decoration);

		var showHide = decoration.GetComponent(typeof (IShowAndHideAnimation)) as IShowAndHideAnimation;

		if (showHide != null) {
			StartCoroutine(showHide.Show(0, _decorator.Pool));
		}
		Invoke("Spawn", _appearInterval.Random());
	}

	private void Hide() {
		foreach (var spawned in _spawnedList) {
			if (spawned == null)
				continue;
			var showHide = spawned.GetComponent(typeof (IShowAndHideAnimation)) as IShowAndHideAnimation;
			if (showHide != null) {
				StartCoroutine(showHide.Hide(0, _decorator.Pool, destroy: true));
			}
			else {
				H.DestroyOrDespawn(spawned, _decorator.Pool);
			}
		}
	}

	private void ClearNull() {
		// Drops entries that are destroyed (null under Unity's ==) or already returned to the
		// pool.
		_spawnedList.RemoveAll(o => o == null || !_decorator.Pool.IsSpawned(o.transform));
	}
}
