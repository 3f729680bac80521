/*
 * The info panel holds link buttons, sign-in and sign-out buttons and a close button. Start wires
 * each link button to open its configured URL after 0.5 s, and wires the sign buttons to the
 * social manager's Login and Logout. Reset wires close to Hide. Show and Hide slide the holder
 * between 600 and 0 with a fade.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;

public class InfoUI : UIComponent {

    [Header("Components")]
    public Transform holder;
    public UIButton closeButton;
    public UIButton privacyButton;
    public UIButton termsButton;
    public UIButton adButton;
    public UIButton signinButton;
    public UIButton signoutButton;

    /// <summary>
    /// These fields are serialized, so values saved in the scene replace these defaults.
    /// </summary>
    [Header("Link")]
    public string privacyLink = "http://games.publisher.example/en/PrivacyPolicy.html";
    public string termsLink = "http://games.publisher.example/en/TermsOfService.html";
    public string adLink = "http://games.publisher.example/en/AdvertisingChoices.html";

    void Start()
    {
        privacyButton.OnButtonClicked = delegate() {
            // Opening the URL waits 0.5 s after the click.
            DelayedCaller.DelayedCall(0.5f, delegate () {
                Application.OpenURL(privacyLink);
            });
        };
        termsButton.OnButtonClicked = delegate () {
            DelayedCaller.DelayedCall(0.5f, delegate () {
                Application.OpenURL(termsLink);
            });
        };
        adButton.OnButtonClicked = delegate () {
            DelayedCaller.DelayedCall(0.5f, delegate () {
                Application.OpenURL(adLink);
            });
        };

        signinButton.OnButtonClicked = delegate () {
            GameController.Instance.socialManager.Login();
        };

        signoutButton.OnButtonClicked = delegate () {
            GameController.Instance.socialManager.Logout();
        };

        // Start shows sign-in and hides sign-out; in this class only these two lines set their
        // visibility.
        signinButton.gameObject.SetActive(true);
        signoutButton.gameObject.SetActive(false);
    }

    public override void Reset()
    {
         closeButton.OnButtonClicked = delegate () {
            Hide();
        };
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        Fade(1, 0.25f, 0f);

        // The holder is reset to 600 so that every Show slides down the full distance, even after
        // a Hide that was cut short.
        holder.transform.localPosition = new Vector2(0, 600);
        holder.transform.DOLocalMoveY(0f, 0.5f).SetEase(Ease.OutBack);
    }

    public override void Hide()
    {
        Fade(0, 0.25f, 0.25f);

        holder.transform.DOLocalMoveY(600, 0.5f).SetEase(Ease.InBack);
    }
}
