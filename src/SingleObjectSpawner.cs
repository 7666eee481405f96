/*
 * Places a single pooled instance of _prefab under _parent, at the prefab's own position and
 * rotation, when the Decorator's theme is shown, and starts its Show animation if it has one. On
 * hide it plays Hide with destroy set or, if there is no such component, despawns the instance
 * directly.
 */
using DorvoRa;
using UnityEngine;

public class SingleObjectSpawner : MonoBehaviour
{
	[SerializeField] private Decorator _decorator;
	[SerializeField] private GameObject _prefab;
	[SerializeField] private Transform _parent;

	private GameObject _decoration;

	private void Awake() {
		_decorator.ShowEvent += OnShow;
		_decorator.HideEvent += OnHide;
	}

	private void OnDestroy() {
		_decorator.ShowEvent -= OnShow;
		_decorator.HideEvent -= OnHide;
	}

	private void OnShow() {
		_decoration = _decorator.Pool.Spawn(_prefab.transform, _prefab.transform.position, _prefab.transform.rotation, _parent).gameObject;
		var showHide = _decoration.GetComponent(typeof(IShowAndHideAnimation)) as IShowAndHideAnimation;
	  if (showHide != null)
	  {
	    StartCoroutine(showHide.Show(0, _decorator.Pool));
	  }
	}

	private void OnHide() {
		// Uses the instance stored by the most recent OnShow.
		var showHide = _decoration.GetComponent(typeof(IShowAndHideAnimation)) as IShowAndHideAnimation;
    if (showHide != null)
    {
      StartCoroutine(showHide.Hide(0, _decorator.Pool, destroy: true));
    }
    else
    {
      _decorator.Pool.Despawn(_decoration.transform);
    }
	}
}
