/*
 * Counts blood points one by one, mirroring the count in countText; reset zeroes both.
 */
using UnityEngine;
using UnityEngine.UI;

public class BloodCounterManager : MonoBehaviour
{
    public Text countText;
    int count;

    public void addBloodPoint()
    {
        count++;
        countText.text = count.ToString();
    }

    public void reset()
    {
        count = 0;
        countText.text = count.ToString();
    }
}
