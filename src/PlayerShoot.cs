using UnityEngine;

public class PlayerShoot : MonoBehaviour
{
    // Start is called when the bullet object is spawned in
    public float bulletSpeed; // will be multiplied to the direction vector
    public Vector3 playerToMouse; // Vector to store the direction of the mouse from the player

    public float damageBase;
    public float damageMultiplier;
    public float speedModifier;
    public float sizeMultiplier;
    public float rangeMultiplier;

    private void Awake()
    {

        Ray camRay = Camera.main.ScreenPointToRay(Input.mousePosition); // Create the ray to cast using ScreenPointToRay
        RaycastHit floorHit; // RaycastHit variable to store the results of raycast

        if (Physics.Raycast(camRay, out floorHit)) // Casting the ray
        {
            // Set the player towards the point CAUGHT
            playerToMouse = floorHit.point - transform.position;

            // y is forced to 0.97, so it adds a fixed vertical part to the direction, not just a
            // height.
            playerToMouse.y = 0.97f;

        }
    }

    // Update is called once per frame
    void Update()
    {
        playerToMouse.y = 0.97f;

        // Speed scales with the mouse distance because playerToMouse is not normalized.
        transform.position += playerToMouse * bulletSpeed * Time.deltaTime; // Translate bullet in desired direction
        // The bullet is pinned to height 0.97 whatever the direction's y.
        transform.position = new Vector3(transform.position.x, 0.97f, transform.position.z);

        // This removes only this component after 1 second, not the bullet object, and is requested
        // again every frame.
        Destroy(this, 1);
    }
}
