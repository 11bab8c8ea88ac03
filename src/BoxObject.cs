/*
 * Breakable crate: hits lower its health, then it breaks open, swaps to its pickup type's sprite,
 * plays a sound and is flagged destroyed.
 */
using UnityEngine;

public class BoxObject : MonoBehaviour
{

    public float boxHealth = 50.0f;

    public AudioClip breakSound;

    private AudioSource source;
 
    public bool destroyed;

    public PickupManager pickMan;
    // Start is called before the first frame update
    void Start()
    {
        pickMan = GameObject.FindWithTag("GameController").GetComponent<PickupManager>();
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void TakeDamage(float damage)
    {
        
        // Breaks only once health is already below zero: 50 health and 10 per hit reaches 0 after
        // five hits, -10 on the sixth, and breaks on the seventh.
        if (boxHealth >= 0.0f)
        {
            boxHealth -= damage;
        }
        else
        {
            BreakOpen();
            destroyed = true;
            source.PlayOneShot(breakSound, 1);
        }
    }

    void BreakOpen()
    {
        PickupAbles.PickupTypes pt = gameObject.GetComponent<PickupObject>().pickupType;

        gameObject.GetComponent<SpriteRenderer>().sprite = pickMan.crateSpriteList[(int)pt];

        
    }
}
