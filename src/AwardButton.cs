/*
 * Shows a countdown to the next free character unlock and, once it runs out, lets a click unlock a
 * random locked character. The deadline lives in a static field and in PlayerPrefs, so it survives
 * restarts. Each unlock sets a new deadline from a per-difficulty list of minute intervals. While
 * the deadline is reached, FixedUpdate keeps the label pulsing and particles emitting. The button
 * removes itself once no locked characters remain.
 */
using System;
using DorvoRa;
using UnityEngine;
using UnityEngine.UI;

public class AwardButton : MonoBehaviour
{
    [SerializeField] private Text TimeToNextLabel;
    [SerializeField] private ParticleSystem Particles;

    private Tweener<Vector3> _timeAnimation;
    private Tweener<float> _alphaAnimation;

    /// <summary>
    /// Static, so every instance shares one deadline.
    /// </summary>
    private static DateTime _nextTime;

    public static DateTime NextTime
    {
        get
        {
            return _nextTime;
        }
        private set
        {
            _nextTime = value;
            // Stored as a tick-count string, since PlayerPrefs has no 64-bit integer type.
            PlayerPrefs.SetString("Award.NextTime", value.Ticks.ToString());
        }
    }

    public int CurrentInterval
    {
        get
        {
            // The default of -1 makes the first DecideNextTime increment land on index 0.
            return PlayerPrefs.GetInt("Award.CurrentInterval", -1);
        }
        set
        {
            PlayerPrefs.SetInt("Award.CurrentInterval", value);
        }
    }

    public int LocalNotificationID
    {
        get
        {
            return PlayerPrefs.GetInt("Award.LocalNotificationID", -1);
        }
        set
        {
            PlayerPrefs.SetInt("Award.LocalNotificationID", value);
        }
    }

    public void Start()
    {
        Game.CharacterShop.CharacterUnlockedEvent += DestroyIfAllUnlocked;
        // Runs before the tweens exist, which is why DestroyIfAllUnlocked checks _timeAnimation
        // for null.
        DestroyIfAllUnlocked(null);

        // Assigns the field rather than the property, so loading does not write the value back to
        // PlayerPrefs.
        _nextTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("Award.NextTime", "0")));

        // Zero ticks means no deadline was ever stored, so a first deadline is chosen.
        if (_nextTime.Ticks == 0)
        {
            DecideNextTime();
        }

        _timeAnimation = MiratraTween.TweenLocalScale(TimeToNextLabel.transform, new TweenSettings<Vector3>
        {
            StartValue = Vector3.one,
            EndValue = Vector3.one * 1.25f,
            Easing = Ease.InOutSine,
            Duration = 0.5f,
            LoopType = LoopType.PingPong,
            LoopCount = -1
        });

        _alphaAnimation = MiratraTween.TweenAlpha(TimeToNextLabel, new TweenSettings<float>
        {
            StartValue = 0.8f,
            EndValue = 1f,
            Easing = Ease.InOutSine,
            Duration = 0.5f,
            LoopType = LoopType.PingPong,
            LoopCount = -1
        });
    }

    private void DestroyIfAllUnlocked(CharacterShopItem obj)
    {
        if (Game.CharacterShop.GetLockedCharacters().Count == 0)
        {
            // Null when called from Start, because the tweens are created later in Start.
            if (_timeAnimation != null)
            {
                _timeAnimation.Stop(0f);
                _alphaAnimation.Stop(0f);
            }
            Destroy(gameObject);
        }
    }

    void OnDisable()
    {
        _timeAnimation.Stop(0f);
        _alphaAnimation.Stop(0f);
    }

    void OnDestroy()
    {
        Game.CharacterShop.CharacterUnlockedEvent -= DestroyIfAllUnlocked;
    }

    private void DecideNextTime()
    {
        DestroyIfAllUnlocked(null);
        CurrentInterval++;
        var settings = Game.Difficulty.Settings.GiftTimeInMinutes;
        // Past the end of the list, the last interval repeats; with [5, 30, 60], unlocks are
        // spaced 5, 30, 60, 60… minutes.
        if (CurrentInterval < settings.Count)
        {
            NextTime = DateTime.Now.AddMinutes(settings[CurrentInterval]);
        }
        else
        {
            NextTime = DateTime.Now.AddMinutes(settings[settings.Count - 1]);
        }
    }

    public void FixedUpdate()
    {
        // The IsPlaying checks make each branch act only on a state change, not on every fixed
        // step.
        if (TimeLeft <= TimeSpan.Zero && !_timeAnimation.IsPlaying)
        {
            _timeAnimation.Play();
            _alphaAnimation.Play();
            Particles.enableEmission = true;
        }
        if (TimeLeft > TimeSpan.Zero && _timeAnimation.IsPlaying)
        {
            _timeAnimation.Stop(0f);
            _alphaAnimation.Stop(0f);
            Particles.enableEmission = false;
        }

        var time = TimeLeft;
        if (time < TimeSpan.Zero)
        {
            time = TimeSpan.Zero;
        }
        // Only the Hours component is shown, so a span of 25 hours reads 01:00:00.
        TimeToNextLabel.text = string.Format("{0}:{1}:{2}", time.Hours.ToString("00"), time.Minutes.ToString("00"), time.Seconds.ToString("00"));
    }

    private TimeSpan TimeLeft
    {
        get
        {
            return NextTime.Subtract(DateTime.Now);
        }
    }

    public void OnAwardClick()
    {
        // Clicks before the deadline are ignored.
        if (TimeLeft <= TimeSpan.Zero)
        {
            Game.CharacterShop.UnlockRandom();
            DecideNextTime();
        }
    }
}
