using UnityEngine;

public class PickupManager : MonoBehaviour
{
    public GameObject[] pickupList;

    public Sprite[] crateSpriteList;
    // Start is called before the first frame update
    void Start()
    {
        RandomizeBoxes();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void RandomizeBoxes()
    {
        pickupList = GameObject.FindGameObjectsWithTag("Pickup");
        Debug.Log(pickupList.Length);
        for(int i = 0; i<pickupList.Length;i++)
        {
            Debug.Log(pickupList[i].name);
            // The int overload excludes 4, giving 0 to 3, one per PickupTypes value including
            // none.
            int randomPickup = Random.Range(0, 4);

            // Every object tagged Pickup must have a PickupObject, or this throws.
            pickupList[i].GetComponent<PickupObject>().pickupType = (PickupAbles.PickupTypes)randomPickup;
         }
    }
}
