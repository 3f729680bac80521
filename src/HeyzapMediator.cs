/*
 * AdsMediator implementation built on the Heyzap SDK. Initialize starts the SDK with publisherId,
 * pre-fetches video and incentivized ads, and registers display listeners. Those listeners turn
 * SDK state strings into OnAdsSucceed or OnAdsFailed events. A rewarded video counts as succeeded
 * only if the completion state arrives more than five seconds after ShowRewardedVideo recorded its
 * start. Banners are shown at the bottom and hidden or destroyed on request.
 */
using System;
using Heyzap;

using UnityEngine;
using UnityEngine.Events;

public class HeyzapMediator : AdsMediator
{
    public string publisherId = string.Empty;

    /// <summary>
    /// Stamped when a rewarded video is shown and compared against UnbiasedTime when the completion
    /// state arrives.
    /// </summary>
    private DateTime adsWatchingTime;

    public override event EventHandler OnAdsSucceed;
    public override event EventHandler OnAdsFailed;

    

    /// <summary>
    /// AdsManager calls this from Start after subscribing to both events, because the listeners
    /// raise the events directly.
    /// </summary>
    public override void Initialize()
    {
        HeyzapAds.Start(publisherId, HeyzapAds.FLAG_NO_OPTIONS);
        HZVideoAd.Fetch();
        HZIncentivizedAd.Fetch();

        // States are matched by exact string. States with empty branches are only logged.
        HZIncentivizedAd.AdDisplayListener incentivizedListener = delegate (string adState, string adTag) {
            Debug.Log("[Heyzap] Incentivized ad state : " + adState);

            if(adState.Equals("show"))
            {
            }

            if(adState.Equals("hide"))
            {
            }

            if(adState.Equals("click"))
            {
            }

            if(adState.Equals("failed"))
            {
                OnAdsFailed(this, EventArgs.Empty);
            }

            if(adState.Equals("available"))
            {
            }

            if(adState.Equals("fetch_failed"))
            {
            }

            if(adState.Equals("audio_starting"))
            {
            }

            if(adState.Equals("audio_finished"))
            {
            }

            if(adState.Equals("incentivized_result_complete"))
            {
                TimeSpan watchedTime = UnbiasedTime.Instance.Now() - adsWatchingTime;

                Debug.Log("[Heyzap] Elapsed seconds for wathcing incentivized ads : " + watchedTime.TotalSeconds);

                // A completion within five seconds or less is treated as failure. For example, 3.2
                // seconds after the stamp raises OnAdsFailed, while 12 seconds raises
                // OnAdsSucceed.
                if (watchedTime.TotalSeconds > 5)
                {
                    OnAdsSucceed(this, EventArgs.Empty);
                }
                else
                {
                    Debug.Log("[Heyzap] Watched time is too short. something went wrong. triggering failed event.");

                    OnAdsFailed(this, EventArgs.Empty);
                }
            }

            if(adState.Equals("incentivized_result_incomplete"))
            {
                OnAdsFailed(this, EventArgs.Empty);
            }
        };


        HZIncentivizedAd.SetDisplayListener(incentivizedListener);

        HZInterstitialAd.AdDisplayListener interstitialListener = delegate (string adState, string adTag) {
            Debug.Log("[Heyzap] Interstitial ad state : " + adState);

            if (adState.Equals("show"))
            {
            }

            // Closing the interstitial raises OnAdsSucceed, which lets AdsManager resume the game
            // it paused before showing.
            if (adState.Equals("hide"))
            {
                OnAdsSucceed(this, EventArgs.Empty);
            }

            if (adState.Equals("click"))
            {
            }

            if (adState.Equals("failed"))
            {
                OnAdsSucceed(this, EventArgs.Empty);
            }

            if (adState.Equals("available"))
            {
            }

            if (adState.Equals("fetch_failed"))
            {
            }

            if (adState.Equals("audio_starting"))
            {
            }

            if (adState.Equals("audio_finished"))
            {
            }
        };

        HZInterstitialAd.SetDisplayListener(interstitialListener);
    }

    public override bool GetRewardedVideoAvailable()
    {
        return HZIncentivizedAd.IsAvailable();
    }

    /// <summary>
    /// Does nothing when no video is ready, and no event is raised.
    /// </summary>
    public override void ShowVideo()
    {
        if(HZVideoAd.IsAvailable())
        {
            HZVideoAd.Show();
        }
    }

    public override void ShowRewardedVideo()
    {
        if (HZIncentivizedAd.IsAvailable())
        {
            adsWatchingTime = UnbiasedTime.Instance.Now();

            HZIncentivizedAd.Show();
        }
        else
        {
            // Failing at once lets AdsManager resume the game it just paused in ShowRewardedVideo.
            OnAdsFailed(this, EventArgs.Empty);
        }

        
    }

    

    /// <summary>
    /// Shown without an availability check, unlike the rewarded path.
    /// </summary>
    public override void ShowInterstitials()
    {
        HZInterstitialAd.Show();
    }

    public override void ShowBanner()
    {
        HZBannerAd.ShowWithOptions(new HZBannerShowOptions
        {
            Position = HZBannerShowOptions.POSITION_BOTTOM
        });
    }

    public override void HideBanner()
    {
        HZBannerAd.Hide();
    }

    public override void DestroyBanner()
    {
        HZBannerAd.Destroy();
    }
}
