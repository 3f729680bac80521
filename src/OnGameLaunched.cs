/*
 * Startup sequence: starts the analytics and attribution SDKs, makes the fader fully opaque, and
 * seeds the free gift time on first run. It then resets the game, opens the home screen, and shows
 * the banner or hides ads depending on the noads flag. Last, it checks five daily reward slots in
 * order and grants the next one whose predecessor is more than 24 hours old.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using GameAnalyticsSDK;
using KHD;
using UnityEngine;

public class OnGameLaunched : MonoBehaviour
{
    private void Awake()
    {
        Messenger.AddListener("OnGameLaunched", new Callback(Execute));
    }

    private void Execute()
    {
        GameAnalytics.Initialize();
        AppsFlyer.setAppsFlyerKey(GameController.Instance.socialManager.appFlyerKey);
        AppsFlyer.setIsDebug(true);
        AppsFlyer.setAppID(Application.identifier);
        AppsFlyer.init(GameController.Instance.socialManager.appFlyerKey);
        FlurryAnalytics.Instance.SetAppVersion(Application.version);
        FlurryAnalytics.Instance.StartSession(GameController.Instance.socialManager.flurryiOSKey, GameController.Instance.socialManager.flurryAndroidKey, true);

        GameController.Instance.ui.fader.Alpha = 1;    

        // An empty freeGiftTime is filled with the current unbiased time as a string, so it is set
        // once and later launches keep it.
        if (GameController.Instance.Data.freeGiftTime == string.Empty)
        {
            GameController.Instance.Data.freeGiftTime = UnbiasedTime.Instance.Now().ToString();
        }

        Messenger.Broadcast("DoReset");
        Messenger.Broadcast("DoStartHome");

        if (GameController.Instance.Data.noads != true)    
        {
            GameController.Instance.adsManager.ShowBanner();
        }
        else 
        {
            GameController.Instance.HideAds();
        }

        Debug.Log("[DailyReward] Now : " + UnbiasedTime.Instance.Now());

        Debug.Log("[DailyReward] First Played Date : " + GameController.Instance.Data.firstPlayedDate);
        Debug.Log("[DailyReward] DailyReward 0 : " + GameController.Instance.Data.dailyRewarded[0]);
        Debug.Log("[DailyReward] DailyReward 1 : " + GameController.Instance.Data.dailyRewarded[1]);
        Debug.Log("[DailyReward] DailyReward 2 : " + GameController.Instance.Data.dailyRewarded[2]);
        Debug.Log("[DailyReward] DailyReward 3 : " + GameController.Instance.Data.dailyRewarded[3]);
        Debug.Log("[DailyReward] DailyReward 4 : " + GameController.Instance.Data.dailyRewarded[4]);

        // Each slot holds the time its reward was granted, or an empty string. Slot 0 unlocks once
        // more than 24 hours have passed since firstPlayedDate. Slot n unlocks when slot n-1 is
        // filled, slot n is empty, and slot n-1's time is over 24 hours old. Example: first played
        // 25 hours ago with all slots empty grants slot 0.
        PlayerData d = GameController.Instance.Data;
        if (d.dailyRewarded[0] == string.Empty)
        {
            if ((UnbiasedTime.Instance.Now() - Utilities.ToDateTime(d.firstPlayedDate)).TotalHours > 24)
            {
                ShowReward(0);
            }
        }

        // A slot granted just above gets the current time, so the check for the next slot sees
        // under 24 hours. With slots filled in order, one launch grants at most one reward.
        if (d.dailyRewarded[1] == string.Empty && d.dailyRewarded[0] != string.Empty)
        {
            if ((UnbiasedTime.Instance.Now() - Utilities.ToDateTime(d.dailyRewarded[0])).TotalHours > 24)
            {
                ShowReward(1);
            }
        }
        
        if (d.dailyRewarded[2] == string.Empty && d.dailyRewarded[1] != string.Empty)
        {
            if ((UnbiasedTime.Instance.Now() - Utilities.ToDateTime(d.dailyRewarded[1])).TotalHours > 24)
            {
                ShowReward(2);
            }
        }
        

        if (d.dailyRewarded[3] == string.Empty && d.dailyRewarded[2] != string.Empty)
        {
            if ((UnbiasedTime.Instance.Now() - Utilities.ToDateTime(d.dailyRewarded[2])).TotalHours > 24)
            {
                ShowReward(3);
            }
        }
        

        if (d.dailyRewarded[4] == string.Empty && d.dailyRewarded[3] != string.Empty)
        {
            if ((UnbiasedTime.Instance.Now() - Utilities.ToDateTime(d.dailyRewarded[3])).TotalHours > 24)
            {
                ShowReward(4);
            }
        }
    }

    /// <summary>
    /// Grants daily reward slot num (0 to 4). The slot's timestamp is written at once, the reward
    /// panel appears after 0.5 seconds, and input stays blocked until a delayed callback calls
    /// DisBlock.
    /// </summary>
    private void ShowReward(int num)
    {
        GameController.Instance.Data.dailyRewarded[num] = UnbiasedTime.Instance.Now().ToString();
        GameController.Instance.ui.Block();
        GameController.Instance.ui.dailyRewardUI.Active = num;        

        DelayedCaller.DelayedCall(0.5f,
            delegate ()
            {
                GameController.Instance.soundManager.PlaySound("Unlock", 1f, 1f, false);                
                GameController.Instance.ui.dailyRewardUI.Show();
            }, false, false);

        // Slot 4 gives a skin from a roll popup at 1 second; the other slots give
        // dailyRewardsCoin[num] coins.
        if (num == 4)
        {
            DelayedCaller.DelayedCall(1f, delegate()
            {
                GameController.Instance.ui.skinPopupUI.Show();

                GameController.Instance.ui.skinPopupUI.OnRollFinished = new System.Action<SkinData>(
                    delegate (SkinData skinData)
                    {
                        if (GameController.Instance.ui.shopUI.AllUnlocked)
                        {
                            GameController.Instance.ui.DisBlock();
                            return;
                        }

                        // The skin goes to category 0, or to 1 when 0 is fully unlocked, or to 2
                        // when 0 and 1 both are. Its id is recorded in the matching unlockedSkins
                        // list and saved.
                        int subListNum = 0;

                        if (GameController.Instance.ui.shopUI.shopCategoryHolder.GetShopCategory(0).AllUnlocked)
                        {
                            subListNum = 1;
                        }

                        if (subListNum == 1 && GameController.Instance.ui.shopUI.shopCategoryHolder.GetShopCategory(1).AllUnlocked)
                        {
                            subListNum = 2;
                        }

                        GameController.Instance.ui.shopUI.shopCategoryHolder.GetShopCategory(subListNum).UnlockSkin(skinData);
                        GameController.Instance.Data.unlockedSkins[subListNum].Add(skinData.id);

                        GameController.Instance.dataManager.SavePlayerData();

                        GameController.Instance.ui.DisBlock();
                    });
            }, false, false);
        } else {
            DelayedCaller.DelayedCall(1f, delegate()
            {
                GameController.Instance.ui.dailyRewardUI.PlayCoinAnimation(num);
            }, false, false);

            // At 1.7 seconds, after the coin animation started at 1 second, the coins are added,
            // logged and saved, and input is released.
            DelayedCaller.DelayedCall(1.7f, delegate()
            {
                GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Coin", GameController.Instance.balanceData.dailyRewardsCoin[num], "DailyReward", "Coin");

                GameController.Instance.Coin += GameController.Instance.balanceData.dailyRewardsCoin[num];
                GameController.Instance.dataManager.SavePlayerData();
                GameController.Instance.ui.DisBlock();
            }, false, false);
        }
    }
}
