// Stand-in for the Heyzap, Audience Network and Ketchapp promo SDKs: each call is printed; ads are "available" once started and fetched.
using UnityEngine;

namespace Heyzap
{
    /// <summary>
    /// Only Start sets Started in this stub, unlike the real SDK, where an ad must be loaded before
    /// one is available.
    /// </summary>
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        internal static bool Started;
        internal static bool Fetched;

        static HeyzapAds()
        {
            Engine.WorldReset += Reset;
        }

        private static void Reset()
        {
            Started = false;
            Fetched = false;
        }

        public static void Start(string publisherId, int flags)
        {
            Started = true;
            Debug.Log("Heyzap: started for publisher " + publisherId + " with flags " + flags);
        }

        public static void OnBackPressed()
        {
            Debug.Log("Heyzap: back pressed");
        }

        public static void ShowMediationTestSuite()
        {
            Debug.Log("Heyzap: mediation test suite shown");
        }
    }

    public class HZBannerShowOptions
    {
        public const string POSITION_BOTTOM = "bottom";

        public string Position = POSITION_BOTTOM;
    }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions options)
        {
            Debug.Log("Heyzap: banner shown at " + options.Position);
        }

        public static void Hide()
        {
            Debug.Log("Heyzap: banner hidden");
        }

        public static void Destroy()
        {
            Debug.Log("Heyzap: banner destroyed");
        }
    }

    public static class HZInterstitialAd
    {
        /// <summary>
        /// Available as soon as Start has run in this stub, while the real SDK needs a loaded ad.
        /// </summary>
        public static bool IsAvailable()
        {
            return HeyzapAds.Started;
        }

        public static void Show()
        {
            Debug.Log(IsAvailable() ? "Heyzap: interstitial shown" : "Heyzap: no interstitial to show");
        }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        private static AdDisplayListener _listener;

        static HZIncentivizedAd()
        {
            Engine.WorldReset += ClearListener;
        }

        public static void SetDisplayListener(AdDisplayListener listener)
        {
            _listener = listener;
        }

        private static void ClearListener()
        {
            _listener = null;
        }

        public static void Fetch()
        {
            HeyzapAds.Fetched = HeyzapAds.Started;
            Debug.Log(HeyzapAds.Started ? "Heyzap: incentivized ad fetched" : "Heyzap: incentivized fetch before start, nothing fetched");
        }

        public static bool IsAvailable()
        {
            return HeyzapAds.Started && HeyzapAds.Fetched;
        }

        /// <summary>
        /// Sends all the display states to the listener at once, within this call, as if the ad
        /// were watched to the end, while the real SDK reports them as the ad plays.
        /// </summary>
        public static void Show()
        {
            if (!IsAvailable())
            {
                Debug.Log("Heyzap: no incentivized ad to show");
                return;
            }
            HeyzapAds.Fetched = false;
            Debug.Log("Heyzap: incentivized ad shown and watched to the end");
            foreach (string state in new[] { "show", "audio_starting", "audio_finished", "incentivized_result_complete", "hide" })
            {
                NotifyListener(state);
            }
        }

        private static void NotifyListener(string state)
        {
            if (_listener != null)
            {
                _listener(state, "default");
            }
        }
    }
}

namespace AudienceNetwork
{
    public static class AdSettings
    {
        public static void AddTestDevice(string deviceId)
        {
            Debug.Log("AudienceNetwork: test device " + deviceId + " added");
        }
    }
}

public static class KetchappPromo
{
    public static void RequestKetchappPromo()
    {
        Debug.Log("Ketchapp: promo requested");
    }
}
