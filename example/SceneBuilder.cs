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
    public static readonly string[] BuildList = { "SplashScreen", "MainMenu", "Bootstrap", "InterStage", "Level1", "Level2", "OptionsMenu", "Credits" };

    public const int PlayerLayer = 8;
    public const int GroundLayer = 9;
    public const int WallLayer = 10;
    public const int DoorLayer = 11;
    public const int StairsLayer = 12;
    public const int BulletLayer = 13;

    static bool installed;

    // Shared assets, as a project's materials and mixer snapshots are.
    public static readonly Material BackgroundMaterial = new Material();
    public static readonly AudioMixerSnapshot NormalTime = new AudioMixerSnapshot();
    public static readonly AudioMixerSnapshot SlowedTime = new AudioMixerSnapshot();

    public static void Install()
    {
        Host.SetBuildList(BuildList);
        if (!installed)
        {
            SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
            installed = true;
        }
    }

    public static void Build(string scene)
    {
        switch (scene)
        {
            case "SplashScreen":
                Camera();
                SplashScreenController splash = Add<SplashScreenController>("SplashScreen");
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
                menuCanvas.enabled = false;
                Add<MenuCanvasEnabler>("MenuButton").Canvas = menuCanvas.gameObject;
                break;
            case "Bootstrap":
                Camera();
                GameController gc = Add<GameController>("GameController");
                gc.tag = "GameController";
                DebugConsole();
                Add<DontDestroyOnLoad>("Music").gameObject.AddComponent<AudioSource>();
                BootstrapController bootstrap = Add<BootstrapController>("Bootstrap");
                bootstrap.SceneName = "InterStage";
                bootstrap.gc = gc;
                break;
            case "InterStage":
                Camera();
                Add<SceneController>("SceneController").tag = "SceneController";
                InterStageSelection menu = Add<InterStageSelection>("Pointer");
                menu.continueB = Label("Continue", 0, 2);
                menu.newGameB = Label("New Game", 0, 1);
                menu.saveQuitB = Label("Save and Quit", 0, 0);
                menu.optionsB = Label("Options", 0, -1);
                menu.credits = Label("Credits", 0, -2);
                menu.Continue = menu.continueB.GetComponent<Text>();
                break;
            case "OptionsMenu":
                Options options = Add<Options>("Pointer");
                options.ratio = Camera().gameObject.AddComponent<Ratio>();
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
            case "Level2":
                Level();
                break;
        }
    }

    /// <summary>
    /// A level: camera, bars, ground, a wall at the left, the Door at x 4, pause, and the player at
    /// the spawner.
    /// </summary>
    public static void Level()
    {
        Camera camera = Camera();
        camera.gameObject.AddComponent<CameraController>();
        camera.gameObject.AddComponent<AudioSource>();
        camera.gameObject.AddComponent<AudioSource>();
        camera.gameObject.AddComponent<VHS>().material = new Material();
        Add<Slider>("HealthBar");
        Add<Slider>("StaminaBar");
        Add<SpriteRenderer>("InvertColorMask").enabled = false;
        Add<SpriteRenderer>("Background").material = BackgroundMaterial;
        Solid("Ground", GroundLayer, new Vector2(0, -1), new Vector2(40, 1)).tag = "Ground";
        Solid("Wall", WallLayer, new Vector2(-6, 0.5f), new Vector2(1, 2));
        BoxCollider2D door = Add<BoxCollider2D>("Door");
        door.isTrigger = true;
        door.size = new Vector2(1, 1.5f);
        door.transform.position = new Vector3(4, 0.25f, 0);
        door.gameObject.layer = DoorLayer;
        door.gameObject.AddComponent<Door>();
        Canvas pauseCanvas = Add<Canvas>("PauseCanvas");
        pauseCanvas.enabled = false;
        Pause pause = Add<Pause>("Pause");
        pause.gameObject.AddComponent<AudioSource>();
        pause.pauseUI = pauseCanvas;
        GameObject spawner = new GameObject("Spawner");
        SceneController sc = Add<SceneController>("SceneController");
        sc.tag = "SceneController";
        sc.spawner = spawner;
        sc.playerPrefab = PlayerPrefab();
        Object.Instantiate(sc.playerPrefab, spawner.transform.position, Quaternion.identity);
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
        movement.groundDetector = Child(player, "GroundDetector", 0, -0.5f);
        movement.wallCollisionDetector = Child(player, "WallDetector", 0.3f, 0);
        movement.wallDetectorRadius = 0.1f;
        movement.groundMask = 1 << GroundLayer;
        movement.WallMask = 1 << WallLayer;
        movement.DoorMask = 1 << DoorLayer;
        movement.stairsMask = 1 << StairsLayer;
        movement.bulletMask = 1 << BulletLayer;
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
        WeaponController gun = player.AddComponent<WeaponController>();
        gun.shootPoint = Child(player, "ShootPoint", 0.4f, 0).transform;
        gun.bullet = BulletPrefab();
        player.AddComponent<InventoryController>();
        return player;
    }

    public static GameObject BulletPrefab()
    {
        GameObject bullet = Host.Prefab("PlayerBullet");
        bullet.tag = "Bullet";
        bullet.layer = BulletLayer;
        bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
        bullet.AddComponent<CircleCollider2D>().radius = 0.1f;
        bullet.AddComponent<PlayerBulletController>();
        return bullet;
    }

    public static Camera Camera()
    {
        Camera camera = Add<Camera>("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        return camera;
    }

    /// <summary>
    /// The console kept across loads: its canvas, the command field and the answer text.
    /// </summary>
    public static ConsoleController DebugConsole()
    {
        ConsoleController console = Add<ConsoleController>("Console");
        console.gameObject.AddComponent<Canvas>();
        console.CommandText = Add<InputField>("CommandText");
        console.CommandText.transform.parent = console.transform;
        console.Text = Add<Text>("ConsoleText");
        console.Text.transform.parent = console.transform;
        return console;
    }

    public static GameObject Solid(string name, int layer, Vector2 position, Vector2 size)
    {
        BoxCollider2D box = Add<BoxCollider2D>(name);
        box.size = size;
        box.transform.position = position;
        box.gameObject.layer = layer;
        return box.gameObject;
    }

    public static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    static GameObject Label(string text, float x, float y)
    {
        Text label = Add<Text>(text);
        label.text = text;
        label.transform.position = new Vector3(x, y, 0);
        return label.gameObject;
    }

    static GameObject Child(GameObject parent, string name, float x, float y)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(x, y, 0);
        return child;
    }
}
