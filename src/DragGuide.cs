/*
 * Tutorial hint that animates a hand sliding left and right and two cursors moving outward, with
 * visibility driven by a CanvasGroup alpha. Show makes it visible at once, and Hide tweens Alpha
 * to 0 over 0.5 s.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;

public class DragGuide : MonoBehaviour {
    public Image hand;
    public Image leftCursor;
    public Image rightCursor;
    public TextMeshProUGUI dragToMove;
    public CanvasGroup canvasGroup;

	// Use this for initialization
	void Start () {
        // The hand is shifted 25 units left instantly, so the 50-unit yoyo swings it 25 units
        // either side of where it was placed.
        hand.transform.DOLocalMoveX(-25, 0).SetRelative(true);
        hand.transform.DOLocalMoveX(50, 0.5f).SetRelative(true).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);

        // Restart loops jump back every 0.5 s, so each cursor keeps sliding 25 units outward.
        leftCursor.transform.DOLocalMoveX(-25, 0.5f).SetRelative(true).SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear);
        rightCursor.transform.DOLocalMoveX(25, 0.5f).SetRelative(true).SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear);
    }

    public void Hide()
    {
        DOTween.To(() => Alpha, x => Alpha = x, 0, 0.5f).SetEase(Ease.InQuad);
    }


    public void Show()
    {
        canvasGroup.alpha = 1f;
    }

    /// <summary>
    /// Gives DOTween.To a getter and setter for the group's alpha.
    /// </summary>
    public float Alpha
    {
        set
        {
            canvasGroup.alpha = value;
        }
        get
        {
            return canvasGroup.alpha;
        }
    }
}
