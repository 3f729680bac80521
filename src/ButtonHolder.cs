/*
 * Wires the click handlers of the home-screen buttons and keeps the settings sub-menu open or
 * closed. Most handlers call Block on the game UI, wait a short delay through DelayedCaller, run
 * their action and then call DisBlock. Home and shop instead broadcast Messenger events and do not
 * unblock here. Whether the settings menu is open is not stored in a field; it is read back from
 * the haptic button's active flag.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ButtonHolder : MonoBehaviour
{
    public const string ON_HOME_CLICKED = "OnHomeClicked";
    public const string ON_SHOP_CLICKED = "OnShopClicked";

    public UIButton homeButton;
    public UIButton weiboButton;
    public UIButton settingButton;
    public UIButton hapticButton;
    public UIButton soundButton;
    public UIButton shopButton;
    public UIButton leaderboardButton;
    public UIButton restoreButton;
    public UIButton freeGiftButton;

    [Header("Sprite")]
    public Sprite settingSprite;
    public Sprite closeSprite;

    private void Awake()
    {
        // Home clears the current game and returns to the home screen: after 0.2 s it broadcasts
        // DoReset and then DoStartHome, in that order. The UI stays blocked here.
        homeButton.OnButtonClicked = () =>
        {
            GameController.Instance.ui.Block();
            DelayedCaller.DelayedCall(0.2f, () =>
            {
                Messenger.Broadcast("DoReset");
                Messenger.Broadcast("DoStartHome");
            });
        };

        settingButton.OnButtonClicked = () =>
        {
            SettingOpen = !SettingOpen;
        };

        weiboButton.OnButtonClicked = () =>
        {
            GameController.Instance.ui.Block();
            DelayedCaller.DelayedCall(0.5f, () =>
            {
                Application.OpenURL("http://weibo.com/examplestudio");
                GameController.Instance.ui.DisBlock();
            });
        };

        // If the player is not authenticated, ShowLeaderboard is passed to Login as the callback.
        // In both branches DisBlock runs right after the call returns, without waiting for the
        // login to finish.
        leaderboardButton.OnButtonClicked = () =>
        {
            GameController.Instance.ui.Block();
            DelayedCaller.DelayedCall(0.5f, () =>
            {
                if (GameController.Instance.socialManager.IsAuthenticated)
                {
                    GameController.Instance.socialManager.ShowLeaderboard();
                    GameController.Instance.ui.DisBlock();
                }

                else
                {
                    GameController.Instance.socialManager.Login(GameController.Instance.socialManager.ShowLeaderboard);
                    GameController.Instance.ui.DisBlock();
                }
            });
        };


        // The shop only blocks input and broadcasts ON_SHOP_CLICKED; whatever listens to that
        // event does the rest.
        shopButton.OnButtonClicked = () =>
        {
            GameController.Instance.ui.Block();
            Messenger.Broadcast(ON_SHOP_CLICKED);
        };

        restoreButton.OnButtonClicked = () =>
        {
            GameController.Instance.ui.Block();
            DelayedCaller.DelayedCall(0.5f, () =>
            {
                GameController.Instance.purchaseManager.RestorePurchases();
                GameController.Instance.ui.DisBlock();
            });
        };

        // Reset runs after the handlers are set, so the buttons begin with the settings menu
        // closed.
        Reset();
    }

    /// <summary>
    /// Order matters here: setting SettingOpen to false hides the sound button, and the next lines
    /// show it again. After Reset the sound button is visible, the haptic button is hidden, the
    /// setting button is hidden, and the sound button is snapped instantly to local Y 0.
    /// </summary>
    public void Reset()
    {
        SettingOpen = false;
        settingButton.gameObject.SetActive(false);
        soundButton.gameObject.SetActive(true);
        soundButton.transform.DOLocalMoveY(0, 0);
    }

    /// <summary>
    /// The getter reports whether hapticButton is active. The setter shows or hides the haptic and
    /// sound buttons together and swaps the setting icon between its setting and close sprites.
    /// </summary>
    public bool SettingOpen
    {
        get
        {
            return hapticButton.gameObject.activeSelf;
        }
        set
        {
            if (value == true)
            {
                hapticButton.gameObject.SetActive(true);
                soundButton.gameObject.SetActive(true);
                settingButton.GetComponent<Image>().sprite = closeSprite;
            }
            else
            {
                hapticButton.gameObject.SetActive(false);
                soundButton.gameObject.SetActive(false);
                settingButton.GetComponent<Image>().sprite = settingSprite;
            }
        }
    }
}
