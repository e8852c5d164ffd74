using UnityEngine;

public class ButtonProcessScript : MonoBehaviour
{
	public GameObject tutorialPref;

	/// <summary>
	/// Hides the ads as the other panels do, then opens the tutorial. CloseTutorial shows them again.
	/// </summary>
	public void ShowTutorial()
	{
		GameManager gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		if (gameManager.cmFlag)
		{
			ImobileManager.HideImobile();
			GameObject.Find("NendIcon").GetComponent<NendAdIcon>().Hide();
			GameObject.Find("NendIcon2").GetComponent<NendAdIcon>().Hide();
			GameObject.Find("GameFeat").GetComponent<GameFeatManager>().invisibleIconAd();
		}
		GoogleMobileAdsScript.instance.HideBanner();
		Instantiate(tutorialPref);
	}
}
