/*
 * Grows its object out of the ground and sinks it back. Show lowers it by _occurrenceDepth in
 * polar y and shrinks x and y to 0.36. After the delay it tweens both back to the original place
 * and to scale 1 over 0.5 s. Hide runs the same two tweens the other way, from the current
 * position and scale. Common is empty, so both the tween completion callback and the spawner's
 * Common call do nothing here.
 */
using System.Collections;
using DorvoRa;
using PathologicalGames;
using UnityEngine;
using Object = UnityEngine.Object;

public class GrassShowHide : MonoBehaviour, IShowAndHideAnimation
{
  [SerializeField] private float _occurrenceDepth;

  public IEnumerator Show(float delay, SpawnPool pool = null)
  {
    var startPosition = Game.Field.ToPolar(transform.position);
    var endPosition = startPosition - Vector2.up * _occurrenceDepth;
    // z keeps its current value because both scale tweens affect only x and y.
    var startScale = new Vector3(0.36f, 0.36f, transform.localScale.z);

    transform.position = Game.Field.ToCartesian(endPosition);
    transform.localScale = startScale;

    yield return new WaitForSeconds(delay);
    if (this == null)
    {
      yield break;
    }

    MiratraTween.TweenLocalScale(transform, new TweenSettings<Vector3>()
    {
      StartValue = startScale,
      EndValue = Vector3.one,
      Duration = 0.5f,
      AffectAxis = AffectAxis.XY,
    });

    E.TweenPolarPosition(transform, new TweenSettings<Vector2>
    {
      StartValue = endPosition,
      EndValue = startPosition,
      Duration = 0.5f,
      OnComplete = Common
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
    var endPosition = startPosition - Vector2.up * _occurrenceDepth;

    MiratraTween.TweenLocalScale(transform, new TweenSettings<Vector3>()
    {
      StartValue = transform.localScale,
      EndValue = Vector3.one * 0.36f,
      Duration = 0.5f,
      AffectAxis = AffectAxis.XY,
    });

    E.TweenPolarPosition(transform, new TweenSettings<Vector2>
    {
      StartValue = startPosition,
      EndValue = endPosition,
      Duration = 0.5f,
      OnComplete = Common
    });
    // Called right after the tweens start, with 0.5 matching their duration, so removal follows
    // the sink.
    H.DestroyOrDespawn(gameObject, pool, 0.5f);
  }
}
