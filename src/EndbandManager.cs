/*
 * Hides every band in the array, or activates each band's object and starts its text blinking.
 */
using UnityEngine;

public class EndbandManager : MonoBehaviour
{
    public Band[] bands;

    public void hideAll()
    {
        foreach (Band band in bands)
        {
            band.hide();
        }
    }

    public void showBand()
    {
        foreach (Band band in bands)
        {
            band.gameObject.SetActive(true);
            band.txtBlink();
        }
    }
}
