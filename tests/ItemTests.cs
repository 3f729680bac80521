/*
 * Tests the quick item menu and the items the bar collects. Play starts the main scene, waits for
 * home with the UI unblocked, sets the coins and starts a round; Release presses and lifts the
 * pointer low on the screen to open the menu; Collect drops an item 2 units above the bar and
 * waits until it is consumed; Place puts a block with a given prefab and life above the bar. The
 * checks cover paying with coins or a video, item durations, shooting blocks, extra snakes, and
 * the round ending only when the last snake falls.
 */
using Heyzap;
using UnityEngine;
using Xunit;

public class ItemTests : GameTest
{
    // From the home screen into a running round, with the given coins.
    void Play(int coins)
    {
        Start("Main");
        Assert.True(RunUntil(() => G != null && G.currentState == GameState.Home && !G.ui.IsBlocked, 2f));
        G.Data.coins = coins;
        Do("click homeUI/playButton");
        Assert.True(RunUntil(() => G.currentState == GameState.Playing, 5f));
    }

    static void Release()
    {
        // The horizontal centre at a fifth of the screen height, using integer division of the
        // screen size.
        string xy = Screen.width / 2 + " " + Screen.height / 5;
        Do("down " + xy, "up " + xy, "wait 0.1");
    }

    // An item of the given type let fall onto the bar from above it.
    static bool Collect(Item.ItemType type)
    {
        Item item = Object.Instantiate(G.itemPrefab).GetComponent<Item>();
        item.itemType = type;
        item.transform.position = G.bar.transform.position + new Vector3(0f, 2f, 0f);
        // A collected item is destroyed, which Unity's null comparison detects.
        return RunUntil(() => item == null, 3f);
    }

    static Block Place(GameObject prefab, float height, int life)
    {
        Block block = Object.Instantiate(prefab).GetComponent<Block>();
        block.transform.position = G.bar.transform.position + new Vector3(0f, height, 0f);
        block.Life = life;
        return block;
    }

    [Fact]
    public void PointerReleaseOpensTheMenuAndCoinsBuyAWideBar()
    {
        Play(50);

        Release();
        Assert.True(G.ui.quickItemUI.Visible);
        // The open menu stops time.
        Assert.Equal(0f, Time.timeScale);

        Do("click quickItemUI/barModeButton", "wait 0.5");
        // The wide bar costs quickItemPrice coins, so 50 coins leave 50 minus that price.
        Assert.Equal(50 - G.balanceData.quickItemPrice, G.Coin);
        Assert.False(G.ui.quickItemUI.Visible);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(G.balanceData.barWideSize, G.bar.Size);
    }

    [Fact]
    public void ItemsCollectedByTheBarTakeEffectForTheirTime()
    {
        Play(0);
        Snake first = G.PrimarySnake;
        first.Status = Snake.SnakeStatus.Freeze;

        Assert.True(Collect(Item.ItemType.Bar));
        // The wide bar lasts between 19.5 and 20.5 s after pickup, then returns to its normal
        // size.
        Do("wait 19.5");
        Assert.Equal(G.balanceData.barWideSize, G.bar.Size);
        Do("wait 1");
        Assert.Equal(G.balanceData.barSize, G.bar.Size);

        Assert.True(Collect(Item.ItemType.Fever));
        // Fever mode ends between 14.8 and 15.1 s after pickup.
        Do("wait 14.8");
        Assert.True(first.FeverMode);
        Do("wait 0.3");
        Assert.False(first.FeverMode);

        // Bullets break an octa block above the bar (a strong block above it takes the rest);
        // the item it drops falls back onto the bar.
        Block octa = Place(G.blockHolder.octaBlockPrefab, 2.5f, 3);
        Place(G.blockHolder.squareBlockPrefab, 4f, 1000);
        Assert.True(Collect(Item.ItemType.Shoot));
        Assert.True(G.bar.ShootMode);
        Assert.True(RunUntil(() => !octa.gameObject.activeSelf, 1f));
        // The broken octa block drops an item, and turning it into a snake item makes its pickup
        // add a second snake.
        Item dropped = Object.FindObjectOfType<Item>();
        dropped.itemType = Item.ItemType.Snake;
        Assert.True(RunUntil(() => dropped == null, 3f));
        Assert.False(G.bar.ShootMode);
        Assert.Equal(2, G.snakes.Count);
        Snake second = G.snakes[1];
        Assert.Equal(Snake.SnakeStatus.Active, second.Status);

        // Losing one of two snakes keeps the round going; only the fall of the last snake ends it.
        second.SetPosition(new Vector3(0f, -8.5f, 0f));
        Do("wait 0.1");
        Assert.Equal(new[] { first }, G.snakes);
        Assert.Equal(GameState.Playing, G.currentState);
        first.SetPosition(new Vector3(0f, -8.5f, 0f));
        Do("wait 0.1");
        Assert.Equal(GameState.Died, G.currentState);
    }

    [Fact]
    public void RewardedVideoPaysWhenCoinsFallShortAndNoVideoMeansNoMenu()
    {
        Play(10);
        G.PrimarySnake.Status = Snake.SnakeStatus.Freeze;
        Release();
        Assert.True(G.ui.quickItemUI.Visible);

        // With 10 coins, short of the price, the button plays a rewarded video instead: fever
        // starts about six seconds later and the coins are untouched.
        Do("click quickItemUI/feverModeButton", "wait 1");
        Assert.False(G.PrimarySnake.FeverMode);
        Do("wait 5.2");
        Assert.True(G.PrimarySnake.FeverMode);
        Assert.False(G.ui.quickItemUI.Visible);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(10, G.Coin);

        // A touch on the play area closes the menu.
        Do("wait 0.5");
        Release();
        Assert.True(G.ui.quickItemUI.Visible);
        Do("click playUI/touchListener", "wait 0.1");
        Assert.False(G.ui.quickItemUI.Visible);
        Assert.Equal(1f, Time.timeScale);

        // So does its close button, and focus lost afterwards pauses the round again.
        Do("wait 0.5");
        Release();
        Do("click quickItemUI/closeButton", "wait 0.1", "focus false");
        Assert.False(G.ui.quickItemUI.Visible);
        Assert.True(G.IsPaused);
        Do("focus true", "click pauseUI/playButton", "wait 0.1");

        // With coins still short and no video available, a release no longer opens the menu.
        HeyzapAds.Available = false;
        Do("wait 0.5");
        Release();
        Assert.False(G.ui.quickItemUI.Visible);
    }
}
