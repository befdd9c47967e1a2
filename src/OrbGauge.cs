/*
 * Shows the level and progress toward the next level as a filling orb. On enable it reads the
 * level from TorraRen.Level, the exp span of that level and how far the stored exp is past the
 * level's minimum, then draws the gauge. addGauge advances the local count and either redraws or,
 * once the span is reached, reloads everything and plays the level-up effect. Awake must run
 * before any draw, because the gaugeValue setter uses the wave transform and string builder it
 * creates.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class OrbGauge : MonoBehaviour
{
    public Image gauge;
    public GameObject wave;
    public Text gaugeText;
    public Text levelText;
    public Animator levelUpAni;
    public AudioClip levelUpSound;

    private RectTransform waveTransform;
    private StringBuilder gaugeTextBuilder;
    private float _gaugeValue;
    private float gaugeValue
    {
        get { return _gaugeValue;}
        set
        {
            // Clamps to 0..1, so 1.3 becomes 1 and -0.2 becomes 0.
            _gaugeValue = value > 1 ? 1 : value;
            _gaugeValue = _gaugeValue < 0 ? 0 : _gaugeValue;
            gauge.fillAmount = _gaugeValue;
            // The wave rises with the fill, from 0 when empty to 44 when full.
            waveTransform.anchoredPosition = new Vector2(0, _gaugeValue * 44);

            float percent = _gaugeValue * 100;
            // Rounds up, so 0.123 shows 13% and any value above zero shows at least 1%.
            percent = Mathf.Ceil(percent);
            gaugeTextBuilder.Length = 0;
            gaugeTextBuilder.Append(percent.ToString());
            gaugeTextBuilder.Append("%");

            gaugeText.text = gaugeTextBuilder.ToString();
        }
    }

    protected int currentLevel;
    private int expVolume;
    private double expVolumeReverse;
    protected int cuttedExp;

    private void Awake()
    {
        waveTransform = wave.GetComponent<RectTransform>();
        gaugeTextBuilder = new StringBuilder(2);
    }

    public void OnEnable()
    {
        getDataAll();
    }

    private void getDataAll()
    {
        UpdateLevel();
        drawLevelText();
        UpdateExpSetting();
        drawGauge();
    }

    private void UpdateLevel()
    {
        currentLevel = TorraRen.Level.currentLevel();
    }

    private void drawLevelText()
    {
        levelText.text = "lv. " + currentLevel;
    }

    private void UpdateExpSetting()
    {
        expVolume = TorraRen.Level.expVolume(currentLevel);
        // Kept as a reciprocal so drawGauge multiplies; expVolume 50 gives 0.02, and cuttedExp 20
        // draws 0.4, shown as 40%.
        expVolumeReverse = (double)1 / expVolume;
        // Exp earned within the current level.
        cuttedExp = DataManager.instance.cData.exp - TorraRen.Level.minExp(currentLevel);
    }

    private void drawGauge()
    {
        gaugeValue = (float)(cuttedExp * expVolumeReverse);
    }

    public void addGauge(int addExpValue = 1)
    {
        cuttedExp = cuttedExp + addExpValue;

        // On reaching the span, getDataAll reloads from cData.exp and replaces the running count
        // built here.
        if (cuttedExp >= expVolume)
        {
            //레벨업
            getDataAll();
            onLevelUpEffect();
            // Reports the level just reloaded, not the one before the level-up.
            GameManager.instance.gameCenter.saveFuryLevel(currentLevel);
        }
        else
        {
            //게이지업
            drawGauge();
        }
    }

    public void onLevelUpEffect()
    {
        levelUpAni.gameObject.SetActive(true);
        SoundManager.instance.playSingleSafe(levelUpSound);
    }
}
