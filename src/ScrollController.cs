/*
 * Drives a horizontal weapon picker. Start creates one child per glad.WeaponList prefab, and the
 * content's scrolled x position decides which child is selected, enlarged and centred. Scroll
 * updates reach updateWeaponScale through changeVector2. That method computes the index, animates
 * the new and the previous weapon with ScaleUp and ScaleDown, and refreshes the name, the price
 * and the start, share and buy buttons. Purchases start in btnPurchase and come back through
 * buyProduct, which is subscribed only while the picker is enabled. Children are looked up by
 * index, so their order must match WeaponList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollController : MonoBehaviour {

	public Glad glad;
	public Text weaponName;
	public Text weaponPrice;
	public PurchaseManager.Purchaser purchaserManager;
	public GameObject shareButton;
	public GameObject startButton; 
	public GameObject buyButton;

	private static Action _handlePurchaserFinished;

	private float weaponMargin = 30f;
	private int selectIndex;
	private string selectWeaponName;
	private int beforeSelectIndex;

	private Vector3 centerPositionV3;
	private float calcDefaultY;
	private float calcCenterY;

	/// <summary>
	/// True while ScaleUp owns the selected weapon's position; during that time updateWeaponScale
	/// does not snap the weapon to the centre.
	/// </summary>
	private bool isCoroutine;

	public AudioClip ticSound;
	public Text weaponEffectInfoText;

	void OnEnable(){
		// Both offsets scale with the height-to-width ratio: on a 1920 by 1080 portrait screen the
		// ratio is about 1.778, giving about -139.8 for resting weapons and -99.9 for the centred
		// one.
		calcDefaultY = Screen.height / (float)Screen.width * -140f / 1.78f;
		calcCenterY = Screen.height / (float)Screen.width * -100f / 1.78f;
		updatePurchaseWeaponAll ();
		selectIndex = glad.weaponIndex;
		// Puts the stored weapon mid-slot: index 3 gives x = -(90 + 15) = -105, which
		// updateWeaponScale reads back as (int)(105 / 30) = 3.
		GetComponent<RectTransform> ().localPosition = new Vector3 (-(selectIndex * weaponMargin + weaponMargin/ 2f), GetComponent<RectTransform> ().localPosition.y, GetComponent<RectTransform> ().localPosition.z);
		purchaserManager.buyProductDelegate += buyProduct;

		StartCoroutine (enableCoroutine ());
	}
	void OnDisable(){
		purchaserManager.buyProductDelegate -= buyProduct;
	}
	IEnumerator enableCoroutine(){
		yield return new WaitForEndOfFrame ();
		updateWeaponScale (true);
	}
	void Awake(){
		beforeSelectIndex = 0;
		selectIndex = glad.weaponIndex;
	}

	void Start () {
		GetComponent<RectTransform> ().sizeDelta = new Vector2 ((glad.WeaponList.Length - 1) * weaponMargin + 160f, 0);
		Debug.Log ("Screen.height : " + Screen.height);
		isCoroutine = false;
		for (int i = 0; i < glad.WeaponList.Length; i++) {
			GameObject instance =
			         Instantiate (glad.WeaponList [i],
			             new Vector3 (80f + i * weaponMargin, calcDefaultY, -0.5f), Quaternion.identity);
			instance.transform.localScale = new Vector2 (70f, 70f);
			instance.transform.SetParent (transform, false);
			var particles = instance.GetComponentsInChildren<ParticleSystem> ();
			for(int q = 0;q < particles.Length;q++){
				particles [q].gameObject.SetActive (false);
			}
			// Indexes 0 and 1 keep their own colours; updatePurchaseButton also treats them as
			// owned.
			if (i == 0 || i == 1) {
				continue;
			}
			updatePurchaseWeapon (instance);
		}
		updateWeaponScale (true);
		transform.GetChild (0).transform.localPosition = centerPositionV3;
		transform.GetChild (0).transform.localScale = new Vector2 (150f, 150f);
		updatePurchaseButton ();
	}
		
	/// <summary>
	/// The argument is ignored; the selection always comes from this transform's localPosition.
	/// </summary>
	public void changeVector2(Vector2 m){
		updateWeaponScale ();
	}
	void updateWeaponScale(bool isSoundOff = false){
		// Example: x = -75 gives 2.5, truncated to 2; the next two lines clamp the result to a
		// valid child index.
		selectIndex = (int)(transform.localPosition.x * -1f / weaponMargin);
		selectIndex = selectIndex < 0 ? 0 : selectIndex;
		selectIndex = selectIndex > glad.WeaponList.Length - 1 ? glad.WeaponList.Length - 1 : selectIndex;
		Transform selectWeapon = transform.GetChild (selectIndex);
		if (selectIndex == 0) {
			centerPositionV3 = new Vector3 (
				selectIndex * weaponMargin + 70f - transform.localPosition.x,
				calcCenterY, -0.5f);
		} else if (selectIndex == glad.WeaponList.Length - 1) {
			// Taken only when scrolled a full list length past the start: with 10 weapons and x =
			// -300 the index clamps to 9, x % 30 is 0, and the centre x is 270 + 70 + 30 = 370.
			if ((int)Mathf.Abs (transform.localPosition.x / weaponMargin) == glad.WeaponList.Length) {
				centerPositionV3 = new Vector3 (
					selectIndex * weaponMargin + 70f - transform.localPosition.x % weaponMargin
					+ weaponMargin,
					calcCenterY, -0.5f);
			} else {
				centerPositionV3 = new Vector3 (
					selectIndex * weaponMargin + 70f - transform.localPosition.x % weaponMargin,
					calcCenterY, -0.5f);
			}
		} else {
			// C# % keeps the dividend's sign, so x = -75 gives -15 and a centre x of 60 + 70 + 15
			// = 145.
			centerPositionV3 = new Vector3 (
				selectIndex * weaponMargin + 70f - transform.localPosition.x % weaponMargin,
				calcCenterY, -0.5f);
		}
		weaponName.text = Localize.instance.strWeaponName(selectWeapon.name.Substring (0, selectWeapon.name.Length - 7));
		for (int i = 0; i < glad.WeaponList.Length; i++) {
			// Every child except the new and the previous selection returns to resting scale and
			// position; the coroutines below move those two.
			if (i != selectIndex && i != beforeSelectIndex) {
				Transform item = transform.GetChild (i);
				item.transform.localScale = new Vector2 (70f, 70f);
				item.transform.localPosition = new Vector3 (80f + i * weaponMargin, calcDefaultY, -0.5f);
			}
		}
		if (selectIndex != beforeSelectIndex) {
			if (!isSoundOff) {
				SoundManager.instance.PlaySingle (ticSound);	
			}
			Transform unselectWeapon = transform.GetChild (beforeSelectIndex);
			StopAllCoroutines ();
			isCoroutine = true;
			StartCoroutine (ScaleUp (selectWeapon));
			StartCoroutine (ScaleDown (unselectWeapon, beforeSelectIndex));
			updatePurchaseButton ();
			// This is updated last so that ScaleDown receives the old index as its resting slot.
			beforeSelectIndex = selectIndex;
		} else {
			if (!isCoroutine) {
				selectWeapon.localPosition = centerPositionV3;
			}
		}
	}
	void updatePurchaseWeaponAll(){
		for (int i = 2; i < transform.childCount; i++) {
			GameObject item = transform.GetChild (i).gameObject;
			updatePurchaseWeapon (item);
		}
	}
	void updatePurchaseWeapon(){
		GameObject item = transform.GetChild (selectIndex).gameObject;
		updatePurchaseWeapon (item);
	}

	void updatePurchaseWeapon(string weaponName){
		GameObject item = transform.Find (weaponName+"(Clone)").gameObject;
		updatePurchaseWeapon (item);
	}


	void updatePurchaseWeapon(GameObject item){
		if (DataManager.instance.IsPurchaseWeapon (item.name.Substring (0, item.name.Length - 7))) {
			var renderer = item.GetComponentsInChildren<SpriteRenderer> ();
			foreach (var targetChild in renderer){
				targetChild.color = Color.white;
			}
		} else {
			var renderer = item.GetComponentsInChildren<SpriteRenderer> ();
			foreach (var targetChild in renderer){
				targetChild.color = new Color (0.2f, 0.2f, 0.2f);
			}
		}
	}

	void updatePurchaseButton(){
		GameObject item = transform.GetChild (selectIndex).gameObject;
		if (selectIndex == 0 || selectIndex == 1) {
			updateStartButton (true);
			return;
		}
		selectWeaponName = item.name.Substring (0, item.name.Length - 7);
		if (selectIndex == 47) {
			weaponEffectInfoText.gameObject.SetActive (true);
		} else {
			weaponEffectInfoText.gameObject.SetActive (false);
		}
		if (DataManager.instance.IsPurchaseWeapon (selectWeaponName)) {
			updateStartButton (true);
		} else {
			updateStartButton (false);
		}
	}
	void updateStartButton(bool isPurchase){
		startButton.SetActive (isPurchase);
		if (selectIndex == 0) { 
			shareButton.GetComponent<Button> ().interactable = false;
		} else {
			shareButton.GetComponent<Button> ().interactable = isPurchase;
		}
		buyButton.SetActive (!isPurchase);
		buyButton.GetComponent<Button> ().interactable = PurchaseManager.Purchaser.IsInitialized ();
		// selectWeaponName stays null until a weapon at index 2 or above is selected, so no price
		// is written before then.
		if (selectWeaponName != null) {
			weaponPrice.text = Localize.instance.strProductPrice (selectWeaponName);
		}
	}

	IEnumerator ScaleUp(Transform w){
		var startPosition = w.localPosition;
		float t = 0;
		do {
			// t grows by 7 per second and Lerp clamps it at 1, so at 60 frames per second the move
			// finishes in about 9 frames; the target is read again each frame, so it follows
			// further scrolling.
			t += Time.deltaTime * 7f;
			float s = Mathf.Lerp (70f, 150f, t);
			w.localScale = new Vector2 (s, s);
			w.localPosition = new Vector3 (
				Mathf.Lerp (startPosition.x, centerPositionV3.x, t),
				Mathf.Lerp (startPosition.y, centerPositionV3.y, t),
				-0.5f);
			yield return null;
		} while(Mathf.Abs (w.localPosition.y - centerPositionV3.y) > Mathf.Epsilon);
		w.localScale = new Vector2 (150f, 150f);
		isCoroutine = false;
	}

	IEnumerator ScaleDown(Transform w,int positionIndex){
		Vector3 targetPosition = new Vector3 (80f + positionIndex * weaponMargin, calcDefaultY, -0.5f);
		float t = 0;
		do {
			t += Time.deltaTime * 7f;
			float s = Mathf.Lerp (150f, 70f, t);
			w.localScale = new Vector2 (s, s);
			w.localPosition = new Vector3 (
				Mathf.Lerp (w.localPosition.x, targetPosition.x, t),
				Mathf.Lerp (w.localPosition.y, targetPosition.y, t), -0.5f);
			yield return null;
		} while(w.localPosition != targetPosition);
	}
	public void btnChangeWeapon(){
		SoundManager.instance.PlayClick ();
		if (selectIndex == 0) {
			glad.changeWeapon ();
		} else {
			glad.changeWeapon (selectIndex);
		}
		UiManager.instance.showTitleMenu ();
	}
	public void btnPurchase(){
		SoundManager.instance.PlayClick ();
		// The product id is the prefab name without the clone suffix, which buyProduct relies on.
		purchaserManager.BuyNonConsumable(glad.WeaponList[selectIndex].name);
	}
	void buyProduct(string productId, bool isSuccess){
		if (!isSuccess) {
			updatePurchaseButton ();
			return;
		}
		// The weapon is recorded first so that the ownership check in updatePurchaseButton already
		// sees it.
		DataManager.instance.buyWeapon (productId);
		updatePurchaseButton ();
		updatePurchaseWeapon (productId);
		DataManager.instance.saveWeapons ();
		UiManager.instance.showLootWeaponEffectOnly (productId);
	}
	public void btnShare(){
		btnChangeWeapon ();
		RTShareManager.instance.CaptureTargetScreenAndShareSingle ();
	}
}
