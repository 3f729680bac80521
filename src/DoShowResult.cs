/*
 * Ends a round on the "DoShowResult" message. It counts the play and reports the score to the
 * social manager and analytics. It then picks the extra button on the result screen, shows the
 * normal or challenge result, may unlock challenge mode, and saves player data.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using GameAnalyticsSDK;

public class DoShowResult : MonoBehaviour {

	void Awake ()
	{
		Messenger.AddListener ("DoShowResult", Execute);
	}

	void Execute ()
	{
		// This runs first, so the challenge coin delivery scheduled further down is not cancelled
		// by it.
		DelayedCaller.KillEvery ();

        GameController.Instance.currentState = GameState.Result;

		GameController.Instance.Data.playCount ++;

		GameController.Instance.socialManager.ReportScore(GameController.Instance.Score);
        GameAnalytics.NewProgressionEvent (GAProgressionStatus.Complete, GameController.Instance.currentMode.ToString(), GameController.Instance.Score);        
        GameAnalytics.NewResourceEvent (GAResourceFlowType.Source, "Coin", GameController.Instance.EarnedCoin, "Gameplay", "Coin");        
        // Buckets the score upward to a multiple of 20. For example, a score of 47 gives 47 / 20 =
        // 2.35, which rounds up to 3 and then to 60, so the event is "ScoreGroup:60". A score of
        // 40 stays in the 40 bucket.
        GameAnalytics.NewDesignEvent ("ScoreGroup:" + Mathf.Ceil (GameController.Instance.Score / 20f) * 20f);
        GameAnalytics.NewDesignEvent ("PlayTime:" + GameController.Instance.currentMode.ToString () ,GameController.Instance.ElapsedTime);

        // The counter cycles 1, 2 and is then reset to 0 below. On the first result the
        // rewarded-video button is offered when a video is available. On the second, players
        // without noads get the no-ads button and possibly a forced interstitial.
        GameController.Instance.adsCounter ++;
        //every 2 tryes to show rewarded video in ui.result
        if (GameController.Instance.adsCounter == 1)
        {
            if (GameController.Instance.adsManager.GetRewardedVideoAvailable ())
            {
                GameController.Instance.ui.resultUI.ShowAdsButton ();
            }
            else
            {
                GameController.Instance.ui.resultUI.ShowNoButton ();
            }
        }
        if (GameController.Instance.adsCounter == 2)
        {
            if(GameController.Instance.Data.noads){
                GameController.Instance.ui.resultUI.ShowNoButton ();
            }
            else{                                
                GameController.Instance.ui.resultUI.ShowNoadsButton ();                

                //force interstitial
                if (GameController.Instance.adsManager.GetRewardedVideoAvailable ())
                {
                    // Clears any callbacks a previous rewarded-video request left set, such as
                    // those DoContinueGame assigns, before showing the interstitial.
                    GameController.Instance.adsManager.OnAdsSucceed = null;
                    GameController.Instance.adsManager.OnAdsFailed = null;
                    GameController.Instance.adsManager.ShowInterstitial ();
                    GameAnalytics.NewDesignEvent ("ADS:ForceAds");
                }
            }                

            GameController.Instance.adsCounter = 0;
        }
        // The rating flag is set once, only after a score of at least 50 and at least five plays.
        if(GameController.Instance.Score >= 50 && GameController.Instance.Data.playCount >= 5
            && GameController.Instance.adsCounter != 2 && !GameController.Instance.Data.rateShowed){
            GameController.Instance.Data.rateShowed = true;
        }

        GameController.Instance.ui.playUI.Hide();
        GameController.Instance.ui.coinUI.Show ();

        //normal
        if (GameController.Instance.currentMode == GameMode.Normal)
        {
			// Only a strictly higher score counts as a new best; tying the best score shows the
			// non-record result.
			if (GameController.Instance.Score > GameController.Instance.Data.bestScore)
            {				
                GameController.Instance.Data.bestScore = GameController.Instance.Score;
                GameController.Instance.ui.resultUI.ShowNormalResult (true);
            }
            else
            {
                GameController.Instance.ui.resultUI.ShowNormalResult (false);
            }
        }
        //challenge
        if (GameController.Instance.currentMode == GameMode.Challenge)
        {
            GameController.Instance.ui.challengeIconUI.Show();
            // The challenge is cleared when the level reached meets or passes the goal. The bonus
            // coins arrive 0.8 s later on unscaled time, so the delay does not depend on
            // Time.timeScale.
            if (GameController.Instance.lastLevel >= GameController.Instance.challengeDataItem.goalLevel)
            {
                GameController.Instance.Data.challengeCleared ++;   
                GameController.Instance.ui.resultUI.ShowChallengeResult (true);
                GameController.Instance.soundManager.PlaySound ("Succeed");
                DelayedCaller.DelayedCall (0.8f, () =>
                {
                    GameController.Instance.ui.coinReceiverUI.Receive (GameController.Instance.challengeDataItem.bonusPrice);
                }, useUnscaledTime: true);
            }
            else
            {
                GameController.Instance.ui.resultUI.ShowChallengeResult (false);
            }
        }

        // Reaching level 5 in either mode unlocks challenge mode, once.
        if(GameController.Instance.lastLevel >= 5 && !GameController.Instance.Data.challengeUnlocked){
            GameController.Instance.Data.challengeUnlocked = true;            
            GameController.Instance.ui.challengeUnlockUI.Show();
        }

        // Saving comes after every Data change above (playCount, bestScore, challengeCleared and
        // the flags), so all of them are persisted together.
        GameController.Instance.dataManager.SavePlayerData ();
        GameController.Instance.ui.DisBlock ();
	}
}
