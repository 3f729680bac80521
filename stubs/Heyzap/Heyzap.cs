// Stand-in for the Heyzap ads SDK: no ad network here. A fetched ad stays available; a shown ad
// reports its events to the listener after a viewing time of unscaled seconds. Each event is printed.
using System;
using System.Collections;
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        // Not Unity API: a test may set this false to make every kind of ad unavailable.
        public static bool Available = true;

        internal static readonly AdKind Video = new AdKind("Video", 1f, false);
        internal static readonly AdKind Incentivized = new AdKind("Incentivized", 5.5f, true);
        internal static readonly AdKind Interstitial = new AdKind("Interstitial", 1f, false);

        static HeyzapAds()
        {
            StandIn.Engine.Resetting += () =>
            {
                Available = true;
                Video.Clear();
                Incentivized.Clear();
                Interstitial.Clear();
            };
        }

        public static void Start(string publisherId, int options)
        {
            Debug.Log("[Heyzap] Start: " + publisherId);
            // Interstitials are fetched by the SDK itself.
            Interstitial.Fetch();
        }

        public static void ShowMediationTestSuite() => Debug.Log("[Heyzap] Mediation test suite: no ad networks here");
    }

    public static class HZVideoAd
    {
        public static void Fetch() => HeyzapAds.Video.Fetch();

        public static bool IsAvailable() => HeyzapAds.Video.IsAvailable;

        public static void Show() => HeyzapAds.Video.Show();
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        public static void Fetch() => HeyzapAds.Incentivized.Fetch();

        public static bool IsAvailable() => HeyzapAds.Incentivized.IsAvailable;

        public static void Show() => HeyzapAds.Incentivized.Show();

        public static void SetDisplayListener(AdDisplayListener listener)
        {
            HeyzapAds.Incentivized.Listener = listener == null ? null : new Action<string, string>(listener);
        }
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        public static void Show() => HeyzapAds.Interstitial.Show();

        public static void SetDisplayListener(AdDisplayListener listener)
        {
            HeyzapAds.Interstitial.Listener = listener == null ? null : new Action<string, string>(listener);
        }
    }

    public class HZBannerShowOptions
    {
        public const string POSITION_BOTTOM = "bottom";

        public string Position = POSITION_BOTTOM;
    }

    public static class HZBannerAd
    {
        // Not Unity API: whether the banner is on screen.
        public static bool IsShowing;

        static HZBannerAd()
        {
            StandIn.Engine.Resetting += () => IsShowing = false;
        }

        public static void ShowWithOptions(HZBannerShowOptions options)
        {
            IsShowing = true;
            Debug.Log("[Heyzap] Banner shown at " + options.Position);
        }

        public static void Hide()
        {
            IsShowing = false;
            Debug.Log("[Heyzap] Banner hidden");
        }

        public static void Destroy()
        {
            IsShowing = false;
            Debug.Log("[Heyzap] Banner destroyed");
        }
    }

    internal sealed class AdKind
    {
        private static AdPlayer player;
        private readonly string name;
        private readonly float viewSeconds;
        private readonly bool incentivized;
        private bool fetched;

        internal Action<string, string> Listener;

        internal AdKind(string name, float viewSeconds, bool incentivized)
        {
            this.name = name;
            this.viewSeconds = viewSeconds;
            this.incentivized = incentivized;
        }

        internal bool IsAvailable => HeyzapAds.Available && fetched;

        internal void Clear()
        {
            fetched = false;
            Listener = null;
            player = null;
        }

        internal void Fetch()
        {
            fetched = true;
            // The listener hears "available" during the Fetch call itself, unlike the Heyzap SDK,
            // which reports it later once an ad has loaded.
            Report("available");
        }

        internal void Show()
        {
            if (!IsAvailable)
            {
                Report("failed");
                return;
            }
            Report("show");
            if (player == null)
            {
                var go = new GameObject("HeyzapAdPlayer");
                UnityEngine.Object.DontDestroyOnLoad(go);
                player = go.AddComponent<AdPlayer>();
            }
            player.StartCoroutine(Play());
        }

        private IEnumerator Play()
        {
            yield return new WaitForSecondsRealtime(viewSeconds);
            if (incentivized)
            {
                Report("incentivized_result_complete");
            }
            Report("hide");
        }

        private void Report(string state)
        {
            Debug.Log("[Heyzap] " + name + " ad: " + state);
            Listener?.Invoke(state, "default");
        }
    }

    internal sealed class AdPlayer : MonoBehaviour
    {
    }
}
