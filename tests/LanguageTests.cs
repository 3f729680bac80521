/*
 * Tests the debug keys and panel on a fixed English locale: switching the language with L, the
 * debug panel's data view, its reset and a hidden gesture, and cycling through the four quality
 * levels. The constructor forces the UI culture, and Dispose restores the culture captured when
 * the test object was built before running the usual cleanup. PlayLabel reads the home screen's
 * play text with its font tag included.
 */
using System.Collections.Generic;
using System.Globalization;
using StandIn;
using TMPro;
using UnityEngine;
using Xunit;

public class LanguageTests : GameTest
{
    /// <summary>
    /// A field initializer runs before the constructor body, so this captures the culture before
    /// the constructor replaces it.
    /// </summary>
    readonly CultureInfo culture = CultureInfo.CurrentUICulture;

    public LanguageTests()
    {
        // The stand-in reads the system language from the machine's locale.
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
    }

    public override void Dispose()
    {
        CultureInfo.CurrentUICulture = culture;
        base.Dispose();
    }

    static string PlayLabel
    {
        get { return Commands.Find("homeUI/playLabel").GetComponent<TextMeshProUGUI>().text; }
    }

    [Fact]
    public void KeyLSwitchesTheHomeLabelToKoreanAndTheChoiceIsKept()
    {
        Launch();
        // The label text carries a font tag, so changing the language also switches the font.
        Assert.Equal("<font=\"LiberationSans SDF\">PLAY</font>", PlayLabel);
        Do("key L");

        Assert.Equal("<font=\"NanumGothic SDF\">플레이</font>", PlayLabel);
        Assert.Equal("NanumGothic SDF", G.ui.homeUI.bestScore.font.name);

        // The language choice is saved on quit and read back on the next launch.
        Do("quit");
        Assert.Equal(GameLanguage.Korean, Saved().language);
        Launch();
        Assert.Equal(GameLanguage.Korean, G.Language);
        Assert.Equal("<font=\"NanumGothic SDF\">플레이</font>", PlayLabel);
    }

    [Fact]
    public void DebugPanelShowsGameDataAndItsResetWipesThePlayerData()
    {
        Launch();
        G.Data.playCount = 7;
        G.Data.coins = 300;
        G.dataManager.SavePlayerData();
        Do("key D");
        Assert.Contains("Show GameData", GUILayout.Shown);

        Do("gui Show GameData", "wait 0.1");
        // The panel lists the values just saved, each as a "label : value" line.
        Assert.Contains("Play Count : 7", GUILayout.Shown);
        Assert.Contains("No Ads : False", GUILayout.Shown);

        Do("gui Close Debug", "wait 0.1");
        Assert.Empty(GUILayout.Shown);

        // The hidden gesture: left edge mid-height, up to the top left, release at the top right.
        float w = Screen.width, h = Screen.height;
        Do($"down {w * 0.05f} {h * 0.5f}", $"move {w * 0.05f} {h * 0.95f}", $"up {w * 0.95f} {h * 0.95f}", "wait 0.1");
        Assert.Contains("Show GameData", GUILayout.Shown);
        Do("gui Close Debug");

        // Reset asks for confirmation, and answering YES wipes the saved data and quits.
        Do("key D", "gui Reset", "answer YES");
        Assert.True(Engine.HasQuit);
        Assert.Equal(0, (int)Saved().playCount);
        Assert.Equal(0, (int)Saved().coins);
        Assert.Equal(string.Empty, Saved().firstPlayedDate);
    }

    [Fact]
    public void QualityButtonCyclesTheFourLevelsAndForcedResolutionsScaleTheScreen()
    {
        Launch();
        Dictionary<GameQuality, int> heights = new Dictionary<GameQuality, int>
        {
            { GameQuality.Best, 1920 }, { GameQuality.Medium, 1600 }, { GameQuality.Low, 1280 }, { GameQuality.Lowest, 960 }
        };
        GameQuality[] order = { GameQuality.Best, GameQuality.Medium, GameQuality.Low, GameQuality.Lowest };
        Do("key D");
        for (int i = 0; i < 4; i++)
        {
            GameQuality current = G.qualityManager.CurrentQuality;
            Assert.Equal(heights[current], Screen.height);
            Do("gui " + current, "wait 0.1");
            // Indexes order by the current quality's integer value plus one, wrapping around after
            // the fourth level.
            GameQuality next = order[((int)current + 1) % 4];
            Assert.Equal(next, G.qualityManager.CurrentQuality);
            Assert.Equal(heights[next], Screen.height);
            // The width keeps the 1080:1920 ratio; at a height of 1280, for example, 1280 * 1080 /
            // 1920 = 720.
            Assert.Equal(heights[next] * 1080 / 1920, Screen.width);
        }
    }
}
