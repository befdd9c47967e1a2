using System.Collections;
using UnityEngine;

public class LocalizationManager : MonoBehaviour
{
    public static LocalizationManager instance = null;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Redraws the localized images at the end of the frame.
    /// </summary>
    public IEnumerator InitCoroutine()
    {
        yield return new WaitForEndOfFrame();
        GameManager.instance.DrawLocalize();
    }
}
