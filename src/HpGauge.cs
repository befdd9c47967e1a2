using UnityEngine;
using UnityEngine.UI;

public class HpGauge : MonoBehaviour
{
    public Image gauge;
    int hp;

    /// <summary>
    /// Capped at the plain max HP; the fill shows HP over max.
    /// </summary>
    public void addHp(int addValue)
    {
        int max = GameManager.instance.XOR32(GameManager.instance.maxHp);
        hp = Mathf.Min(hp + addValue, max);
        gauge.fillAmount = (float)hp / max;
    }
}
