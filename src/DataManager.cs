/*
 * Loads coins, exp, the owned weapon names and the selected weapon from PlayerPrefs once in Awake,
 * into one instance reached through instance. Changes stay in memory until saveCdata, saveWeapons
 * or saveAllData writes them back.
 */
using System.Collections.Generic;
using UnityEngine;

public class CData
{
    public int coin;
    public int exp;
}

/// <summary>
/// Singleton holding coins, exp and the owned and selected weapons, kept in PlayerPrefs.
/// </summary>
public class DataManager : MonoBehaviour
{
    public static DataManager instance = null;

    public CData cData;
    public string selectedWeapon;
    List<string> weapons;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        cData = new CData();
        cData.coin = PlayerPrefs.GetInt("coin");
        cData.exp = PlayerPrefs.GetInt("exp");
        string owned = PlayerPrefs.GetString("weapons");
        // Owned weapons are stored joined by '|': "Iron sword|Corn" loads two names, and an empty
        // string loads none instead of one empty name.
        weapons = new List<string>(owned.Length == 0 ? new string[0] : owned.Split('|'));
        selectedWeapon = PlayerPrefs.GetString("selectWeapon");
    }

    public void buyWeapon(string weaponName)
    {
        // Buying an owned weapon again adds nothing, so the list holds no duplicates.
        if (!weapons.Contains(weaponName)) weapons.Add(weaponName);
    }

    public void selectWeapon(string weaponName)
    {
        selectedWeapon = weaponName;
    }

    public bool IsPurchaseWeapon(string weaponName)
    {
        return weapons.Contains(weaponName);
    }

    public void saveCdata()
    {
        PlayerPrefs.SetInt("coin", cData.coin);
        PlayerPrefs.SetInt("exp", cData.exp);
    }

    public void saveWeapons()
    {
        PlayerPrefs.SetString("weapons", string.Join("|", weapons));
        PlayerPrefs.SetString("selectWeapon", selectedWeapon);
    }

    public void saveAllData()
    {
        saveCdata();
        saveWeapons();
    }
}
