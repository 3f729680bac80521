/*
 * Popup shown when a challenge is unlocked. Show activates the popup and fades it in, drops the
 * holder from Y 600 to Y 100 with an overshoot and plays the Unlock sound. The OK button blocks
 * input, hides the popup and unblocks input after 0.5 s, which is the length of the holder's rise
 * back to Y 600.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChallengeUnlockUI : UIComponent
{
    public GameObject holder;
    public UIButton okButton;

    private void Start()
    {
        okButton.OnButtonClicked = () =>
        {
            GameController.Instance.ui.Block();
            Hide();
            DelayedCaller.DelayedCall(0.5f, GameController.Instance.ui.DisBlock);
        };
    }
    public override void Reset()
    {
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        Fade(1, 0.25f);

        // The start position is set directly before the tween, so each Show drops in from the same
        // height.
        holder.transform.localPosition = new Vector2(0, 600);
        holder.transform.DOLocalMoveY(100, 0.5f).SetEase(Ease.OutBack);

        GameController.Instance.soundManager.PlaySound("Unlock");
    }

    public override void Hide()
    {
        Fade(0, 0.25f, 0.25f);

        holder.transform.DOLocalMoveY(600, 0.5f).SetEase(Ease.InBack);
    }
}
