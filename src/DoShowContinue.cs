/*
 * On "DoShowContinue", cancels pending delayed calls and enters the Continue state. It makes the
 * bar inactive and shows the continue screen.
 */
using UnityEngine;

public class DoShowContinue : MonoBehaviour
{

    void Awake ()
    {
        Messenger.AddListener ("DoShowContinue", Execute);
    }

    public void Execute ()
    {
        DelayedCaller.KillEvery ();

        GameController.Instance.currentState = GameState.Continue;
        GameController.Instance.bar.currentState = Bar.BarState.Inactive;

        GameController.Instance.ui.Block ();

        //transition
        GameController.Instance.ui.continueUI.Show ();
        // Input stays blocked for 0.5 s while the screen transitions in.
        DelayedCaller.DelayedCall (0.5f, GameController.Instance.ui.DisBlock);
    }
}
