/*
 * Runs the stage editor scene: left clicks place the chosen block in a 7-column grid, Plus keys
 * raise its number, right clicks remove it, and stages are switched, saved to the working folder
 * and reloaded by a fresh run. StartEditor moves the working folder to DataPath so the editor's
 * save file lands there, and Dispose moves it back before the base cleanup. ClickCell turns grid
 * cells into screen points, and Cell and Text read the editor's state to check each action.
 */
using System.IO;
using stageeditor;
using UnityEngine;
using Xunit;

public class StageEditorTests : GameTest
{
    /// <summary>
    /// Taken at construction, before any StartEditor changes the working folder.
    /// </summary>
    readonly string folder = Directory.GetCurrentDirectory();

    static StageBlockHolder Holder
    {
        // Looked up on each use, as each StartEditor builds a new scene.
        get { return Object.FindObjectOfType<StageBlockHolder>(); }
    }

    // The editor reads and writes savedata.data in the working folder: the test's own.
    void StartEditor()
    {
        Directory.SetCurrentDirectory(DataPath);
        Start("StageEditor");
        Do("wait 0.5");
    }

    // Pointer down and up (button 0 left, 1 right) at the centre of grid cell (x, y).
    static void ClickCell(int x, int y, int button = 0)
    {
        // Columns split the width in 7 and rows the height in 12.8 from the top, flipped because
        // screen y grows upward; on 700 by 1280, cell (1, 1) is at 150, 1130.
        ClickAt((x + 0.5f) / 7f * Screen.width, (1f - (y + 0.5f) / 12.8f) * Screen.height, button);
    }

    static void ClickAt(float x, float y, int button = 0)
    {
        // Coordinates are cut to whole pixels; the pointer moves there before pressing and
        // releasing.
        string at = (int)x + " " + (int)y + " " + button;
        Do("move " + (int)x + " " + (int)y, "down " + at, "up " + at);
    }

    static void Choose(ChooserItem item)
    {
        // Chooser items are world objects, so their position is projected to screen pixels.
        Vector3 p = Camera.main.WorldToScreenPoint(item.transform.position);
        ClickAt(p.x, p.y);
    }

    static BlockInfo Cell(int x, int y)
    {
        return Holder.currentStageInfo.blocks[x, y];
    }

    static string Text()
    {
        return Object.FindObjectOfType<StageEditor>().currentStageText.text;
    }

    [Fact]
    public void PlacedItemsAndNumbersAreSavedAndShownByANewRun()
    {
        StartEditor();
        ClickCell(1, 1);
        // Two Plus presses take this square to 7, while the untouched octa below reads 5.
        Do("key Plus", "key Plus");
        Choose(Holder.itemChooser.octa);
        ClickCell(3, 2);
        Do("click nextStageButton");
        // Stages run from 0 to 49, and the next stage holds none of the new blocks.
        Assert.Equal("STAGE : 1/49", Text());
        Assert.Equal(BlockType.None, Cell(1, 1).blockType);
        // Back to stage 0 before saving, so the reload below opens on the edited stage.
        Do("click prevStageButton", "click saveButton");

        StartEditor();
        Assert.Equal("STAGE : 0/49", Text());
        Assert.Equal(BlockType.Square, Cell(1, 1).blockType);
        Assert.Equal(7, Cell(1, 1).num);
        Assert.Equal("7", Cell(1, 1).item.text.text);
        // The block's color is the one its color data gives for its number.
        Assert.Equal(Cell(1, 1).item.blockColorData.GetColor(7), Cell(1, 1).item.BlockColor);
        Assert.Equal(BlockType.Octa, Cell(3, 2).blockType);
        Assert.Equal(5, Cell(3, 2).num);
        Assert.Equal(2, Object.FindObjectsOfType<StageEditorItem>().Length);
        Do("key Escape");
        // Escape quits the editor.
        Assert.True(StandIn.Engine.HasQuit);
    }

    [Fact]
    public void RightClickRemovesStageWrapsAndClicksOutsideTheGridChangeNothing()
    {
        StartEditor();
        ClickCell(2, 4);
        Assert.Equal(BlockType.Square, Cell(2, 4).blockType);
        // Button 1, the right button, removes the block placed just before.
        ClickCell(2, 4, 1);
        Assert.Equal(BlockType.None, Cell(2, 4).blockType);
        Do("wait 0.1");
        // Removed items disappear only after a frame, so the count follows a short wait.
        Assert.Empty(Object.FindObjectsOfType<StageEditorItem>());

        Do("click prevStageButton");
        // Going back from stage 0 wraps to 49, and forward from 49 wraps to 0.
        Assert.Equal("STAGE : 49/49", Text());
        Do("click nextStageButton");
        Assert.Equal("STAGE : 0/49", Text());

        Choose(Holder.itemChooser.coin);
        ClickAt(Screen.width * 0.5f, Screen.height * 0.3f);
        ClickAt(Screen.width * 0.005f, Screen.height * 0.8f);
        // 0.375 of the height is the lower edge of row 7 by ClickCell's formula (1 - 8 / 12.8).
        ClickAt(Screen.width * 0.5f, Screen.height * 0.375f);
        Do("wait 0.1");
        // None of the three clicks above placed an item.
        Assert.Empty(Object.FindObjectsOfType<StageEditorItem>());
        ClickCell(6, 7);
        // The same coin choice does place a block inside the grid.
        Assert.Equal(BlockType.Coin, Cell(6, 7).blockType);
    }

    public override void Dispose()
    {
        // Restored before the base cleanup.
        Directory.SetCurrentDirectory(folder);
        base.Dispose();
    }
}
