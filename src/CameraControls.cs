using UnityEngine;

public class CameraControls : MonoBehaviour
{
    /// <summary>
    /// If left unassigned it is found by the Player tag at start.
    /// </summary>
    public Transform player; // Reference to Player to picture to move the camera when he does
    public float dist = 10;
    // Start is called before the first frame update
    void Start()
    {
        // Get the player
        if(player == null)
        {
           player = GameObject.FindWithTag("Player").GetComponent<Transform>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Set the position of the camera to a new position equal to player + up 10
        transform.position = new Vector3(player.position.x, player.position.y + dist, player.position.z);
        
    }
}
