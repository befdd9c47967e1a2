/*
 * Equips the gladiator with the weapon prefab named by the stored selection. Any earlier instance
 * is destroyed, the new one is parented to the hand, and the skill manager and special weapon then
 * check it. The other methods set animator triggers and the resultMove bool.
 */
using System;
using UnityEngine;

/// <summary>
/// The player's gladiator; holds the weapon prefabs and the equipped weapon's instance.
/// </summary>
public class Glad : MonoBehaviour
{
    public GameObject[] WeaponList;
    public int weaponIndex;
    public Transform hand;
    public Animator ani;
    public SpecialWeapon specialWeapon;

    GameObject weapon;

    public void initWeapon()
    {
        // FindIndex gives -1 when no prefab name matches, and Math.Max turns that into 0, the
        // first weapon.
        weaponIndex = Math.Max(0, Array.FindIndex(WeaponList, w => w.name == DataManager.instance.selectedWeapon));
        if (weapon != null)
        {
            Destroy(weapon);
        }
        weapon = Instantiate(WeaponList[weaponIndex], hand.position, Quaternion.identity);
        weapon.transform.SetParent(hand);
        // Both strip "(Clone)", so they get the instance.
        GameManager.instance.skillManager.checkSkillWeapon(weapon);
        specialWeapon.checkSpecialWeaponUpdate(weapon);
    }

    public void changeWeapon()
    {
        changeWeapon(0);
    }

    /// <summary>
    /// Stores and saves the prefab's name as the selection; initWeapon then looks the weapon up by
    /// that name.
    /// </summary>
    public void changeWeapon(int index)
    {
        DataManager.instance.selectWeapon(WeaponList[index].name);
        DataManager.instance.saveWeapons();
        initWeapon();
    }

    public void aniReady()
    {
        ani.SetTrigger("ready");
    }

    public void aniBreaking()
    {
        ani.SetTrigger("breaking");
    }

    public void aniFuryBreaking()
    {
        ani.SetTrigger("furyBreaking");
    }

    public void aniFuryActive()
    {
        ani.SetTrigger("furyActive");
    }

    public void aniResultMove(bool isMove)
    {
        ani.SetBool("resultMove", isMove);
    }
}
