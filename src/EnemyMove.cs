using UnityEngine;

public class EnemyMove : MonoBehaviour
{
    private GameObject playerTarget;
    public float rotateSpeed;
    
    // Start is called before the first frame update
    void Start()
    {
       
        // Needs an object tagged Player in the scene, or Update throws.
        playerTarget = GameObject.FindWithTag("Player");

        
    }

    // Update is called once per frame
    void Update()
    {
        Quaternion targetRotation = Quaternion.LookRotation(playerTarget.transform.position - transform.position);
        // rotateSpeed is in degrees per second; the enemy turns gradually rather than snapping
        // onto the player.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, rotateSpeed * Time.deltaTime);
    }
}
