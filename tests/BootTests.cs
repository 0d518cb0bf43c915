/*
 * Runs the startup scenes through the host: it checks the splash timing, that a key or a left
 * click leaves MainMenu for Bootstrap, and that Bootstrap reaches InterStage after one frame.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests : Play
{
    [Fact]
    public void SplashShowsTheImageThenMenuKeypadEnterAndBootstrapReachInterStage()
    {
        Host.Load("SplashScreen");
        Host.Frame(125);
        Assert.True(Find<SpriteRenderer>("Image").enabled);
        Assert.False(Find<Canvas>("Canvas").enabled);
        Assert.Equal("SplashScreen", Scene);
        Host.Frame(120);
        Assert.Equal("MainMenu", Scene);
        Host.Frame();
        Assert.False(Cursor.visible);
        Tap(KeyCode.KeypadEnter);
        Assert.Equal("Bootstrap", Scene);
        // This is taken before Bootstrap's first frame, so the later Assert.Same shows that the
        // Credits load kept this same Music object and not a new one.
        GameObject music = GameObject.Find("Music");
        Host.Frame();
        Assert.Equal("InterStage", Scene);
        Host.Load("Credits");
        Assert.True(music);
        Assert.Same(music, GameObject.Find("Music"));
    }

    [Fact]
    public void LeftClickAlsoLeavesTheMainMenu()
    {
        Host.Load("MainMenu");
        Host.Frame();
        Tap(KeyCode.Mouse0);
        Assert.Equal("Bootstrap", Scene);
    }
}
