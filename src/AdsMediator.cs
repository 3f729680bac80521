/*
 * Abstract base for an ad network adapter. AdsManager uses it only through these members and
 * learns through the two events when an ad finished or failed.
 */
using UnityEngine;

public abstract class AdsMediator : MonoBehaviour
{
    public abstract void Initialize();
    
    public abstract void ShowVideo();
    public abstract void ShowRewardedVideo();
    public abstract bool GetRewardedVideoAvailable();
    public abstract void ShowInterstitials();
    public abstract void ShowBanner();
    public abstract void HideBanner();
    public abstract void DestroyBanner();

    public abstract event System.EventHandler OnAdsSucceed;
    public abstract event System.EventHandler OnAdsFailed;
    
}
