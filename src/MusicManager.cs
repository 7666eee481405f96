/*
 * Plays looping background music on one AudioSource. Each new clip is crossfaded through silence,
 * and the loudness is the sound manager's AdvVolume times the clip's own volume, or 0 while sound
 * is off.
 */
using UnityEngine;
using System.Collections;

public class MusicManager : MonoBehaviour
{
    #region Fields
    [SerializeField]
    private AudioSource _source;
    #endregion
    #region Properties
    private float playVolume
    {
        get
        {
            return Game.Sound.AdvVolume * _volume;
        }
    }
    #endregion

    private float _volume;

    private void Awake()
    {
        Game.Sound.SoundOnOffEvent += OnSoundOnOff;
        // Applied once at start so a muted setting holds before any event. _volume is 0 until
        // SetClip is called, so the source starts silent.
        OnSoundOnOff();
    }

    private void OnDestroy()
    {
        Game.Sound.SoundOnOffEvent -= OnSoundOnOff;
    }

    private void OnSoundOnOff()
    {
        _source.volume = Game.Sound.IsOn ? playVolume : 0;
    }

    public void SetClip(AudioClip clip, float volume)
    {
        _volume = volume;
        StartCoroutine(ChangeClip(clip));
    }

    /// <summary>
    /// Each half takes 0.5 seconds. The volume is set before each wait, so the fade-out starts at
    /// full playVolume. With 0.1 second frames it goes 1, 0.8, 0.6 and so on times playVolume, and
    /// the last line sets the exact level after the fade-in.
    /// </summary>
    private IEnumerator ChangeClip(AudioClip clip)
    {
        float fadingTime = 0.5f;

        // fade out
        float elapsedTime = 0;
        while (elapsedTime < fadingTime)
        {
            _source.volume = Game.Sound.IsOn ? (1 - elapsedTime / fadingTime) * playVolume : 0;
            yield return null;
            elapsedTime += Time.deltaTime;
        }

        _source.clip = clip;
        _source.loop = true;
        _source.Play();

        // fade in
        elapsedTime = 0;
        while (elapsedTime < fadingTime)
        {
            _source.volume = Game.Sound.IsOn ? elapsedTime / fadingTime * playVolume : 0;
            yield return null;
            elapsedTime += Time.deltaTime;
        }
        _source.volume = Game.Sound.IsOn ? playVolume : 0;
    }
}
