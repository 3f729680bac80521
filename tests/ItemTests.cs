using Heyzap;
using UnityEngine;
using Xunit;

public class ItemTests : GameTest
{
    // From the home screen into a running round, with the given coins.
    void Play(int coins)
    {
        Launch();
        G.Data.coins = coins;
        Do("click homeUI/playButton");
        Assert.True(RunUntil(() => G.currentState == GameState.Playing, 5f));
    }

    static void Release()
    {
        string xy = Screen.width / 2 + " " + Screen.height / 5;
        Do("down " + xy, "up " + xy, "wait 0.1");
    }

    // An item of the given type let fall onto the bar from above it.
    static bool Collect(Item.ItemType type)
    {
        Item item = Object.Instantiate(G.itemPrefab).GetComponent<Item>();
        item.itemType = type;
        item.transform.position = G.bar.transform.position + new Vector3(0f, 2f, 0f);
        return RunUntil(() => item == null, 3f);
    }

    [Fact]
    public void PointerReleaseOpensTheMenuAndCoinsBuyAWideBar()
    {
        Play(50);

        Release();
        Assert.True(G.ui.quickItemUI.Visible);
        Assert.Equal(0f, Time.timeScale);

        Do("click quickItemUI/barModeButton", "wait 0.5");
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
        Do("wait 0.5");
        Assert.Equal(G.balanceData.barWideSize, G.bar.Size);
        Do("wait 20");
        Assert.Equal(G.balanceData.barSize, G.bar.Size);

        Assert.True(Collect(Item.ItemType.Fever));
        Assert.True(first.FeverMode);
        Do("wait 15.1");
        Assert.False(first.FeverMode);

        // Bullets from the bar break an octa block above it, which drops an item.
        Block block = Object.Instantiate(G.blockHolder.octaBlockPrefab).GetComponent<Block>();
        block.transform.position = G.bar.transform.position + new Vector3(0f, 4f, 0f);
        block.Life = 3;
        Assert.True(Collect(Item.ItemType.Shoot));
        Assert.True(G.bar.ShootMode);
        Assert.True(RunUntil(() => Object.FindObjectOfType<Bullet>() != null, 0.2f));
        Assert.True(RunUntil(() => !block.gameObject.activeSelf, 1f));
        Assert.NotNull(Object.FindObjectOfType<Item>());

        Assert.True(Collect(Item.ItemType.Snake));
        Assert.Equal(2, G.snakes.Count);
        Snake second = G.snakes[1];
        Assert.Equal(Snake.SnakeStatus.Active, second.Status);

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
        Release();
        Assert.True(G.ui.quickItemUI.Visible);

        Do("click quickItemUI/feverModeButton", "wait 1");
        Assert.False(G.PrimarySnake.FeverMode);
        Do("wait 5", "wait 0.2");
        Assert.True(G.PrimarySnake.FeverMode);
        Assert.False(G.ui.quickItemUI.Visible);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(10, G.Coin);

        HeyzapAds.Available = false;
        Do("wait 0.5");
        Release();
        Assert.False(G.ui.quickItemUI.Visible);
    }
}
