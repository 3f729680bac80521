using System;
using System.Diagnostics;
using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;

public class NormalRoundTests : GameTest
{
    [Fact]
    public void Trace()
    {
        var sw0 = Stopwatch.StartNew();
        Start();
        Console.WriteLine("start " + sw0.ElapsedMilliseconds);
        Do("wait 6");
        Console.WriteLine("launch " + sw0.ElapsedMilliseconds);
        Do("click homeUI/playButton", "wait 4");
        Type w = typeof(Physics2D).Assembly.GetType("UnityEngine.World");
        var objs = (System.Collections.IList)w.GetField("objects", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        var bhs = (System.Collections.IList)w.GetField("behaviours", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        Console.WriteLine("objects " + objs.Count + " behaviours " + bhs.Count);
        var bc = w.GetMethod("Broadcast", BindingFlags.Static | BindingFlags.NonPublic);
        var sim = typeof(Physics2D).GetMethod("Simulate", BindingFlags.Static | BindingFlags.NonPublic);
        var sw = Stopwatch.StartNew();
        for (int i = 0; i < 60; i++) bc.Invoke(null, new object[] { "Update", new object[0] });
        Console.WriteLine("update " + sw.ElapsedMilliseconds); sw.Restart();
        for (int i = 0; i < 60; i++) sim.Invoke(null, new object[] { 0.0f });
        Console.WriteLine("sim " + sw.ElapsedMilliseconds); sw.Restart();
        for (int i = 0; i < 60; i++) Engine.Frame();
        Console.WriteLine("frames " + sw.ElapsedMilliseconds); sw.Restart();
    }
}
