/*
 * Moves play from the title through a run, game over and revive, and only the first instance is
 * kept when duplicates appear. A run resets the score, computes max HP from the player's level,
 * fills the HP gauge and prepares the skills. Each turn and each revive then waits a delay in a
 * coroutine before setting Ready and making all four skills available again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton that runs the title and the game's turns. maxHp is held in XOR32 form.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance = null;

    public Glad glad;
    public BoardManager boardManager;
    public PowerGauge powerGauge;
    public HpGauge hpGauge;
    public SkillManager skillManager;
    public GameCenter gameCenter;
    public Text coinText;
    public Image titleImage;
    public AudioClip titleBgm;

    public SystemStat systemStat;
    public InGameStat inGameStat;
    public int maxHp;
    public bool reviveAdViewed;
    public int reviveCounter;
    public int playCnt;
    public bool aniLock;
    public float gaugeSpeed = 1f;
    public float movingSpeed = 1f;
    public float enemyFireCycle = 0.19999f;
    public int score;

    const int xorKey = 0x5A3C96E1;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // A duplicate destroys its object and returns, so Setting.init runs only for the kept
            // instance.
            Destroy(this.gameObject);
            return;
        }
        // SoundManager.Start reads the settings loaded here.
        Setting.init();
    }

    void Start()
    {
        glad.initWeapon();
        DrawLocalize();
        InitTitle();
        UiManager.instance.updateCoinText();
        UiManager.instance.showTitleMenu();
        StartCoroutine(UiManager.instance.fadeInAndInitTitleCoroutine());
    }

    /// <summary>
    /// XOR with the same key undoes itself, so this both encodes and decodes: XOR32(XOR32(v))
    /// equals v.
    /// </summary>
    public int XOR32(int value)
    {
        return value ^ xorKey;
    }

    public void calcMaxHp()
    {
        // Level 3 gives 100 + 10 × 3 = 130, which is stored encoded; readers such as HpGauge
        // decode it with XOR32.
        maxHp = XOR32(100 + 10 * TorraRen.Level.currentLevel());
    }

    public void InitTitle()
    {
        systemStat = SystemStat.Title;
    }

    // The title's start button.
    public void gameStart()
    {
        systemStat = SystemStat.InGame;
        inGameStat = InGameStat.Ready;
        playCnt++;
        score = 0;
        calcMaxHp();
        // This needs maxHp set just before, because addHp caps HP at the decoded max; adding the
        // full max fills the gauge whatever non-negative HP was left.
        hpGauge.addHp(XOR32(maxHp));
        // The byte cast keeps only the level's low 8 bits, so levels up to 255 pass unchanged.
        skillManager.initSkillManagerWithLevel((byte)TorraRen.Level.currentLevel());
        skillManager.showSkillButton();
        UiManager.instance.showInGame();
        nextGameturn(0.5f);
    }

    public void gameOver()
    {
        inGameStat = InGameStat.GameOver;
        // The skills stay locked until a revive's next turn makes them available again.
        skillManager.lockAllSkillButton();
        UiManager.instance.showRevive();
    }

    public void reviveWithAddHp(int addHp)
    {
        hpGauge.addHp(addHp);
        inGameStat = InGameStat.Ready;
        UiManager.instance.showInGame();
        nextGameturn(0.5f);
    }

    public void nextGameturn(float delay)
    {
        StartCoroutine(nextGameturnCoroutine(delay));
    }

    IEnumerator nextGameturnCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        inGameStat = InGameStat.Ready;
        skillManager.skill1Available(true);
        skillManager.skill2Available(true);
        skillManager.skill3Available(true);
        skillManager.skill4Available(true);
    }

    public void playTitleBgm()
    {
        SoundManager.instance.PlayBgm(titleBgm);
    }

    public void stopTitleBgm()
    {
        SoundManager.instance.StopBgm();
    }

    public void DrawLocalize()
    {
        titleImage.sprite = Localize.instance.titleImage;
    }

    public void startTitleAni()
    {
        glad.gameObject.SetActive(true);
        glad.aniReady();
    }

    public void resultGladAni(bool isShow)
    {
        if (isShow)
        {
            glad.gameObject.SetActive(true);
            glad.aniResultMove(true);
        }
        else
        {
            glad.aniReady();
            glad.gameObject.SetActive(false);
        }
    }
}
