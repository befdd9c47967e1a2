/*
 * Manages four level-gated skills: a breaking attack, a heal, a damage-absorbing guard and a fury
 * boost. Each skill has a button whose child Text shows its remaining count.
 * initSkillManagerWithLevel sets the counts from the level. The skillNAvailable methods lock or
 * unlock each button from its count and state, and the btnSkill handlers spend the count and act
 * through GameManager, SoundManager and EffectManager. guardDamage drains the gauge raised by
 * btnSkill3, fury lasts until finishSkill4, and checkSkillWeapon records whether the equipped
 * weapon doubles coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillManager : MonoBehaviour
{

    /// <summary>
    /// Kept between calls so initSkillManagerWithLevel(0) reuses the last level.
    /// </summary>
    private byte _level;
    #region Unity Editor
    
    /// <summary>
    /// Parent of the first skill button, cached in Awake; showing or hiding it toggles every child
    /// under it.
    /// </summary>
    GameObject skillButtonParent;
    public Button skill1Button;
    public Button skill2Button;
    public Button skill3Button;
    public Button skill4Button;
    [Space (10)]
    public ParticleSystem breakingEffectParticle;
    public AudioClip breakingSound;
    [Space(10)]
    public GameObject guardGaugeGameObject;
    [HideInInspector]
    public bool isActiveSkill3;
    public AudioClip skill3OnSound;
    public AudioClip skill3DamageSound;
    Image guardGauge;
    Animator guardGaugeAni;
    public Animator guardShildAni;
    /// <summary>
    /// Guard count at full strength; it is the denominator of the gauge fill.
    /// </summary>
    int guardCounterMax;
    [HideInInspector]
    public bool isActiveSkill4;
    [Space(10)]
    public BloodCounterManager bloodCounterManager;
    public ParticleSystem furyStartEffectParticle;
    public ParticleSystem furyRedParticle;
    public ParticleSystem furySmokeParticle;
    public AudioClip furySound;
    public float furyValue;
    public Animator furyBtnAni;
    public ParticleSystem furyBtnParticle;
    public AudioClip furyBtnSkillAddSound;
    #endregion
    Text skill1Text;
    Text skill2Text;
    Text skill3Text;
    Text skill4Text;

    /// <summary>
    /// A byte, so it must not be decremented at 0: btnSkill1 returns while its button is locked,
    /// and skill1Available unlocks it only for a count above 0.
    /// </summary>
    byte _breakingCounter;
    int _healCounter;
    int _guardCounter;
    int _furyCounter;
    /// <summary>
    /// Each counter setter also refreshes its button text, which is empty at zero or below.
    /// </summary>
    byte breakingCounter
    {
        get
        {
            return _breakingCounter;
        }
        set
        {
            _breakingCounter = value;
            if (_breakingCounter <= 0)
            {
                skill1Text.text = string.Empty;
            }
            else
            {
                skill1Text.text = _breakingCounter.ToString();
            }
        }
    }
    int healCounter
    {
        get
        {
            return _healCounter;
        }
        set
        {
            _healCounter = value;
            if (_healCounter <= 0)
            {
                skill2Text.text = string.Empty;
            }
            else
            {
                skill2Text.text = _healCounter.ToString();
            }
        }
    }
    int guardCounter
    {
        get
        {
            return _guardCounter;
        }
        set
        {
            _guardCounter = value;
            if (_guardCounter <= 0)
            {
                skill3Text.text = string.Empty;
            }
            else
            {
                skill3Text.text = _guardCounter.ToString();
            }
        }
    }
    int furyCounter
    {
        get
        {
            return _furyCounter;
        }
        set
        {
            _furyCounter = value;
            if (_furyCounter <= 0)
            {
                skill4Text.text = string.Empty;
            }
            else
            {
                skill4Text.text = _furyCounter.ToString();
            }
        }
    }

    void Awake()
    {
        // The counter setters write to these texts, so Awake must run before any counter is set.
        skill1Text = skill1Button.gameObject.GetComponentInChildren<Text>();
        skill2Text = skill2Button.gameObject.GetComponentInChildren<Text>();
        skill3Text = skill3Button.gameObject.GetComponentInChildren<Text>();
        skill4Text = skill4Button.gameObject.GetComponentInChildren<Text>();
        guardGauge = guardGaugeGameObject.GetComponent<Image>();
        guardGaugeAni = guardGaugeGameObject.GetComponentInChildren<Animator>();
        skillButtonParent = skill1Button.transform.parent.gameObject;
    }

    public void reset()
    {
		hideSkillButton();
        isActiveSkill3 = false;
        guardGaugeGameObject.SetActive(false);
        guardGauge.fillAmount = 1;
        // Rebind returns both animators to their default state so a new round starts without a
        // lingering shake or shield effect.
        guardGaugeAni.Rebind();
        guardShildAni.Rebind();
        isActiveSkill4 = false;
        furyRedParticle.Stop();
        furySmokeParticle.Stop();
    }

    public void showSkillButton()
    {
        skillButtonParent.SetActive(true);
    }
    public void hideSkillButton()
    {
        skillButtonParent.SetActive(false);
    }
    public void initSkillManagerWithLevel(byte level)
    {
        _level = level == 0 ? _level : level;
        // Example at level 37: breaking 3, heal 3, guard 30 with a maximum of 30, and fury 3. At
        // level 25 the heal is 0 and the guard 20. Below 10 the breaking count is left as it was.
        if (_level >= 10)
        {
            breakingCounter = (byte)(_level / 10);
        }
        skill1Available(false);
        if (_level >= 30)
        {
            healCounter = 3;
            // lockAddHp is true, so the level bonus is not added during setup.
            skill2Available(true, true);
        }
        else
        {
            healCounter = 0;
            skill2Available(false);
        }
        if (_level >= 10)
        {
            guardCounter = (_level / 10) * 10;
            guardCounterMax = (_level / 10) * 10;
            isActiveSkill3 = false;
        }
        else
        {
            guardCounter = 0;
            guardCounterMax = 0;
            isActiveSkill3 = false;
        }
        if (_level >= 10)
        {
            furyCounter = _level / 10;
        }
        else
        {
            furyCounter = 0;
        }
        // Hides the buttons and clears guard and fury state but keeps the counts just set.
        reset();
    }

    public void btnSkill1()
    {
        if (!skill1Button.interactable) return;
        Debug.Log("스킬1");
        breakingCounter--;
        GameManager.instance.boardManager.stopMoveBackground();
        lockSkill1();
        breakingEffectParticle.Play();
        SoundManager.instance.PlaySingle(breakingSound);
        // Restarts the power gauge and stops every GameManager coroutine before the next turn is
        // scheduled after 0.5 seconds.
        GameManager.instance.powerGauge.InitGauge(GameManager.instance.gaugeSpeed);
        GameManager.instance.StopAllCoroutines();
        // Fury changes only which breaking animation plays.
        if (isActiveSkill4)
        {
            GameManager.instance.glad.aniFuryBreaking();
        }
        else
        {
            GameManager.instance.glad.aniBreaking();
        }
        GameManager.instance.nextGameturn(0.5f);
    }

    public void btnSkill2()
    {
        Debug.Log("스킬2");
        lockSkill2();
        // Heals by the whole count and then zeroes it, so the heal cannot unlock again until
        // initSkillManagerWithLevel sets a new count.
        GameManager.instance.hpGauge.addHp(healCounter);
        EffectManager.instance.HealTxtEffect(healCounter);
        EffectManager.instance.ReviveEffect();
        healCounter = 0;
    }

    public void btnSkill3()
    {
        Debug.Log("스킬3");
        // While this is true, skill3Available keeps the button locked.
        isActiveSkill3 = true;
        lockSkill3();
        SoundManager.instance.PlaySingle(skill3OnSound);
        guardGaugeGameObject.SetActive(true);
        guardGaugeAni.SetTrigger("skillOn");
    }

    public void btnSkill4()
    {
        Debug.Log("스킬4");
        isActiveSkill4 = true;
        furyCounter--;
        furyStartEffectParticle.Play();
        furyRedParticle.Play();
        furySmokeParticle.Play();
        GameManager.instance.glad.aniFuryActive();
        SoundManager.instance.PlaySingle(furySound);
        lockSkill4();
        // With furyValue 20, movingSpeed becomes 1.2 and enemyFireCycle becomes 0.19999 - 0.01 =
        // 0.18999.
        GameManager.instance.movingSpeed = 1 + (furyValue / 100);
        GameManager.instance.enemyFireCycle = 0.19999f - (furyValue / 2000);
    }
    public void finishSkill4()
    {
        isActiveSkill4 = false;
        furyRedParticle.Stop();
        furySmokeParticle.Stop();
    }

    public void addBloodPoint()
    {
        bloodCounterManager.addBloodPoint();
    }
    public void addFuryCounter()
    {
        // Adds one fury use at any level; the button still unlocks only through skill4Available.
        furyCounter++;
        furyBtnAni.SetTrigger("furyadd");
        furyBtnParticle.Play();
        SoundManager.instance.playSingleSafe(furyBtnSkillAddSound);
    }

    public void guardDamage(int damage)
    {
        SoundManager.instance.PlaySingle(skill3DamageSound);

        guardGaugeAni.SetTrigger("shake");
        guardShildAni.SetTrigger("guardFx");
        // Example: with a maximum of 30, a hit of 12 leaves 18 and a fill of 0.6; at 0 or below
        // the guard ends and its gauge is hidden.
        guardCounter = guardCounter - damage;
        if (guardCounter <= 0)
        {
            isActiveSkill3 = false;
            guardGaugeGameObject.SetActive(false);
        }else
        {
            guardGauge.fillAmount = (float)guardCounter / guardCounterMax;
        }
    }

    public void skill1Available(bool isAvailable)
    {
        if (isAvailable && breakingCounter > 0)
        {
            unLockSkill1();
        }
        else
        {
            lockSkill1();
        }
    }
    public void skill2Available(bool isAvailable, bool lockAddHp = false)
    {
        if (isAvailable && healCounter > 0)
        {
            if (!lockAddHp)
            {
                //hp 증가
                float bonus = _level / 10f;
                // Each unlock adds the floored tenth of the level, for example 3 at level 37, so
                // the heal grows every time it is made available while its count is above 0.
                healCounter += (int)Mathf.Floor(bonus);
            }
            unLockSkill2();
        }
        else
        {
            lockSkill2();
        }
    }
    public void skill3Available(bool isAvailable)
    {
        // Needs level 10 or more, no active guard and some guard left; the count is refilled only
        // by initSkillManagerWithLevel.
        if (isAvailable && _level >= 10 && !isActiveSkill3 && guardCounter > 0)
        {
            unLockSkill3();
        }
        else
        {
            lockSkill3();
        }
    }

    public void skill4Available(bool isAvailable)
    {
        // Unlocks from level 2 upward while a fury use remains.
        if (isAvailable && _level > 1 && furyCounter > 0)
        {
            unLockSkill4();
        }
        else
        {
            lockSkill4();
        }
    }

    public void lockAllSkillButton()
    {
        skill1Available(false);
        skill2Available(false);
        skill3Available(false);
        skill4Available(false);
    }

    void lockSkill1()
    {
        skill1Button.interactable = false;
    }

    void unLockSkill1()
    {
        skill1Button.interactable = true;
    }
    void lockSkill2()
    {
        skill2Button.interactable = false;
    }
    void unLockSkill2()
    {
        skill2Button.interactable = true;
    }
    void lockSkill3()
    {
        skill3Button.interactable = false;
    }
    void unLockSkill3()
    {
        skill3Button.interactable = true;
    }
    void lockSkill4()
    {
        skill4Button.interactable = false;
    }
    void unLockSkill4()
    {
        skill4Button.interactable = true;
    }
    bool _isSkillWeaponDoubleCoin;

    public bool isSkillWeaponDoubleCoin
    {
        get
        {
            return _isSkillWeaponDoubleCoin;
        }
    }

    public void checkSkillWeapon(GameObject weaponObject)
    {
        // Removes the seven-character clone suffix before comparing.
        var weaponName = weaponObject.name.Substring(0,weaponObject.name.Length-7);
        Debug.Log("checkSkillWeapon : " + weaponName);
        if(weaponName.Equals("Coin hammer"))
        {
            // The flag is cleared first, so only a weapon with exactly this name leaves it set.
            resetSkillWeapon();
            _isSkillWeaponDoubleCoin = true;
        }
        else
        {
            Debug.Log("no skill Weapon!");
            resetSkillWeapon();
        }
    }
    void resetSkillWeapon()
    {
        _isSkillWeaponDoubleCoin = false;
    }
}
