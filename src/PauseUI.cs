/*
 * A pause overlay. When "OnGameFocusIn" is broadcast during play, it pauses the game and appears,
 * and its play button resumes the game. Show and Hide switch instantly.
 */
using UnityEngine;

public class PauseUI : UIComponent {

    public UIButton playButton;

    void Awake()
    {
        Messenger.AddListener("OnGameFocusIn", delegate() {
            // The check limits this to the Playing state, so focus events during any other state
            // are ignored.
            if (GameController.Instance.currentState == GameState.Playing)
            {
                GameController.Instance.Pause();
                Show();
            }
        });

        playButton.OnButtonClicked = delegate() {
            Hide();
            GameController.Instance.Resume();
        };
    }

    public override void Show()
    {
        Fade(1, 0f, 0);
    }

    public override void Hide()
    {
        Fade(0, 0f, 0f);
    }

    public override void Reset(){
    }
}
