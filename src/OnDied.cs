/*
 * Handles the end of a run: cancels pending delayed calls, marks the game Died, clears bar item
 * modes, hides the quick item UI and blocks input. After 0.5 seconds it either offers a continue
 * (DoShowContinue) or shows results (DoShowResult).
 */
using DG.Tweening;
using UnityEngine;

public class OnDied : MonoBehaviour
{
    private void Awake()
    {
        Messenger.AddListener("OnDied", new Callback(Execute));
    }

    private void Execute()
    {
        DelayedCaller.KillEvery();

        GameController.Instance.currentState = GameState.Died;
        GameController.Instance.bar.ClearItemMode();
        GameController.Instance.ui.quickItemUI.Hide();
        GameController.Instance.ui.Block();

        DelayedCaller.DelayedCall(0.5f,
            delegate ()
            {
                // In Normal mode a continue is offered only when the score is above 30 but below
                // the best score, no continue was used this run, and a rewarded video is
                // available. A score of 31 with a best of 50 qualifies; a score of 30 or 60 goes
                // straight to results.
                if (GameController.Instance.currentMode == GameMode.Normal)
                {
                    if (GameController.Instance.Score > 30 && GameController.Instance.Score < GameController.Instance.Data.bestScore)
                    {
                        if (GameController.Instance.continued != true)
                        {
                            if (GameController.Instance.adsManager.GetRewardedVideoAvailable())
                            {
                                Messenger.Broadcast("DoShowContinue");
                            } 
                            else 
                            {
                                Messenger.Broadcast("DoShowResult");
                            }
                        } 
                        else 
                        {
                            Messenger.Broadcast("DoShowResult");
                        }
                    } 
                    else
                    {
                        Messenger.Broadcast("DoShowResult");
                    }
                } else {
                    // Other modes skip the score check, so only the used-continue flag and ad
                    // availability decide.
                    if (GameController.Instance.continued != true)
                    {
                        if (GameController.Instance.adsManager.GetRewardedVideoAvailable())
                        {
                            Messenger.Broadcast("DoShowContinue");
                        } 
                        else 
                        {
                            Messenger.Broadcast("DoShowResult");
                        }
                    } 
                    else 
                    {
                        Messenger.Broadcast("DoShowResult");
                    }
                }
            }, false, false);
    }
}
