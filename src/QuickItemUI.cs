/*
 * A pause-style overlay. Show stops game time and turns off auto-pause, Hide restores both and
 * stamps the moment it was hidden, and ElapsedTimeSinceHidden reports the seconds since that
 * stamp.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using Random = UnityEngine.Random;

public class QuickItemUI : UIComponent
{
    public Button closeButton;
    public Button barModeButton;
    public Button shootModeButton;
    public Button feverModeButton;
    public Button snakeItemButton;

    private DateTime hiddenTime;

    void Awake()
    {
        closeButton.onClick.AddListener(() =>
        {
            // Time is resumed at once, before the delayed Hide 0.05 seconds later, which sets it
            // to 1 again.
            GameController.Instance.timeScale = 1;
            DelayedCaller.DelayedCall(0.05f, () =>
            {
                Hide();
            }, false, true);
        });
    }

    public override void Reset()
    {
        Alpha = 0;

        hiddenTime = UnbiasedTime.Instance.Now();
    }

    public override void Show()
    {
        GameController.Instance.AutoPause = false;
        GameController.Instance.timeScale = 0;

        Alpha = 1;
    }

    public override void Hide()
    {
        GameController.Instance.AutoPause = true;
        GameController.Instance.timeScale = 1;

        Alpha = 0;

        hiddenTime = UnbiasedTime.Instance.Now();
    }

    public float ElapsedTimeSinceHidden
    {
        get
        {
            // Reset also stamps hiddenTime, so a reading taken 30 seconds after either call
            // returns 30.
            return (float)(UnbiasedTime.Instance.Now() - hiddenTime).TotalSeconds;
        }
    }
}
