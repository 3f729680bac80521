// Stand-in for the UnbiasedTime plug-in: the wall-clock time taken at start (and at each reset)
// plus the simulated unscaled time since, so waits in the simulation move it.
using System;
using UnityEngine;

public class UnbiasedTime
{
    private static DateTime start = DateTime.Now;

    static UnbiasedTime()
    {
        StandIn.Engine.Resetting += () => start = DateTime.Now;
    }

    public static UnbiasedTime Instance { get; } = new UnbiasedTime();

    public DateTime Now() => start.AddSeconds(Time.unscaledTime);
}
