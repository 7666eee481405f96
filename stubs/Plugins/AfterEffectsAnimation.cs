// Stand-in for the After Effects animation player asset: clips whose frames are counted in time (kept as state, not drawn).
using System;
using System.Collections.Generic;
using UnityEngine;

#region Controller
public class AEAnimationController : MonoBehaviour
{
    public List<AEClipTemplate> clips = new List<AEClipTemplate>();
    public AEClipTemplate currentClip;

    private void Awake()
    {
        if ((currentClip == null || currentClip.anim == null) && clips.Count > 0)
        {
            currentClip = clips[0];
        }
    }

    public AEClipTemplate GetClipByName(string clipName)
    {
        foreach (AEClipTemplate clip in clips)
        {
            if (clip != null && clip.name == clipName)
            {
                return clip;
            }
        }
        return null;
    }
}

[Serializable]
public class AEClipTemplate
{
    public string name;
    public AfterEffectsAnimation anim;
    public AEWrapMode wrapMode;
}
#endregion

#region Clip animation
public class AfterEffectsAnimation : MonoBehaviour
{
    public int totalFrames = 1;
    public float frameDuration = 1f / 25f;
    public int currentFrame;

    [SerializeField] private bool _loop;
    [SerializeField] private bool _playBackwards;
    private bool _playing;
    private float _frameTime;
    private int _shownFrame;
    private Color _tint = Color.white;

    public event Action OnAnimationComplete;

    public int lastFrame { get { return Math.Max(totalFrames - 1, 0); } }
    public float duration { get { return totalFrames * frameDuration; } }
    public bool Loop { get { return _loop; } set { _loop = value; } }
    public bool PlayBackwards { get { return _playBackwards; } set { _playBackwards = value; } }
    public bool IsPlaying { get { return _playing; } }
    public int ShownFrame { get { return _shownFrame; } }
    public Color Tint { get { return _tint; } }

    public void GoToAndPlay(int frame)
    {
        currentFrame = frame;
        _frameTime = 0;
        GoToCurrentFrameForced();
        _playing = true;
    }

    public void Stop()
    {
        _playing = false;
    }

    /// <summary>
    /// Only clamps and records the frame in this stub, so nothing is drawn, whereas the real player
    /// displays that frame.
    /// </summary>
    public void GoToCurrentFrameForced()
    {
        currentFrame = Math.Min(Math.Max(currentFrame, 0), lastFrame);
        _shownFrame = currentFrame;
    }

    /// <summary>
    /// Only stores the color in this stub, and nothing on screen is tinted.
    /// </summary>
    public void SetColor(Color color)
    {
        _tint = color;
    }

    private void Update()
    {
        if (!_playing)
        {
            return;
        }
        _frameTime += Time.deltaTime;
        float step = Math.Max(frameDuration, 0.001f);
        // A handler that restarts the clip resets _frameTime, which ends this loop.
        while (_playing && _frameTime >= step)
        {
            _frameTime -= step;
            NextFrame();
        }
    }

    // Each frame stays shown for frameDuration, so a whole pass takes duration.
    private void NextFrame()
    {
        if (currentFrame != (_playBackwards ? 0 : lastFrame))
        {
            currentFrame += _playBackwards ? -1 : 1;
            GoToCurrentFrameForced();
            return;
        }
        if (_loop)
        {
            currentFrame = _playBackwards ? lastFrame : 0;
            GoToCurrentFrameForced();
        }
        else
        {
            _playing = false;
        }
        NotifyAnimationComplete();
    }

    private void NotifyAnimationComplete()
    {
        if (OnAnimationComplete != null)
        {
            OnAnimationComplete();
        }
    }
}
#endregion
