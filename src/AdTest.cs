/*
 * Drives a reward-video button from AdManager's availability event. While enabled, the component
 * listens to ChangeAdvertise and sets the sibling Button's interactable flag, and it asks
 * AdManager to re-check on enable and again after each finished video. Pressing the button shows
 * the AdManager reward zone only when the ad system reports it ready.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AdTest : MonoBehaviour
{		
	ShowOptions options = new ShowOptions();

	void Awake () {
		// Awake runs before OnEnable, so the result callback is in place before the button can be
		// used.
		options.resultCallback = HandleShowResult;
	}
	
	void OnEnable(){
		AdManager.instance.ChangeAdvertise += ChangeAdvertise;
		// Subscribing before the check lets the availability it reports reach this button.
		AdManager.instance.CheckAd();		
	}
	
	void OnDisable(){
		AdManager.instance.ChangeAdvertise -= ChangeAdvertise;
	}
	
	
	
	private void ChangeAdvertise(bool isPossible){
		Debug.Log("광고 가능여부 확인:"+isPossible);
		// This needs a Button on the same GameObject, because without one GetComponent returns
		// null and this line throws.
		gameObject.GetComponent<Button>().interactable = isPossible;
	}
	
	public void btnBuy(){
		if(Advertisement.IsReady(AdManager.instance.rewardVideoZoneId))
        {
            Advertisement.Show(AdManager.instance.rewardVideoZoneId, options);
        }
	}
	
	/// <summary>
    /// Advertisement 의 IShowResult 로 부터 호출되는 쇼우 콜벡
    /// </summary>
    /// <param name="result">Result of how the Advertisement completed.</param>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("광고보기 성공");
				// Re-checking after a completed view makes the button reflect whether another ad
				// is available.
				AdManager.instance.CheckAd();
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                break;
        }
    }

}
