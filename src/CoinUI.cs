/*
 * Animated coin counter. The displayed text is the value: CurrentCoin and ReceivedCoin parse their
 * labels and write back to them. SetCoin picks the animation from the difference. It counts down
 * when the value drops, snaps for gains under 10, and plays the delayed add animation for larger
 * gains.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;

public class CoinUI : UIComponent
{
    public TextMeshProUGUI currentCoinText;
    public TextMeshProUGUI receivedCoinText;
    private CanvasGroup receivedCoinCanvasGroup;

    private void Awake()
    {
        receivedCoinCanvasGroup = receivedCoinText.GetComponent<CanvasGroup>();
    }

    public override void Reset()
    {
        receivedCoinCanvasGroup.alpha = 0;
    }

    /// <summary>
    /// For example, with 95 shown, SetCoin(100) snaps to 100 and SetCoin(150) calls AddCoin(55). An
    /// equal value just rewrites the same text.
    /// </summary>
    public void SetCoin(int value)
    {
        if (value == CurrentCoin)
        {
            CurrentCoin = value;
        }
        else if (value < CurrentCoin)
        {
            ConsumeCoin(CurrentCoin - value);
        }
        else if (value > CurrentCoin)
        {
            if ((value - CurrentCoin) < 10)
            {
                CurrentCoin = value;
            }
            else
            {
                AddCoin(value - CurrentCoin);
            }
        }
    }

    public void AddCoinImmediately(int coinAmount)
    {
        receivedCoinCanvasGroup.alpha = 1;
        receivedCoinText.text = coinAmount.ToString();
        GameController.Instance.soundManager.PlaySound("Coins");
        StartCoroutine(AnimateCurrentCoin(CurrentCoin + coinAmount));
    }

    /// <summary>
    /// The received amount is shown at once. After 1 s the total counts up while the received label
    /// counts down to 0, both over 1 s. At 2 s the received label is hidden.
    /// </summary>
    public void AddCoin(int coinAmount)
    {
        GameController.Instance.soundManager.PlaySound("Coin");
        receivedCoinCanvasGroup.alpha = 1;
        receivedCoinText.text = coinAmount.ToString();
        DelayedCaller.DelayedCall(this, 1.0f, () =>
        {
            GameController.Instance.soundManager.PlaySound("Coins");
            // The target is read when this callback runs, that is, from whatever CurrentCoin holds
            // 1 s after the call.
            DOTween.To(() => CurrentCoin, x => CurrentCoin = x, CurrentCoin + coinAmount, 1.0f);
            DOTween.To(() => ReceivedCoin, x => ReceivedCoin = x, 0, 1.0f);
        }, false, true);
        DelayedCaller.DelayedCall(this, 2.0f, () => { receivedCoinCanvasGroup.alpha = 0; }, false, true);
    }

    public void ConsumeCoin(int coinAmount)
    {
        // The sound plays only while the counter is visible. The countdown runs either way.
        if (Visible)
            GameController.Instance.soundManager.PlaySound("Coins");
        receivedCoinCanvasGroup.alpha = 0;
        DOTween.To(() => CurrentCoin, x => CurrentCoin = x, CurrentCoin - coinAmount, 1.0f);
    }

    /// <summary>
    /// Writes one number every 0.02 s from the start value up to targetValue − 1, then sets
    /// targetValue. For example, adding 5 takes 5 steps, about 0.1 s. If targetValue is not above
    /// the start, no count runs and the value is left unchanged; only the received label is hidden.
    /// </summary>
    IEnumerator AnimateCurrentCoin(int targetValue)
    {
        int start = CurrentCoin;
        for (int i = start; i < targetValue; i++)
        {
            currentCoinText.text = i.ToString();
            yield return new WaitForSeconds(0.02f);
        }
        if (targetValue > start)
            CurrentCoin = targetValue;
        receivedCoinCanvasGroup.alpha = 0;
    }

    /// <summary>
    /// Insufficient-coin feedback. Passing true to Kill completes any running tweens on the
    /// transform, so the shake starts from the resting position. Ten yoyo loops of 0.04 s flash the
    /// text red for about 0.4 s, and then it is set back to white.
    /// </summary>
    public void Beep()
    {
        GameController.Instance.soundManager.PlaySound("Beep");
        DOTween.Kill(transform, true);
        transform.DOLocalMoveX(10, 0.5f).From().SetEase(Ease.OutElastic);
        DOTween.To(() => currentCoinText.color, x => currentCoinText.color = x, Color.red, 0.04f).SetEase(Ease.Linear).SetLoops(10, LoopType.Yoyo).OnComplete(() => { currentCoinText.color = Color.white; });
    }

    public int CurrentCoin
    {
        get
        {
            return Utilities.ToInt(currentCoinText.text);
        }
        set
        {
            currentCoinText.text = value.ToString();
        }
    }

    public int ReceivedCoin
    {
        get
        {
            return Utilities.ToInt(receivedCoinText.text);
        }
        set
        {
            receivedCoinText.text = value.ToString();
        }
    }

    public override void Show()
    {
        DOTween.To(() => Alpha, x => Alpha = x, 1, 0.5f);
    }

    public void ShowImmediately()
    {
        Alpha = 1;
    }

    public override void Hide()
    {
        DOTween.To(() => Alpha, x => Alpha = x, 0, 0.5f);
    }
}
