/*
 * Plays one-shot effects through one AudioSource and keeps the sound on/off choice in PlayerPrefs
 * under "Sound.IsOn", on by default. The source volume is 0.5 times AdvVolume when on and 0 when
 * off. Each play method passes its own volume times that source volume as the one-shot scale.
 * Setting IsOn or AdvVolume resets the source volume and raises SoundOnOffEvent, which
 * MusicManager listens to.
 */
using UnityEngine;
using System;

public class SoundManager : MonoBehaviour
{
    #region Events
    /// <summary>
    /// A public delegate field rather than an event, so any holder can assign or invoke it
    /// directly. MusicManager adds its handler with +=.
    /// </summary>
    public Action SoundOnOffEvent;
    #endregion

    #region Fields
    [SerializeField]
    private AudioSource _source;

    [SerializeField]
    private AudioClip _deathSound;

    [SerializeField]
    private AudioClip _moneySound;

    [SerializeField]
    private AudioClip _clickSound;

    [SerializeField]
    private AudioClip[] _speedUpSound;

    [SerializeField]
    private AudioClip[] _slowDownSound;

    [SerializeField]
    private AudioClip _thunderSound;

    [SerializeField]
    private AudioClip _unlockingSound;

    [SerializeField]
    private AudioClip _obstaclePassSound;

    [SerializeField]
    private AudioClip _beatHighScoreSound;

    [SerializeField]
    private AudioClip _coinRewardSound;
    #endregion

    public AudioClip HitGround;

    #region Properties
    public bool IsOn
    {
        get
        {
            // Read from PlayerPrefs on every access. A missing key counts as on.
            return PlayerPrefs.GetInt("Sound.IsOn", 1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("Sound.IsOn", value ? 1 : 0);
            TurnSoundOnOff();
        }
    }

    public float AdvVolume
    {
        get
        {
            return _advVolume;
        }
        set
        {
            _advVolume = value;
            TurnSoundOnOff();
        }
    }
    #endregion

    private float _advVolume;

    #region Init
    private void Awake()
    {
        // AdvVolume starts at 1, so an enabled source begins at volume 0.5.
        _advVolume = 1;
        TurnSoundOnOff();
    }
    #endregion

    #region Manipulating
    private void TurnSoundOnOff()
    {
        // With AdvVolume 0.4 and sound on the source is at 0.2, so PlayMoney(0.5) uses a one-shot
        // scale of 0.1. With sound off every scale is 0.
        _source.volume = IsOn ? 0.5f * AdvVolume : 0;
        NotifySoundOnOff();
    }

    private void NotifySoundOnOff()
    {
        if (SoundOnOffEvent != null)
            SoundOnOffEvent();
    }
    #endregion

    #region Play methods
    public void PlayDeath(float volume)
    {
        _source.PlayOneShot(_deathSound, volume * _source.volume);
    }

    public void PlayMoney(float volume)
    {
        _source.PlayOneShot(_moneySound, volume * _source.volume);
    }

    public void PlayClick(float volume)
    {
        _source.PlayOneShot(_clickSound, volume * _source.volume);
    }

    public void PlaySpeedUp(float volume)
    {
        // Picks one clip from the array through GetRandomElement on each call.
        _source.PlayOneShot(_speedUpSound.GetRandomElement(), volume * _source.volume);
    }

    public void PlaySlowDown(float volume)
    {
        _source.PlayOneShot(_slowDownSound.GetRandomElement(), volume * _source.volume);
    }

    public void PlayThunder(float volume)
    {
        _source.PlayOneShot(_thunderSound, volume * _source.volume);
    }

    public void PlayBeatHighScore(float volume)
    {
        Debug.Log(volume * _source.volume);
        _source.PlayOneShot(_beatHighScoreSound, volume * _source.volume);
    }
    public void PlayObstaclePass(float volume)
    {
        _source.PlayOneShot(_obstaclePassSound, volume * _source.volume);
    }

    public void PlayUnlockingSound(float volume)
    {
        _source.PlayOneShot(_unlockingSound, volume * _source.volume);

    }

    public void PlayCoinReward(float volume)
    {
        _source.PlayOneShot(_coinRewardSound, volume * _source.volume);
    }
    #endregion

    #region Unknown sound
    /// <summary>
    /// Plays any clip through the same source; with the default volume of 1 the scale is the source
    /// volume.
    /// </summary>
    public void PlayClip(AudioClip clip, float volume = 1f)
    {
        _source.PlayOneShot(clip, volume * _source.volume);
    }
    #endregion
}
