/*
 * Popup listing five daily reward slots. Awake labels the slots 1 to 5 and fills coin amounts from
 * balance data. The Active setter marks which days are received, which one is current and which
 * one shows a countdown. Show and Hide slide the holder in from above and back out with a fade,
 * and PlayCoinAnimation flies a particle emitter from a slot to a fixed point.
 */
using UnityEngine;
using DG.Tweening;

public class DailyRewardUI : UIComponent {
    public Transform holder;
    public UIButton closeButton;
    public ParticleSystem coinEmitter;

    public RewardItem[] rewardItems;

    public override void Reset()
    {
        // The close button is wired in Reset, so it only hides the popup after Reset has run.
        closeButton.OnButtonClicked = delegate() {
            Hide();
        };
    }

    void Awake()
    {
        rewardItems[0].Number = 1;
        rewardItems[1].Number = 2;
        rewardItems[2].Number = 3;
        rewardItems[3].Number = 4;
        rewardItems[4].Number = 5;

        // Amounts are copied by index from balanceData.dailyRewardsCoin.
        rewardItems[0].Reward = GameController.Instance.balanceData.dailyRewardsCoin[0];
        rewardItems[1].Reward = GameController.Instance.balanceData.dailyRewardsCoin[1];
        rewardItems[2].Reward = GameController.Instance.balanceData.dailyRewardsCoin[2];
        rewardItems[3].Reward = GameController.Instance.balanceData.dailyRewardsCoin[3];

        // The emitter stays off until PlayCoinAnimation turns it on.
        coinEmitter.EnableEmission(false);
    }

    /// <summary>
    /// The value is the zero-based index of today's slot. For example, with 2: slots 0 and 1 are
    /// received and dimmed, slot 2 is received and highlighted, slots 3 and 4 are not received and
    /// are dimmed, and slot 3 shows the time left.
    /// </summary>
    public int Active
    {
        set
        {
            for (int i = 0; i < 5; i++)
            {
                // Each slot's timer base is set to now, and RewardItem counts one day forward from
                // it.
                rewardItems[i].dateTime = UnbiasedTime.Instance.Now();
                rewardItems[i].Received = GameController.Instance.Data.dailyRewarded[i] != string.Empty;
                if (i < value)
                {
                    rewardItems[i].Received = true;
                    rewardItems[i].Active = false;
                }
                if(i == value)
                {
                    rewardItems[i].Received = true;
                    rewardItems[i].Active = true;
                }
                if(i > value)
                {
                    rewardItems[i].Received = false;
                    rewardItems[i].Active = false;
                    // Only the slot right after the current one shows its timer, so with a value
                    // of 4 no slot does.
                    if(i == value + 1)
                    {
                        rewardItems[i].ShowTime = true;
                    }
                }
            }
        }
    }

   

    public void PlayCoinAnimation(int itemNum)
    {
        coinEmitter.EnableEmission(true);
        coinEmitter.transform.position = new Vector3(rewardItems[itemNum].transform.position.x, rewardItems[itemNum].transform.position.y, -10);
        // The emitter moves to a fixed local target over 0.7 s and stops emitting when it arrives;
        // z is held at -10.
        coinEmitter.transform.DOLocalMove(new Vector3(461f, 884f, -10f), 0.7f).SetEase(Ease.InSine).OnComplete(delegate() {
            coinEmitter.EnableEmission(false);
        });
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        Fade(1, 0.25f, 0f);

        // The holder starts 600 units up and eases down to 100 with an overshoot.
        holder.transform.localPosition = new Vector2(0, 600);
        holder.transform.DOLocalMoveY(100, 0.5f).SetEase(Ease.OutBack);
    }

    public override void Hide()
    {
        Fade(0, 0.25f, 0.25f);

        holder.transform.DOLocalMoveY(600, 0.5f).SetEase(Ease.InBack);
    }
}
