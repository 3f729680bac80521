/*
 * Maps the back key to the close, back or home button of the visible screen. Screens are checked
 * in a fixed order: continue, result, daily reward, skin popup, then shop. At most one button is
 * triggered per press, and nothing happens when none of those screens is visible.
 */
using UnityEngine;

public class OnBackKeyClicked : MonoBehaviour
{
    void Awake()
    {
        Messenger.AddListener ("OnBackKeyPressed", Execute);
    }

    void Execute()
    {

        UI ui = GameController.Instance.ui;
        // Presses are ignored while the UI is blocked, for example during the timed transitions
        // other commands run.
        if(ui.IsBlocked){
            return;
        }

        // Any Alpha above zero counts as visible, so a screen that is still fading also takes the
        // press.
        if(ui.continueUI.Alpha > 0)
        {
            GameController.Instance.soundManager.PlaySound ("Click");
            ui.continueUI.closeButton.OnButtonClicked.Invoke();
        }
        else if(ui.resultUI.Alpha > 0)
        {
            GameController.Instance.soundManager.PlaySound ("Click");
            ui.resultUI.buttonHolder.homeButton.OnButtonClicked.Invoke();
        }
        else if (ui.dailyRewardUI.Alpha > 0)
        {
            GameController.Instance.soundManager.PlaySound ("Click");
            ui.dailyRewardUI.closeButton.OnButtonClicked.Invoke ();
        }
        else if(ui.skinPopupUI.Alpha > 0)
        {
            GameController.Instance.soundManager.PlaySound ("Click");
            ui.skinPopupUI.closeButton.OnButtonClicked.Invoke();
        }
        else if(ui.shopUI.Alpha > 0)
        {            
            GameController.Instance.soundManager.PlaySound ("Click");
            ui.shopUI.backButton.OnButtonClicked.Invoke();
        }        
    }
}
