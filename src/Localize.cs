/*
 * Keeps one Localize instance and answers text and image lookups by language. Awake keeps the
 * first instance in the static field and destroys the GameObject of any later duplicate.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;

public class Localize : MonoBehaviour
{
    public static Localize instance = null;

    public Sprite[] titleImageList;
    public Sprite titleImage
    {
        get
        {
            // Korean gets index 0, and English and every other language get index 1, so the list
            // needs at least two sprites.
            switch (Setting.languageCode)
            {
                case SystemLanguage.Korean:
                    return titleImageList[0];
                case SystemLanguage.English:
                    return titleImageList[1];
                default:
                    return titleImageList[1];
            }
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            Debug.Log("Make New Localize");
        }
        else if (instance != this)
        {
            Debug.Log("Destory Localize(already exist)");
            Destroy(this.gameObject);
            return;
        }
    }

    public string strWeaponName(string _key)
    {
        // The key comes back unchanged, so LootWeapon shows the weapon's GameObject name as it is.
        return _key;
    }

    public string strProductPrice(string key)
    {
        return PurchaseManager.Purchaser.strProductPrice(key);
    }
}
