/*
 * Door whose state is set by OpenDoor: open shows doorSprite[0], turns the collider into a trigger
 * and plays a sound; closed shows doorSprite[1] and makes it solid again.
 */
using UnityEngine;

public class DoorObject : MonoBehaviour
{
    public bool doorOpen;
    public Sprite[] doorSprite;

    public SpriteRenderer spriteRenderer;

    public BoxCollider boxCol;

    public AudioClip doorSound;

    private AudioSource source;

    // Start is called before the first frame update
    void Start()
    {
        // Start only resets the flag; the sprite and collider keep their scene settings until
        // OpenDoor is called.
        doorOpen = false;
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        boxCol = gameObject.GetComponent<BoxCollider>();
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void OpenDoor(bool open)
    {
        if(open)
        {
            doorOpen = true;
            spriteRenderer.sprite = doorSprite[0];
            boxCol.isTrigger = true;
            source.PlayOneShot(doorSound, 1);
        }
        else
        {
            doorOpen = false;
            spriteRenderer.sprite = doorSprite[1];
            boxCol.isTrigger = false;
         }

    }
}
