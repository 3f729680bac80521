/*
 * Checks that block colours blend linearly between level stops and stay the same from some level
 * onward.
 */
using UnityEngine;
using Xunit;

public class BlockColorDataTests
{
    [Fact]
    public void InterpolatesBetweenStopsAndKeepsTheLastColourPastThem()
    {
        BlockColorData data = ScriptableObject.CreateInstance<BlockColorData>();
        data.colorSet = new[]
        {
            new BlockColorSet { level = 0, color = Color.black },
            new BlockColorSet { level = 10, color = Color.white }
        };

        // Level 5 is halfway from level 0 to level 10, so the red channel of a black-to-white
        // blend is 0.5, checked to three decimals.
        Assert.Equal(0.5f, data.GetColor(5).r, 3);
        Assert.Equal(data.GetColor(9), data.GetColor(40));
    }
}
