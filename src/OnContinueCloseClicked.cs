/*
 * Closing the continue prompt cancels pending delayed calls, blocks input and hides the continue
 * UI. Half a second later it broadcasts DoShowResult to show the results instead.
 */
using DG.Tweening;
using UnityEngine;

public class OnContinueCloseClicked : MonoBehaviour
{
    private void Awake()
    {
        Messenger.AddListener("OnContinueCloseClicked", new Callback(Execute));
    }

    private void Execute()
    {
        DelayedCaller.KillEvery();

        GameController.Instance.ui.Block();
        GameController.Instance.ui.continueUI.Hide();

        DelayedCaller.DelayedCall(0.5f, 
            delegate ()
            {
                Messenger.Broadcast("DoShowResult");
            }, false, false);
    }
}
