/*
 * Holds the pickup enum; values 0 to 3 index crate sprites.
 */
using UnityEngine;

public class PickupAbles : MonoBehaviour
{
    public enum PickupTypes { none, crate_weaponDMG, crate_weaponRange, crate_weaponSpread};
 


}
