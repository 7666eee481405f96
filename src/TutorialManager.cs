/*
 * Remembers in PlayerPrefs under "Tutorial.IsFirstLaunch" whether the tutorial still has to be
 * shown, true on a fresh install. It also flags while a tutorial image is up.
 * NotifyTutorialImageDisappear clears both flags, saving the first one, and then raises
 * OnTutorialImageDisappear.
 */
using UnityEngine;
using System;

public class TutorialManager : MonoBehaviour
{
    #region Events
    /// <summary>
    /// Fires when tutorial image disappears and gameplay can proceed
    /// </summary>
    public Action OnTutorialImageDisappear;
    #endregion

    #region IntegratedProperties
    public bool IsFirstLaunch
    {
        get
        {
            return _isFirstLaunch;
        }
        set
        {
            _isFirstLaunch = value;
            PlayerPrefs.SetInt("Tutorial.IsFirstLaunch", value ? 1 : 0);
        }
    }
    #endregion

    /// <summary>
    /// While true, ScoreManager stops counting distance and copying the score.
    /// </summary>
    public bool TutorialImageShowed;

    private bool _isFirstLaunch;

    private void Awake()
    {
        // Only Awake reads the saved value. Later writes go through IsFirstLaunch, which saves
        // each change.
        _isFirstLaunch = PlayerPrefs.GetInt("Tutorial.IsFirstLaunch", 1) == 1;
    }

    public void NotifyTutorialImageDisappear()
    {
        IsFirstLaunch = false;
        TutorialImageShowed = false;
        if (OnTutorialImageDisappear != null)
            OnTutorialImageDisappear();
    }
}
