/*
 * Wraps Unity's Social API for sign-in and leaderboard score reports, and opens the social links
 * in the browser. A successful Authenticate callback sets the local signedIn flag and broadcasts
 * ON_LOGIN through Messenger. Logout only clears that flag and broadcasts ON_LOGOUT, so
 * IsAuthenticated needs both the flag and the platform's own authenticated state. ReportScore
 * checks IsAuthenticated, so after Logout it sends nothing even while the platform user stays
 * signed in.
 */
using System;
using UnityEngine;

/// <summary>
/// Sign-in, leaderboard and links, plus the analytics keys read at launch.
/// </summary>
public class SocialManager : MonoBehaviour
{
    public const string ON_LOGIN = "OnLogin";
    public const string ON_LOGOUT = "OnLogout";

    [Header("Keys")]
    public string appFlyerKey = string.Empty;
    public string flurryiOSKey = string.Empty;
    public string flurryAndroidKey = string.Empty;

    [Header("Leaderboard")]
    public LeaderboardData leaderboardData;

    [Header("Link")]
    public string StoreLink = "https://play.google.com/store/apps/details?id=com.example.snake";
    public string facebookLink = "https://www.facebook.com/examplestudio";
    public string instagramLink = "https://www.instagram.com/examplestudio";

    // Social has no sign-out, so Logout is kept here.
    private bool signedIn;

    public bool IsAuthenticated
    {
        get
        {
            return signedIn && Social.localUser.authenticated;
        }
    }

    public void Login()
    {
        Login(null);
    }

    public void Login(Action onLogin)
    {
        Social.localUser.Authenticate(success =>
        {
            // On failure nothing changes and onLogin is not called, so a caller gets no callback
            // at all.
            if (!success)
                return;

            signedIn = true;
            Messenger.Broadcast(ON_LOGIN);

            if (onLogin != null)
                onLogin();
        });
    }

    public void Logout()
    {
        signedIn = false;
        Messenger.Broadcast(ON_LOGOUT);
    }

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    // Scores made while signed out are not kept; OnLogin reports the best score instead.
    public void ReportScore(int score)
    {
        if (!IsAuthenticated)
            return;

        // The result callback is empty, so a failed report is neither retried nor logged.
        Social.ReportScore(score, leaderboardData.ID, success => { });
    }

    public void OpenFaceBook()
    {
        Application.OpenURL(facebookLink);
    }

    public void OpenInstaGram()
    {
        Application.OpenURL(instagramLink);
    }
}
