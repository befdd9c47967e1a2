/*
 * Forwards the loot animation's finish call to the linked LootWeapon.
 */
using UnityEngine;

public class LootWeapon_lootAnimationController : MonoBehaviour
{
    
    public LootWeapon lootWeapon;
    public void lootAnimationFinish()
    {
        lootWeapon.lootAnimationFinish();
    }


}
