/*
 * Enemy turret firing: ordinary enemies charge up over time, step through eight charge sprites and
 * fire once past 4, while an object tagged Boss fires every frame. Fire spawns a bullet at
 * shootPoint and resets the charge.
 */
using UnityEngine;

public class EnemyShoot : MonoBehaviour
{
    public GameObject shootPoint;
    public Sprite[] shootTextures;
    private SpriteRenderer spriteRend;
    public GameObject bulletPrefab;
    public float chargeTime;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
            spriteRend = shootPoint.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.tag != "Boss")
        {
            // Charge grows by speed per second; with speed 2 it passes 4 after just over two
            // seconds, and the overshoot fires in this same frame.
            if (chargeTime <= 4.0f)
            {
                chargeTime += Time.deltaTime * speed;

            }

            // Each half unit of charge selects the next of eight frames, so 2.2 shows
            // shootTextures[4]; exactly 0 matches none and leaves the sprite as it was.
            if (chargeTime > 3.5)
            {
                spriteRend.sprite = shootTextures[7];
            }
            else if (chargeTime > 3.0)
            {
                spriteRend.sprite = shootTextures[6];
            }
            else if (chargeTime > 2.5)
            {
                spriteRend.sprite = shootTextures[5];
            }
            else if (chargeTime > 2.0)
            {
                spriteRend.sprite = shootTextures[4];
            }
            else if (chargeTime > 1.5)
            {
                spriteRend.sprite = shootTextures[3];
            }
            else if (chargeTime > 1.0)
            {
                spriteRend.sprite = shootTextures[2];
            }
            else if (chargeTime > 0.5)
            {
                spriteRend.sprite = shootTextures[1];
            }
            else if (chargeTime > 0.0)
            {
                spriteRend.sprite = shootTextures[0];
            }

            if (chargeTime > 4.0f)
            {
                Fire();
            }
        }
        else
        {
            Fire();
        }

    }

    void Fire()
    {
        // Create a new Bullet
        GameObject newBullet = Instantiate(bulletPrefab, shootPoint.transform.position, new Quaternion(shootPoint.transform.rotation.x+180, 0, 0, shootPoint.transform.rotation.w));

        if (gameObject.tag != "Boss")
        {
            // Ordinary bullets fly at 6 units per second for 2 seconds; Boss bullets at 13 for 5
            // seconds.
            newBullet.GetComponent<Rigidbody>().velocity = transform.forward * 6;
          
            Destroy(newBullet, 2f);
        }
        else
        {
            newBullet.GetComponent<Rigidbody>().velocity = transform.forward * 13;
          
            Destroy(newBullet, 5f);
        }
        chargeTime = 0;
    }
}
