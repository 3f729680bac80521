using UnityEngine;
using Xunit;

public class NormalRoundTests : GameTest
{
    // Launches, clicks Play and waits for the snake to be launched.
    void Play()
    {
        Launch();
        Do("click homeUI/playButton");
        Assert.True(RunUntil(() => G.currentState == GameState.Playing, 5f));
    }

    static Block Place(Vector3 position, int life)
    {
        Block block = Object.Instantiate(G.blockHolder.squareBlockPrefab).GetComponent<Block>();
        block.transform.position = position;
        block.Life = life;
        return block;
    }

    [Fact]
    public void PlayRunsARoundFromTheCountdownToTheSavedResult()
    {
        Launch();
        Do("click homeUI/playButton", "wait 1");
        Assert.Equal(GameState.Ready, G.currentState);
        Assert.Equal("3", G.ui.playUI.count.text);

        // A block in the launch path, high enough that the bounced snake misses the still bar.
        Block block = Place(G.bar.transform.position + new Vector3(-0.7f, 5.7f), 1);
        Assert.True(RunUntil(() => G.currentState == GameState.Playing, 4f));
        Vector3 launched = G.PrimarySnake.transform.position;
        Do("wait 0.2");
        Assert.True(G.PrimarySnake.transform.position.y > launched.y);

        Assert.True(RunUntil(() => G.currentState == GameState.Result, 10f));
        Assert.False(block.gameObject.activeSelf);
        Assert.True(G.BreakedBlock >= 1);
        Assert.Equal(G.BreakedBlock, G.Score);
        Assert.Equal(G.Score.ToString(), G.ui.resultUI.currentScore.text);
        Assert.Equal(G.Score, (int)Saved().bestScore);
        Assert.Equal(1, (int)Saved().playCount);
    }

    [Fact]
    public void BlocksLoseTheSnakesLevelAndEveryTenthBreakPaysCoins()
    {
        Play();

        // Coins: the 1st and the 11th broken block pay one, the 21st two with no-ads.
        int coins = G.Coin;
        int[] paid = new int[21];
        for (int i = 0; i < 21; i++)
        {
            G.Data.noads = i == 20;
            Place(Vector3.zero, 1).Hit(Vector2.zero, Vector3.zero);
            paid[i] = G.Coin - coins;
            coins = G.Coin;
        }
        Assert.Equal(21, G.BreakedBlock);
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 2 }, paid);

        // A weaker block breaks in one contact and the snake goes on as before.
        G.SnakeLevel = 3;
        Snake snake = G.PrimarySnake;
        snake.SetPosition(new Vector3(0f, -3f));
        snake.Velocity = Vector2.up;
        Block weak = Place(new Vector3(0f, -1f), 2);
        Assert.True(RunUntil(() => !weak.gameObject.activeSelf, 1f));
        Assert.Equal(0, weak.Life);
        Assert.True(RunUntil(() => snake.transform.position.y > -1f, 0.5f));
        Assert.Equal(Snake.SnakeStatus.Active, snake.Status);
        Assert.Equal(Vector2.up, snake.Velocity);

        // A block with at least the snake's level in life loses exactly that level and bounces it.
        Block strong = Place(snake.transform.position + new Vector3(0f, 1.5f), 5);
        Assert.True(RunUntil(() => snake.Velocity.y < 0f, 1f));
        Do("wait 0.3");
        Assert.Equal(2, strong.Life);
        Assert.True(strong.gameObject.activeSelf);
    }

    [Fact]
    public void ASnakeThatResumesIntoAWallAfterBreakingABlockStaysInTheField()
    {
        Play();
        G.SnakeLevel = 3;
        Snake snake = G.PrimarySnake;

        // It touches the top wall and a weaker block in one step; the break gives back its upward velocity.
        snake.SetPosition(new Vector3(-4.9f, 9.3f));
        snake.Velocity = Vector2.up;
        Block weak = Place(new Vector3(-4f, 9.3f), 1);
        Do("wait 0.5");
        Assert.False(weak.gameObject.activeSelf);
        Assert.InRange(snake.transform.position.x, -5.4f, 5.4f);
        Assert.InRange(snake.transform.position.y, -10f, 9.6f);
    }

    [Fact]
    public void DraggingMovesTheBarOneAndAHalfTimesThePointerWithinTheWalls()
    {
        Launch();
        Do("click homeUI/playButton", "wait 1");
        Camera camera = G.gameCamera.CameraComponent;
        float unit = Screen.width / (2f * camera.orthographicSize * camera.aspect);
        float x = Screen.width / 2f, y = Screen.height / 4f;
        float limit = 5.4f - G.bar.Size / 2f;

        Do($"down {x} {y}", $"move {x + unit} {y}", "wait 0.2");
        Assert.Equal(1.5f, G.bar.X, 2);
        Do($"move {x + 5 * unit} {y}", "wait 0.2");
        Assert.Equal(limit, G.bar.X, 2);
        Do($"move {x - 5 * unit} {y}", "wait 0.3");
        Assert.Equal(-limit, G.bar.X, 2);
        Do($"up {x - 5 * unit} {y}");
    }
}
