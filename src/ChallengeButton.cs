/*
 * Shows the challenge-mode button with a cleared/total counter, and locks or unlocks it on every
 * physics step from the saved unlocked flag. Lock dims the button, shows the lock icon, disables
 * clicks and parks the bar. Unlock reverses that and starts the bar sweeping back and forth.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class ChallengeButton : UIButton
{
    public TextMeshProUGUI text;
    public Image bar;
    public Image black;
    public Image lockIcon;

    /// <summary>
    /// This flag guards Lock and Unlock, so repeated calls from FixedUpdate don't restart the
    /// tweens. It starts false, so the Lock call in Start does run.
    /// </summary>
    bool isLocked;

    void Start()
    {
        Lock();
    }

    void FixedUpdate()
    {
        // The label is rebuilt on every fixed step, for example "3/10" for three cleared out of
        // ten items.
        text.text = GameController.Instance.Data.challengeCleared + "/" + GameController.Instance.challengeData.items.Length;

        if (GameController.Instance.Data.challengeUnlocked)
        {
            Unlock();
        } else
        {
            Lock();
        }
    }

    void Lock()
    {
         if (isLocked)
        {
            return;
        }
        isLocked = true;
        black.gameObject.SetActive(true);
        lockIcon.gameObject.SetActive(true);
        Enabled = false;

        // The running loop is killed first; otherwise the yoyo tween would keep moving the bar
        // after it snaps back to x 0.
        bar.GetComponent<RectTransform>().DOKill();
        bar.GetComponent<RectTransform>().DOAnchorPosX(0f, 0);
    }

    void Unlock()
    {
        if (!isLocked)
        {
            return;
        }
        isLocked = false;
        black.gameObject.SetActive(false);
        lockIcon.gameObject.SetActive(false);
        Enabled = true;

        // A zero-duration tween snaps the bar to -60, so the loop then sweeps between -60 and 60
        // once per second.
        bar.GetComponent<RectTransform>().DOAnchorPosX(-60, 0);
        bar.GetComponent<RectTransform>().DOAnchorPosX(60, 1f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

    }


}
