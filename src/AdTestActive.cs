/*
 * Debug toggle for an ad test panel. Each press flips the panel's active state, logs whether the
 * ad system is initialized and ready for the rewardedVideo placement, and then shows that
 * placement with a callback that only logs the outcome.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
public class AdTestActive : MonoBehaviour
{
	
	public GameObject adTestViewObject;
	ShowOptions adOptions = new ShowOptions();

	void Awake()
	{
		adOptions.resultCallback = HandleShowResult;
	}

	public void btnShowAdTestViewButton()
	{
		adTestViewObject.SetActive(!adTestViewObject.activeSelf);
		
		
		Debug.Log("Advertisement.isInitialized : "+Advertisement.isInitialized);
		Debug.Log("Advertisement.IsReady(\"rewardedVideo\") : "+Advertisement.IsReady("rewardedVideo") );
		
		Debug.Log("Advertisement.Show(\"rewardedVideo\", adOptions)!!!");
		// The outcome, including Failed, arrives through adOptions in HandleShowResult.
		Advertisement.Show("rewardedVideo", adOptions);

	}

	void HandleShowResult(ShowResult result){
		switch (result)
		{
			case ShowResult.Finished:
				Debug.Log("광고보기 성공");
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
