/*
 * Runs the Heyzap ads. On the first StartPlayEvent it starts the SDK, sets the rewarded-video
 * listener, fetches a video and shows a bottom banner. A game-over counter drives the other ads:
 * the rewarded video is offered only at the fifth game over, and the sixth triggers an
 * interstitial and restarts the count. Buying the no-ads product stores a PlayerPrefs flag and
 * destroys the banner, and a completed rewarded video grants coins with an animation.
 */
using System;
using AudienceNetwork;
using Heyzap;
using UnityEngine;

public class HeyzapManager : MonoBehaviour
{
    public event Action RewardedVideoClosed;

    [SerializeField]
    private GoldRewardAnimation BonusCoinsPrefab;

    private int _gameOverCount;

    private bool _initialized;

    public static bool IsAdsDisabled
    {
        // Read from PlayerPrefs on every access, so the flag survives restarts; the setter writes
        // only when the value changes.
        get { return PlayerPrefs.GetInt("InApp.NoAds", 0) != 0; }
        private set
        {
            if (value != IsAdsDisabled)
            {
                PlayerPrefs.SetInt("InApp.NoAds", value ? 1 : 0);
            }
        }
    }

    private void Awake()
    {        
        Game.Gameplay.StartPlayEvent += OnStartPlay;
        Game.InApp.PurchaseSuccsessEvent += OnNoAdsBought;
        Game.Gameplay.GameOverEvent += OnGameOverEvent;
    }

    private void OnStartPlay()
    {
        if (!_initialized)
        {
            Initialize();
        }
    }

    public void Initialize()
    {
        AdSettings.AddTestDevice("TEST_DEVICE_ID_1");
        AdSettings.AddTestDevice("TEST_DEVICE_ID_2");
        AdSettings.AddTestDevice("TEST_DEVICE_ID_3");
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);

        InitRewardedVideoAd();

        // Banners
        ShowBannerAd();
        _initialized = true;
    }

    private void OnGameOverEvent()
    {
        _gameOverCount++;
        Debug.Log(_gameOverCount);
        // With ads on, counts 1 to 5 pass, the rewarded video is offered at 5, and 6 calls
        // ShowInterstitialAd, which resets the count to 0. With ads off the count drops to 1
        // instead, so the reward is still offered once in every five game overs.
        if (_gameOverCount >= 6)
        {
            if (IsAdsDisabled)
            {
                _gameOverCount = 1;
            }
            else
            {
                ShowInterstitialAd();
            }
        }
    }

    public void ShowCoinReward(int count)
    {
        GoldRewardAnimation coinAnim = Instantiate(BonusCoinsPrefab);
        coinAnim.Show(count);
    }

    private void OnNoAdsBought(string productid)
    {
        if (productid == "inapp.noads")
        {
            IsAdsDisabled = true;
            DisableBannerAd();
        }
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Unity reports the Android back key as Escape, and the press is passed on to Heyzap.
            HeyzapAds.OnBackPressed();
        }
    }

    private void ShowBannerAd()
    {
        if (IsAdsDisabled)
        {
            return;
        }

        HZBannerShowOptions showOptions = new HZBannerShowOptions();
        showOptions.Position = HZBannerShowOptions.POSITION_BOTTOM;
        HZBannerAd.ShowWithOptions(showOptions);
    }

    private void HideBannerAd()
    {
        HZBannerAd.Hide();
    }

    private void DisableBannerAd()
    {
        HZBannerAd.Destroy();
    }

    private bool IsInterstitialAvailable()
    {
        return HZInterstitialAd.IsAvailable() && 
            !IsAdsDisabled;
    }

    private void ShowInterstitialAd()
    {
        // The count resets even when no interstitial is available, so an unavailable ad is skipped
        // rather than retried on the next game over.
        _gameOverCount = 0;
        if (IsInterstitialAvailable())
            HZInterstitialAd.Show();
    }
    
    private void InitRewardedVideoAd()
    {
        HZIncentivizedAd.SetDisplayListener(IncentivizedAdListener);

        FetchRewardedVideo();
    }

    /// <summary>
    /// Ties the offer to the game over just before the interstitial; completing the video resets
    /// the count and so postpones that interstitial.
    /// </summary>
    public bool IsRewardedVideoAvaliable()
    {
        return
            _gameOverCount == 5 &&
            HZIncentivizedAd.IsAvailable();
    }

    public void ShowRewardedVideo()
    {
        if (IsRewardedVideoAvaliable())
        {
            HZIncentivizedAd.Show();
        }
    }

    private void FetchRewardedVideo()
    {
        HZIncentivizedAd.Fetch();
    }

    private void IncentivizedAdListener(string state, string tag)
    {
        switch (state)
        {
            case "audio_starting":
                Game.Sound.AdvVolume = 0;
                break;
            case "audio_finished":
                Game.Sound.AdvVolume = 1;
                break;
            case "fetch_failed":
            case "failed":
                // Invoke looks the method up by name, so renaming FetchRewardedVideo breaks this
                // 30-second retry.
                Invoke("FetchRewardedVideo", 30);
                break;
            case "hide":
                FetchRewardedVideo();
                NotifyRewardedVideoClosed();
                break;
            case "incentivized_result_complete":
                // The 10 coins are granted only when the reward animation prefab is assigned.
                if (BonusCoinsPrefab != null)
                {
                    Game.Money.Current += 10;
                    ShowCoinReward(10);
                }
                _gameOverCount = 0;
                break;
        }
    }

    private void NotifyRewardedVideoClosed()
    {
        if (RewardedVideoClosed != null)
        {
            RewardedVideoClosed();
        }
    }

    public static void TestSuite()
    {
        HeyzapAds.ShowMediationTestSuite();
    }
}
