/*
 * Keeps the game's persistent settings in static properties backed by PlayerPrefs and runs the
 * settings panel that toggles them. At startup init either writes defaults, when there is no
 * version key, or reads music, sound and language back into the static fields. If that reading
 * throws, it also falls back to the defaults. Music and sound are stored as "1"/"0" strings, the
 * ad and review flags as 0/1 integers, and the language as the integer of a SystemLanguage. The
 * panel buttons flip the properties, recolour the icons and pass the new values to SoundManager or
 * the localization system.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Setting : MonoBehaviour {
    public static bool isInitialized = false;

	public GameObject languageFrame;
	public PurchaseManager.Purchaser purchaser;
	/// <summary>
	/// Set true by init only on a first launch; otherwise it keeps its default of false.
	/// </summary>
	private static bool _isFirstPlay;
	public Image MusicImg;
	public Image SoundImg;
	public GameObject restoreButton;

	public Toggle languageEng;
	public Toggle languageKor;


	static bool _isMusic = true; 
	public static bool isMusic
	{
		get{
			return _isMusic;
		}
		set{
			_isMusic = value;
			if (value) {
				PlayerPrefs.SetString ("music", "1");
			} else {
				PlayerPrefs.SetString ("music", "0");
			}
		}
	}
	static bool _isSound = true; 
	public static bool isSound
	{
		get{
			return _isSound;
		}
		set{
			_isSound = value;
			if (value) {
				PlayerPrefs.SetString ("sound", "1");
			} else {
				PlayerPrefs.SetString ("sound", "0");
			}
		}
	}

	public static bool isNoAd
	{
		get{
			// Reading also writes: if the key is absent it is created as 0 and treated as false.
			if (!PlayerPrefs.HasKey ("noAd")) {	
				PlayerPrefs.SetInt ("noAd", 0);
				return false;
			} else {
				if (PlayerPrefs.GetInt ("noAd") == 0) {
					return false;
				} else {
					return true;
				}
			}
		}
        set{
			if (value) {
				PlayerPrefs.SetInt ("noAd", 1);
			} else {
				PlayerPrefs.SetInt ("noAd", 0);
			}
		}
	}
	public static bool isReviewed
	{
		get{
			if (!PlayerPrefs.HasKey ("review")) {	
				PlayerPrefs.SetInt ("review", 0);
				return false;
			} else {
				if (PlayerPrefs.GetInt ("review") == 0) {
					return false;
				} else {
					return true;
				}
			}
		}
		set{
			if (value) {
				PlayerPrefs.SetInt ("review", 1);
			} else {
				PlayerPrefs.SetInt ("review", 0);
			}
		}
	}
	public static bool isFirstPlay
	{
		get{
			return _isFirstPlay;
		}
		set{
			_isFirstPlay = value;
			if (value) {
				PlayerPrefs.SetString ("firstplay", "1");
			} else {
				PlayerPrefs.SetString ("firstplay", "0");
			}
		}
	}
		
	static SystemLanguage _languageCode = SystemLanguage.English;
	static SystemLanguage[] languageCodeIndex = {SystemLanguage.English, SystemLanguage.Korean};
	public static SystemLanguage languageCode
	{
		get{
			return _languageCode;
		}
		set{
			_languageCode = value;
			PlayerPrefs.SetInt ("language", (int)value);
		}
	}
	public static void init()
	{
		if (isInitialized) return;
		Debug.Log ("<Color=green>Init Setting...</color>");
		if (!PlayerPrefs.HasKey ("version")) {
			Debug.Log ("<color=blue>FirstStart Setting Init...</color>");
			isFirstPlay = true;
			setDefaultSetting ();
		} else {
			try{
				string version = PlayerPrefs.GetString ("version");
				// A stored version equal to the current one is loaded as it is. The two older ones
				// are first rewritten to the current version and then loaded. Any other string
				// loads nothing, so the static defaults stay.
				if (version.Equals ("1.0.2")) {
					loadDefaultSetting ();
				}
				if (version.Equals ("1.0.0") || version.Equals ("1.0.1")) {
					PlayerPrefs.SetString ("version", "1.0.2");
					loadDefaultSetting ();
				}
			}catch(Exception){
				Debug.LogError ("setting file error!");
				setDefaultSetting ();
			}
		}

	}
	static void setDefaultSetting()
	{
		// Writes PlayerPrefs directly, so the static music and sound fields keep their current
		// values.
		PlayerPrefs.SetString ("version", "1.0.2");
		PlayerPrefs.SetString ("music", "1");
		PlayerPrefs.SetString ("sound", "1");
        // Only uses the device language when Brilalia.Language has a member with the same numeric
        // value.
        if (Enum.IsDefined(typeof(Brilalia.Language), (Brilalia.Language)Application.systemLanguage))
        {
            languageCode = Application.systemLanguage;
            Debug.Log("앱언어를 기기 언어에 맞춤 :" + languageCode);
        }
        else
        {
            Debug.Log("지원하는 앱언어 없음 기본언어로 설정(English)!");
            languageCode = SystemLanguage.English;
        }
    }

	static void loadDefaultSetting()
	{
		var music = PlayerPrefs.GetString ("music");
		if (music.Equals ("1")) {
			_isMusic = true;
		} else if (music.Equals ("0")) {
			_isMusic = false;
		} else {
			throw new Exception ();
		}
		var sound = PlayerPrefs.GetString ("sound");
		if (sound.Equals ("1")) {
			_isSound = true;
		} else if (sound.Equals ("0")) {
			_isSound = false;
		} else {
			throw new Exception ();
		}
        // GetInt returns 0 for a missing key, and that value is checked like any other.
        var language = (SystemLanguage)PlayerPrefs.GetInt("language");
        if (Enum.IsDefined(typeof(Brilalia.Language), (Brilalia.Language)language))
        {
            Debug.Log("저장된 앱언어 부름:" + language);
            languageCode = language;
        }
        else
        {
            Debug.Log("<color=red>setting load error(not support language)!!</color>");
            // The fallback rewrites the stored music and sound as "1", while the static fields
            // keep the values just loaded.
            setDefaultSetting();
        }
    }

    void OnEnable(){
        updateBtnStat();
    }
	public void btnMusicToggle(){
		isMusic = !isMusic;
		updateBtnStat ();
		SoundManager.isMusic = _isMusic;
	}
	public void btnSoundToggle(){
		isSound = !isSound;
		updateBtnStat ();
		SoundManager.isSound = _isSound;
	}
	public void btnRestorePurchase(){
		purchaser.RestorePurchases ();
	}
	public void btnClose(){
		UiManager.instance.uiStack.Pop ();
		onClose ();
	}
	public void onClose(){
		SoundManager.instance.PlayClick ();
		this.gameObject.SetActive (false);
	}

	//language
	public void btnShowLanguage(){
		SoundManager.instance.PlayClick ();
		updateLanguageToggle ();
		languageFrame.SetActive (true);
	}
	public void btnCloseLanguage(){
		closeLanguage ();
	}
	public void closeLanguage(){
		SoundManager.instance.PlayClick ();
		GameManager.instance.DrawLocalize ();
		languageFrame.SetActive (false);
	}

	void updateBtnStat(){
		if (_isMusic) {
            MusicImg.color = Color.white;
        }
        else {
            MusicImg.color = Color.red;
        }
        if (_isSound) {
            SoundImg.color = Color.white;
        }
        else {
            SoundImg.color = Color.red;
        }
		restoreButton.SetActive (false);
	}

	//language

	public void btnSelectLanguage(Toggle t){
		// Toggles report both on and off changes; only the toggle being switched on acts.
		if (!t.isOn)
			return;
		var index = 0;
		// Korean is chosen only for a toggle named exactly "language kor"; any other name selects
		// English.
		if (t.name.Equals ("language kor")) {
			index = 1;
		} else {
			index = 0;
		}
		languageCode = languageCodeIndex [index];
		// The coroutine runs on this component, so it stops if this object is deactivated.
		StartCoroutine (LocalizationManager.instance.InitCoroutine ());
		if(languageFrame.gameObject.activeSelf){
			btnCloseLanguage ();
		}
	}
	public void updateLanguageToggle(){
		switch (languageCode) {
		case SystemLanguage.English:
			languageEng.isOn = true;
			break;
		case SystemLanguage.Korean:
			languageKor.isOn = true;
			break;
		default:
			languageEng.isOn = true;
			break;
		}
	}
}
