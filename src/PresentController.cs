using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Present panel. Closing restores the ads, Applay shares a picture with text, and Follow opens an
/// account page for the current language.
/// </summary>
public class PresentController : MonoBehaviour
{

	GameManager gameManager;

	void Awake(){
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}
	public void ClosePresent()
	{
		GoogleMobileAdsScript.instance.ShowBanner();
		if (gameManager.cmFlag)
		{	
			ImobileManager.ShowImobile();
			GameObject.Find ("NendIcon").GetComponent<NendAdIcon>().Show();
			GameObject.Find ("NendIcon2").GetComponent<NendAdIcon>().Show ();
			GameObject.Find("GameFeat").GetComponent<GameFeatManager>().visibleIconAd();
		}
		Destroy(gameObject);
	}

	private const string TWSTR_JA_1 = "アプリ「おかしねこブロック」";
	private const string TWSTR_EN_1 = "App \"Sweets Cat Block\"";
	private const string TWSTR_URL = " 【iOS】goo.gl/TVyrax 【Android】goo.gl/EX6nC3 #SweetsCatB";
	private const string TWSTR_URL_EN = " 【iOS】goo.gl/ggXMpB 【Android】goo.gl/EX6nC3 #SweetsCatB";

	public void Applay()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.3f);
		StartCoroutine("MakeTwitter");
	}

	IEnumerator MakeTwitter()
	{
		string path = string.Empty;
		string NOT_ALL_CLEAR = "sns_picture_ja_1.png";
		string ALL_CLEAR = "sns_picture_ja_3.png";
		string NOT_ALL_CLEAR_EN = "sns_picture_en_1.png";
		string ALL_CLEAR_EN = "sns_picture_en_3.png";
		string tweet;

		if (LocalizeManager.local == "Japanese")
		{
			tweet = TWSTR_JA_1 + TWSTR_URL;
		}
		else
		{
			tweet = TWSTR_EN_1 + TWSTR_URL_EN;
		}

		string pictureFileName;

		if (gameManager.stageLock[9] == 2)
		{
			if (LocalizeManager.local == "Japanese")
			{
				pictureFileName = ALL_CLEAR;
			}
			else
			{
				pictureFileName = ALL_CLEAR_EN;
			}
		}
		else
		{
			if (LocalizeManager.local == "Japanese")
			{
				pictureFileName = NOT_ALL_CLEAR;
			}
			else
			{
				pictureFileName = NOT_ALL_CLEAR_EN;
			}
		}

		// On Android, Application.dataPath is the APK, so this jar: URL points into its assets
		// folder. It is readable through WWW, not through File. On iOS the same files are in the
		// streaming assets folder.
		#if UNITY_IOS
		path = "file://" + Application.streamingAssetsPath + "/" + pictureFileName;
		#else
		path = "jar:file://" + Application.dataPath + "!/assets/" + pictureFileName;
		#endif
		WWW www = new WWW(path);
		yield return www;

		// 一度セーブデータパスに保存し、そこから添付ファイルパスを指定する必要がある
		path = Application.persistentDataPath + "/" + pictureFileName;
		// Overwrites any earlier copy with the same file name.
		File.WriteAllBytes(path, www.bytes);

		SocialConnector.Share(tweet, "", path);
		yield return new WaitForSeconds(0.1f);
	}

	public void Follow()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.3f);
		if (LocalizeManager.local == "Japanese")
		{
			Application.OpenURL("https://twitter.com/ixvato_jp");
		}
		else
		{
			Application.OpenURL("https://twitter.com/ixvato_com");
		}
	}
}
