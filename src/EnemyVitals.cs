using UnityEngine;

public class EnemyVitals : MonoBehaviour
{
    public float health = 100;

    public void TakeDamage(float damage)
    {
        health -= damage;

        // At zero or below the enemy is removed.
        if (health <= 0)
        {
            Destroy(gameObject);
        }
    }
}
