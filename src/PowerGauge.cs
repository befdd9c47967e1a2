using UnityEngine;
using UnityEngine.UI;

public class PowerGauge : MonoBehaviour
{
    public Image gauge;
    public Animator gaugeAni;

    /// <summary>
    /// Empties the gauge and starts it again at the given speed.
    /// </summary>
    public void InitGauge(float speed)
    {
        gauge.fillAmount = 0f;
        gaugeAni.enabled = true;
        gaugeAni.speed = speed;
        gaugeAni.SetTrigger("gaugeOn");
    }
}
