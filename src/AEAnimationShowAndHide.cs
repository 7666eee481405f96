/*
 * Reveals and removes an object through the clips of the AEAnimationController on the same object.
 * Awake caches the controller and hooks Common onto the "Show" clip's completion, so a finished
 * Show clip is held on its last frame. Show plays the "Show" clip forward after the delay. Hide
 * either plays that clip backwards or, when _occurenceDepth is non-zero, slides the object down in
 * polar space. Both start by switching to "Show" through ChangeAnimation, so Awake must have run
 * first.
 */
using System;
using System.Collections;
using JetBrains.Annotations;
using DorvoRa;
using PathologicalGames;
using UnityEngine;
using Object = UnityEngine.Object;

[RequireComponent(typeof(AEAnimationController))]
public class AEAnimationShowAndHide : MonoBehaviour, IShowAndHideAnimation
{
  [SerializeField]
  private float _occurenceDepth;
  private AEAnimationController _controller;
  [SerializeField] private int _animationLength = -1;

  private void Awake()
  {
    _controller = GetComponent<AEAnimationController>();
    _controller.GetClipByName("Show").anim.OnAnimationComplete += Common;
  }

  public IEnumerator Show(float delay, [CanBeNull]SpawnPool pool = null)
  {
    ChangeAnimation("Show");
    // Rewinding and then stopping at once holds frame 0 on screen during the delay.
    _controller.currentClip.anim.GoToAndPlay(0);
    _controller.currentClip.anim.Stop();
    yield return new WaitForSeconds(delay);
    // Unity's == reports a destroyed component as null, so the coroutine stops here if the object
    // was destroyed during the wait.
    if (this == null)
    {
      yield break;
    }

    _controller.currentClip.anim.GoToAndPlay(0);
    _controller.currentClip.anim.OnAnimationComplete += () =>
    {
      _controller.currentClip.anim.currentFrame = _controller.currentClip.anim.lastFrame;
      _controller.currentClip.anim.GoToCurrentFrameForced();
      _controller.currentClip.anim.Stop();
    };
  }

  public void Common()
  {
    _controller.currentClip.anim.currentFrame = _controller.currentClip.anim.lastFrame;
    _controller.currentClip.anim.GoToCurrentFrameForced();
    _controller.currentClip.anim.Stop();
  }

  public IEnumerator Hide(float delay, SpawnPool pool, bool destroy = false)
  {
    ChangeAnimation("Show");
    if (delay > 0)
    {
      yield return new WaitForSeconds(delay);
    }
    if (this == null)
    {
      yield break;
    }
    if (_occurenceDepth == 0)
    {
      _controller.currentClip.anim.PlayBackwards = true;
      // -1 means start from the clip's last frame; any other value is used as the start frame.
      _controller.currentClip.anim.GoToAndPlay(_animationLength == -1
        ? _controller.currentClip.anim.lastFrame
        : _animationLength);
      _controller.currentClip.anim.OnAnimationComplete += () =>
      {
        _controller.currentClip.anim.PlayBackwards = false;
        _controller.currentClip.anim.GoToAndPlay(0);
        _controller.currentClip.anim.Stop();
      };
      // Waits the clip's duration so the reverse playback finishes before the object is handed
      // off.
      yield return new WaitForSeconds(_controller.currentClip.anim.duration);
      if (destroy)
      {
        H.DestroyOrDespawn(gameObject, pool);
      }
    }
    else
    {
      Vector2 startPosition = Game.Field.ToPolar(transform.position);
      Vector2 endPosition = startPosition - Vector2.up * _occurenceDepth;
      E.TweenPolarPosition(transform, new TweenSettings<Vector2>()
      {
        StartValue = startPosition,
        EndValue = endPosition,
        Duration = 0.5f
      });
      yield return new WaitForSeconds(0.5f);
      if (destroy)
      {
        H.DestroyOrDespawn(gameObject, pool);
      }
    }
  }

  /// <summary>
  /// Stops the current clip in every case. Only when the requested clip exists and has a different
  /// name does it swap the active objects, set Loop from the wrap mode and make the new clip
  /// current, returning true.
  /// </summary>
  public bool ChangeAnimation(string clip)
  {
    AEClipTemplate newClip = _controller.GetClipByName(clip);
    AEClipTemplate oldClip = _controller.currentClip;
    oldClip.anim.Stop();
    if (newClip != null && newClip.name != oldClip.name)
    {
      oldClip.anim.gameObject.SetActive(false);
      newClip.anim.Loop = newClip.wrapMode == AEWrapMode.Loop;
      newClip.anim.gameObject.SetActive(true);
      _controller.currentClip = newClip;
      return true;
    }
    return false;
  }
}
