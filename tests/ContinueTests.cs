/*
 * Covers the continue offer after a death: when it appears, how its video resumes the round, and
 * what leads to the result instead. Play sets a best score and starts a round; Die sets the score
 * and drops the snake into the dead zone, returning once the Died state has given way; Restart
 * waits until the game is unpaused and then uses the result screen's restart button. Ad
 * availability is switched off to cover both having no video at all and a video that fails after
 * the offer.
 */
using Heyzap;
using UnityEngine;
using Xunit;

public class ContinueTests : GameTest
{
    // Starts a normal round from home with the given best score and waits for play.
    void Play(int best)
    {
        Launch();
        G.Data.bestScore = best;
        Do("click homeUI/playButton");
        Assert.True(RunUntil(() => G.currentState == GameState.Playing, 6));
    }

    // Ends the round through the dead zone with the given score; returns once OnDied has decided.
    static void Die(int score)
    {
        G.Score = score;
        G.PrimarySnake.SetPosition(new Vector3(0f, -8.5f, 0f));
        Assert.True(RunUntil(() => G.currentState == GameState.Died, 1));
        // Left unasserted because either Continue or Result may follow, and each caller checks
        // which one it expects.
        RunUntil(() => G.currentState != GameState.Died, 1);
    }

    static void Restart()
    {
        // Waits out any pause before the restart click.
        RunUntil(() => !G.IsPaused, 2);
        Do("wait 0.3", "click resultUI/restartButton");
        Assert.True(RunUntil(() => G.currentState == GameState.Playing, 5));
    }

    [Fact]
    public void ContinueAfterTheVideoResumesTheRoundAtTheLevelReached()
    {
        Play(100);
        G.SnakeLevel = 4;
        Die(40);
        Assert.Equal(GameState.Continue, G.currentState);
        Do("wait 1", "click continueUI/continueButton", "wait 1");
        // Watching the video pauses the game with a time scale of zero until the video finishes.
        Assert.True(G.IsPaused);
        Assert.Equal(0f, Time.timeScale);

        Assert.True(RunUntil(() => G.currentState == GameState.Ready, 6));
        // During the Ready countdown after continuing, the snake rides on the bar as its child;
        // once play starts it is detached and still has level 4.
        Assert.Equal(G.bar.transform, G.PrimarySnake.transform.parent);
        Assert.True(RunUntil(() => G.currentState == GameState.Playing, 5));
        Assert.True(G.continued);
        Assert.Equal(4, G.SnakeLevel);
        Assert.Null(G.PrimarySnake.transform.parent);

        // Having continued once, the same score now leads straight to the result, and the offer
        // panel stays hidden.
        Die(40);
        Assert.Equal(GameState.Result, G.currentState);
        Assert.Equal(0f, G.ui.continueUI.Alpha);
    }

    [Fact]
    public void ClosingTheOfferOrLettingItRunOutLeadsToTheResult()
    {
        Play(100);
        Die(40);
        Assert.Equal(GameState.Continue, G.currentState);
        Transform close = G.ui.continueUI.closeButton.transform;
        Do("wait 3");
        // The close button stays at scale 0 for the first seconds and is fully shown by 4.8 s.
        Assert.Equal(0f, close.localScale.x);
        Do("wait 1.8");
        Assert.Equal(1f, close.localScale.x);
        Do("click continueUI/closeButton");
        Assert.True(RunUntil(() => G.currentState == GameState.Result, 2));

        Restart();
        Die(40);
        Assert.Equal(GameState.Continue, G.currentState);
        Do("wait 10");
        // After ten seconds the countdown reads 1, and the result follows within 1.5 s more.
        Assert.Equal("1", G.ui.continueUI.continueButton.count.text);
        Assert.True(RunUntil(() => G.currentState == GameState.Result, 1.5f));
    }

    [Fact]
    public void NoVideoOrAScoreOutsideTheRangeGivesTheResult()
    {
        Play(40);
        // Against a best score of 40, scores of 30 and 40 fall outside the range that earns an
        // offer, while 35 earns one below only when a video is available.
        Die(30);
        Assert.Equal(GameState.Result, G.currentState);

        Restart();
        Die(40);
        Assert.Equal(GameState.Result, G.currentState);

        Restart();
        HeyzapAds.Available = false;
        Die(35);
        Assert.Equal(GameState.Result, G.currentState);

        // A video that fails after the offer also ends the round.
        Restart();
        HeyzapAds.Available = true;
        Die(35);
        Assert.Equal(GameState.Continue, G.currentState);
        HeyzapAds.Available = false;
        Do("wait 1", "click continueUI/continueButton");
        Assert.True(RunUntil(() => G.currentState == GameState.Result, 2));
        Assert.False(G.continued);
    }
}
