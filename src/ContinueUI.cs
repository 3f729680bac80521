/*
 * Runs the continue offer. Show fades the panel in, pops the continue button and, after 0.2 s,
 * starts a ten-second countdown coroutine. Continuing blocks UI input and broadcasts
 * "DoContinueGame" after 0.5 s. Closing, or letting the count reach zero, broadcasts
 * ON_CONTINUE_CLOSE_CLICKED. Both click handlers and Hide stop the shared coroutine handle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using TMPro;

public class ContinueUI : UIComponent
{
    public ContinueButton continueButton;
    public UIButton closeButton;
    /// <summary>
    /// This handle is assigned only when the delayed call in Show fires, 0.2 s after Show.
    /// </summary>
    Coroutine coroutine;
    public const string ON_CONTINUE_CLOSE_CLICKED = "OnContinueCloseClicked";

    void Start()
    {
        closeButton.OnButtonClicked = delegate () {
            // Stopping the countdown keeps it from broadcasting the close message again when it
            // reaches zero.
            StopCoroutine(coroutine);
            DelayedCaller.DelayedCall(0.5f, delegate () {
                Messenger.Broadcast(ON_CONTINUE_CLOSE_CLICKED);
            });
        };

        continueButton.OnButtonClicked = delegate () {
            GameController.Instance.ui.Block();
            StopCoroutine(coroutine);
            DelayedCaller.DelayedCall(0.5f, delegate () {
                Messenger.Broadcast("DoContinueGame");
            });
        };
    }

    public override void Show()
    {
        Fade(1, 0.2f, 0);
        continueButton.count.text = "10";
        // Both buttons start at scale zero; the close button is only grown later, by the
        // countdown.
        continueButton.transform.localScale = Vector3.zero;
        closeButton.transform.localScale = Vector3.zero;
        continueButton.transform.DOScale(1f, 0.5f).SetEase(Ease.OutBack);
        DelayedCaller.DelayedCall(0.2f, delegate() {
            coroutine = StartCoroutine(PlayCount());
        });
    }

    private IEnumerator PlayCount()
    {
        int count = 10;
        while (count > 0)
        {
            continueButton.ShowCount(count);

            // Numbers show at 10, 9, 8 and 7, one second apart, so the close button appears four
            // seconds into the count.
            if(count == 6)
            {
                closeButton.transform.DOScale(1f, 0.5f).SetEase(Ease.OutBack);
            }

            yield return new WaitForSeconds(1);
            count--;
        }
        // This is reached after ten one-second steps and sends the same message as the close
        // button.
        Messenger.Broadcast(ON_CONTINUE_CLOSE_CLICKED);
    }

    public override void Hide()
    {
        Fade(0, 0.3f, 0f);
        StopCoroutine(coroutine);

        continueButton.transform.DOScale(0f, 0.3f).SetEase(Ease.InBack);
        closeButton.transform.DOScale(0f, 0.3f).SetEase(Ease.InBack);
    }

    public override void Reset()
    {
    }
}
