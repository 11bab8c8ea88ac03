// The game's scenes, built in code as the host's part (scene files are not written), in build order.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
{
    /// <summary>
    /// The order sets the build indices: Titlescreen 0, Level1 1, Elevator2 2; LoadScene by index
    /// or by name resolves against this array.
    /// </summary>
    public static void Register() => SceneManager.scenesInBuild = new (string, Action)[]
    {
        ("Titlescreen", Titlescreen), ("Level1", Level1), ("Elevator2", Elevator2),
    };

    public static void Titlescreen()
    {
        new GameObject("LoadGameButton").AddComponent<LoadGameButton>();
        new GameObject("RestartButton").AddComponent<Restart>();
        new GameObject("OptionsButton").AddComponent<OptionsGameButton>();
    }

    /// <summary>Everything stands on the floor (top at y = 0) at y = 0.5; see the README's map.</summary>
    public static void Level1()
    {
        var camera = Make("Camera", "MainCamera", 0, 0);
        // 10.5 is 10 units above the 0.5 at which Make places everything.
        camera.transform.position = new Vector3(0, 10.5f, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraControls>();

        // The 60 × 1 × 60 floor box centred at y = -0.5 puts its top at y = 0.
        Box(Make("Floor", "Untagged", 0, 0), 60, 1, 60).transform.position = new Vector3(0, -0.5f, 0);

        var playerBullet = Make("PlayerBullet", "Untagged", 0, 0);
        // Deactivating the prefab before adding components keeps them from Awake, Start, Update
        // and physics; Instantiate copies them onto active clones.
        playerBullet.SetActive(false);
        playerBullet.AddComponent<Rigidbody>();
        Box(playerBullet, 0.5f, 0.5f, 0.5f);
        playerBullet.AddComponent<SpriteRenderer>();
        playerBullet.AddComponent<BulletCollider>().bulletOwner = BulletCollider.BulletOwner.player;
        // The prefab's own PlayerShoot carries its speed to every clone.
        playerBullet.AddComponent<PlayerShoot>().bulletSpeed = 1;

        var enemyBullet = Make("EnemyBullet", "Untagged", 0, 0);
        enemyBullet.SetActive(false);
        enemyBullet.AddComponent<Rigidbody>();
        Box(enemyBullet, 0.5f, 0.5f, 0.5f);
        enemyBullet.AddComponent<BulletCollider>().bulletOwner = BulletCollider.BulletOwner.enemy;

        var player = Make("Player", "Player", 0, 0);
        var controls = player.AddComponent<PlayerControls>();
        controls.movingSpeed = 2;
        controls.strafeSpeed = 4;
        controls.movingSpeedMax = 6;
        controls.accelerationFactor = 2;
        controls.walkSound = new AudioClip { name = "walk" };
        player.AddComponent<PlayerVitals>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>();
        player.AddComponent<CharacterController>();
        player.AddComponent<AudioSource>();

        // The gun's up axis is the player's forward: bullets fly where the player faces.
        var gun = Make("Gun", "Untagged", 0, 0, player);
        // (sin 45°, 0, 0, cos 45°) is a quarter turn about x, which carries (0, 1, 0) onto (0, 0,
        // 1).
        gun.transform.rotation = new Quaternion(0.70710677f, 0, 0, 0.70710677f);
        var shooting = gun.AddComponent<PlayerShooting>();
        shooting.bullet = playerBullet;
        shooting.shootSound = new AudioClip { name = "shot" };
        shooting.waveRays = Sprites("wave", 5);
        shooting.bulletLife = 0.5f;
        shooting.bulletLifeMultiplier = 1;
        // The shot spawn starts 1.5 units ahead in z; as the player's child it moves and turns
        // with the player.
        shooting.shotSpawn = Make("ShotSpawn", "Untagged", 0, 1.5f, player).transform;
        gun.AddComponent<AudioSource>();

        var game = Make("GameController", "GameController", 0, 0);
        game.AddComponent<GameController>();
        // One crate sprite per PickupTypes name, in the enum's order, each named after its type.
        game.AddComponent<PickupManager>().crateSpriteList =
            Enum.GetNames<PickupAbles.PickupTypes>().Select(n => new Sprite { name = n }).ToArray();

        for (int i = 1; i <= 3; i++)
        {
            // The three crates stand at x = 5 with z = 2i - 4: -2, 0 and 2.
            var crate = Make("Crate" + i, "Pickup", 5, 2 * i - 4);
            crate.AddComponent<PickupObject>();
            crate.AddComponent<BoxObject>().breakSound = new AudioClip { name = "break" };
            crate.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "crate" };
            crate.AddComponent<BoxCollider>();
            crate.AddComponent<AudioSource>();
        }

        var door = Make("Door", "Door", 0, -5);
        var doorObject = door.AddComponent<DoorObject>();
        doorObject.doorSprite = Sprites("door", 2);
        doorObject.doorSound = new AudioClip { name = "door" };
        // The door starts on the second of its two sprites, door1, which is also what
        // OpenDoor(false) shows.
        door.AddComponent<SpriteRenderer>().sprite = doorObject.doorSprite[1];
        Box(door, 3, 1, 1);
        door.AddComponent<AudioSource>();

        // A 40-wide wall at z = 12 spans 11.5 to 12.5 in z.
        Box(Make("Wall", "WallHitBox", 0, 12), 40, 1, 1);
        // Touching the cog at (-5, 0) collects the gear; the elevator at (-5, -5) is checked
        // against it.
        Box(Make("Cog", "Cog", -5, 0), 1, 1, 1);
        Box(Make("Elevator", "Elevator", -5, -5), 2, 1, 2);

        var enemy = Make("Enemy", "Enemy", 12, -12);
        // Turns at 90 degrees a second.
        enemy.AddComponent<EnemyMove>().rotateSpeed = 90;
        var enemyShoot = Shooter(enemy, enemyBullet);
        enemyShoot.shootTextures = Sprites("charge", 8);
        enemyShoot.speed = 2;
        enemy.AddComponent<EnemyVitals>();
        Box(enemy, 1, 1, 1);

        // The boss faces +z: its shots end on the wall unless the player steps into their line.
        var boss = Make("Boss", "Boss", -10, 8);
        // The boss moves between its start at x = -10 and this far end at x = -14.
        boss.AddComponent<BossMovement>().farEnd = Make("BossFarEnd", "Untagged", -14, 8).transform;
        Shooter(boss, enemyBullet);
        Box(boss, 1, 1, 1);
    }

    public static void Elevator2()
    {
        // Elevator2 holds only the flickering light; spotAngle stays within minAngle to maxAngle.
        var spot = new GameObject("SpotLight");
        spot.AddComponent<Light>();
        var flicker = spot.AddComponent<lighting>();
        flicker.minAngle = 20;
        flicker.maxAngle = 40;
    }

    /// <summary>
    /// Every object is placed at height 0.5; x and z are world coordinates even when a parent is
    /// given.
    /// </summary>
    private static GameObject Make(string name, string tag, float x, float z, GameObject parent = null)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, 0.5f, z);
        // Parenting after the position keeps that world position, since the parent setter converts
        // it to a local one; a null parent leaves the object at the root.
        made.transform.parent = parent?.transform;
        return made;
    }

    /// <summary>
    /// The box is centred on the object and not rotated; the object is returned so that calls
    /// chain.
    /// </summary>
    private static GameObject Box(GameObject made, float x, float y, float z)
    {
        made.AddComponent<BoxCollider>().size = new Vector3(x, y, z);
        return made;
    }

    /// <summary>
    /// Names run from prefix0 up to count - 1: Sprites("door", 2) gives door0 and door1.
    /// </summary>
    private static Sprite[] Sprites(string prefix, int count) =>
        Enumerable.Range(0, count).Select(i => new Sprite { name = prefix + i }).ToArray();

    /// <summary>An EnemyShoot whose shootPoint, with a SpriteRenderer, stands one unit in front.</summary>
    private static EnemyShoot Shooter(GameObject shooter, GameObject bulletPrefab)
    {
        var p = shooter.transform.position;
        // The shoot point is one unit in +z from the shooter, in world terms, so it starts in
        // front only for a shooter that faces +z.
        var shootPoint = Make(shooter.name + "ShootPoint", "Untagged", p.x, p.z + 1, shooter);
        shootPoint.AddComponent<SpriteRenderer>();
        var shoot = shooter.AddComponent<EnemyShoot>();
        shoot.shootPoint = shootPoint;
        shoot.bulletPrefab = bulletPrefab;
        return shoot;
    }
}
