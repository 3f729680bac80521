/*
 * Starts a challenge run from a ChallengeDataItem. Execute stores the item on the controller,
 * where DoShowResult later reads its goal level and bonus. It then starts a coroutine with the
 * item's start level. The coroutine hides the menus and resets the snake and blocks at that level.
 * After a 0.5 s pause and a 3 s countdown, it launches the snake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoStartChallengeMode : MonoBehaviour {

	void Awake ()
	{
		Messenger.AddListener<ChallengeDataItem> ("DoStartChallengeMode", Execute);
	}

	public void Execute (ChallengeDataItem challengeDataItem)
    {
        GameController.Instance.challengeDataItem = challengeDataItem;
        StartCoroutine (ExecuteCoroutine (challengeDataItem.startLevel));
    }

    IEnumerator ExecuteCoroutine (int level)
    {
        // Sent before currentMode is set, so it names the mode being started.
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Start, GameMode.Challenge.ToString());
        DelayedCaller.KillEvery ();

        //ui
        GameController.Instance.ui.challengeIconUI.Hide();
        // Setting Alpha directly hides the home and challenge screens and shows the play screen,
        // instead of calling Show or Hide.
        GameController.Instance.ui.homeUI.Alpha = 0;        
        GameController.Instance.ui.challengeUI.Alpha = 0;
        GameController.Instance.currentMode = GameMode.Challenge;
        GameController.Instance.currentState = GameState.Ready;
        GameController.Instance.ui.playUI.Alpha = 1;
        GameController.Instance.ui.coinUI.Alpha = 0;


        //reset
        GameController.Instance.ResetSnake ();
        GameController.Instance.bar.AddSnake (GameController.Instance.PrimarySnake);
        GameController.Instance.hitMaterial.color = GameController.Instance.CurrentSkinData.skinColor;
        GameController.Instance.ui.playUI.SetLevel (level);
        // The block layout is built for the challenge's start level, to match the level shown on
        // the play screen.
        GameController.Instance.blockHolder.Reset (level);
        yield return new WaitForSeconds (0.5f);

        GameController.Instance.ui.playUI.StartCount ();
        GameController.Instance.bar.guide.SetActive (true);
        GameController.Instance.bar.currentState = Bar.BarState.Active;
        yield return new WaitForSeconds (3);

        // SnakeLevel is raised by the start level minus one. For example, a start level of 4 adds
        // 3. The increase is added to whatever value ResetSnake left, after the countdown.
        GameController.Instance.SnakeLevel += (level - 1);
        GameController.Instance.currentState = GameState.Playing;
        GameController.Instance.ui.DisBlock ();
        GameController.Instance.soundManager.PlaySound ("Shoot");
        // Detaches the snake from the bar, marks it Active and sends it up and slightly left with
        // velocity (-1, 6).
        GameController.Instance.PrimarySnake.transform.parent = null;
        GameController.Instance.PrimarySnake.Status = Snake.SnakeStatus.Active;
        GameController.Instance.PrimarySnake.Velocity = new Vector3 (-1, 6);
        GameController.Instance.bar.guide.SetActive (false);
        GameController.Instance.ui.playUI.dragGuide.Hide ();
    }
}
