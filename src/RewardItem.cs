/*
 * One daily reward slot. Setters write the number and coin text and toggle the received mark and
 * the timer, and Active sets alpha and number color. While the timer is shown, Update displays the
 * hours and minutes left until one day after dateTime, measured with UnbiasedTime.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System;

public class RewardItem : MonoBehaviour {

    public CanvasGroup canvasGroup;
    public TextMeshProUGUI numberText;
    public TextMeshProUGUI rewardText;
    public TextMeshProUGUI timeText;

    public Image coinImage;
    public Image receivedImage;

    /// <summary>
    /// The countdown base. Awake sets it to the local clock, and DailyRewardUI's Active setter
    /// overwrites it.
    /// </summary>
    public DateTime dateTime;

    void Awake()
    {
        dateTime = DateTime.Now;
        ShowTime = false;
    }

    public int Number
    {
        set
        {
            numberText.text = value.ToString();
        }
    }

    public int Reward
    {
        set
        {
            rewardText.text = value.ToString();
        }
    }

    public bool ShowTime
    {
        get
        {
            // Timer visibility is stored only as the text object's active state.
            return timeText.gameObject.activeSelf;
        }
        set
        {
            timeText.gameObject.SetActive(value);
        }
    }

    public bool Received
    {
        set
        {
            receivedImage.gameObject.SetActive(value);
        }
    }

    public void Update()
    {
        if (!ShowTime)
        {
            return;
        }
        // With dateTime at 10:00 and now at 15:30 the same day, the span is 18 h 30 min, shown as
        // "18:30"; any days in the span are dropped.
        TimeSpan time = dateTime.AddDays(1) - UnbiasedTime.Instance.Now();
        timeText.text = string.Format("{0:00}:{1:00}", time.Hours, time.Minutes);
    }

    public bool Active
    {
        set
        {
            if (value)
            {
                canvasGroup.alpha = 1f;
                numberText.color = Color.yellow;
            }
            else
            {
                // An inactive slot is drawn at 30% alpha with a white number; an active slot is
                // drawn at full alpha with a yellow number.
                canvasGroup.alpha = 0.3f;
                numberText.color = Color.white;
            }
        }
    }
}
