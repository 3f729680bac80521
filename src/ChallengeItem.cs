/*
 * A grid button for one challenge. Initialize fills in its labels and its click action. One of the
 * three Make methods then puts it in a state: locked, cleared or active. Each state shows exactly
 * one of the three icons, sets the background tint and sets Enabled. Only the active state leaves
 * the button clickable.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class ChallengeItem : UIButton
{
    public Image background;
    public Image lockedIcon;
    public Image clearedIcon;
    public Image activeIcon;
    public TextMeshProUGUI levelText;
    public TextMeshProUGUI priceText;

    public void Initialize(ChallengeDataItem challengeDataItem)
    {
        // For example, a goal level of 12 shows as "x12".
        levelText.text = "x" + challengeDataItem.goalLevel;
        priceText.text = challengeDataItem.bonusPrice.ToString();

        OnButtonClicked = () =>
        {
            GameController.Instance.ui.Block();
            // The item is captured by the closure, so DoStartChallengeMode receives the entry this
            // button was set up with. DoReset is broadcast first so the game is cleared before the
            // challenge starts.
            DelayedCaller.DelayedCall(0.5f, () =>
            {
                Messenger.Broadcast("DoReset");
                Messenger.Broadcast<ChallengeDataItem>("DoStartChallengeMode", challengeDataItem);
            });
        };
    }

    public void MakeLocked()
    {
        lockedIcon.gameObject.SetActive(true);
        clearedIcon.gameObject.SetActive(false);
        activeIcon.gameObject.SetActive(false);
        background.color = Utilities.ToColor("#535352");
        Enabled = false;
    }

    public void MakeCleared()
    {
        lockedIcon.gameObject.SetActive(false);
        clearedIcon.gameObject.SetActive(true);
        activeIcon.gameObject.SetActive(false);
        background.color = Utilities.ToColor("#520333");
        Enabled = false;
    }

    public void MakeActive()
    {
        lockedIcon.gameObject.SetActive(false);
        clearedIcon.gameObject.SetActive(false);
        activeIcon.gameObject.SetActive(true);
        background.color = Utilities.ToColor("#cc1a87");
        Enabled = true;
    }
}
