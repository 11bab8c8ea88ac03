using UnityEngine;

public class PlayerShooting : MonoBehaviour
{
    public GameObject bullet; // Bullet Prefabs
    public AudioClip shootSound;

    private AudioSource source;
    public Transform shotSpawn; // Where The bullets will shoot from
    /// <summary>
    /// Static and shared by all instances, and not reset in Start, so upgrades carry across scene
    /// loads; damage is reset.
    /// </summary>
    public static float bulletFireRate = 0.8f; // How often player will shoot
    public float fireRate; // Rate of Fire Input
    public Sprite[] waveRays;
    public float chargeTime;
    public float flightTime;
    private float timeSinceFire; // Seconds since the last shot
    public float bulletLife;
    public float bulletLifeMultiplier;
    public static float bulletDamage;
    public static float bulletDamageMultiplier;


    private SpriteRenderer spriteRend;

    private void Start()
    {
        bulletDamage = 10;
        bulletDamageMultiplier = 1;
        source = GetComponent<AudioSource>();
    }
    void Update()
    {
        // timeSinceFire counts up to just past bulletFireRate.
        if(timeSinceFire <= bulletFireRate)
        {
            timeSinceFire += Time.deltaTime;
        }

        // Needs a fresh click and a full interval; holding the button does not autofire.
        if (Input.GetButtonDown("Fire1")&&timeSinceFire >= bulletFireRate)
        {
            Fire();
            timeSinceFire = 0;
            source.PlayOneShot(shootSound, 1);

        }

        if(spriteRend != null)
        {
            // Sprites are picked by flightTime, so waveRays needs at least 5 entries; flightTime
            // is not changed in this class.
            if (flightTime > 1)
            {
                spriteRend.sprite = waveRays[4];

            }
            else if (flightTime > 0.8)
            {
                spriteRend.sprite = waveRays[3];

            }
            else if (flightTime > 0.6)
            {
                spriteRend.sprite = waveRays[2];

            }

            else if (flightTime > 0.4)
            {
                spriteRend.sprite = waveRays[1];
            }
        }



    // chargeTime is not changed in this class, so this only fires if it is set from outside, and
    // then every frame.
    if (chargeTime > 0.2)
        {
            Fire();

        }

    }

    void Fire()
    {
        // Create a new Bullet
        GameObject newBullet = Instantiate(bullet, shotSpawn.position, new Quaternion(shotSpawn.rotation.x, 0, 0, shotSpawn.rotation.w));

        
            // The newBullet will take the spawn location as it's translate target to move forward in
            spriteRend = newBullet.GetComponent<SpriteRenderer>();

        // Velocity is 40 along this object's up axis, not toward the mouse.
        newBullet.GetComponent<Rigidbody>().velocity = transform.up * 40;

        spriteRend.sprite = waveRays[0];

        // Destroy the new Bullet after its lifetime or upon collision
        Destroy(newBullet, bulletLife*bulletLifeMultiplier);

    }

    public static float GetDamage()
    {

        // Base 10 times the multiplier; after two damage crates 10 × 1.8 = 18.
        return (bulletDamage*bulletDamageMultiplier);
    }

}
