/*
 * Starts a normal run on the "DoStartNormalMode" message through StartExecute, which
 * DoStartNormalMode inherits from CoroutineCommand. The Execute coroutine sets Normal mode and the
 * Ready state. It resets the snake and attaches it to the bar, then builds blocks at a start level
 * that depends on the current skin tier. After 0.5 s it starts the countdown, and after a further
 * 3 s it raises the snake level to match and launches the snake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoStartNormalMode : CoroutineCommand
{
    void Awake ()
    {
        Messenger.AddListener ("DoStartNormalMode", StartExecute);
    }

    protected override IEnumerator Execute ()
    {
        // As in the challenge path, sent before currentMode is set, so it names the mode being
        // started.
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Start, GameMode.Normal.ToString());
        DelayedCaller.KillEvery ();
        
        //ui
        GameController.Instance.currentMode = GameMode.Normal;
        GameController.Instance.currentState = GameState.Ready;
        GameController.Instance.ui.playUI.Alpha = 1;
        GameController.Instance.ui.coinUI.Alpha = 0;

		//reset
		GameController.Instance.ResetSnake ();
        GameController.Instance.bar.AddSnake (GameController.Instance.PrimarySnake);
		GameController.Instance.hitMaterial.color = GameController.Instance.CurrentSkinData.skinColor;
		// The start level depends on the skin tier: Tier1 gives 1, Tier2 gives 3 and Tier3 gives
		// 5. Any other tier skips both SetLevel and blockHolder.Reset.
		if (GameController.Instance.CurrentSkinTier == SkinTier.Tier1) {
			GameController.Instance.ui.playUI.SetLevel (1);
			GameController.Instance.blockHolder.Reset (1);
		}
		if (GameController.Instance.CurrentSkinTier == SkinTier.Tier2) {
			GameController.Instance.ui.playUI.SetLevel (3);
			GameController.Instance.blockHolder.Reset (3);
		}
		if (GameController.Instance.CurrentSkinTier == SkinTier.Tier3) {
			GameController.Instance.ui.playUI.SetLevel (5);
			GameController.Instance.blockHolder.Reset (5);
		}
        yield return new WaitForSeconds (0.5f);

        GameController.Instance.ui.playUI.StartCount ();
        GameController.Instance.bar.guide.SetActive (true);
        GameController.Instance.bar.currentState = Bar.BarState.Active;
        yield return new WaitForSeconds (3);

		// The bonus equals the start level minus one: Tier2 adds 2 for level 3 and Tier3 adds 4
		// for level 5. This matches the level - 1 rule in challenge mode. It is applied only after
		// the countdown.
		if (GameController.Instance.CurrentSkinTier == SkinTier.Tier2)
        {
            GameController.Instance.SnakeLevel += 2;
        }
		if (GameController.Instance.CurrentSkinTier == SkinTier.Tier3)
        {
            GameController.Instance.SnakeLevel += 4;
        }
        GameController.Instance.currentState = GameState.Playing;
        GameController.Instance.ui.DisBlock ();
		GameController.Instance.soundManager.PlaySound ("Shoot");
        // As in the other start paths, the snake leaves the bar and is launched with velocity (-1,
        // 6) once play begins.
        GameController.Instance.PrimarySnake.transform.parent = null;
        GameController.Instance.PrimarySnake.Status = Snake.SnakeStatus.Active;
        GameController.Instance.PrimarySnake.Velocity = new Vector3 (-1, 6);
        GameController.Instance.bar.guide.SetActive (false);
        GameController.Instance.ui.playUI.dragGuide.Hide ();
    }
}
