/*
 * Exercises challenge mode: the unlocked flag and cleared count written into saved prefs before
 * launch, the tile icons they produce, starting only the active challenge, winning through an
 * upgrade, losing in the dead zone, retrying and moving on to the next challenge. LaunchUnlocked
 * writes the saved data, launches and opens the challenge list, and Tile reads a tile's component
 * by its clone index so its icons can be checked. Coins, cleared counts and result texts are read
 * both from the live game and from what was saved.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Heyzap;
using StandIn;
using UnityEngine;
using Xunit;

public class ChallengeTests : GameTest
{
    // Launches with challenges unlocked and the given number cleared in the saved data.
    void LaunchUnlocked(int cleared)
    {
        // Resets the engine onto this test's data folder so that the prefs written next are the
        // ones the following launch reads.
        Engine.Reset(DataPath);
        ObscuredPrefs.SetString("PlayerData", JsonUtility.ToJson(new PlayerData { challengeUnlocked = true, challengeCleared = cleared }));
        Launch();
        Do("click homeUI/challengeButton", "wait 1");
    }

    ChallengeItem Tile(int index)
    {
        // Tiles are instantiated clones, and the #index suffix picks the n-th one, so index 0 is
        // the first challenge.
        return Commands.Find("challengeItemHolder/ChallengeItem(Clone)#" + index).GetComponent<ChallengeItem>();
    }

    [Fact]
    public void ActiveChallengeReachesItsGoalThroughUpgradesAndPaysTheBonus()
    {
        LaunchUnlocked(0);
        ChallengeDataItem challenge = G.challengeData.items[0];
        // Coins before the win, used to show that the bonus arrives only after a further second.
        int coins = G.Data.coins;

        Do("click challengeItemHolder/ChallengeItem(Clone)#0", "wait 2");
        Assert.Equal(GameMode.Challenge, G.currentMode);
        Assert.EndsWith("x" + challenge.goalLevel, G.ui.playUI.goal.text);
        Assert.True(RunUntil(() => G.currentState == GameState.Playing, 3f));
        Assert.Equal(challenge.startLevel, G.SnakeLevel);

        // An upgrade worth the rest of the way, right in the snake's way.
        Upgrade upgrade = Object.Instantiate(G.blockHolder.upgradePrefab).GetComponent<Upgrade>();
        // The upgrade's level is the gap between the start and goal levels, so collecting it takes
        // the snake exactly to the goal.
        upgrade.Level = challenge.goalLevel - challenge.startLevel;
        // Placed 0.3 velocity units ahead along the snake's motion, so the snake runs into it
        // almost at once.
        upgrade.transform.position = G.PrimarySnake.transform.position + (Vector3)G.PrimarySnake.Velocity * 0.3f;
        Assert.True(RunUntil(() => G.ui.playUI.success.gameObject.activeSelf, 1f));
        // Reaching the goal ends the round through the Died state, as a loss does, before the
        // result is shown.
        Assert.Equal(GameState.Died, G.currentState);

        Assert.True(RunUntil(() => G.currentState == GameState.Result, 2.5f));
        Assert.True(G.ui.resultUI.successText.gameObject.activeSelf);
        Assert.Equal("x" + challenge.goalLevel, G.ui.resultUI.snakeDisplayer.levelText.text);
        Assert.Equal(1, (int)Saved().challengeCleared);
        // The cleared count is saved at once, but the coin balance changes only after a delay,
        // which is checked next.
        Assert.Equal(coins, (int)G.Data.coins);
        Do("wait 1");
        Assert.Equal(coins + challenge.bonusPrice, (int)G.Data.coins);

        // "Next" plays the following challenge.
        Do("click resultUI/playButton", "wait 1");
        Assert.Same(G.challengeData.items[1], G.challengeDataItem);
        Assert.Equal(GameMode.Challenge, G.currentMode);
    }

    [Fact]
    public void TilesFollowClearedCountOnlyActiveStartsAndFallingShortFails()
    {
        LaunchUnlocked(1);
        // With one challenge cleared, tile 0 shows as cleared, tile 1 as active and tile 2 as
        // locked.
        Assert.True(Tile(0).clearedIcon.gameObject.activeSelf);
        Assert.True(Tile(1).activeIcon.gameObject.activeSelf);
        Assert.True(Tile(2).lockedIcon.gameObject.activeSelf);
        Assert.False(Tile(0).lockedIcon.gameObject.activeSelf || Tile(1).lockedIcon.gameObject.activeSelf);
        Assert.Equal("x" + G.challengeData.items[1].startLevel, G.ui.challengeUI.snakeDisplayer.levelText.text);

        // Clicking a locked tile and then a cleared one starts nothing: the game stays at home
        // with no challenge chosen.
        Do("click challengeItemHolder/ChallengeItem(Clone)#2", "click challengeItemHolder/ChallengeItem(Clone)#0", "wait 1");
        Assert.Equal(GameState.Home, G.currentState);
        Assert.Null(G.challengeDataItem);

        HeyzapAds.Available = false;
        Do("click challengeItemHolder/ChallengeItem(Clone)#1");
        Assert.True(RunUntil(() => G.currentState == GameState.Playing, 5f));
        Assert.Same(G.challengeData.items[1], G.challengeDataItem);
        // Placing the snake low and heading down sends it into the dead zone, so the challenge is
        // failed.
        G.PrimarySnake.SetPosition(new Vector3(3f, -7f, 0f));
        G.PrimarySnake.Velocity = new Vector2(0f, -1f);
        Assert.True(RunUntil(() => G.currentState == GameState.Result, 2f));
        Assert.True(G.ui.resultUI.failedText.gameObject.activeSelf);
        Assert.True(G.ui.resultUI.restartButton.gameObject.activeSelf);
        Assert.False(G.ui.resultUI.successText.gameObject.activeSelf);
        // A failed challenge ends in a result with a retry button, and the saved cleared count
        // stays at one.
        Assert.Equal(1, (int)Saved().challengeCleared);

        // Retry plays the same challenge again.
        Do("wait 0.5", "click resultUI/restartButton", "wait 1");
        Assert.Equal(GameState.Ready, G.currentState);
        Assert.EndsWith("x" + G.challengeData.items[1].goalLevel, G.ui.playUI.goal.text);

        // With every challenge cleared the list still opens, on the last one's start level.
        LaunchUnlocked(20);
        // With all 20 cleared, the counter reads 20/20 and the displayed start level is that of
        // item 19, the last.
        Assert.Equal("20/20", G.ui.challengeUI.stageText.text);
        Assert.Equal("x" + G.challengeData.items[19].startLevel, G.ui.challengeUI.snakeDisplayer.levelText.text);
    }
}
