/*
 * Resumes a lost round after the player watches a rewarded video. Execute, run on the
 * "DoContinueGame" message, sets the ad manager's success and failure callbacks and then shows the
 * video. Success starts a coroutine that relaunches the snake. Failure broadcasts
 * "OnContinueCloseClicked".
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using GameAnalyticsSDK;
using UnityEngine;

public class DoContinueGame : MonoBehaviour
{
    void Awake ()
    {
        Messenger.AddListener ("DoContinueGame", Execute);
    }

    public void Execute ()
    {        
        // Both callbacks are assigned before ShowRewardedVideo, so they are already in place when
        // the ad reports its outcome.
        GameController.Instance.adsManager.OnAdsSucceed = () =>
        {            
            StartCoroutine (ContinueGame ());
        };        
        GameController.Instance.adsManager.OnAdsFailed = () =>
        {
            Messenger.Broadcast ("OnContinueCloseClicked");
        };
        GameController.Instance.adsManager.ShowRewardedVideo ();
    }

    IEnumerator ContinueGame ()
    {
        GameAnalytics.NewDesignEvent ("Continue");
        GameAnalytics.NewDesignEvent ("ADS:ContinueAds");
        // Cancels pending delayed calls, such as the DisBlock scheduled when the continue screen
        // opened.
        DelayedCaller.KillEvery ();
        GameController.Instance.continued = true;
        // DoShowResult counts results in adsCounter to choose which ad button to offer, so a
        // continue restarts that count.
        GameController.Instance.adsCounter = 0;
        GameController.Instance.ui.Block ();
        GameController.Instance.ui.continueUI.Hide ();
        yield return new WaitForSeconds (0.5f);

        GameController.Instance.currentState = GameState.Ready;
        // The snake is reset and put back on the bar under Ready state. It stays there through the
        // 0.5 s pause and the 3 s countdown before it is launched.
        GameController.Instance.ResetSnake ();
        GameController.Instance.bar.AddSnake (GameController.Instance.PrimarySnake);
        yield return new WaitForSeconds (0.5f);

        GameController.Instance.ui.playUI.StartCount ();
        GameController.Instance.bar.guide.SetActive (true);
        GameController.Instance.bar.currentState = Bar.BarState.Active;
        yield return new WaitForSeconds (3);

        // The level reached before losing is restored only after the countdown, just before play
        // resumes.
        GameController.Instance.SnakeLevel = GameController.Instance.lastLevel;
        GameController.Instance.currentState = GameState.Playing;
        GameController.Instance.ui.DisBlock ();
        GameController.Instance.soundManager.PlaySound ("Shoot");
        // Detaches the snake from the bar before it is set Active and given an upward velocity of
        // (-1, 6).
        GameController.Instance.PrimarySnake.transform.parent = null;
        GameController.Instance.PrimarySnake.Status = Snake.SnakeStatus.Active;
        GameController.Instance.PrimarySnake.Velocity = new Vector3 (-1, 6);
        GameController.Instance.bar.guide.SetActive (false);
    }
}
