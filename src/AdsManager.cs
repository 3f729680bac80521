/*
 * Wraps an AdsMediator for the rest of the game. Start subscribes to the mediator's success and
 * failure events before initializing it, so the handlers are attached before any ad can report.
 * Rewarded videos and interstitials pause the game through GameControllerBase before they show.
 * Either mediator event resumes the game and then forwards to this class's own callbacks.
 */
using UnityEngine;



public class AdsManager : MonoBehaviour
{
    public AdsMediator adsMediator;

    public const string DO_SHOW_ADS = "DoShowAds";
    public const string DO_SHOW_BANNER = "DoShowBanner";
    public const string DO_HIDE_BANNER = "DoHideBanner";
    public const string ON_ADS_SUCCEED = "OnAdsSucceed";
    public const string ON_ADS_FAILED = "OnAdsFailed";


    /// <summary>
    /// Public delegates invoked after the game is resumed. The null-conditional invoke skips them
    /// when nothing is assigned.
    /// </summary>
    public System.Action OnAdsSucceed;
    public System.Action OnAdsFailed;

    private void Start()
    {
        adsMediator.OnAdsSucceed += AdsMediator_OnAdsSucceed;
        adsMediator.OnAdsFailed += AdsMediator_OnAdsFailed;

        adsMediator.Initialize();
    }

   
    /// <summary>
    /// Resume runs before the forwarded callback, so listeners already see an unpaused game with
    /// time scale and volume restored.
    /// </summary>
    private void AdsMediator_OnAdsSucceed(object sender, System.EventArgs e)
    {
        GameControllerBase.Instance.Resume();
        
        OnAdsSucceed?.Invoke();
    }

    private void AdsMediator_OnAdsFailed(object sender, System.EventArgs e)
    {
        GameControllerBase.Instance.Resume();
        OnAdsFailed?.Invoke();
    }

    /// <summary>
    /// Unlike the rewarded and interstitial paths, this does not pause the game.
    /// </summary>
    public void ShowVideo()
    {
        Debug.Log("[ADSManager] Show video.");
        adsMediator.ShowVideo();
    }

    public void ShowRewardedVideo()
    {
        Debug.Log("[ADSManager] Show rewarded video.");
        GameControllerBase.Instance.Pause();
        adsMediator.ShowRewardedVideo();
    }

    public bool GetRewardedVideoAvailable()
    {
        return adsMediator.GetRewardedVideoAvailable();
    }

    public void ShowInterstitial()
    {
        Debug.Log("[ADSManager] Show intestitials.");
        GameControllerBase.Instance.Pause();
        adsMediator.ShowInterstitials();
    }

    public void ShowBanner()
    {
        Debug.Log("[ADSManager] Show banner.");
        adsMediator.ShowBanner();
    }

    public void HideBanner()
    {
        Debug.Log("[ADSManager] Hide banner.");
        adsMediator.HideBanner();
    }


    public void DestoryBanner()
    {
        Debug.Log("[ADSManager] Hide banner.");
        adsMediator.DestroyBanner();
    }
}
