using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerVitals : MonoBehaviour
{
    public float health = 100;

    public void TakeDamage(float damage)
    {
        health -= damage;

        // At zero or below the player has lost and goes back to the title screen, as Restart does.
        if (health <= 0)
        {
            SceneManager.LoadScene("Titlescreen");
        }
    }
}
