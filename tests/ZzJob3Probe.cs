using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ZzJob3Probe : GameTest
{
    readonly ITestOutputHelper o;
    public ZzJob3Probe(ITestOutputHelper o) { this.o = o; }

    [Fact]
    public void Probe()
    {
        var sw = System.Diagnostics.Stopwatch.StartNew();
        Start("Main");
        float t = 0;
        while (!(G != null && G.currentState == GameState.Home && !G.ui.IsBlocked) && t < 5) { StandIn.Engine.Frame(); t += 1/60f; }
        o.WriteLine($"home at {t} {sw.ElapsedMilliseconds}");
        Do("click homeUI/playButton");
        Assert.True(RunUntil(() => G.currentState == GameState.Playing, 5f));
        o.WriteLine($"play {sw.ElapsedMilliseconds}");
        G.PrimarySnake.Status = Snake.SnakeStatus.Freeze;
        for (int i = 0; i < 5; i++) { Do("wait 1"); o.WriteLine($"f{i} {sw.ElapsedMilliseconds} objs {Object.FindObjectsOfType<Transform>().Length} {G.currentState}"); }
    }
}
