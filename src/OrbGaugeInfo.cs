/*
 * Adds an exp text such as 20/50 once the base gauge data is loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrbGaugeInfo : OrbGauge
{
    public Text expValue;

    new public void OnEnable()
    {
        base.OnEnable();

        expValue.text = cuttedExp.ToString() + "/" + TorraRen.Level.expVolume(currentLevel).ToString();
    }

}
