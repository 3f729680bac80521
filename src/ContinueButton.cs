/*
 * An animated continue button whose label pulses without end. It relays clicks from its inner
 * UIButton to its own OnButtonClicked action, and ShowCount pops in a countdown number with a
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class ContinueButton : MonoBehaviour
{
    public TextMeshProUGUI count;
    public TextMeshProUGUI text;
    public UIButton uiButton;
    public System.Action OnButtonClicked;

    void Awake()
    {
        text.transform.DOScale(1.05f, 0.5f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
        text.transform.DOLocalMoveY(-20, 0.2f).SetRelative(true).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);

        uiButton.OnButtonClicked = delegate () {
            // The null check means a click does nothing until a listener is assigned.
            if (OnButtonClicked != null)
            {
                OnButtonClicked();
            }
        };
    }

    public void ShowCount(int num)
    {
        // The scale is reset to zero so that each new number grows from nothing over 0.2 s.
        count.transform.localScale = Vector3.zero;
        count.text = num.ToString();
        count.transform.DOScale(1f, 0.2f).SetEase(Ease.OutSine);
        GameController.Instance.soundManager.PlaySound("Count");
    }
}
