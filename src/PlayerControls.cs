using UnityEngine;

public class PlayerControls : MonoBehaviour
{
    public GameObject player; // Player that will move
    public float movingSpeed;
    public float strafeSpeed; // Force Added while moving left or right
    public float movingSpeedMax; // Maximum Speed to be desired by player
    public float accelerationFactor; // Variable to multiply weight by and determine acceleration force
    public float rotateSpeed; // Variable to determine the speed with which the player should move towards the target
    public float health = 100;

    public AudioClip walkSound;

    private AudioSource source;

    private int floorMask;

    public bool playerWalking;

    public BoxCollider boxCol;

    public CharacterController charControl;

    public Rigidbody rBody;

    float camRayLength = 100f; // Length of the camRay
    // Start is called before the first frame update
    void Start()
    {
        //If player not found
        if(player== null)
        {
            // Get player object
            player = GameObject.FindWithTag("Player");

        }

        if (boxCol == null)
        {           
            boxCol = player.GetComponent<BoxCollider>();
        }

        if (charControl == null)
        {
            charControl = player.GetComponent<CharacterController>();
        }

        if (rBody == null)
        {
            rBody = player.GetComponent<Rigidbody>();
        }




        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Input W and S
        if (Input.GetKey(KeyCode.W)) 
        {
            // playerWalking is set here but never reset to false in this class, so once the player
            // moves the deceleration below never runs.
            playerWalking = true;

            // Translate Forward
            transform.position += movingSpeed * Vector3.forward * Time.deltaTime;
        }
        else if (Input.GetKey(KeyCode.S))
        {
            playerWalking = true;

            // Translate Backward
            transform.position -= movingSpeed * Vector3.forward * Time.deltaTime;
        }


        // Input A and D left/right
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            // A and D also accept the arrow keys; W and S have no arrow alternative.
            transform.position += -strafeSpeed * Vector3.right * Time.deltaTime;
            playerWalking = true;

        }
        else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            // Translate Right
            transform.position += strafeSpeed * Vector3.right * Time.deltaTime;
            playerWalking = true;

        }

        // If the movingSpeed is lower than it's max allowed for this player
        if(movingSpeed <= movingSpeedMax)
        {
            // Then keep injecting more weight into the movingSpeed until maxMovingSpeed is reached
            movingSpeed += Time.deltaTime*accelerationFactor;
        }


        // This plays the walk clip every frame, whether or not the player moves.
        source.PlayOneShot(walkSound, 1);

        Ray camRay = Camera.main.ScreenPointToRay(Input.mousePosition); // Create the ray to cast using ScreenPointToRay
        RaycastHit floorHit; // RaycastHit variable to store the results of raycast

        // The ray hits any collider, not only the floor; floorMask is not used.
        if (Physics.Raycast(camRay, out floorHit)) // Casting the ray
        {
            // Set the player towards the point CAUGHT
            Vector3 playerToMouse = floorHit.point - transform.position; 

            // Y to zero for no vertical movements
            playerToMouse.y = 0f;

            // Set the rotation of the bot without jittering it
            Quaternion newRotation = Quaternion.LookRotation(playerToMouse);

            // Assign Player Rot to the new Rotation
            rBody.MoveRotation(newRotation);
          
        }

        // If not moving
        if (!playerWalking)
        {
            // And movingSpeed is still moving
            if (movingSpeed > 0)
            {
                // Begin the decceleration until no stopping point reached
                movingSpeed -= 1;
            }


        }


        // Falling under y = -5 puts the player back at y = 5 with the same x and z.
        if(transform.position.y<-5.0f)
        {
            transform.position = new Vector3(transform.position.x, 5.0f, transform.position.z);

        }


    }



    void OnCollisionEnter(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
        {
            if (contact.otherCollider.tag == "Elevator")
            {

                GameController game = GameObject.FindWithTag("GameController").GetComponent<GameController>();

                // The elevator only advances once a Cog has been touched, which sets
                // gearCollected.
                if (game.gearCollected == true)
                {
                    game.NextLevel();
                }
                else
                {
                    Debug.Log("u gotta get the gear first bby <3");
                }



            }
            else if (contact.otherCollider.tag == "Door")
            {
                contact.otherCollider.GetComponent<DoorObject>().OpenDoor(true);

            }
            else if (contact.otherCollider.tag == "Pickup")
            {
                if (contact.otherCollider.GetComponent<PickupObject>() != null)
                {
                    if (contact.otherCollider.GetComponent<PickupObject>().cog == false && contact.otherCollider.GetComponent<BoxObject>().destroyed)
                    {
                        PickupObject po = contact.otherCollider.GetComponent<PickupObject>();

                        // Damage adds 0.4 to the multiplier, range adds 1 to bullet lifetime, and
                        // the Spread type cuts the fire interval by 0.05 seconds.
                        if (po.pickupType == PickupAbles.PickupTypes.crate_weaponDMG)
                        {
                            PlayerShooting.bulletDamageMultiplier += 0.4f;
                        }
                        else if(po.pickupType == PickupAbles.PickupTypes.crate_weaponRange)
                        {

                            // Range lives on a PlayerShooting instance under the player; damage
                            // and fire rate are static and shared.
                            GetComponentInChildren<PlayerShooting>().bulletLifeMultiplier += 1f;

                        }
                        else if (po.pickupType == PickupAbles.PickupTypes.crate_weaponSpread)
                        {
                            // Repeated pickups can drive the interval to zero or below, so every
                            // click fires.
                            PlayerShooting.bulletFireRate -= 0.05f;

                        }

                        // Only a broken box gives its upgrade, once, and is removed.
                        Destroy(contact.otherCollider.gameObject);
                        return;
                    }
                }
            }
            else if (contact.otherCollider.tag == "Cog")
            {
                GameController game = GameObject.FindWithTag("GameController").GetComponent<GameController>();
                game.gearCollected = true;
                Destroy(contact.otherCollider.gameObject);
            }
        }
    }

  
}
