/*
 * Builds every scene's objects when the scene loads, in place of a project's saved scenes. Install
 * hands Host the build list and script order, then hooks Build onto sceneLoaded once; Build picks
 * a case by scene name. Each case composes objects through the small helpers at the end: Add,
 * Solid, Trigger, Child and Label. Level lays out what both levels share and puts the player in
 * last, and Level1 and Level2 add their features at x positions along the ground. The layer
 * constants become masks by shifting, and the static material and snapshots are shared by the
 * level and the player prefab.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the scene part of the engine's work: builds each scene from the project's components when it
/// loads, with the objects, tags, layers and inspector values the scripts look up.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// Every name here has a case in Build, and every case in Build is named here, so a scene added
    /// to one needs the other.
    /// </summary>
    public static readonly string[] BuildList = { "SplashScreen", "MainMenu", "Bootstrap", "InterStage", "Level1", "Level2", "Credits", "OptionsMenu" };

    /// <summary>
    /// Layer indices 8 to 13; a mask is 1 &lt;&lt; layer, so PlayerLayer gives 256 and GroundLayer
    /// gives 512.
    /// </summary>
    public const int PlayerLayer = 8;
    public const int GroundLayer = 9;
    public const int WallLayer = 10;
    public const int DoorLayer = 11;
    public const int StairsLayer = 12;
    public const int BulletLayer = 13;

    /// <summary>
    /// Keeps sceneLoaded to a single Build handler however often Install runs; a second handler
    /// would build every scene twice, with duplicate objects.
    /// </summary>
    static bool installed;

    // Shared assets, as a project's materials and mixer snapshots are.
    public static readonly Material BackgroundMaterial = new Material();
    /// <summary>
    /// Handed to each player's TimeController in PlayerPrefab, so all players share these two
    /// instances.
    /// </summary>
    public static readonly AudioMixerSnapshot NormalTime = new AudioMixerSnapshot();
    public static readonly AudioMixerSnapshot SlowedTime = new AudioMixerSnapshot();

    /// <summary>
    /// Must run before the first scene loads, or that scene gets none of its objects. Repeating it
    /// is harmless, because the build list and execution order are simply assigned again.
    /// </summary>
    public static void Install()
    {
        Host.SetBuildList(BuildList);
        // The project's script execution order: the player's scripts, then Pause, then the rewind, the
        // Door and the notes, which switch the player's controls and time after Pause switched them on.
        Host.ExecutionOrder[typeof(Pause)] = 1;
        // Door and NotesController share order 3, so nothing here orders them against each other.
        Host.ExecutionOrder[typeof(SpaceTimeController)] = 2;
        Host.ExecutionOrder[typeof(Door)] = 3;
        Host.ExecutionOrder[typeof(NotesController)] = 3;
        if (!installed)
        {
            // The scene's name alone picks what gets built.
            SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
            installed = true;
        }
    }

    public static void Build(string scene)
    {
        // A name with no case builds nothing. Each case that builds anything makes exactly one
        // "Main Camera", either directly or through Level.
        switch (scene)
        {
            case "SplashScreen":
                Camera();
                SplashScreenController splash = Add<SplashScreenController>("SplashScreen");
                // The canvas and the image sprite are separate objects, and the sprite starts
                // hidden.
                splash.canvas = Add<Canvas>("Canvas");
                splash.image = new GameObject("Image");
                splash.image.AddComponent<SpriteRenderer>().enabled = false;
                splash.ImageTime = 2;
                splash.loadTime = 4;
                break;
            case "MainMenu":
                Camera();
                Add<MainMenuController>("MainMenu").gameObject.AddComponent<CursorController>();
                Canvas menuCanvas = Add<Canvas>("MenuCanvas");
                // The menu canvas starts hidden; the button keeps its GameObject and gets its
                // EnableCanvas handler through Host.Wire.
                menuCanvas.enabled = false;
                MenuCanvasEnabler button = Add<MenuCanvasEnabler>("MenuButton");
                button.Canvas = menuCanvas.gameObject;
                Host.Wire(button.gameObject, button, "EnableCanvas");
                break;
            case "Bootstrap":
                Camera();
                GameController gc = Add<GameController>("GameController");
                // Tagged so scripts that search by tag can find it; Bootstrap is handed the same
                // instance directly.
                gc.tag = "GameController";
                DebugConsole();
                // Music gets DontDestroyOnLoad alongside its AudioSource.
                Add<DontDestroyOnLoad>("Music").gameObject.AddComponent<AudioSource>();
                BootstrapController bootstrap = Add<BootstrapController>("Bootstrap");
                // Must name a scene in BuildList.
                bootstrap.SceneName = "InterStage";
                bootstrap.gc = gc;
                break;
            case "InterStage":
                Camera();
                Add<SceneController>("SceneController").tag = "SceneController";
                InterStageSelection menu = Add<InterStageSelection>("Pointer");
                // The five labels share x 0 and run from y 2 down to -2, one unit apart. Continue
                // is the Text on the first label.
                menu.continueB = Label("Continue", 0, 2);
                menu.newGameB = Label("New Game", 0, 1);
                menu.saveQuitB = Label("Save and Quit", 0, 0);
                menu.optionsB = Label("Options", 0, -1);
                menu.credits = Label("Credits", 0, -2);
                menu.Continue = menu.continueB.GetComponent<Text>();
                break;
            case "OptionsMenu":
                Options options = Add<Options>("Pointer");
                // Camera() is created right here, so the Ratio lands on this scene's only camera.
                options.ratio = Camera().gameObject.AddComponent<Ratio>();
                // The six labels share x 0 and run from y 2 down to -3.
                options.res1 = Label("800x600", 0, 2);
                options.res2 = Label("1024x720", 0, 1);
                options.res3 = Label("1280x720", 0, 0);
                options.res4 = Label("1920x1080", 0, -1);
                options.fullScreen = Label("Full Screen", 0, -2);
                options.Muted = Label("Muted", 0, -3);
                break;
            case "Credits":
                Camera();
                Add<Credits>("Credits").creditsDuration = 5;
                Label("Thanks for playing", 0, 0);
                break;
            case "Level1":
                Level1();
                break;
            case "Level2":
                Level2();
                break;
        }
    }

    /// <summary>
    /// A level: camera, bars, ground, a wall at the left, the Door, pause, a light that follows the
    /// player, and the player at the spawner.
    /// </summary>
    public static Camera Level(float doorX = 4f)
    {
        // Every level camera gets CameraController, two AudioSources and VHS; Level2 adds more
        // effects.
        Camera camera = Camera();
        camera.gameObject.AddComponent<CameraController>();
        camera.gameObject.AddComponent<AudioSource>();
        camera.gameObject.AddComponent<AudioSource>();
        camera.gameObject.AddComponent<VHS>().material = new Material();
        Add<Slider>("HealthBar");
        Add<Slider>("StaminaBar");
        Add<SpriteRenderer>("InvertColorMask").enabled = false;
        Add<SpriteRenderer>("Background").material = BackgroundMaterial;
        // The ground's left edge is doorX/2 - (doorX+60)/2, which is always -30. With doorX 4 it
        // spans -30 to 34; with 100 it spans -30 to 130, so the Door and the boss stay over
        // ground. Its top sits at y -0.5.
        Solid("Ground", GroundLayer, new Vector2(doorX / 2, -1), new Vector2(doorX + 60, 1)).tag = "Ground";
        // Keeps the player from walking past x -16, which is well inside the ground's left end at
        // -30.
        Solid("Wall", WallLayer, new Vector2(-16, 0.5f), new Vector2(1, 2));
        // The Door's 1.5-high box, centred at y 0.25, starts at y -0.5, the top of the ground.
        Trigger("Door", new Vector2(doorX, 0.25f), new Vector2(1, 1.5f)).AddComponent<Door>().gameObject.layer = DoorLayer;
        Canvas pauseCanvas = Add<Canvas>("PauseCanvas");
        // Starts hidden; Pause holds it as pauseUI.
        pauseCanvas.enabled = false;
        Pause pause = Add<Pause>("Pause");
        pause.gameObject.AddComponent<AudioSource>();
        pause.pauseUI = pauseCanvas;
        Add<FollowPlayer>("PlayerLight").zOffset = -1;
        // A new GameObject sits at the origin, so the player appears at (0, 0).
        GameObject spawner = new GameObject("Spawner");
        SceneController sc = Add<SceneController>("SceneController");
        sc.tag = "SceneController";
        sc.spawner = spawner;
        sc.playerPrefab = PlayerPrefab();
        // Instantiated last, when the bars, pause, light and SceneController of this level already
        // exist.
        Object.Instantiate(sc.playerPrefab, spawner.transform.position, Quaternion.identity);
        return camera;
    }

    /// <summary>
    /// Level1: the Door at x 4 and a pickup on the way; to the left stamina, spikes, stairs and a
    /// moving platform.
    /// </summary>
    public static void Level1()
    {
        // The default door at x 4. Everything except the health pickup lies left of the spawn at
        // 0: stamina -1.5, spikes -3, stairs -5, platform -10.
        Level();
        Pickup(2, true);
        Pickup(-1.5f, false);
        Spikes(-3);
        Stairs(-5);
        Platform(-10);
    }

    /// <summary>
    /// Level2: to the right a sign, a note, the door puzzle, the key door, then the enemies and the
    /// boss, and the Door at x 100.
    /// </summary>
    public static void Level2()
    {
        // Door at x 100, with the features spaced from x 3 to 90 between the spawn and it.
        Camera camera = Level(100);
        camera.gameObject.AddComponent<CRT>().material = new Material();
        camera.gameObject.AddComponent<Scanlines>().material = new Material();
        Sign(3, "1");
        Note(6, "The key opens the door past the switches.");
        Hover(9);
        Puzzle(12);
        KeyDoor(19);
        Wheel(23);
        Turret(30);
        BipedTurret(40);
        Walker(50);
        Thrower(60);
        Centinel(70);
        Scientist(80);
        Boss(90);
    }

    public static GameObject Stairs(float x)
    {
        // Three high and centred at y 1, so it spans -0.5 to 2.5 and starts on the ground's top.
        GameObject stairs = Trigger("Stairs", new Vector2(x, 1), new Vector2(1, 3));
        stairs.layer = StairsLayer;
        return stairs;
    }

    public static MovingPlatformController Platform(float x)
    {
        // The stops lie 3 either side of the platform: for x -10 they are at -13 and -7.
        Trigger("StopLeft", new Vector2(x - 3, 0), new Vector2(1, 1)).tag = "PlatfromStop";
        Trigger("StopRight", new Vector2(x + 3, 0), new Vector2(1, 1)).tag = "PlatfromStop";
        // Centred at y -0.35 and 0.2 thick, the platform spans -0.45 to -0.25, just above the
        // ground's top at -0.5.
        GameObject platform = Solid("Platform", GroundLayer, new Vector2(x, -0.35f), new Vector2(2, 0.2f));
        // Kinematic, so gravity and collisions don't move it; only its controller does.
        platform.AddComponent<Rigidbody2D>().isKinematic = true;
        return platform.AddComponent<MovingPlatformController>();
    }

    public static SpikesController Spikes(float x)
    {
        // A solid box on layer 0, not a trigger; its top is at y -0.3.
        SpikesController spikes = Solid("Spikes", 0, new Vector2(x, -0.4f), new Vector2(1, 0.2f)).AddComponent<SpikesController>();
        spikes.damage = 10;
        return spikes;
    }

    public static RecoverUp Pickup(float x, bool health)
    {
        // One flag picks both the object's name and healthMode.
        RecoverUp pickup = Trigger(health ? "HealthPickup" : "StaminaPickup", new Vector2(x, 0), new Vector2(0.3f, 0.3f)).AddComponent<RecoverUp>();
        pickup.healthMode = health;
        return pickup;
    }

    /// <summary>
    /// A sign reading message id from Signs.xml, with its text and dialogue box.
    /// </summary>
    public static SignController Sign(float x, string id)
    {
        GameObject sign = Trigger("Sign", new Vector2(x, 0.25f), new Vector2(1, 1.5f));
        XMLcontroller xml = sign.AddComponent<XMLcontroller>();
        // The XML is read from the application's base directory when the scene is built;
        // File.ReadAllText throws if Signs.xml is missing there.
        xml.XMLDocument = new TextAsset(System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Signs.xml")));
        xml.MessageID = id;
        SignController controller = sign.AddComponent<SignController>();
        controller.guiText = Add<Text>("SignText");
        // The sign's text and its dialogue image start hidden. The box controller sits on the
        // sign, and the image is a separate object.
        controller.guiText.enabled = false;
        controller.bgDialogue = sign.AddComponent<DialogueBoxBackgroundController>();
        controller.bgDialogue.bgImage = Add<Image>("DialogueBox");
        controller.bgDialogue.bgImage.enabled = false;
        controller.bgDialogue.speed = 0.05f;
        return controller;
    }

    /// <summary>
    /// A note and the text reader that shows it, with a typewriter line beside it.
    /// </summary>
    public static NotesController Note(float x, string text)
    {
        NotesController note = Trigger("Note", new Vector2(x, 0), new Vector2(0.5f, 0.5f)).AddComponent<NotesController>();
        note.note = new TextAsset(text);
        // The reader is tagged and its own Canvas starts hidden; its Text is a separate object.
        TextReaderController reader = Add<TextReaderController>("TextReader");
        reader.tag = "TextReader";
        reader.gameObject.AddComponent<Canvas>().enabled = false;
        reader.uiText = Add<Text>("NoteText");
        TypeWritterEffect typewriter = Add<TypeWritterEffect>("TypeWriter");
        typewriter.input = Add<Text>("TypeWriterInput");
        // The input text is filled but hidden; Output is a separate Text.
        typewriter.input.text = "Read the notes.";
        typewriter.input.enabled = false;
        typewriter.Output = Add<Text>("TypeWriterOutput");
        return note;
    }

    public static InteractiveObjectFXController Hover(float x)
    {
        InteractiveObjectFXController fx = Add<InteractiveObjectFXController>("Hover");
        fx.transform.position = new Vector3(x, 1, 0);
        fx.gameObject.AddComponent<ParticleSystem>();
        // 1 << 8, which is 256, so only objects on the player's layer count within radius 2.
        fx.playerMask = 1 << PlayerLayer;
        fx.radius = 2;
        FXAndHover hover = fx.gameObject.AddComponent<FXAndHover>();
        hover.hoverRange = 0.5f;
        hover.speed = 0.5f;
        // offsetTexture gets the material of a separate WaterSprite renderer, not one on its own
        // object.
        Add<offsetTexture>("Water").rend = Add<SpriteRenderer>("WaterSprite").material;
        Add<Gizmo>("Gizmo").distanceCast = 1;
        EditModeGridSnap crate = Add<EditModeGridSnap>("Crate");
        // For x 9 the crate starts at (10.3, 2.2, 5); neither 10.3 nor 2.2 is a multiple of
        // snapValue 0.5, so the report shows whether it snapped.
        crate.transform.position = new Vector3(x + 1.3f, 2.2f, 5);
        crate.snapValue = 0.5f;
        return fx;
    }

    // Both switches before door 1: switch 2 opens door 2 while door 1 is closed, then switch 1 opens
    // door 1.
    public static DoorPuzzleController Puzzle(float x)
    {
        DoorPuzzleController puzzle = Add<DoorPuzzleController>("Puzzle");
        // The switches are bare GameObjects that only mark positions: for x 12 they stand at 12
        // and 13.5, and the doors at 15 and 16.5.
        puzzle.switch2 = new GameObject("Switch2");
        puzzle.switch2.transform.position = new Vector3(x, 0, 0);
        puzzle.switch1 = new GameObject("Switch1");
        puzzle.switch1.transform.position = new Vector3(x + 1.5f, 0, 0);
        // The doors are on WallLayer, so they fall under the player's WallMask.
        puzzle.door1 = Solid("Door1", WallLayer, new Vector2(x + 3, 0), new Vector2(0.5f, 1));
        puzzle.door2 = Solid("Door2", WallLayer, new Vector2(x + 4.5f, 0), new Vector2(0.5f, 1));
        puzzle.playerMask = 1 << PlayerLayer;
        puzzle.radius = 0.5f;
        return puzzle;
    }

    public static KeyDoorController KeyDoor(float x)
    {
        // For x 19 the key is at 19 and the door at 21; both are found by their tags.
        Trigger("Key", new Vector2(x, 0), new Vector2(0.3f, 0.3f)).tag = "Key";
        GameObject door = Solid("KeyDoor", WallLayer, new Vector2(x + 2, 0), new Vector2(0.5f, 1));
        door.tag = "KeyDoor";
        return door.AddComponent<KeyDoorController>();
    }

    public static ExampleWheelController Wheel(float x)
    {
        ExampleWheelController wheel = Add<ExampleWheelController>("Wheel");
        wheel.transform.position = new Vector3(x, 2, 0);
        // A 3D Rigidbody, not a Rigidbody2D like the rest of the level.
        wheel.gameObject.AddComponent<Rigidbody>();
        wheel.acceleration = 50;
        wheel.motionVectorRenderer = wheel.gameObject.AddComponent<SpriteRenderer>();
        return wheel;
    }

    /// <summary>
    /// A turret facing left; its missile can be ridden, and the player touching its top removes it.
    /// </summary>
    public static TurretController Turret(float x)
    {
        TurretController turret = Enemy<TurretController>("Turret", x, 0.6f);
        turret.transform.rotation = new Quaternion(0, 180, 0, 0);
        turret.playerMask = 1 << PlayerLayer;
        // Named "Missile", so Missile adds EnemyMissile with damage 10.
        turret.missile = Missile("Missile", 0);
        // A trigger of radius 0.1 sitting 0.15 above the missile's centre, which is where the
        // player rides.
        GameObject destroyer = Child(turret.missile, "Destroyer", 0, 0.15f);
        destroyer.AddComponent<CircleCollider2D>().isTrigger = true;
        destroyer.GetComponent<CircleCollider2D>().radius = 0.1f;
        destroyer.AddComponent<BulletDestroyer>();
        turret.shootPoint = Child(turret.gameObject, "ShootPoint", 0.5f, 0).transform;
        turret.detectionRadius = 3;
        turret.shootSpeed = 3;
        return turret;
    }

    public static BipedTurretController BipedTurret(float x)
    {
        BipedTurretController turret = Enemy<BipedTurretController>("BipedTurret", x, 0.6f);
        turret.transform.rotation = new Quaternion(0, 180, 0, 0);
        turret.playerMask = 1 << PlayerLayer;
        // Any other name gets no script from Missile, so BipedTurretMissile is added here.
        turret.missile = Missile("BipedMissile", 0);
        turret.missile.AddComponent<BipedTurretMissile>().damage = 10;
        turret.shootPoint = Child(turret.gameObject, "ShootPoint", 0.5f, 0).transform;
        turret.ps = turret.gameObject.AddComponent<ParticleSystem>();
        turret.detectionRadius = 3;
        turret.coolDown = 1.5f;
        turret.psStop = 0.5f;
        return turret;
    }

    public static EnemyController Walker(float x)
    {
        EnemyController walker = Enemy<EnemyController>("Walker", x, 0.5f);
        walker.playerMask = 1 << PlayerLayer;
        walker.missile = Missile("Missile", 0);
        // ShootPoint is 0.4 ahead and BackDetector 1.5 behind, both as Transforms.
        walker.shootPoint = Child(walker.gameObject, "ShootPoint", 0.4f, 0).transform;
        walker.backDetector = Child(walker.gameObject, "BackDetector", -1.5f, 0).transform;
        walker.detectionRadius = 3;
        walker.AproachDistance = 1.5f;
        // The walker's forward is +x while facing right, and it moves by -speed.
        walker.speed = -1;
        walker.shootSpeed = 3;
        return walker;
    }

    public static FatassController Thrower(float x)
    {
        FatassController thrower = Enemy<FatassController>("Thrower", x, 0.5f);
        thrower.playerMask = 1 << PlayerLayer;
        // Gravity 1, so its shots fall; missile1 and missile2 are the same prefab as missile.
        thrower.missile = Missile("Missile", 1);
        thrower.missile1 = thrower.missile;
        thrower.missile2 = thrower.missile;
        thrower.shootPoint = Child(thrower.gameObject, "ShootPoint", 0.4f, 0.3f).transform;
        thrower.backDetector = Child(thrower.gameObject, "BackDetector", -1.5f, 0).transform;
        thrower.detectionRadius = 3;
        thrower.AproachDistance = 1;
        thrower.speed = -1;
        return thrower;
    }

    public static CentinelMovementController Centinel(float x)
    {
        CentinelMovementController centinel = Enemy<CentinelMovementController>("Centinel", x, 0.3f);
        // Enemy placed it at y 0; this lifts it to y 2, and its box becomes a trigger.
        centinel.transform.position = new Vector3(x, 2, 0);
        centinel.GetComponent<Collider2D>().isTrigger = true;
        centinel.playerMask = 1 << PlayerLayer;
        centinel.detectionRadius = 4;
        centinel.speed = 1;
        centinel.coolDown = 2;
        centinel.shootPoint = Child(centinel.gameObject, "ShootPoint", 0, -0.4f).transform;
        // Built here rather than through Missile, so it gets CentinelBombController and no layer
        // is set here.
        GameObject bomb = Host.Prefab("Bomb");
        bomb.AddComponent<Rigidbody2D>();
        bomb.AddComponent<CircleCollider2D>().radius = 0.1f;
        bomb.AddComponent<AudioSource>();
        CentinelBombController controller = bomb.AddComponent<CentinelBombController>();
        controller.ps = bomb.AddComponent<ParticleSystem>();
        controller.damage = 20;
        controller.playerMask = 1 << PlayerLayer;
        centinel.missile = bomb;
        return centinel;
    }

    public static ScientistController Scientist(float x)
    {
        ScientistController scientist = Enemy<ScientistController>("Scientist", x, 0.5f);
        scientist.GetComponent<Collider2D>().isTrigger = true;
        scientist.gameObject.AddComponent<LineRenderer>().enabled = false;
        scientist.playerMask = 1 << PlayerLayer;
        // These are GameObjects rather than Transforms. Front detector and shoot end lie 3 ahead,
        // the back detector 1 behind.
        scientist.frontDetector = Child(scientist.gameObject, "FrontDetector", 3, 0);
        scientist.backDetector = Child(scientist.gameObject, "BackDetector", -1, 0);
        scientist.shootPoint = Child(scientist.gameObject, "ShootPoint", 0.3f, 0);
        scientist.shootEnd = Child(scientist.gameObject, "ShootEnd", 3, 0);
        return scientist;
    }

    /// <summary>
    /// The boss with its health bar, animator, sounds, and a hand that bullets can hit.
    /// </summary>
    public static KikstarterBossBehaviour Boss(float x)
    {
        // A 2-high box centred at y 0.5 spans -0.5 to 1.5, standing on the ground's top.
        GameObject body = Trigger("Boss", new Vector2(x, 0.5f), new Vector2(1.5f, 2));
        body.tag = "Boss";
        Animator animator = body.AddComponent<Animator>();
        // The attack clips: the drag sound, the punch sound back, and the attack's end.
        Host.Clip(animator, "attackID", 1, (0.2f, "ChangeSfxClip"), (0.6f, "ResetfxClip"), (1f, "ResetAttackID"));
        // In each attack ResetAttackID comes last, after both sound events: at 1 for attack 1 and
        // at 2 for attack 2.
        Host.Clip(animator, "attackID", 2, (0.2f, "ChangeSfxClip"), (1.5f, "ResetfxClip"), (2f, "ResetAttackID"));
        body.AddComponent<AudioSource>();
        KikstarterBossBehaviour boss = body.AddComponent<KikstarterBossBehaviour>();
        boss.healthGUI = Add<Slider>("BossHealth");
        boss.drag = new AudioClip();
        boss.punch = new AudioClip();
        boss.speed = 0.02f;
        boss.attackWaitingTime = 3;
        // A mask, 256, not a layer index, despite the field's name.
        boss.playerLayer = 1 << PlayerLayer;
        boss.leftHand = Child(body, "LeftHand", -1, 0);
        boss.leftHand.AddComponent<CircleCollider2D>().isTrigger = true;
        // Same tag as the body, so anything that compares the tag treats hand and body alike.
        boss.leftHand.tag = "Boss";
        return boss;
    }

    // An enemy with a solid box, tagged Enemy, that shakes the camera and drops health when shot down.
    static T Enemy<T>(string name, float x, float size) where T : Component
    {
        // A square box on layer 0 centred at (x, 0); size is both width and height.
        GameObject enemy = Solid(name, 0, new Vector2(x, 0), new Vector2(size, size));
        enemy.tag = "Enemy";
        EnemyHealthController health = enemy.AddComponent<EnemyHealthController>();
        // Each call makes its own Drop prefab, so enemies don't share drops.
        health.drops = new[] { Host.Prefab("Drop") };
        health.drops[0].AddComponent<CircleCollider2D>().isTrigger = true;
        health.drops[0].AddComponent<RecoverUp>();
        health.probabilityPercentage = 50;
        return enemy.AddComponent<T>();
    }

    // An enemy missile that flies straight, or falls with gravity 1; EnemyMissile unless another
    // script is added.
    static GameObject Missile(string name, float gravity)
    {
        GameObject missile = Host.Prefab(name);
        missile.layer = BulletLayer;
        // A gravity of 0 gives a straight flight and 1 a falling one.
        missile.AddComponent<Rigidbody2D>().gravityScale = gravity;
        missile.AddComponent<CircleCollider2D>().radius = 0.1f;
        // Only the exact name "Missile" gets EnemyMissile; callers add their own script for any
        // other name.
        if (name == "Missile") missile.AddComponent<EnemyMissile>().damage = 10;
        return missile;
    }

    /// <summary>
    /// The player prefab: body, collider, movement, time power, health, blink, rewind and portal, gun
    /// and inventory, with its ground and wall detectors and shoot point.
    /// </summary>
    public static GameObject PlayerPrefab()
    {
        GameObject player = Host.Prefab("Player");
        player.tag = "Player";
        player.layer = PlayerLayer;
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 1);
        player.AddComponent<SpriteRenderer>();
        HealthController hc = player.AddComponent<HealthController>();
        PlayerMovementController movement = player.AddComponent<PlayerMovementController>();
        TimeController tc = player.AddComponent<TimeController>();
        movement.tc = tc;
        movement.speed = 2;
        movement.jumpForce = 5;
        // At -0.5 it sits at the bottom edge of the 0.5 by 1 box.
        movement.groundDetector = Child(player, "GroundDetector", 0, -0.5f);
        // At 0.3 it sits 0.05 outside the box's half width of 0.25, and has radius 0.1.
        movement.wallCollisionDetector = Child(player, "WallDetector", 0.3f, 0);
        movement.wallDetectorRadius = 0.1f;
        // Each mask is one bit: ground 512, wall 1024, door 2048, stairs 4096, bullet 8192.
        movement.groundMask = 1 << GroundLayer;
        movement.WallMask = 1 << WallLayer;
        movement.DoorMask = 1 << DoorLayer;
        movement.stairsMask = 1 << StairsLayer;
        movement.bulletMask = 1 << BulletLayer;
        // The same static instance that Level puts on the Background sprite and that
        // TimeController receives below.
        movement.backgroundMaterial = BackgroundMaterial;
        movement.OffsetSpeed = 0.1f;
        tc.hc = hc;
        tc.BGMaterial = BackgroundMaterial;
        tc.normalTime = NormalTime;
        tc.slowedTime = SlowedTime;
        player.AddComponent<PlayerBlink>().TimeAmount = 0.2f;
        SpaceTimeController stc = player.AddComponent<SpaceTimeController>();
        stc.maxSeconds = 5;
        stc.portal = Host.Prefab("Portal");
        stc.portal.tag = "Portal";
        // WeaponController starts with haveGun false and nothing here sets it, so the gun won't
        // fire until something else does.
        WeaponController gun = player.AddComponent<WeaponController>();
        gun.shootPoint = Child(player, "ShootPoint", 0.4f, 0).transform;
        gun.bullet = BulletPrefab();
        gun.shootSpeed = 5;
        player.AddComponent<InventoryController>();
        return player;
    }

    public static GameObject BulletPrefab()
    {
        GameObject bullet = Host.Prefab("PlayerBullet");
        bullet.tag = "Bullet";
        bullet.layer = BulletLayer;
        // No gravity, so the velocity WeaponController sets carries it straight. At a fixed step
        // of 0.02 and shootSpeed 5, that is 0.02 × 5 × 100 = 10 units per second.
        bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
        bullet.AddComponent<CircleCollider2D>().radius = 0.1f;
        bullet.AddComponent<PlayerBulletController>();
        return bullet;
    }

    public static Camera Camera()
    {
        Camera camera = Add<Camera>("Main Camera");
        camera.tag = "MainCamera";
        // At z -10, in front of the 2D scene at z 0.
        camera.transform.position = new Vector3(0, 0, -10);
        return camera;
    }

    /// <summary>
    /// The console kept across loads: its canvas, the command field and the answer text.
    /// </summary>
    public static ConsoleController DebugConsole()
    {
        ConsoleController console = Add<ConsoleController>("Console");
        // The console's Canvas starts hidden, so a lookup of input fields whose parent Canvas is
        // enabled skips this field until it is shown.
        console.gameObject.AddComponent<Canvas>().enabled = false;
        console.CommandText = Add<InputField>("CommandText");
        // Parented under Console, so the field and the text go wherever the console goes.
        console.CommandText.transform.parent = console.transform;
        // Wires the field to the console's Command handler.
        Host.Wire(console.CommandText.gameObject, console, "Command");
        console.Text = Add<Text>("ConsoleText");
        console.Text.transform.parent = console.transform;
        return console;
    }

    public static GameObject Solid(string name, int layer, Vector2 position, Vector2 size)
    {
        // Position is a Vector2, so z is 0.
        BoxCollider2D box = Add<BoxCollider2D>(name);
        box.size = size;
        box.transform.position = position;
        box.gameObject.layer = layer;
        return box.gameObject;
    }

    /// <summary>
    /// Makes a new object on each call, so names need not be unique; several objects are named
    /// "ShootPoint" or "Missile".
    /// </summary>
    public static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    static GameObject Label(string text, float x, float y)
    {
        // The object is named after its text, so the text also identifies the label by name.
        Text label = Add<Text>(text);
        label.text = text;
        label.transform.position = new Vector3(x, y, 0);
        return label.gameObject;
    }

    public static GameObject Trigger(string name, Vector2 position, Vector2 size)
    {
        // Built on layer 0; callers that need another layer, such as Stairs and the Door, set it
        // afterwards.
        GameObject trigger = Solid(name, 0, position, size);
        trigger.GetComponent<BoxCollider2D>().isTrigger = true;
        return trigger;
    }

    static GameObject Child(GameObject parent, string name, float x, float y)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        // Local position, so it moves with its parent; z is always 0.
        child.transform.localPosition = new Vector3(x, y, 0);
        return child;
    }
}
