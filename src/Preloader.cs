/*
 * Applies frame rate, texture quality and VSync settings, then loads the "Main" scene. With
 * _showDebugMenu set, the splash is hidden and the debug buttons choose values before the start
 * button calls OnStartClick. Otherwise the debug menu is hidden and the defaults are applied at
 * once from Awake. On iPhone a promo request is made first unless HeyzapManager reports ads
 * disabled.
 */
using UnityEngine;

public class Preloader : MonoBehaviour
{
    #region Fields
    /// <summary>
    /// Game object, containing debug menu
    /// </summary>
    [SerializeField]
    private GameObject _debugMenu;

    /// <summary>
    /// Game object, containing splash image
    /// </summary>
    [SerializeField]
    private GameObject _splash;

    /// <summary>
    /// Show/hide debug menu at start
    /// </summary>
    [SerializeField]
    private bool _showDebugMenu;
    #endregion

    #region Private fields
    /// <summary>
    /// -1 in these fields means use the default. Each button overwrites its field, so the last
    /// click before start wins.
    /// </summary>
    private int _fps = -1;
    private int _quality = -1;
    private int _vsync = -1;
    #endregion

    #region Buttons listeners
    public void OnFPSDefaultClick() { _fps = -1; }
    public void OnFPS30Click() { _fps = 30; }
    public void OnFPS40Click() { _fps = 40; }
    public void OnFPS50Click() { _fps = 50; }
    public void OnFPS60Click() { _fps = 60; }
    public void OnFPS70Click() { _fps = 70; }
    public void OnFPS120Click() { _fps = 120; }
    public void OnFPS1000Click() { _fps = 1000; }

    public void OnQualityDefaultClick() { _quality = -1; }
    /// <summary>
    /// These buttons set QualitySettings.masterTextureLimit directly, not a quality level.
    /// </summary>
    public void OnQuality0Click() { _quality = 0; }
    public void OnQuality1Click() { _quality = 1; }
    public void OnQuality2Click() { _quality = 2; }
    public void OnQuality3Click() { _quality = 3; }

    public void OnVSyncDefaultClick() { _vsync = -1; }
    public void OnVSync0Click() { _vsync = 0; }
    public void OnVSync1Click() { _vsync = 1; }
    public void OnVSync2Click() { _vsync = 2; }
    #endregion

    #region Awake & Start
    public void Awake()
    {
        if (!HeyzapManager.IsAdsDisabled && Application.platform == RuntimePlatform.IPhonePlayer)
        {
            KetchappPromo.RequestKetchappPromo();
        }

        if(_showDebugMenu)
            _splash.SetActive(false);
        else
        {
            _debugMenu.SetActive(false); 
            OnStartClick();
        }
    }

    public void OnStartClick()
    {
        // Default frame rate is 58. Default quality is decided by the screen; default VSync keeps
        // the current setting.
        Application.targetFrameRate = _fps == -1 ? 58 : _fps;
        if (_quality == -1)
            DecideQuality();
        else
            QualitySettings.masterTextureLimit = _quality;
        // Any value other than -1, including 0, is written to QualitySettings.vSyncCount.
        if (_vsync != -1)
            QualitySettings.vSyncCount = _vsync;
        Application.LoadLevel("Main");
    }

    /// <summary>
    /// Texture limit 0 keeps full-size textures, and each step up halves them. A screen 800 wide
    /// gets 0, 640 gets 1, exactly 700 also gets 1, and 480 gets 2.
    /// </summary>
    private void DecideQuality()
    {
        if (Screen.width > 700)
            QualitySettings.masterTextureLimit = 0;
        else if (Screen.width > 500)
            QualitySettings.masterTextureLimit = 1;
        else
            QualitySettings.masterTextureLimit = 2;
    }
    #endregion
}
