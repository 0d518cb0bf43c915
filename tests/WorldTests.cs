/*
 * Checks Level2's puzzles, pickups, signs, notes, UI and effects, plus the editor tools, all in a
 * freshly booted level. Most tests move the player by placing him at a fixed x and running a
 * frame, then tap or hold keys and step frames before reading the objects' state. The editor test
 * also starts a real external shell script and waits on a marker file it creates in the test's
 * save folder.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : Play
{
    public WorldTests()
    {
        Level("Level2");
    }

    static void PlacePlayer(float x)
    {
        // Placing the player directly skips walking; the frame that follows lets triggers at the
        // new spot register before the next key press.
        Player.transform.position = new Vector3(x, 0, 0);
        Host.Frame();
    }

    [Fact]
    public void QOnASwitchTogglesItsDoorAndSwitchTwoWorksOnlyWhileDoorOneIsClosed()
    {
        DoorPuzzleController puzzle = Find<DoorPuzzleController>("Puzzle");
        // x 13.5 stands on switch 1 and x 12 on switch 2; 120 frames give door 1 time to slide
        // down to y -1.
        PlacePlayer(13.5f);
        Tap(KeyCode.Q);
        Host.Frame(120);
        Assert.Equal(-1f, puzzle.door1.transform.position.y, 1);
        PlacePlayer(12);
        // Switch 2 is tapped while door 1 is open, so it must not open door 2.
        Tap(KeyCode.Q);
        Assert.False(puzzle.door2Opened);
        PlacePlayer(13.5f);
        Tap(KeyCode.Q);
        Host.Frame(120);
        // The second tap on switch 1 closes door 1 again, which lets switch 2 work.
        Assert.Equal(0f, puzzle.door1.transform.position.y, 1);
        // Solved as a player walks it: switch 2, switch 1, then through both doors.
        PlacePlayer(12);
        Tap(KeyCode.Q);
        Hold(45, KeyCode.D);
        Tap(KeyCode.Q);
        Hold(200, KeyCode.D);
        Assert.Equal(-1f, puzzle.door2.transform.position.y, 1);
        Assert.True(Player.transform.position.x > 17);
    }

    [Fact]
    public void AKeyIsPickedUpAndSpentOnTheKeyDoorWhichOpens()
    {
        KeyDoorController door = Find<KeyDoorController>("KeyDoor");
        InventoryController inventory = Player.GetComponent<InventoryController>();
        PlacePlayer(20);
        // From x 20 without the key, walking right leaves the door closed.
        Hold(30, KeyCode.D);
        Assert.False(door.opened);
        PlacePlayer(18.5f);
        // At x 18.5 the player walks over the key, which leaves the scene and goes into the
        // inventory.
        Hold(10, KeyCode.D);
        Assert.True(inventory.haveKey);
        Assert.Null(GameObject.Find("Key"));
        // Walking on into the key door spends the key and opens it; 120 frames later the door has
        // slid to y -1.
        Hold(60, KeyCode.D);
        Assert.False(inventory.haveKey);
        Assert.True(door.opened);
        Host.Frame(120);
        Assert.Equal(-1f, door.transform.position.y, 1);
    }

    [Fact]
    public void ASignShowsItsMessageInAGrowingBoxAndHidesItWhenLeft()
    {
        SignController sign = Find<SignController>("Sign");
        // Seventy-five frames of walking right reach the sign; its text shows at once and the box
        // grows to full scale over the next 25 frames.
        Hold(75, KeyCode.D);
        Assert.Equal("Hold Keypad4 to slow time down. R rewinds it, E opens a portal.", sign.guiText.text);
        Assert.True(sign.guiText.enabled);
        Host.Frame(25);
        Assert.True(sign.bgDialogue.deployed);
        Assert.True(sign.bgDialogue.bgImage.transform.localScale.x >= 1f);
        // At x 0 the player is out of the sign's reach, so box and text hide.
        PlacePlayer(0);
        Host.Frame(25);
        Assert.False(sign.bgDialogue.deployed);
        Assert.False(sign.guiText.enabled);
        Assert.False(sign.bgDialogue.bgImage.enabled);
        // Left while growing, the box retires; entered while retiring, it grows again.
        PlacePlayer(3);
        // Leaving after only five frames of growth makes the box shrink away to hidden.
        Host.Frame(5);
        PlacePlayer(0);
        Host.Frame(25);
        Assert.False(sign.bgDialogue.bgImage.enabled);
        PlacePlayer(3);
        Host.Frame(25);
        // Entering again after five frames of shrinking makes it grow back to full scale.
        PlacePlayer(0);
        Host.Frame(5);
        PlacePlayer(3);
        Host.Frame(25);
        Assert.True(sign.bgDialogue.bgImage.transform.localScale.x >= 1f);
    }

    [Fact]
    public void AMessageIdThatIsNotThereKeepsTheText()
    {
        // Message id "9" is absent from the messages, so after a frame the preset text is still
        // there.
        XMLcontroller xml = SceneBuilder.Sign(-8, "9").GetComponent<XMLcontroller>();
        xml.Text = "unchanged";
        Host.Frame();
        Assert.Equal("unchanged", xml.Text);
    }

    [Fact]
    public void QInANoteOpensItHoldingThePlayerAndStoppingTimeAndQAgainClosesIt()
    {
        Canvas reader = Find<Canvas>("TextReader");
        // A second note far away at x -8 must not replace the text of the note the player enters.
        SceneBuilder.Trigger("Note2", new Vector2(-8, 0), new Vector2(0.5f, 0.5f)).AddComponent<NotesController>().note = new TextAsset("Another note.");
        PlacePlayer(4);
        // At x 4 the player is not in a note, so Q opens nothing.
        Tap(KeyCode.Q);
        Assert.False(reader.enabled);
        PlacePlayer(6);
        // At x 6, D and Q together open the note; from then on holding D no longer moves the
        // player and time is stopped.
        Hold(2, KeyCode.D, KeyCode.Q);
        float x = Player.transform.position.x;
        Hold(30, KeyCode.D);
        Assert.Equal(x, Player.transform.position.x);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(reader.enabled);
        Assert.Equal("The key opens the door past the switches.", Find<Text>("NoteText").text);
        Tap(KeyCode.Q);
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(reader.enabled);
    }

    [Fact]
    public void AReaderShowsTheNoteItIsGiven()
    {
        // A reader built by hand with a given note shows that note's text after one frame.
        TextReaderController reader = SceneBuilder.Add<TextReaderController>("Reader");
        reader.note = new TextAsset("Given.");
        reader.gameObject.AddComponent<Canvas>();
        reader.uiText = SceneBuilder.Add<Text>("ReaderText");
        Host.Frame();
        Assert.Equal("Given.", reader.uiText.text);
    }

    [Fact]
    public void WithTheNoteClosedPHoldsThePlayer()
    {
        // With no note open, P alone pauses and freezes the player.
        PlacePlayer(2);
        Tap(KeyCode.P);
        float x = Player.transform.position.x;
        Hold(30, KeyCode.D);
        Assert.Equal(x, Player.transform.position.x);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void TheTypewriterTypesTheWholeInputOneCharacterAFrame()
    {
        Text output = Find<Text>("TypeWriterOutput");
        int frames = 0;
        // Frames are counted until the first character appears, capped at 700; it appears about
        // 600 frames in.
        for (; frames < 700 && output.text == ""; frames++) Host.Frame();
        Assert.InRange(frames, 595, 605);
        Assert.Equal("R", output.text);
        Host.Frame();
        Assert.Equal("Re", output.text);
        Host.Frame(20);
        // After "Re", twenty more frames are more than the remaining 13 characters, so the whole
        // 15-character line is typed out.
        Assert.Equal("Read the notes.", output.text);
    }

    [Fact]
    public void TheHoverBobsAndItsParticlesEmitOnlyWithThePlayerNear()
    {
        FXAndHover hover = Find<FXAndHover>("Hover");
        ParticleSystem particles = hover.GetComponent<ParticleSystem>();
        // After 70 frames the hover is heading down and sits between 1.4 and 1.51; particles emit
        // only while the player is near at x 9.
        Host.Frame(70);
        Assert.Equal(-1, hover.direction);
        Assert.InRange(hover.transform.position.y, 1.4f, 1.51f);
        Assert.False(particles.emission.enabled);
        PlacePlayer(9);
        Assert.True(particles.emission.enabled);
        Host.Frame(70);
        Assert.Equal(1, hover.direction);
        PlacePlayer(0);
        Assert.False(particles.emission.enabled);
    }

    [Fact]
    public void TheWaterTexturesScrollWithTime()
    {
        Host.Frame(120);
        Material water = Find<offsetTexture>("Water").rend;
        // After 120 frames both the main and mask textures are offset by about 1 in y, scrolled
        // together.
        Assert.Equal(1f, water.GetTextureOffset("_MainTex").y, 1);
        Assert.Equal(water.GetTextureOffset("_MainTex"), water.GetTextureOffset("_MaskTex"));
    }

    [Fact]
    public void EveryFrameGoesThroughTheCamerasFilters()
    {
        Host.Frame();
        // One frame records three filter passes in the order VHS, CRT, Scanlines, and the last
        // pass has a source image.
        Assert.Equal(3, Host.Rendered.Count);
        Assert.Equal(Camera.main.GetComponent<VHS>().material, Host.Rendered[0].material);
        Assert.Equal(Camera.main.GetComponent<CRT>().material, Host.Rendered[1].material);
        Assert.Equal(Camera.main.GetComponent<Scanlines>().material, Host.Rendered[2].material);
        Assert.NotNull(Host.Rendered[2].source);
    }

    [Fact]
    public void ArrowsSpinTheWheelAndTheMotionAmountIsClamped()
    {
        ExampleWheelController wheel = Find<ExampleWheelController>("Wheel");
        int motion = Shader.PropertyToID("_MotionAmount");
        Hold(10, KeyCode.UpArrow);
        // Ten frames of UpArrow give an expected motion amount of 50 * 10 / 60 / 100, about 0.083,
        // checked to three places.
        Assert.Equal(50 * 10 / 60f / 100, wheel.motionVectorRenderer.material.GetFloat(motion), 3);
        Hold(300, KeyCode.DownArrow);
        // Three hundred frames of DownArrow leave the wheel's angular velocity at 100 on x, and
        // the motion amount after one more frame is clamped at -0.25.
        Assert.Equal(100f, wheel.GetComponent<Rigidbody>().angularVelocity.x, 3);
        Host.Frame();
        Assert.Equal(-0.25f, wheel.motionVectorRenderer.material.GetFloat(motion));
    }

    [Fact]
    public void EditorToolsSnapDrawGizmosAndOpenTheXmlEditor()
    {
        // The crate's position is checked at (10.5, 2, 0) as the scene loads, and the drawn gizmos
        // must include a yellow radius-1 sphere and a radius-3 one centred at (30, 0, 0).
        Assert.Equal(new Vector3(10.5f, 2, 0), GameObject.Find("Crate").transform.position);
        Host.DrawGizmos();
        Assert.Contains(Host.Gizmos, g => g.radius == 1 && g.color.Equals(Color.yellow));
        Assert.Contains(Host.Gizmos, g => g.center.Equals(new Vector3(30, 0, 0)) && g.radius == 3);
        Host.RunMenuItem("Zero Knowledge Tools / XML Editor");
        // Running the menu item twice still leaves only one editor window.
        Host.RunMenuItem("Zero Knowledge Tools / XML Editor");
        Assert.Single(Host.Windows);
        Assert.IsType<XMLEditor>(Host.Shown);
        string script = Path.Combine(data, "editor.sh");
        string started = Path.Combine(data, "started");
        // The editor runs on its own, so its start is awaited.
        void AssertStarted()
        {
            // Polls up to 50 times at 100 ms, about five seconds, for the marker file the script
            // creates.
            for (int i = 0; i < 50 && !File.Exists(started); i++) Thread.Sleep(100);
            Assert.True(File.Exists(started));
        }
        File.WriteAllText(script, "#!/bin/sh\ntouch " + started + "\n");
        // The script gets execute permission so the editor can start it directly.
        File.SetUnixFileMode(script, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        Host.PickedFile = script;
        Host.Click("Executable file");
        Host.Click("Open");
        AssertStarted();
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        // The console is captured around the missing-file attempt and restored before asserting,
        // so the printed message can be checked for the missing path.
        Console.SetOut(printed);
        Host.PickedFile = Path.Combine(data, "missing");
        Host.Click("Executable file");
        Host.Click("Open");
        Console.SetOut(console);
        Assert.Contains("missing", printed.ToString());
        // A path typed into the field is the one Open starts.
        File.Delete(started);
        // After the marker is deleted, the typed path alone must make Open start the script again.
        Host.Type(script);
        Host.Click("Open");
        AssertStarted();
    }
}
