/*
 * Plays background music and sound effects through one scene-wide instance reached via
 * SoundManager.instance. Each general effect goes to the next source in the efxSources array,
 * round-robin, rather than replacing the one just started; steps and "safe" effects have their own
 * sources. The static isMusic and isSound flags gate all playback and are seeded from Setting in
 * Start. Turning isMusic on or off also starts or stops the title music through GameManager.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public static SoundManager instance = null;
    
    public AudioSource bgmSource;
    public AudioSource[] efxSources;
    private int efxCnt;
    private int playIndex;
    public AudioSource stepSource;

    public AudioSource safeEfxSource;
    public AudioSource safeEfxSource2;

    public AudioClip clickSound;

    private static bool _isMusic;
    public static bool isMusic {
        get {
            return _isMusic;
        }
        set {
            // Returning on an unchanged value keeps a repeated set, such as the one in Start, from
            // restarting the title music.
            if (_isMusic == value) {
                return;
            }
            _isMusic = value;
            if (_isMusic) {
                GameManager.instance.playTitleBgm();
            } else {
                GameManager.instance.stopTitleBgm();
            }
        }
    }
    private static bool _isSound;
    public static bool isSound {
        get {
            return _isSound;
        }
        set {
            _isSound = value;
        }
    }

    void Awake() {
        // A second SoundManager destroys its own GameObject and returns before reading efxSources,
        // so only the first instance's pool is used.
        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            Destroy(this.gameObject);
            return;
        }

        // efxSources needs at least one entry, because efxCnt is the modulus that wraps playIndex
        // in the play methods.
        efxCnt = efxSources.Length;
        playIndex = 0;
    }
    void Start() {
        isMusic = Setting.isMusic;
        isSound = Setting.isSound;
    }
    public void PlayBgm(AudioClip clip) {
        if (!isMusic) return;
        bgmSource.clip = clip;
        bgmSource.Play();
    }
    public void StopBgm() {
        bgmSource.Stop();
    }
    public void PlaySingleWithPitch(AudioClip clip, float pitch) {
        if (!isSound) return;
        efxSources[playIndex].clip = clip;
        efxSources[playIndex].pitch = pitch;
        efxSources[playIndex].Play();
        // With three sources, playIndex runs 0, 1, 2, 0, so the fourth effect reuses the first
        // source.
        playIndex = (playIndex + 1) % efxCnt;
    }
    public void PlaySingle(AudioClip clip) {
        if (!isSound) return;
        efxSources[playIndex].clip = clip;
        efxSources[playIndex].pitch = 1f;
        efxSources[playIndex].Play();
        playIndex = (playIndex + 1) % efxCnt;
    }
    public void playSingleSafe(AudioClip clip) {
        if (!isSound) return;

        // A second overlapping safe effect goes to safeEfxSource2 whether or not that source is
        // busy, so a third one restarts it.
        if (!safeEfxSource.isPlaying) {
            safeEfxSource.clip = clip;
            safeEfxSource.Play();
        } else {
            safeEfxSource2.clip = clip;
            safeEfxSource2.Play();
        }
    }

    public void PlayStep(AudioClip clip) {
        if (!isSound) return;
        stepSource.clip = clip;
        stepSource.Play();
    }

    public void PlayClick() {
        if (!isSound) return;
        PlaySingle(clickSound);
    }
}
