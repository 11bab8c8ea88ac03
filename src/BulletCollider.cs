/*
 * Handles a bullet's collisions, checking each contact in turn: player bullets damage enemies,
 * chip at intact crates and open doors, enemy bullets deal a fixed 10 damage to the player, and
 * either kind is destroyed on walls.
 */
using UnityEngine;

public class BulletCollider : MonoBehaviour
{
    public enum BulletOwner { player, enemy };
    public BulletOwner bulletOwner;

public PickupAbles.PickupTypes pickupType;
 

    private void OnCollisionEnter(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
        {
            // Hits that return stop the loop; a wall hit destroys the bullet but leaves later
            // contacts in this collision to be checked.
            if (bulletOwner == BulletOwner.player)
            {
                if (contact.otherCollider.tag == "Enemy")
                {
                    Debug.Log("hit");
                    // Damage is PlayerShooting's base damage times its multiplier, so 10 at
                    // multiplier 1.4 deals 14.
                    contact.otherCollider.GetComponent<EnemyVitals>().TakeDamage(PlayerShooting.GetDamage());
                    Destroy(gameObject);
                    return;
                }
                else if (contact.otherCollider.tag == "WallHitBox")
                {
                    Destroy(gameObject);
                }
                else if (contact.otherCollider.tag == "Pickup")
                {
                    if(contact.otherCollider.tag != "Gear")
                    { 

                        // A crate already broken is skipped, so the bullet is not destroyed by it
                        // here and its TakeDamage stops being called.
                        if (contact.otherCollider.GetComponent<BoxObject>().destroyed == false)
                        {
                            contact.otherCollider.GetComponent<BoxObject>().TakeDamage(PlayerShooting.GetDamage());
                            Destroy(gameObject);
                        }
                    }
                    // Tests this bullet's own pickupType, not the crate's, and only writes to the
                    // log.
                    if (pickupType == PickupAbles.PickupTypes.crate_weaponDMG)
                    {
                        Debug.Log("Add to yo Weapon Damageeeeeee");
                    }
                    else if (pickupType == PickupAbles.PickupTypes.crate_weaponRange)
                    {
                        Debug.Log("Add to yo Weapon Raaaaaaange");

                    }
                    else if(pickupType == PickupAbles.PickupTypes.crate_weaponSpread)
                    {
                        Debug.Log("Add to yo Weapon Spreeeeaaaadddd");

                    }
                    return;
                }
                else if (contact.otherCollider.tag == "Door")
                {
                    // Opening makes the door's collider a trigger, so later shots and the player
                    // pass through.
                    contact.otherCollider.GetComponent<DoorObject>().OpenDoor(true);
                    Destroy(gameObject);
                    return;

                }
            }
            else if(bulletOwner == BulletOwner.enemy)
            {
                if (contact.otherCollider.tag == "Player")
                {
                    Debug.Log("hit");
                    contact.otherCollider.GetComponent<PlayerVitals>().TakeDamage(10);
                    Destroy(gameObject);
                    return;
                }
                else if (contact.otherCollider.tag == "WallHitBox")
                {
                    Destroy(gameObject);
                }
            }


        }
    }
}
