/*
 * Slides the challenge icon vertically. Reset snaps it to Y 100. Show sets its alpha to 1 and
 * slides it over 0.3 s to minus 0.85 times the safe-area Y offset. Hide slides it back to Y 100.
 */
using UnityEngine;
using DG.Tweening;

public class ChallengeIconUI : UIComponent
{
    public override void Reset()
    {
        GetComponent<RectTransform>().DOAnchorPosY(100, 0).SetEase(Ease.Linear);   
    }
    public override void Show()
    {
        Alpha = 1;
        GetComponent<RectTransform>().DOAnchorPosY(-Screen.safeArea.y * 0.85f, 0.3f).SetEase(Ease.Linear);
    }

    public override void Hide()
    {

        GetComponent<RectTransform>().DOAnchorPosY(100, 0.3f).SetEase(Ease.Linear);
    }
}
