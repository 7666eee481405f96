/*
 * Pops its object in by scaling x and y from zero up to Scale after the delay, and shrinks them
 * back to zero on hide, both over 0.5 s.
 */
using System.Collections;
using DorvoRa;
using PathologicalGames;
using UnityEngine;
using Object = UnityEngine.Object;

public class SunMoonShowHide : MonoBehaviour, IShowAndHideAnimation
{
  public Vector3 Scale = Vector3.one;

  public IEnumerator Show(float delay, SpawnPool pool = null)
  {
    var startScale = Vector3.zero;
    transform.localScale = startScale;
    yield return new WaitForSeconds(delay);
    if (this == null)
    {
      yield break;
    }

    MiratraTween.TweenLocalScale(transform, new TweenSettings<Vector3>()
    {
      StartValue = startScale,
      EndValue = Scale,
      Duration = 0.5f,
      AffectAxis = AffectAxis.XY,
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

    MiratraTween.TweenLocalScale(transform, new TweenSettings<Vector3>()
    {
      StartValue = transform.localScale,
      EndValue = Vector3.zero,
      Duration = 0.5f,
      AffectAxis = AffectAxis.XY,
    });

    // With destroy set, the handoff uses a 0.5 s delay that matches the shrink.
    if (destroy)
      H.DestroyOrDespawn(gameObject, pool, 0.5f);
  }
}
