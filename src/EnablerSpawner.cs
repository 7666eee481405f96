/*
 * Toggles one pre-placed object with its Decorator's theme. On show it is activated and, if it has
 * an IShowAndHideAnimation, plays Show after a random delay of up to 0.5 s. On hide its Hide is
 * awaited with destroy off, and the object is then deactivated, so it stays in the scene for the
 * next show.
 */
using System.Collections;
using UnityEngine;


public class EnablerSpawner : MonoBehaviour
{
  [SerializeField]
  private Decorator _decorator;
  [SerializeField]
  private GameObject _objectToEnable;

  private void Awake()
  {
    _decorator.ShowEvent += OnShow;
    _decorator.HideEvent += OnHide;
  }

  private void OnShow()
  {
    _objectToEnable.SetActive(true);
    var showHide = _objectToEnable.GetComponent(typeof(IShowAndHideAnimation)) as IShowAndHideAnimation;
    if (showHide != null)
    {
      StartCoroutine(showHide.Show(Random.Range(0, 0.5f), _decorator.Pool));
    }
  }

  private void OnHide()
  {
    StartCoroutine(Hide());
  }

  private IEnumerator Hide()
  {
    var showHide = _objectToEnable.GetComponent(typeof(IShowAndHideAnimation)) as IShowAndHideAnimation;
    if (showHide != null)
    {
      yield return StartCoroutine(showHide.Hide(Random.Range(0, 0.5f), _decorator.Pool, destroy: false));
    }
    _objectToEnable.SetActive(false);
  }

}
