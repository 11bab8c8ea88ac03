/*
 * Runs the start program's scenes through the engine's frame loop and checks the game by object
 * name, position, health, sprite, played clip, log text and active scene. Every test begins with
 * Load, which resets the static clock, input and fire rate and builds one scene. Frames then steps
 * in 0.02 s frames, while Shoot and Collide feed a mouse press or a contact straight in. Objects
 * are found by name in Engine.objects, so a clone is the prefab's name plus "(Clone)" and a
 * removed object comes back null. Scenes are built only at the end of Load's frame, so a test that
 * needs Start to have run takes one frame first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>One test a job of ../shared/JOBS.md, in the start program's scenes, then the rules they rest on.</summary>
public class JobTests
{
    /// <summary>Loads a scene as the start program does, with the clock, input and fire rate reset; returns the log.</summary>
    private static StringWriter Load(int buildIndex)
    {
        // Registering again drops any scene a previous test appended, such as LevelFinal.
        Scenes.Register();
        Time.time = 0;
        Input.held.Clear();
        Input.fire1Pressed = false;
        Input.mousePosition = default;
        // bulletFireRate is static and some tests change it, so each test starts again from 0.8.
        PlayerShooting.bulletFireRate = 0.8f;
        var log = new StringWriter();
        // Everything the game writes through Console or Debug.Log goes into the returned log.
        Console.SetOut(log);
        SceneManager.LoadScene(buildIndex);
        // Clearing before the step keeps the last test's objects from running Start and Update
        // once more in it.
        Engine.objects.Clear();
        // A zero-length step builds the queued scene at its end without moving the clock, so the
        // new behaviours start only in the next frame.
        Engine.Step(0);
        return log;
    }

    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Step(0.02f);
        }
    }

    private static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    private static void Shoot(float x, float y, int frames = 10)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        // The engine clears the press at the end of the first frame, so each call is one fresh
        // press followed by frames - 1 frames without one.
        Input.fire1Pressed = true;
        Frames(frames);
    }

    /// <summary>Hands the behaviour a collision with several contact points on one collider, as physics does for boxes.</summary>
    private static void Collide(Component behaviour, string other, int contacts)
    {
        var contact = new ContactPoint { otherCollider = Find(other).GetComponent<BoxCollider>() };
        // OnCollisionEnter is looked up among non-public methods only and invoked directly,
        // outside the frame loop.
        behaviour.GetType().GetMethod("OnCollisionEnter", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(behaviour, new object[] { new Collision { contacts = Enumerable.Repeat(contact, contacts).ToArray() } });
    }

    /// <summary>
    /// Gives the names of the clips this object's AudioSource was asked to play, in order.
    /// </summary>
    private static List<string> Played(string name) => Find(name).GetComponent<AudioSource>().played.Select(c => c.name).ToList();

    [Fact]
    public void TitleScreenButtonsLoadTheLevelAndTheTitleScreen()
    {
        Load(0);
        var restart = Find("RestartButton").GetComponent<Restart>();
        Find("LoadGameButton").GetComponent<LoadGameButton>().LoadScene();
        // The load only happens at the end of a frame, so one frame must pass before the scene is
        // checked.
        Frames(1);
        Assert.Equal(new Scene("Level1", 1), SceneManager.GetActiveScene());
        restart.RestartGame();
        Frames(1);
        Assert.Equal(new Scene("Titlescreen", 0), SceneManager.GetActiveScene());
    }

    [Fact]
    public void WalkMovesAcceleratesAndComesBackFromAFall()
    {
        Load(1);
        var player = Find("Player");
        var controls = player.GetComponent<PlayerControls>();
        Input.held.Add(KeyCode.W);
        Frames(50);
        // The expected 2.98 is 0.02 × (2 + 2.04 + … + 3.98): fifty frames, each moving at the
        // speed it had before that frame's rise of 0.04.
        Assert.Equal(2.98f, player.transform.position.z, 2);
        Assert.Equal(4f, controls.movingSpeed, 2);
        Frames(100);
        // Another 100 frames would carry the speed well past 6; it must stop within one step of
        // 0.04 above movingSpeedMax.
        Assert.InRange(controls.movingSpeed, 6f, 6.04f);
        Input.held.Clear();
        Input.held.Add(KeyCode.LeftArrow);
        Frames(25);
        // 25 frames are 0.5 s, and at strafeSpeed 4 that is 2 units toward -x.
        Assert.Equal(-2f, player.transform.position.x, 2);
        player.transform.position = new Vector3(1, -6, 2);
        Frames(1);
        Assert.Equal(5f, player.transform.position.y);
        // 176 is 50 + 100 + 25 + 1: one walk clip in every frame that had a key held, LeftArrow
        // still counting in the last one.
        Assert.Equal(Enumerable.Repeat("walk", 176), Played("Player"));
    }

    [Fact]
    public void AimTurnsThePlayerTowardTheMousePoint()
    {
        Load(1);
        // With the camera above the origin, screen point (3, -4) casts a ray down to the floor top
        // at (3, 0, -4), so the player should face (0.6, 0, -0.8).
        Input.mousePosition = new Vector3(3, -4, 0);
        Frames(1);
        var forward = Find("Player").transform.forward;
        Assert.Equal(0.6f, forward.x, 3);
        Assert.Equal(-0.8f, forward.z, 3);
    }

    [Fact]
    public void CameraKeepsAboveThePlayer()
    {
        Load(1);
        Find("Player").transform.position = new Vector3(3, 0.5f, 4);
        Frames(1);
        var camera = Camera.main.transform.position;
        // The camera takes the player's x and z and keeps its own height of 10.5.
        Assert.Equal((3f, 10.5f, 4f), (camera.x, camera.y, camera.z));
    }

    [Fact]
    public void ShootFiresABulletThatSteersToTheMouseAndExpires()
    {
        Load(1);
        Find("Gun").GetComponent<PlayerShooting>().bulletLifeMultiplier = 3;
        // 45 frames are 0.9 s, more than the 0.8 s fire interval, so the next press fires.
        Frames(45);
        Shoot(-3, -5, 1);
        var bullet = Find("PlayerBullet(Clone)");
        var velocity = bullet.GetComponent<Rigidbody>().velocity;
        // The mouse offset (-3, -5) has length √34, so at a speed of 40 the z velocity is -40 × 5
        // / √34.
        Assert.Equal(-40f * 5 / MathF.Sqrt(34), velocity.z, 2);
        Assert.Equal("wave0", bullet.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(new[] { "shot" }, Played("Gun"));
        Frames(10);
        Assert.Equal(0.97f, bullet.transform.position.y);
        // x over z stays -3 / -5 = 0.6: the bullet keeps to the line of the mouse point.
        Assert.Equal(0.6f, bullet.transform.position.x / bullet.transform.position.z, 2);
        // bulletLife 0.5 × multiplier 3 gives 1.5 s; 53 frames after the shot (1.06 s) the bullet
        // is still there, and after 77 frames (1.54 s) it is gone.
        Frames(42);
        Assert.Null(bullet.GetComponent<PlayerShoot>());
        Assert.NotNull(Find("PlayerBullet(Clone)"));
        Frames(24);
        Assert.Null(Find("PlayerBullet(Clone)"));
    }

    [Fact]
    public void PlayerBulletsHitTheEnemyTheWallTheDoorAndACrate()
    {
        var log = Load(1);
        // A fire rate of 0 lets every press fire, whatever the interval.
        PlayerShooting.bulletFireRate = 0;
        Frames(1);
        Shoot(12, -12, 20);
        // One hit takes 10 from the enemy's 100.
        Assert.Equal(90, Find("Enemy").GetComponent<EnemyVitals>().health);
        Assert.Contains("hit", log.ToString());
        Shoot(0, 5, 20);
        // Aiming at +z sends the bullet into the wall at z = 12, which removes it.
        Assert.Null(Find("PlayerBullet(Clone)"));
        Shoot(0, -5);
        Assert.True(Find("Door").GetComponent<DoorObject>().doorOpen);
        Shoot(5, 0);
        Assert.Equal(40, Find("Crate2").GetComponent<BoxObject>().boxHealth);
        Assert.Null(Find("PlayerBullet(Clone)"));

        // Three contact points on the one enemy collider still take off only 10 more, from 90 to
        // 80.
        Shoot(12, -12, 1);
        Collide(Find("PlayerBullet(Clone)").GetComponent<BulletCollider>(), "Enemy", 3);
        Assert.Equal(80, Find("Enemy").GetComponent<EnemyVitals>().health);
    }

    [Fact]
    public void EnemyLosesHealthAndIsRemovedAtZero()
    {
        Load(1);
        var vitals = Find("Enemy").GetComponent<EnemyVitals>();
        vitals.TakeDamage(60);
        // Destroy takes effect at the end of the frame; the enemy at 40 health is still in the
        // scene.
        Frames(1);
        Assert.Equal(40, vitals.health);
        Assert.NotNull(Find("Enemy"));
        vitals.TakeDamage(40);
        Frames(1);
        Assert.Null(Find("Enemy"));
        // Removing the enemy also removes its child shoot point.
        Assert.Null(Find("EnemyShootPoint"));
    }

    [Fact]
    public void CratesGetRandomTypesBreakOnTheSeventhHitAndUpgradeWhenTouched()
    {
        var log = Load(1);
        PlayerShooting.bulletFireRate = 0;
        Frames(1);
        // At Start the crate count and then each crate's name are logged, one per line.
        Assert.Contains(string.Join(Environment.NewLine, "3", "Crate1", "Crate2", "Crate3"), log.ToString());
        var manager = Find("GameController").GetComponent<PickupManager>();
        var seen = new HashSet<PickupAbles.PickupTypes>();
        for (int i = 0; i < 50; i++)
        {
            manager.RandomizeBoxes();
            seen.Add(Find("Crate1").GetComponent<PickupObject>().pickupType);
        }
        // Fifty draws should show every one of the four pickup types.
        Assert.Equal(4, seen.Count);

        var crate = Find("Crate2");
        var box = crate.GetComponent<BoxObject>();
        crate.GetComponent<PickupObject>().pickupType = PickupAbles.PickupTypes.crate_weaponRange;
        for (int i = 0; i < 6; i++)
        {
            Shoot(5, 0);
        }
        Assert.False(box.destroyed);
        // The first six hits play no clip; only the breaking hit plays "break".
        Assert.Empty(Played("Crate2"));
        Shoot(5, 0);
        Assert.True(box.destroyed);
        // Once broken, the crate shows the sprite named after its pickup type.
        Assert.Equal("crate_weaponRange", crate.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(new[] { "break" }, Played("Crate2"));
        Shoot(5, 0);
        // A broken crate no longer stops bullets.
        Assert.NotNull(Find("PlayerBullet(Clone)"));

        // At x = 4.2 the player's unit box (3.7 to 4.7) overlaps Crate2's (4.5 to 5.5), so the
        // crate is touched and taken, doubling the bullet life multiplier.
        Find("Player").transform.position = new Vector3(4.2f, 0.5f, 0);
        Frames(1);
        Assert.Equal(2f, Find("Gun").GetComponent<PlayerShooting>().bulletLifeMultiplier);
        Assert.Null(Find("Crate2"));
    }

    [Fact]
    public void DoorOpensOnTouchAndClosesAgain()
    {
        Load(1);
        var door = Find("Door");
        Frames(1);
        // At z = -4.2 the player's box (-4.7 to -3.7) overlaps the door's (-5.5 to -4.5).
        Find("Player").transform.position = new Vector3(0, 0.5f, -4.2f);
        Frames(1);
        Assert.Equal("door0", door.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(door.GetComponent<BoxCollider>().isTrigger);
        Assert.Equal(new[] { "door" }, Played("Door"));
        // OpenDoor(false) closes it at once: back to door1 and a solid collider.
        door.GetComponent<DoorObject>().OpenDoor(false);
        Assert.Equal("door1", door.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(door.GetComponent<BoxCollider>().isTrigger);
    }

    [Fact]
    public void EnemyTurnsTowardThePlayerAndShootsIt()
    {
        Load(1);
        var enemy = Find("Enemy");
        // The player sits straight to +x of the enemy, which faces +z, so the enemy has 90° to
        // turn; at rotateSpeed 90 °/s, 25 frames (0.5 s) turn it 45°.
        Find("Player").transform.position = new Vector3(16, 0.5f, -12);
        Frames(25);
        Assert.Equal(45f, MathF.Acos(enemy.transform.forward.z) * 180 / MathF.PI, 1);
        Frames(125);
        // In the next 125 frames (2.5 s) one enemy shot reaches the player, taking off 10.
        Assert.Equal(90, Find("Player").GetComponent<PlayerVitals>().health);
    }

    [Fact]
    public void PlayerLosesHealthAndGoesToTheTitleScreenAtZero()
    {
        Load(1);
        var vitals = Find("Player").GetComponent<PlayerVitals>();
        // 95 damage leaves 5 and keeps Level1; the last 5 reaches zero, and the title screen loads
        // at the end of that frame.
        vitals.TakeDamage(95);
        Frames(1);
        Assert.Equal(5, vitals.health);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        vitals.TakeDamage(5);
        Frames(1);
        Assert.Equal("Titlescreen", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BossMovesBackAndForthAndFiresEveryFrameIntoTheWall()
    {
        Load(1);
        var boss = Find("Boss");
        Frames(175);
        // The boss goes from x = -10 to its far end at -14 and back; the checks at 3.5 s, 7 s and
        // 14 s find it at -12, -14 and -10.
        Assert.Equal(-12f, boss.transform.position.x, 1);
        Frames(175);
        Assert.Equal(-14f, boss.transform.position.x, 1);
        Frames(350);
        Assert.Equal(-10f, boss.transform.position.x, 1);
        // x < -5 keeps the enemy's own shots out of the count.
        var bullets = Engine.objects.Where(o => o.name == "EnemyBullet(Clone)" && o.transform.position.x < -5).ToList();
        Assert.InRange(bullets.Count, 8, 12);
        // z from 9, the boss's shoot point, to 11.5, the near face of the wall, which spans 11.5
        // to 12.5.
        Assert.All(bullets, b => Assert.InRange(b.transform.position.z, 9f, 11.5f));
        Assert.Equal(13f, bullets[0].GetComponent<Rigidbody>().velocity.z);
    }

    [Fact]
    public void CogOpensTheElevatorToElevator2WhoseLightFlickersUntilFiveSeconds()
    {
        var log = Load(1);
        var player = Find("Player");
        Frames(1);
        // At x = -4.2 the player's box overlaps the cog's (-5.5 to -4.5).
        player.transform.position = new Vector3(-4.2f, 0.5f, 0);
        Frames(1);
        Assert.True(Find("GameController").GetComponent<GameController>().gearCollected);
        Assert.Null(Find("Cog"));
        // Jumping the clock shows that Elevator2's five seconds count from its own load, since the
        // scene load records levelLoadTime.
        Time.time = 100;
        // At (-4.2, -4.2) the player's box overlaps the elevator's, which spans -6 to -4 on both x
        // and z.
        player.transform.position = new Vector3(-4.2f, 0.5f, -4.2f);
        Frames(1);
        Assert.Equal("Elevator2", SceneManager.GetActiveScene().name);
        var light = Find("SpotLight").GetComponent<Light>();
        var angles = new HashSet<float>();
        for (int i = 0; i < 10; i++)
        {
            Frames(1);
            angles.Add(light.spotAngle);
            Assert.InRange(light.spotAngle, 20f, 40f);
        }
        Assert.Equal(LightType.Spot, light.type);
        // Ten frames should give ten different spot angles, all between minAngle 20 and maxAngle
        // 40.
        Assert.Equal(10, angles.Count);
        // After 249 frames (4.98 s) Elevator2 is still active; within two more frames the five
        // seconds have passed and the title screen loads.
        Frames(239);
        Assert.Equal("Elevator2", SceneManager.GetActiveScene().name);
        Frames(2);
        Assert.Equal("Titlescreen", SceneManager.GetActiveScene().name);
        Assert.Contains("loading sceneElevator2", log.ToString());
    }

    [Fact]
    public void FireNeedsAFreshPressAndAFullInterval()
    {
        Load(1);
        Frames(45);
        // The first call fires, and its press is cleared after one frame, so no more shots follow
        // while the call runs; 0.1 s later a fresh press falls within the 0.8 s interval and does
        // not fire.
        Shoot(-3, -5, 5);
        Shoot(-3, -5, 1);
        Assert.Single(Played("Gun"));
        // 5 + 1 + 40 frames are 0.92 s after the first shot, past the interval, so the next press
        // fires.
        Frames(40);
        Shoot(-3, -5, 1);
        Assert.Equal(2, Played("Gun").Count);
    }

    [Fact]
    public void EachUpgradeComesOnlyFromABrokenCrate()
    {
        Load(1);
        var controls = Find("Player").GetComponent<PlayerControls>();
        Frames(1);
        var types = new[] { PickupAbles.PickupTypes.crate_weaponDMG, PickupAbles.PickupTypes.crate_weaponRange, PickupAbles.PickupTypes.crate_weaponSpread };
        for (int i = 0; i < 6; i++)
        {
            var crate = Find("Crate" + (i % 3 + 1));
            crate.GetComponent<PickupObject>().pickupType = types[i % 3];
            // The first three touches meet unbroken crates and must leave them in place; the last
            // three meet broken ones, which are taken and apply their upgrades.
            crate.GetComponent<BoxObject>().destroyed = i >= 3;
            Collide(controls, crate.name, 2);
            Frames(1);
            Assert.Equal(i < 3, Find(crate.name) != null);
        }
        // Each upgrade came once: damage 14, a life multiplier of 2 and a fire rate down from 0.8
        // to 0.75.
        Assert.Equal(14f, PlayerShooting.GetDamage(), 3);
        Assert.Equal(2f, Find("Gun").GetComponent<PlayerShooting>().bulletLifeMultiplier);
        Assert.Equal(0.75f, PlayerShooting.bulletFireRate, 3);
    }

    [Fact]
    public void ElevatorNeedsTheGearAndNextLevelStopsAfterTheLastLevel()
    {
        var log = Load(1);
        Frames(1);
        Find("Player").transform.position = new Vector3(-4.2f, 0.5f, -4.2f);
        Frames(1);
        Assert.Contains("u gotta get the gear first bby <3", log.ToString());
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);

        // LevelFinal is built by Level1's code and becomes build index 3.
        SceneManager.scenesInBuild = SceneManager.scenesInBuild.Append(("LevelFinal", Scenes.Level1)).ToArray();
        SceneManager.LoadScene("LevelFinal");
        // One frame loads the scene and the next runs its Start methods.
        Frames(2);
        Find("GameController").GetComponent<GameController>().NextLevel();
        Frames(1);
        Assert.Equal("LevelFinal", SceneManager.GetActiveScene().name);
        SceneManager.LoadScene(2);
        Frames(1);
        // Elevator2 builds no GameController, so one is added here by hand.
        new GameObject("Controller").AddComponent<GameController>().NextLevel();
        Frames(1);
        Assert.Equal("Titlescreen", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EnemyChargeShowsASpriteEachHalfSecondAndShootsPastFour()
    {
        Load(1);
        var enemy = Find("Enemy");
        var shoot = enemy.GetComponent<EnemyShoot>();
        shoot.speed = 1;
        var sprite = Find("EnemyShootPoint").GetComponent<SpriteRenderer>();
        // After 12 frames, and then every 25 frames (0.5 s at speed 1), the shoot point should
        // show the next of the eight charge sprites.
        Frames(12);
        for (int k = 0; k < 8; k++)
        {
            Assert.Equal("charge" + k, sprite.sprite.name);
            Frames(25);
        }
        var velocity = Find("EnemyBullet(Clone)").GetComponent<Rigidbody>().velocity;
        // After the eighth sprite a bullet has been fired and the charge has started again from
        // under half a second.
        Assert.InRange(shoot.chargeTime, 0f, 0.5f);
        Assert.Equal((enemy.transform.forward * 6).x, velocity.x, 3);
        // The bullet leaves along the enemy's forward at 6 units a second.
        Assert.Equal((enemy.transform.forward * 6).z, velocity.z, 3);
    }
}
