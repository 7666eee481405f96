/*
 * Slides a cloud in and out along the polar x axis of the main field. Show moves it
 * _appearDistance ahead of where it was placed, then eases it back over one second. Hide eases it
 * the same distance the other way before handing it off for removal.
 */
using DorvoRa;
using PathologicalGames;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

public class CloudShowHide : MonoBehaviour, IShowAndHideAnimation
{
  [SerializeField]
  private float _appearDistance;

  public IEnumerator Show(float delay, SpawnPool pool = null)
  {
    var startPosition = Game.Field.ToPolar(transform.position);
    var endPosition = startPosition + Vector2.right * _appearDistance;
    transform.position = Game.Field.ToCartesian(endPosition);
    yield return new WaitForSeconds(delay);
    if (this == null)
    {
      yield break;
    }
    E.TweenPolarPosition(transform, new TweenSettings<Vector2>
    {
      StartValue = endPosition,
      EndValue = startPosition,
      Duration = 1f,
      Easing = Ease.OutCubic,
      AffectAxis = AffectAxis.X
    });
  }

  public void Common()
  {
  }

  public IEnumerator Hide(float delay, SpawnPool pool, bool destroy = false)
  {
    yield return new WaitForSeconds(delay);
    if (this == null)
    {
      yield break;
    }

    var startPosition = Game.Field.ToPolar(transform.position);
    var endPosition = startPosition - Vector2.right * _appearDistance;
    E.TweenPolarPosition(transform, new TweenSettings<Vector2>
    {
      StartValue = startPosition,
      EndValue = endPosition,
      Duration = 1f,
      Easing = Ease.InCubic,
      AffectAxis = AffectAxis.X
    });
    // Called right after the one-second tween starts, with a delay of 1 that matches the tween, so
    // removal is queued while the slide is still running.
    H.DestroyOrDespawn(gameObject, pool, 1);
  }
}
