/*
 * Challenge selection panel. Show brings in the top icon, refreshes the item states, slides the
 * panel in from the right and fills in the progress text and the snake preview. Hide reverses the
 * slide and fades the panel out. The item grid is built once, in Start.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public class ChallengeUI : UIComponent
{
    public ChallengeItemHolder challengeItemHolder;
    public SnakeDisplayer snakeDisplayer;
    public UIButton backButton;
    public RectTransform holder;
    public TextMeshProUGUI stageText;

    private void Awake()
    {
        // The 0.5 s unblock delay matches the length of Hide's slide-out, so input returns only
        // after the panel has left.
        backButton.OnButtonClicked = () =>
        {
            GameController.Instance.ui.Block();
            Hide();
            DelayedCaller.DelayedCall(0.5f, () =>
            {
                GameController.Instance.ui.DisBlock();
            });
        };
    }

    private void Start()
    {
        challengeItemHolder.Initialize(GameController.Instance.challengeData);
    }

    public override void Reset()
    {
    }

    public override void Show()
    {
        GameController.Instance.ui.challengeIconUI.Show();
        challengeItemHolder.Refresh();

        // The holder is snapped off-screen to X 1080 first, so the 0.5 s slide always starts from
        // the right edge.
        holder.DOAnchorPosX(1080, 0);
        holder.DOAnchorPosX(0, 0.5f).SetEase(Ease.OutBack);
        Fade(1, 0.2f);
        // Shows cleared over total, for example "3/10".
        stageText.text = GameController.Instance.Data.challengeCleared + "/" + GameController.Instance.challengeData.items.Length;

        // Once every challenge is cleared, the last one's start level is shown.
        snakeDisplayer.Setup(GameController.Instance.challengeData.items[Mathf.Min(GameController.Instance.Data.challengeCleared, GameController.Instance.challengeData.items.Length - 1)].startLevel, GameController.Instance.CurrentSkinData);
    }

    public override void Hide()
    {
        GameController.Instance.ui.challengeIconUI.Hide();

        // The fade starts 0.25 s into the 0.5 s slide and lasts 0.25 s, so both end together.
        holder.DOAnchorPosX(1080, 0.5f).SetEase(Ease.InBack);
        DelayedCaller.DelayedCall(0.25f, () =>
        {
            Fade(0, 0.25f);
        });
    }
}
