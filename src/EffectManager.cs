/*
 * One instance, reached through instance, shows a "+value" heal text with its heal trigger and
 * plays the revive particles; reset stops both particle systems.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectManager : MonoBehaviour
{
    public static EffectManager instance = null;

    public ParticleSystem maxHit;
    public ParticleSystem reviveParticle;
    public Text healText;
    public Animator healTextAni;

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

    public void HealTxtEffect(int healValue)
    {
        healText.text = "+" + healValue;
        healTextAni.SetTrigger("heal");
    }

    public void ReviveEffect()
    {
        reviveParticle.Play();
    }

    public void reset()
    {
        maxHit.Stop();
        reviveParticle.Stop();
    }
}
