/*
 * Sets a random z from _zPosition on the first LateUpdate, and again after each OnSpawned call.
 */
using UnityEngine;

public class RandomZ : MonoBehaviour {

	[SerializeField]
	private MinMaxFloat _zPosition;

	private bool _initialized;

	private void OnSpawned() {
		_initialized = false;
	}

	private void LateUpdate() {
		if (!_initialized) {
			Initialize();
		}
	}

	private void Initialize() {
		_initialized = true;
		transform.position = new Vector3(transform.position.x, transform.position.y, _zPosition.Random());
	}
}
