/*
 * Exercises the player's controls and systems in a freshly booted Level1, driving everything
 * through held keys and stepped frames. Each test starts from the constructor's settled level,
 * changes one piece of state or input, and checks positions, components, UI or audio after a known
 * number of frames. The tests read live objects through the shared Player lookup, so any object
 * they destroy or replace is looked up again rather than cached.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : Play
{
    public PlayerTests()
    {
        // Boots through Bootstrap and loads Level1, then runs ten more frames so the player has
        // settled on the ground before any test reads its position.
        Level();
        Host.Frame(10);
    }

    /// <summary>
    /// Looks up the player again on each call, which matters after the player is destroyed and
    /// replaced by a clone.
    /// </summary>
    static T Get<T>() => Player.GetComponent<T>();

    [Fact]
    public void WalkingMovesAndTurnsThePlayerAndScrollsTheBackgroundTheOtherWay()
    {
        GameObject player = Player;
        // The offset is read before moving so both checks compare against this start, not against
        // zero.
        float start = SceneBuilder.BackgroundMaterial.GetTextureOffset("_MainTex").x;
        Hold(30, KeyCode.D);
        Assert.Equal(1f, player.transform.position.x, 1);
        // Moving right by about 1 shifts the offset by -0.05, so the background scrolls opposite
        // to the walk; walking back restores it at the end.
        Assert.Equal(start - 0.05f, SceneBuilder.BackgroundMaterial.GetTextureOffset("_MainTex").x, 3);
        Assert.Equal(0f, player.transform.position.y, 1);
        Host.SetAxis("Horizontal", -1);
        Host.Frame(30);
        Host.SetAxis("Horizontal", 0);
        Assert.Equal(0f, player.transform.position.x, 1);
        // A quaternion y component of -1 is a half turn about the y axis, so the player faces left
        // after walking left.
        Assert.Equal(-1f, player.transform.rotation.y);
        Assert.Equal(start, SceneBuilder.BackgroundMaterial.GetTextureOffset("_MainTex").x, 3);
    }

    [Fact]
    public void AWallStopsThePlayerAndTheBackground()
    {
        Player.transform.position = new Vector3(-15, 0, 0);
        Hold(30, KeyCode.A);
        // The first 30 frames reach the wall; the offset is sampled only once the player is
        // against it, so the second hold proves a blocked walk stops scrolling.
        float offset = SceneBuilder.BackgroundMaterial.GetTextureOffset("_MainTex").x;
        Hold(30, KeyCode.A);
        Assert.InRange(Player.transform.position.x, -15.3f, -15.25f);
        Assert.Equal(offset, SceneBuilder.BackgroundMaterial.GetTextureOffset("_MainTex").x);
    }

    [Fact]
    public void SpaceJumpsFromTheGroundWithHeavierGravityInTheAir()
    {
        // Gravity scale is 1 on the ground and 4 once airborne, which the check after five frames
        // confirms.
        Assert.Equal(1f, Get<Rigidbody2D>().gravityScale);
        Tap(KeyCode.Space);
        float jump = Get<Rigidbody2D>().velocity.y;
        Host.Frame(5);
        Assert.True(Player.transform.position.y > 0.3f);
        Assert.Equal(4f, Get<Rigidbody2D>().gravityScale);
        Host.Frame(60);
        Assert.Equal(0f, Player.transform.position.y, 1);
        // Halving the frame rate and jumping again must give the same upward velocity to two
        // places, so the jump impulse does not depend on frame time.
        Host.FrameTime = 1 / 30f;
        Tap(KeyCode.Space);
        Assert.Equal(jump, Get<Rigidbody2D>().velocity.y, 2);
    }

    [Fact]
    public void SpaceJumpsOffABulletInTheAir()
    {
        // A small trigger on the bullet layer sits half a unit below the airborne player at y 3,
        // so Space finds something to jump off without touching the ground.
        SceneBuilder.Trigger("Bullet", new Vector2(0, 2.5f), new Vector2(0.2f, 0.2f)).layer = SceneBuilder.BulletLayer;
        Player.transform.position = new Vector3(0, 3, 0);
        Tap(KeyCode.Space);
        Assert.True(Get<Rigidbody2D>().velocity.y > 5);
    }

    [Fact]
    public void OnStairsWAndSClimbWithoutGravityAndSpaceStepsUp()
    {
        // x = -5 is on the stairs; climbing switches gravity off, which the zero gravity scale
        // checks.
        Player.transform.position = new Vector3(-5, 0, 0);
        Hold(30, KeyCode.W);
        float climbed = Player.transform.position.y;
        Assert.True(climbed > 0.5f);
        Assert.Equal(0f, Get<Rigidbody2D>().gravityScale);
        Hold(10, KeyCode.S);
        Assert.True(Player.transform.position.y < climbed - 0.2f);
        float before = Player.transform.position.y;
        Tap(KeyCode.Space);
        // One Space tap on the stairs raises the player by 50/60, about 0.83, to one decimal.
        Assert.Equal(before + 50 / 60f, Player.transform.position.y, 1);
    }

    [Fact]
    public void SlowTimeDrainsStaminaThenHealthAndReleaseRestoresTime()
    {
        TimeController tc = Get<TimeController>();
        Host.Hold(new[] { KeyCode.Keypad4 });
        Host.Frame();
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Same(SceneBuilder.SlowedTime, Host.ActiveSnapshot);
        // At half time scale, 340 frames are enough to spend all stamina and start draining
        // health, and the stamina bar mirrors the value even below zero.
        Host.Frame(340);
        Assert.True(tc.Stamina < 0);
        Assert.True(Get<HealthController>().health < 100);
        Assert.Equal(tc.Stamina, Find<Slider>("StaminaBar").value);
        Host.Hold(new KeyCode[0]);
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(tc.isActive);
        Assert.Same(SceneBuilder.NormalTime, Host.ActiveSnapshot);
        float spent = tc.Stamina;
        Host.Frame(100);
        // Released, stamina recovers by 0.1 over 100 frames, checked to three places.
        Assert.Equal(spent + 0.1f, tc.Stamina, 3);
        // Let go while paused, the power is off once the game goes on.
        Host.Hold(new[] { KeyCode.Keypad4 });
        Host.Frame();
        // Keypad4 is held while P pauses; this helper then releases every key during the pause,
        // and the next P tap resumes with the power already off.
        Hold(2, KeyCode.Keypad4, KeyCode.P);
        Tap(KeyCode.P);
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(tc.isActive);
    }

    [Fact]
    public void RewindReplaysThePathAndGivesEverythingBackWhenTheRecordRunsOut()
    {
        Hold(30, KeyCode.D);
        Host.Hold(new[] { KeyCode.R });
        Host.Frame();
        // On rewind the invert mask shows, the second camera source plays while the first is
        // muted, the gun is put away and the body turns kinematic; the sources are told apart only
        // by index.
        Assert.True(Find<Renderer>("InvertColorMask").enabled);
        AudioSource[] sounds = Camera.main.GetComponents<AudioSource>();
        Assert.True(sounds[1].isPlaying);
        Assert.Equal(0f, sounds[0].volume);
        Assert.False(Get<WeaponController>().haveGun);
        Assert.True(Get<Rigidbody2D>().isKinematic);
        Host.Frame(15);
        // After walking to about x 1, fifteen rewind frames retrace part of the path, landing
        // between 0.2 and 0.8.
        Assert.InRange(Player.transform.position.x, 0.2f, 0.8f);
        Host.Hold(new KeyCode[0]);
        Host.Frame();
        Assert.False(Get<SpaceTimeController>().isRewinding);
        Assert.False(Find<Renderer>("InvertColorMask").enabled);
        Assert.False(sounds[1].isPlaying);
        Host.Hold(new[] { KeyCode.R });
        // Forty frames outlast the remaining record, so the player reaches the start at x 0 and
        // rewinding ends by itself, restoring mask, physics and music volume.
        Host.Frame(40);
        Assert.Equal(0f, Player.transform.position.x, 2);
        Assert.False(Get<SpaceTimeController>().isRewinding);
        Assert.False(Find<Renderer>("InvertColorMask").enabled);
        Assert.False(Get<Rigidbody2D>().isKinematic);
        Assert.Equal(1f, sounds[0].volume);
    }

    [Fact]
    public void AFullRecordStillRecordsEveryFrame()
    {
        // A quarter-second cap is far shorter than the 40-frame walk, so the record is full long
        // before rewinding.
        Get<SpaceTimeController>().maxSeconds = 0.25f;
        Hold(40, KeyCode.D);
        float x = Player.transform.position.x;
        Hold(5, KeyCode.R);
        // Five rewind frames are expected to move back 4 * 2/60, about 0.13, which holds only if
        // the full record kept taking the newest frames.
        Assert.Equal(x - 4 * 2 / 60f, Player.transform.position.x, 2);
    }

    [Fact]
    public void EOpensAPortalAndEAgainTeleportsToItAndRemovesIt()
    {
        Tap(KeyCode.E);
        GameObject portal = GameObject.FindGameObjectWithTag("Portal");
        // The portal opens at the player's spot raised by 0.1.
        Assert.Equal(new Vector3(0, 0.1f, 0), portal.transform.position);
        Hold(30, KeyCode.D);
        Tap(KeyCode.E);
        Assert.Equal(0f, Player.transform.position.x, 2);
        // A destroyed Unity object compares as false, so this checks the portal was removed by the
        // teleport.
        Assert.False(portal);
    }

    [Fact]
    public void PauseStopsTimeAndControlsAndEscapeLeavesForInterStage()
    {
        Tap(KeyCode.P);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Find<Canvas>("PauseCanvas").enabled);
        Assert.False(Camera.main.GetComponent<AudioSource>().enabled);
        Assert.True(Find<AudioSource>("Pause").isPlaying);
        // While paused, holding D does not move the player from x 0.
        Hold(30, KeyCode.D);
        Assert.Equal(0f, Player.transform.position.x, 2);
        Tap(KeyCode.P);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Get<PlayerMovementController>().enabled);
        Assert.True(Get<WeaponController>().haveGun);
        Tap(KeyCode.P);
        // R while paused restarts Level1 and leaves the fresh Pause unpaused; Escape while paused
        // leaves for InterStage.
        Tap(KeyCode.R);
        Assert.Equal("Level1", Scene);
        Assert.False(Find<Pause>("Pause").paused);
        Tap(KeyCode.P);
        Tap(KeyCode.Escape);
        Assert.Equal("InterStage", Scene);
    }

    [Fact]
    public void SpikesHurtAndShakeAndPickupsRefill()
    {
        CameraController camera = Camera.main.GetComponent<CameraController>();
        // Starting from zero stamina, walking left for 120 frames takes a stamina pickup worth
        // about 2 and hits spikes costing 10 health, which also start a camera shake.
        Get<TimeController>().Stamina = 0;
        Hold(120, KeyCode.A);
        Assert.InRange(Get<TimeController>().Stamina, 2f, 2.1f);
        Assert.Equal(90f, Get<HealthController>().health);
        Assert.Equal(90f, Find<Slider>("HealthBar").value);
        Assert.True(camera.isShakcing);
        Assert.Null(GameObject.Find("StaminaPickup"));
        // Walking back right for 150 frames takes the health pickup, refilling to 100, and by then
        // the shake has ended.
        Hold(150, KeyCode.D);
        Assert.Equal(100f, Get<HealthController>().health);
        Assert.Null(GameObject.Find("HealthPickup"));
        Assert.False(camera.isShakcing);
    }

    [Fact]
    public void AHitBlinksThePlayer()
    {
        PlayerBlink blink = Get<PlayerBlink>();
        // Setting the flag directly starts a blink without a hit; after the first frame the
        // renderer is off, after 12 more frames it is on with two blinks counted, and within 60
        // frames blinking stops with the renderer left on.
        blink.isBlinking = true;
        Host.Frame();
        Assert.False(Get<Renderer>().enabled);
        Host.Frame(12);
        Assert.True(Get<Renderer>().enabled);
        Assert.Equal(2, blink.BlinkTimes);
        Host.Frame(60);
        Assert.False(blink.isBlinking);
        Assert.True(Get<Renderer>().enabled);
    }

    [Fact]
    public void BelowZeroHealthThePlayerIsDestroyedAndACloneWithoutStaminaSpawns()
    {
        // The original is kept so the destroyed-object check below refers to it and not to the
        // clone that Player then finds.
        GameObject player = Player;
        Player.transform.position = new Vector3(2.5f, 0, 0);
        Get<HealthController>().health = -1;
        Host.Frame(3);
        Assert.False(player);
        Assert.True(Get<TimeController>().isClone);
        // The clone appears near x 0 rather than at 2.5, with zero stamina and its controller
        // pointing at its own HealthController.
        Assert.Equal(0f, Player.transform.position.x, 1);
        Assert.Equal(0f, Get<TimeController>().Stamina, 2);
        Assert.Same(Get<HealthController>(), Get<TimeController>().hc);
        // The stamina pickup is still in the level for the clone, so walking left picks up about
        // 2.
        Hold(50, KeyCode.A);
        Assert.InRange(Get<TimeController>().Stamina, 2f, 2.1f);
    }

    [Fact]
    public void TheGunShootsOnlyWhileHeldAndItsBulletsHurtEnemiesAndTheBoss()
    {
        EnemyHealthController walker = SceneBuilder.Walker(1.2f).GetComponent<EnemyHealthController>();
        // A detection radius of 0 keeps the walker from reacting, so only the bullet changes its
        // health.
        walker.GetComponent<EnemyController>().detectionRadius = 0;
        Tap(KeyCode.Keypad5);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Bullet"));
        Host.Frame(30);
        // One bullet leaves the walker at 15 health and is gone within 30 frames.
        Assert.Equal(15, walker.health);
        Assert.Null(GameObject.FindGameObjectWithTag("Bullet"));
        KikstarterBossBehaviour boss = SceneBuilder.Boss(-1.1f);
        boss.speed = 0;
        // One frame of A turns the player to face the boss at -1.1 before firing; the shot takes
        // the boss to 495.
        Hold(1, KeyCode.A);
        Tap(KeyCode.Keypad5);
        Host.Frame(30);
        Assert.Equal(495f, boss.health);
        Tap(KeyCode.P);
        // Firing while paused spawns no bullet.
        Tap(KeyCode.Keypad5);
        Assert.Null(GameObject.FindGameObjectWithTag("Bullet"));
    }

    [Fact]
    public void TheCameraFollowsOrHoldsAndShakesForItsTime()
    {
        CameraController camera = Camera.main.GetComponent<CameraController>();
        Hold(30, KeyCode.D);
        Host.Frame();
        // After the walk and one more frame the camera sits exactly on the player at z -10, and
        // the player light shares the player's x one unit nearer on z.
        Assert.Equal(new Vector3(Player.transform.position.x, Player.transform.position.y, -10), camera.transform.position);
        Assert.Equal(Player.transform.position.z - 1, GameObject.Find("PlayerLight").transform.position.z);
        Assert.Equal(Player.transform.position.x, GameObject.Find("PlayerLight").transform.position.x);
        camera.isShakcing = true;
        Host.Frame();
        Assert.NotEqual(Player.transform.position.x, camera.transform.position.x);
        // The shake moves the camera off the player and has ended within 65 frames.
        Host.Frame(65);
        Assert.False(camera.isShakcing);
        // A static camera stays at its initial position however far the player walks.
        camera.isStatic = true;
        camera.initialPosition = new Vector3(5, 5, -10);
        Hold(30, KeyCode.D);
        Assert.Equal(new Vector3(5, 5, -10), camera.transform.position);
    }

    [Fact]
    public void ThePlatformCarriesThePlayerTurnsAtItsStopsAndLetsHimGo()
    {
        MovingPlatformController platform = GameObject.Find("Platform").GetComponent<MovingPlatformController>();
        // Placed just above the platform at x -10, the player lands on it within 30 frames and
        // becomes its child.
        Player.transform.position = new Vector3(-10, 0.3f, 0);
        Host.Frame(30);
        Assert.Same(platform.transform, Player.transform.parent);
        float offset = Player.transform.position.x - platform.transform.position.x;
        Host.Frame(200);
        // After 200 more frames the platform has reached a stop and reversed, and the player's
        // offset from it is unchanged, so he rode along.
        Assert.True(platform.speed < 0);
        Assert.Equal(offset, Player.transform.position.x - platform.transform.position.x, 2);
        Hold(60, KeyCode.D);
        Assert.Null(Player.transform.parent);
    }
}
