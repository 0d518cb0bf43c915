/*
 * Runs the Level2 enemies against the player: each test places the player, runs frames through the
 * host and checks health, positions, sounds, particles and whether objects are gone. PlacePlayer
 * and Health act on the player found at the moment of the call, and the expected numbers assume
 * the player starts at 100 health.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test begins right after Level2 is loaded.
    /// </summary>
    public EnemyTests()
    {
        Level("Level2");
    }

    static float Health => Player.GetComponent<HealthController>().health;

    /// <summary>
    /// Zeroing the velocity stops leftover speed from moving the player off the chosen spot.
    /// </summary>
    static void PlacePlayer(float x, float y = 0)
    {
        Player.transform.position = new Vector3(x, y, 0);
        Player.GetComponent<Rigidbody2D>().velocity = default;
    }

    [Fact]
    public void TheTurretFiresInRangeEveryCoolDownAndItsMissileHurtsBlinksAndShakesOnce()
    {
        TurretController turret = Find<TurretController>("Turret");
        PlacePlayer(25);
        Host.Frame(60);
        // At x 25 the turret fires nothing for 60 frames; at x 28 a single frame brings a missile.
        Assert.Null(GameObject.Find("Missile"));
        PlacePlayer(28);
        Host.Frame();
        GameObject missile = GameObject.Find("Missile");
        Assert.Equal(-5f, missile.GetComponent<Rigidbody2D>().velocity.x, 2);
        Host.Frame(20);
        Assert.False(missile);
        // The first hit costs 10 of the 100 health, and the next shot, 60 frames on, costs another
        // 10, leaving 80.
        Assert.Equal(90f, Health);
        Assert.True(Player.GetComponent<PlayerBlink>().isBlinking);
        Assert.True(Camera.main.GetComponent<CameraController>().isShakcing);
        Host.Frame(60);
        Assert.Equal(80f, Health);
        // A slower frame rate fires no faster shot.
        Host.FrameTime = 1 / 30f;
        GameObject shot = turret.missileShooted;
        // Waits at most 60 frames for missileShooted to change, then checks that the new missile
        // still flies at -5 with frames of 1/30 s.
        for (int i = 0; i < 60 && ReferenceEquals(shot, turret.missileShooted); i++) Host.Frame();
        Assert.Equal(-5f, turret.missileShooted.GetComponent<Rigidbody2D>().velocity.x, 2);
    }

    [Fact]
    public void AMissilePassesEnemiesAndIsRemovedByAnythingElse()
    {
        GameObject enemy = SceneBuilder.Solid("Guard", 0, new Vector2(29, 0), new Vector2(0.2f, 1));
        // Tagged Enemy, this guard must not stop the missile; the untagged crate at (27, 3) must.
        enemy.tag = "Enemy";
        SceneBuilder.Solid("Crate", 0, new Vector2(27, 3), new Vector2(0.2f, 1));
        PlacePlayer(27.5f);
        Host.Frame();
        GameObject missile = GameObject.Find("Missile");
        Host.Frame(10);
        Assert.True(missile);
        // Once set onto the crate, the missile goes within one frame, and health staying at 100
        // shows it never hit the player.
        missile.transform.position = new Vector3(27, 3, 0);
        Host.Frame();
        Assert.False(missile);
        Assert.Equal(100f, Health);
    }

    [Fact]
    public void TheBipedTurretFiresStopsItsParticlesAndItsMissileHomesOnThePlayer()
    {
        BipedTurretController turret = Find<BipedTurretController>("BipedTurret");
        PlacePlayer(37.5f);
        Host.Frame(35);
        GameObject missile = GameObject.Find("BipedMissile");
        Assert.True(turret.ps.isPlaying);
        // The missile is stopped and set at (39, 2), up and to the right of the player at (37.5,
        // 0), so that only its homing is tested.
        missile.GetComponent<Rigidbody2D>().velocity = default;
        missile.transform.position = new Vector3(39, 2, 0);
        Host.Frame(40);
        // 40 frames later it has moved down and left toward the player, to y 0.5 to 1.5 and x 38
        // to 38.8.
        Assert.False(turret.ps.isPlaying);
        Assert.InRange(missile.transform.position.y, 0.5f, 1.5f);
        Assert.InRange(missile.transform.position.x, 38f, 38.8f);
        // With the player 0.3 to its left at its height, the missile hits within two frames and
        // costs 10 health.
        PlacePlayer(missile.transform.position.x - 0.3f, missile.transform.position.y);
        Host.Frame(2);
        Assert.False(missile);
        Assert.Equal(90f, Health);
    }

    [Fact]
    public void TheWalkerTurnsToAPlayerBehindClosesInAndShoots()
    {
        EnemyController walker = Find<EnemyController>("Walker");
        PlacePlayer(48.4f);
        // With the player at 48.4, one frame turns the walker to isRigt -1, and ten more frames
        // keep it there while it moves below x 50.
        Host.Frame();
        Assert.Equal(-1, walker.isRigt);
        Host.Frame(10);
        Assert.Equal(-1, walker.isRigt);
        Assert.True(walker.transform.position.x < 50);
        Host.Frame(60);
        Assert.True(Health < 100);
    }

    [Fact]
    public void TheThrowerClosesInThrowsThreeMissilesTakesFiftyAndIsGone()
    {
        FatassController thrower = Find<FatassController>("Thrower");
        PlacePlayer(58.4f);
        Host.Frame(10);
        Assert.True(thrower);
        Assert.True(thrower.transform.position.x < 60);
        // Closing in fills the timer to whatever coolDown is.
        thrower.coolDown = 2;
        Host.Frame(30);
        // With coolDown set to 2, within 30 frames the thrower is gone and the player has lost at
        // least 50 health.
        Assert.False(thrower);
        Assert.True(Health <= 50);
    }

    [Fact]
    public void TheCentinelFollowsAndItsBombArmsOnGroundAndHurtsInRangeOnce()
    {
        CentinelMovementController centinel = Find<CentinelMovementController>("Centinel");
        PlacePlayer(69.5f);
        Host.Frame(62);
        GameObject bomb = GameObject.Find("Bomb");
        Host.Frame(40);
        Assert.True(bomb.GetComponent<CentinelBombController>().armed);
        Assert.True(centinel.transform.position.x < 70);
        AudioSource sound = bomb.GetComponent<AudioSource>();
        // Waits up to 100 frames for the bomb's sound; by then its particles play and the player
        // has lost 20.
        for (int i = 0; i < 100 && !sound.isPlaying; i++) Host.Frame();
        Assert.True(sound.isPlaying);
        Assert.True(bomb.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(80f, Health);
        Host.Frame(15);
        // 15 frames on, the bomb is gone and health is still 80, so it hurt only once.
        Assert.False(bomb);
        Assert.Equal(80f, Health);
    }

    [Fact]
    public void ABombOutlivingItsPlayerIsStillRemoved()
    {
        GameObject.Find("Spawner").transform.position = new Vector3(69.5f, 0, 0);
        PlacePlayer(69.5f);
        Host.Frame(62);
        GameObject bomb = GameObject.Find("Bomb");
        Host.Frame(40);
        Player.GetComponent<HealthController>().health = -1;
        Host.Frame(70);
        // 70 frames after health went below zero, the bomb must be gone, Health must read 100 and
        // no MissingReferenceException may be logged.
        Assert.False(bomb);
        Assert.Equal(100f, Health);
        Assert.DoesNotContain(Host.Errors, e => e is MissingReferenceException);
    }

    [Fact]
    public void TheScientistLasersThePlayerInFrontTurnsAndTeleportsOnce()
    {
        ScientistController scientist = Find<ScientistController>("Scientist");
        LineRenderer laser = scientist.GetComponent<LineRenderer>();
        PlacePlayer(78);
        Host.Frame(10);
        Assert.True(laser.enabled);
        Assert.Equal(99f, Health, 3);
        Assert.Equal(77f, laser.GetPosition(1).x);
        PlacePlayer(75);
        Host.Frame();
        Assert.False(laser.enabled);
        PlacePlayer(79.2f);
        Host.Frame();
        // At 79.2 the scientist moves to x 78.95 and stays there when the player goes to 77, so it
        // moves only once.
        Assert.Equal(78.95f, scientist.transform.position.x, 2);
        PlacePlayer(77);
        Host.Frame();
        Assert.Equal(78.95f, scientist.transform.position.x, 2);
        PlacePlayer(79.5f);
        Host.Frame();
        Assert.True(scientist.isRight);
        Assert.Equal(0f, scientist.transform.rotation.y);
    }

    [Fact]
    public void AnEnemyAtNoHealthDiesShakesTheCameraAndDropsByItsRoll()
    {
        Host.Frame();
        EnemyHealthController walker = Find<EnemyHealthController>("Walker");
        EnemyHealthController thrower = Find<EnemyHealthController>("Thrower");
        walker.diceRoll = 99;
        walker.health = 0;
        thrower.diceRoll = 0;
        thrower.health = 0;
        Host.Frame();
        Assert.False(walker);
        Assert.False(thrower);
        Assert.True(Camera.main.GetComponent<CameraController>().isShakcing);
        GameObject drop = GameObject.Find("Drop");
        // The two rolls give exactly one Drop, at x 50.
        Assert.Equal(50f, drop.transform.position.x);
        Assert.DoesNotContain(Host.Objects, o => o.name == "Drop" && o != drop);
    }

    [Fact]
    public void ThePlayerEnteringABulletsDestroyerRemovesTheBullet()
    {
        // A clone of the turret's missile placed 0.7 below the player must vanish in one frame and
        // cost no health.
        GameObject missile = Object.Instantiate(Find<TurretController>("Turret").missile, new Vector3(5, 1, 0), Quaternion.identity);
        PlacePlayer(5, 1.7f);
        Host.Frame();
        Assert.False(missile);
        Assert.Equal(100f, Health);
    }

    [Fact]
    public void TheBossChasesAttacksAgainAndAgainAndHurtsOnContactOnlyWhileAttacking()
    {
        KikstarterBossBehaviour boss = Find<KikstarterBossBehaviour>("Boss");
        PlacePlayer(87);
        Host.Frame(30);
        Assert.InRange(boss.transform.position.x, 89.3f, 89.5f);
        PlacePlayer(boss.transform.position.x - 0.9f);
        Host.Frame();
        Assert.Equal(100f, Health);
        PlacePlayer(85);
        while (!boss.isAttacking) Host.Frame();
        Assert.Equal(1, boss.GetComponent<Animator>().GetInteger("attackID"));
        Assert.Same(boss.punch, boss.GetComponent<AudioSource>().clip);
        PlacePlayer(boss.transform.position.x - 0.9f);
        Host.Frame();
        Assert.Equal(80f, Health);
        // The attack clip's events change the sound and end the attack; the next one waits again.
        Host.Frame(18);
        Assert.Same(boss.drag, boss.GetComponent<AudioSource>().clip);
        Host.Frame(25);
        Assert.Same(boss.punch, boss.GetComponent<AudioSource>().clip);
        Host.Frame(25);
        Assert.False(boss.isAttacking);
        Assert.Equal(0, boss.GetComponent<Animator>().GetInteger("attackID"));
        // The next attack must begin 160 to 185 frames after the last one ended; the count stops
        // at 300.
        int frames = 0;
        for (; frames < 300 && !boss.isAttacking; frames++) Host.Frame();
        Assert.InRange(frames, 160, 185);
    }

    [Theory]
    [InlineData(250, 0)]
    [InlineData(200, 1)]
    [InlineData(100, 2)]
    public void TheBossPhaseFollowsItsHealth(float health, int phase)
    {
        KikstarterBossBehaviour boss = Find<KikstarterBossBehaviour>("Boss");
        // After one frame, health 250 gives phase 0, 200 gives phase 1 and 100 gives phase 2, and
        // the health slider shows the health.
        boss.health = health;
        Host.Frame();
        Assert.Equal(phase, boss.phase);
        Assert.Equal(health, boss.healthGUI.value);
    }
}
