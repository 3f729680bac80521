/*
 * The home screen. Start wires the play, no-ads, info and challenge buttons and bobs the title.
 * Show slides the no-ads button into place, and Reset refreshes the best score and the shared
 * button holder. Play only broadcasts ON_HOME_PLAY_CLICKED; the other buttons call
 * GameController's UI and purchase manager directly.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class HomeUI : UIComponent
{
    public const string ON_HOME_PLAY_CLICKED = "OnHomePlayClicked";

    public Image title;
    public TextMeshProUGUI bestScore;
    public UIButton playButton;
    public UIButton noadsButton;
    public UIButton infoButton;
    public ChallengeButton challengeButton;

    public ButtonHolder buttonHolder;

    void Start()
    {
        title.transform.DOLocalMoveY(15, 0.6f).SetRelative(true).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);

        playButton.OnButtonClicked = delegate (){
            Messenger.Broadcast(ON_HOME_PLAY_CLICKED);
        };

        noadsButton.OnButtonClicked = delegate () {
            // Input is blocked for 0.5 s. The first product's purchase is then requested, and
            // input is released as soon as that call returns.
            GameController.Instance.ui.Block();
            DelayedCaller.DelayedCall(0.5f, delegate () {
                GameController.Instance.purchaseManager.PurchaseProduct(GameController.Instance.purchaseManager.productDatas[0]);
                GameController.Instance.ui.DisBlock();
            });
        };

        infoButton.OnButtonClicked = delegate () {
            GameController.Instance.ui.infoUI.Show();
        };

        challengeButton.OnButtonClicked = delegate () {
            // The challenge panel opens at once, but input stays blocked for the next 0.5 s.
            GameController.Instance.ui.Block();
            GameController.Instance.ui.challengeUI.Show();
            DelayedCaller.DelayedCall(0.5f, delegate () {
                GameController.Instance.ui.DisBlock();
            });
        };

        // The home screen shows two of the holder's buttons and hides the home and restore
        // buttons.
        buttonHolder.weiboButton.gameObject.SetActive(true);
        buttonHolder.homeButton.gameObject.SetActive(false);
        buttonHolder.freeGiftButton.gameObject.SetActive(true);
        buttonHolder.restoreButton.gameObject.SetActive(false);
    }

    public override void Show()
    {
        base.Show();
        // The button snaps to y 274, then after 0.5 s slides to -Screen.safeArea.y * 0.85; a
        // safe-area y of 40 gives -34.
        noadsButton.GetComponent<RectTransform>().DOAnchorPosY(274f, 0f);
        noadsButton.GetComponent<RectTransform>().DOAnchorPosY(-Screen.safeArea.y * 0.85f, 0.5f).SetEase(Ease.Linear).SetDelay(0.5f);

    }

    public override void Reset()
    {
        bestScore.text = GameController.Instance.Data.bestScore.ToString();
        buttonHolder.Reset();
    }

}
