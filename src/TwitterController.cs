using UnityEngine;
using System.Collections;
using System.IO;

public class TwitterController : MonoBehaviour {

	#if UNITY_IOS || UNITY_ANDROID
	const string TWSTR_JA_1 = "アプリ「おかしねこブロック」";
	const string TWSTR_EN_1 = "App \"Sweets Cat Block\"";
	const string TWSTR_JA_2 = "「おかしねこブロック」で";
	const string TWSTR_EN_2 = "I've finished stage ";
	const string TWSTR_JA_3 = "「おかしねこブロック」で全面クリア！";
	const string TWSTR_EN_3 = "Completed all stages on Sweets Cat Block!";

	const string TWSTR_URL_JA = " 【iOS】goo.gl/TVyrax 【Android】goo.gl/EX6nC3 #SweetsCatB";
	const string TWSTR_URL_EN = " 【iOS】goo.gl/ggXMpB 【Android】goo.gl/EX6nC3 #SweetsCatB";
	#endif
	
	public GameObject success;

	private GameManager gameManager;

	void Awake(){
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	public void ViewTwitter() {

		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.3f);

		if(gameManager.cmFlag){
			ImobileManager.HideImobile();
			GameObject.Find("NendIcon").GetComponent<NendAdIcon>().Hide();
			GameObject.Find("NendIcon2").GetComponent<NendAdIcon>().Hide();
			GameObject.Find ("GameFeat").GetComponent<GameFeatManager> ().invisibleIconAd ();
		}
		//バナー消す
		GoogleMobileAdsScript.instance.HideBanner();
		
		StartCoroutine("MakeTwitter");
	}

	#if UNITY_IOS || UNITY_ANDROID
	IEnumerator MakeTwitter(){
		string path = string.Empty;

		string pictureFileName_ja_1 = "sns_picture_ja_1.png";
		string pictureFileName_ja_2 = "sns_picture_ja_2.png";

		string pictureFileName_en_1 = "sns_picture_en_1.png";
		string pictureFileName_en_2 = "sns_picture_en_2.png";

		string pictureFileName = string.Empty;
		
		if(PlayerPrefs.GetInt("tweet") == 0){
			if(LocalizeManager.local == "Japanese"){
				pictureFileName = pictureFileName_ja_1;
			}else{
				pictureFileName = pictureFileName_en_1;
			}
			PlayerPrefs.SetInt("tweet", 1);
		}else{
			if(LocalizeManager.local == "Japanese"){
				pictureFileName = pictureFileName_ja_2;
			}else{
				pictureFileName = pictureFileName_en_2;
			}
			PlayerPrefs.SetInt("tweet", 0);
		}

		//ツイートするメッセージ
		string tweet = "";

		if(PlayerPrefs.GetInt("stageClear") == 0){
			if(LocalizeManager.local == "Japanese"){
				tweet = TWSTR_JA_1;
			}else{
				tweet = TWSTR_EN_1;
			}
		}else if(PlayerPrefs.GetInt("stageClear") >= 10 ){
			if(LocalizeManager.local == "Japanese"){
				tweet = TWSTR_JA_3;
			}else{
				tweet = TWSTR_EN_3;
			}
		}else{
			if(LocalizeManager.local == "Japanese"){
				tweet = TWSTR_JA_2 + PlayerPrefs.GetInt("stageClear").ToString() + "面クリア！";
			}else{
				tweet = TWSTR_EN_2 + PlayerPrefs.GetInt("stageClear").ToString() + " on Sweets Cat Block!";
			}
		}

		if(LocalizeManager.local == "Japanese"){
			tweet = tweet + TWSTR_URL_JA;
		}else{
			tweet = tweet + TWSTR_URL_EN;
		}

		#if UNITY_IOS
		path = "file://" + Application.streamingAssetsPath + "/" + pictureFileName;
		#else
		path = "jar:file://" + Application.dataPath + "!/assets/" + pictureFileName;		
		#endif
		WWW www = new WWW(path);
		yield return www;
		path = Application.persistentDataPath + "/" + pictureFileName;
		File.WriteAllBytes (path, www.bytes);
		SocialConnector.Share(tweet, string.Empty, path);
		if(PlayerPrefs.GetInt("BarrierFlag") == 0 ){
			PlayerPrefs.SetInt("BarrierFlag", 1);
		}
		StartCoroutine("CopyWallPaper");
	}

	IEnumerator CopyWallPaper(){
		yield return new WaitForSeconds(10.0f);
		
		int tweetCount = PlayerPrefs.GetInt("tweetCount");
		Debug.Log (tweetCount);
		if (tweetCount < 7) {
			if(tweetCount == 6){
				PlayerPrefs.SetInt("tweetCount", 0);
			}else{
				PlayerPrefs.SetInt("tweetCount", tweetCount + 1);
			}
		}
	}
	
	private string TemporaryScreenshotPath(int count) {
		return Application.streamingAssetsPath + "/wallpaper" + count + ".png";
	}

	private void DidImageWriteToAlbum(string errorDescription)
	{
		if (string.IsNullOrEmpty(errorDescription))
		{
			if(gameManager.gameStatus == GameManager.GAME_STATUS.TITLE || gameManager.gameStatus == GameManager.GAME_STATUS.STAGE_SELECT){
				StartCoroutine("ShowSuccess");
			}
		}else{
			Debug.Log("fail");
		}
	}

	IEnumerator ShowSuccess(){
		Instantiate(success);
		yield break;
	}

	#endif

}
