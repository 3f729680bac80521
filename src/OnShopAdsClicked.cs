/*
 * Rewards a shop ad watch: input is blocked, ad callbacks are set, and the rewarded video is shown
 * after 0.5 seconds. Success grants shopAdRewardCoin coins, logs them and saves; success or
 * failure releases input.
 */
using GameAnalyticsSDK;
using UnityEngine;

public class OnShopAdsClicked : MonoBehaviour
{
    private void Awake()
    {
        Messenger.AddListener("OnShopAdsClicked", new Callback(Execute));
    }

    private void Execute()
    {
        GameController.Instance.ui.Block();

        GameController.Instance.adsManager.OnAdsSucceed = delegate ()
            {
                GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Coin", GameController.Instance.balanceData.shopAdRewardCoin, "Reward", "Coin");
                GameAnalytics.NewDesignEvent("ADS:RewardedAds");

                GameController.Instance.Coin += GameController.Instance.balanceData.shopAdRewardCoin;
                GameController.Instance.dataManager.SavePlayerData();
                GameController.Instance.ui.DisBlock();
            };

        GameController.Instance.adsManager.OnAdsFailed = delegate ()
            {
                GameController.Instance.ui.DisBlock();
            };

        // The callbacks are in place before the delayed show, so any result of the ad reaches
        // them.
        DelayedCaller.DelayedCall(0.5f, delegate ()
                {
                    GameController.Instance.adsManager.ShowRewardedVideo();
                }, false, false);
    }
}
