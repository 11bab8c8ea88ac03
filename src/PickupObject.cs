/*
 * Per-crate data: pickupType picks the upgrade; a true cog blocks collecting it.
 */
using UnityEngine;

public class PickupObject : PickupAbles
{

    public PickupTypes pickupType;

    public bool cog;
  
     }
