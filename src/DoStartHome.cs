using UnityEngine;

public class DoStartHome : MonoBehaviour
{
    void Awake ()
    {
        Messenger.AddListener ("DoStartHome", Execute);
    }

    void Execute ()
    {
        DelayedCaller.KillEvery ();

        GameController.Instance.currentState = GameState.Home;

        // Input is blocked for the 0.5 s fade-in and released by the delayed call below.
        GameController.Instance.ui.Block();

        // The fader is set fully opaque before the home UI appears, so that the fade hides the
        // switch.
        GameController.Instance.ui.fader.Alpha = 1;
        GameController.Instance.ui.homeUI.Show ();
        GameController.Instance.ui.homeUI.Alpha = 1;
        GameController.Instance.ui.coinUI.ShowImmediately ();
        GameController.Instance.ui.fader.FadeIn (0.5f);

        DelayedCaller.DelayedCall (0.5f, () =>
        {
            GameController.Instance.ui.DisBlock ();
        });

    }
}
