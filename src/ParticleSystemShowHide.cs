/*
 * Fades a particle system in and out by toggling emission instead of moving the object. Show keeps
 * emission off during the delay, emits at ShowSpeedMultiplier for ShowTime seconds, then settles
 * to PlaySpeedMultiplier. Hide stops emission, switches to HideSpeedMultiplier and waits frame by
 * frame until no particles remain before any handoff.
 */
using System.Collections;
using PathologicalGames;
using UnityEngine;

public class ParticleSystemShowHide : MonoBehaviour, IShowAndHideAnimation
{
  [SerializeField] private float ShowTime;
  [SerializeField] private float ShowSpeedMultiplier = 1;
  [SerializeField] private float PlaySpeedMultiplier = 1;
  [SerializeField] private float HideSpeedMultiplier = 1;

  public IEnumerator Show(float delay, SpawnPool pool = null)
  {
    GetComponent<ParticleSystem>().enableEmission = false;
    yield return new WaitForSeconds(delay);
    GetComponent<ParticleSystem>().playbackSpeed = ShowSpeedMultiplier;
    GetComponent<ParticleSystem>().enableEmission = true;
    yield return new WaitForSeconds(ShowTime);
    GetComponent<ParticleSystem>().playbackSpeed = PlaySpeedMultiplier;
  }

  public void Common()
  {
  }

  public IEnumerator Hide(float delay, SpawnPool pool, bool destroy = false)
  {
    yield return new WaitForSeconds(delay);
    GetComponent<ParticleSystem>().enableEmission = false;
    GetComponent<ParticleSystem>().playbackSpeed = HideSpeedMultiplier;
    while (GetComponent<ParticleSystem>().particleCount > 0)
    {
      yield return null;
    }
    if (destroy)
      H.DestroyOrDespawn(gameObject, pool, 0);
  }
}
