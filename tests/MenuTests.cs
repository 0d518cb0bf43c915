/*
 * Checks the menus and saved progress: GameController's NextLevel and its one-int save file, the
 * InterStage pointer, the options screen with its camera ratio, the credits timer and the
 * console's commands. The tests drive input with Tap, Hold and Host.Submit, then read the scene
 * name, components and the save at SavePath.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// It is looked up again on each use, since the tests load scenes between reads and expect a
    /// single kept GameController.
    /// </summary>
    static GameController Gc => GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

    void WriteSave(int nextLevel)
    {
        using (BinaryWriter writer = new BinaryWriter(File.Create(SavePath))) writer.Write(nextLevel);
    }

    [Fact]
    public void ProgressStartsAtTheFirstLevelListsTheScenesAndStaysOneKeptObject()
    {
        Boot();
        // With no save, NextLevel starts at 4; the next test shows a saved 5 leading a click on to
        // Level2.
        Assert.Equal(4, Gc.NextLevel);
        Assert.Equal(SceneBuilder.BuildList, Gc.Scenes);
        Host.Load("Credits");
        Host.Frame();
        Assert.Single(Host.Objects, o => o.GetComponent<GameController>() != null);
        Host.Load("Bootstrap");
        Host.Frame();
        Assert.Single(Host.Objects, o => o.GetComponent<GameController>() != null);
        Gc.NextLevel = 7;
        Gc.Save();
        using (BinaryReader reader = new BinaryReader(File.OpenRead(SavePath))) Assert.Equal(7, reader.ReadInt32());
    }

    [Fact]
    public void ASecondStartContinuesAtTheSavedLevel()
    {
        WriteSave(5);
        Boot();
        Assert.Equal(5, Gc.NextLevel);
        Tap(KeyCode.Mouse0);
        Assert.Equal("Level2", Scene);
    }

    [Fact]
    public void InterStageMovesWithinItsFiveEntriesAndThePointerFollows()
    {
        Boot();
        InterStageSelection menu = Find<InterStageSelection>("Pointer");
        Tap(KeyCode.W);
        Assert.Equal(0, menu.selection);
        Tap(KeyCode.S);
        Assert.Equal(1, menu.selection);
        // The pointer's y falls by one per entry: selection 1 sits at y 1 and selection 4 at y -2,
        // and moves stop at the first and fifth entries.
        Assert.Equal(new Vector3(1, 1, 0), menu.transform.position);
        for (int i = 0; i < 5; i++) Tap(KeyCode.DownArrow);
        Assert.Equal(4, menu.selection);
        Assert.Equal(new Vector3(1, -2, 0), menu.transform.position);
        Tap(KeyCode.UpArrow);
        Assert.Equal(3, menu.selection);
    }

    [Theory]
    [InlineData(1, "Level1")]
    [InlineData(3, "OptionsMenu")]
    [InlineData(4, "Credits")]
    public void InterStageEntriesLoadTheirScenes(int downs, string scene)
    {
        WriteSave(5);
        Boot();
        for (int i = 0; i < downs; i++) Tap(KeyCode.S);
        Hold(1, KeyCode.JoystickButton0);
        Assert.Equal(scene, Scene);
        // New game goes through Delete, which removes the save.
        Assert.Equal(downs != 1, File.Exists(SavePath));
    }

    [Fact]
    public void SaveAndQuitQuits()
    {
        Boot();
        Tap(KeyCode.S);
        Tap(KeyCode.S);
        // Two downs select the third entry, which quits.
        Tap(KeyCode.Mouse0);
        Assert.True(Host.Quitting);
    }

    [Fact]
    public void OptionsSetTheResolutionFitTheCameraAndToggleFullScreenAndMute()
    {
        Host.Load("OptionsMenu");
        Host.Frame();
        Camera camera = Camera.main;
        Assert.Equal(new Rect(0, 0, 1, 1), camera.rect);
        Tap(KeyCode.Mouse0);
        Assert.Equal((800, 600), (Screen.width, Screen.height));
        // Both this test and RatioPillarboxesAWideScreen fit a 16:9 view: 800 by 600 keeps
        // (4/3)/(16/9) = 0.75 of the height, and 2560 by 1080 keeps (16/9)/(64/27) = 0.75 of the
        // width, with the remaining 0.25 split as 0.125 on each side.
        Assert.Equal(new Rect(0, 0.125f, 1, 0.75f), camera.rect);
        for (int i = 0; i < 4; i++) Tap(KeyCode.S);
        Tap(KeyCode.Mouse0);
        Assert.False(Screen.fullScreen);
        Assert.Equal(800, Screen.width);
        Assert.Equal("Full Screen: NO", Find<Text>("Full Screen").text);
        Assert.Equal("Muted: NO", Find<Text>("Muted").text);
        Tap(KeyCode.S);
        Tap(KeyCode.Mouse0);
        Assert.Equal("Muted: YES", Find<Text>("Muted").text);
        Tap(KeyCode.S);
        // Six downs in all still give 5, so the options pointer stops at its sixth entry, the
        // muting one.
        Assert.Equal(5, Find<Options>("Pointer").selection);
        Tap(KeyCode.Escape);
        Assert.Equal("InterStage", Scene);
    }

    [Fact]
    public void RatioPillarboxesAWideScreen()
    {
        Host.Load("OptionsMenu");
        Ratio ratio = Camera.main.GetComponent<Ratio>();
        ratio.Reload(2560, 1080);
        ratio.SetCamera();
        Assert.Equal(0.75f, Camera.main.rect.width, 3);
        Assert.Equal(0.125f, Camera.main.rect.x, 3);
    }

    [Fact]
    public void CreditsGoBackAfterTheirTimeOrAtAnyKey()
    {
        Host.Load("Credits");
        Host.Frame(290);
        // The credits return to InterStage somewhere between frame 291 and frame 305.
        Assert.Equal("Credits", Scene);
        Host.Frame(15);
        Assert.Equal("InterStage", Scene);
        Host.Load("Credits");
        Tap(KeyCode.Q);
        Assert.Equal("InterStage", Scene);
    }

    [Fact]
    public void ConsoleOpensBesideTheCameraAndRunsItsCommands()
    {
        Boot();
        ConsoleController console = Find<ConsoleController>("Console");
        Tap(KeyCode.Delete);
        Assert.True(console.GetComponent<Canvas>().enabled);
        Assert.True(Cursor.visible);
        // Opening puts the console at (-1, -1, 90) and shows the cursor that the main menu hid.
        Assert.Equal(new Vector3(-1, -1, 90), console.transform.position);
        Host.Submit(console.CommandText, "Delete saves");
        // With no save file, the command only reports that none was found.
        Assert.EndsWith("Can't find any data file", console.Text.text);
        Gc.Save();
        Host.Submit(console.CommandText, "Delete saves");
        Assert.False(File.Exists(SavePath));
        Host.Frame();
        Assert.Equal("InterStage", Scene);
        Host.Load("Credits");
        Host.Submit(console.CommandText, "Reload");
        Host.Frame();
        Assert.Equal("InterStage", Scene);
        Host.Submit(console.CommandText, "");
        Assert.EndsWith("Can't understand ", console.Text.text);
        Tap(KeyCode.Delete);
        Assert.False(console.GetComponent<Canvas>().enabled);
        // The console canvas is hidden again, yet a submitted Quit still quits.
        Host.Submit(console.CommandText, "Quit");
        Assert.True(Host.Quitting);
    }

    [Fact]
    public void MenuButtonShowsTheCanvas()
    {
        Host.Load("MainMenu");
        Assert.True(Host.Click(GameObject.Find("MenuButton")));
        Assert.True(Find<Canvas>("MenuCanvas").enabled);
    }
}
