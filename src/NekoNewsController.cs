/*
 * Shows a news panel whose content depends on the screen it was opened from and on the current
 * language. Start picks a sprite name and a variant number. News writes that sprite to the object
 * named "words" and calls one of four methods that toggle the share or other buttons. The
 * stage-select methods also start ShowEffect on the active button. CloseNews writes beforeStatus
 * back to GameManager, shows the ads again and destroys the panel, so beforeStatus must be set
 * before Start runs.
 */
using UnityEngine;
using System.Collections;

public class NekoNewsController : MonoBehaviour
{
	public UILabel news;

	public GameObject title_share_jp;
	public GameObject title_goods_jp;
	public GameObject title_space_jp;
	public GameObject title_othre_jp;

	public GameObject title_share_en;
	public GameObject title_space_en;
	public GameObject title_othre_en;

	public GameObject stage_select_share_jp;
	public GameObject stage_select_othre_jp;

	public GameObject stage_select_share_en;
	public GameObject stage_select_othre_en;

	public GameObject title_jp_pref;
	public GameObject title_en_pref;
	public GameObject stage_select_jp_pref;
	public GameObject stage_select_en_pref;

	private GameManager gameManager;
	/// <summary>
	/// Status the panel was opened from; it picks the branch in Start and News.
	/// </summary>
	public GameManager.GAME_STATUS  beforeStatus;
	GameObject newsObj;

	public GameObject effectPref;
	int word;
	/// <summary>
	/// Only the length of these arrays is read; it sets where the saved stage-select counter wraps
	/// back to 0.
	/// </summary>
	int[] title_jp_words = new int[2] { 1,2 };
	int[] title_en_words = new int[2] { 1,2 };
	int[] stage_select_jp_words = new int[2] { 1,2 };
	int[] stage_select_en_words = new int[2] { 1,2 };

	/// <summary>
	/// Sprite name prefixes; Start adds the variant number and, for variant 2, "_android", giving
	/// for example "words_ja_2_android".
	/// </summary>
	string jp_word = "words_ja_";
	string en_word = "words_en_";
	void Awake()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}
	// Use this for initialization
	void Start()
	{	
		// Destroy takes effect at the end of the frame, so the rest of Start still runs on this
		// call.
		if (GameObject.Find("congratulationsPref") != null)
		{
			Destroy(gameObject);
		}

		string wordImg = string.Empty;

		if (beforeStatus == GameManager.GAME_STATUS.STAGE_SELECT)
		{
			if (LocalizeManager.local == "Japanese")
			{
				stage_select_jp_pref.SetActive(true);
				// GetInt returns 0 when the key is missing; with two entries the stored value goes
				// 0, 1, 0, 1 across openings.
				int index = PlayerPrefs.GetInt("news_stage_select_jp_num");
				if (index == stage_select_jp_words.Length - 1)
				{
					PlayerPrefs.SetInt("news_stage_select_jp_num", 0);
				}
				else
				{
					PlayerPrefs.SetInt("news_stage_select_jp_num", index + 1);
				}

				word = 2;
				if (word == 2)
				{
					wordImg = jp_word + word.ToString() + "_android";
				}
				else
				{
					wordImg = jp_word + word.ToString();
				}
			}
			else
			{
				stage_select_en_pref.SetActive(true);
				int index = PlayerPrefs.GetInt("news_stage_select_en_num");
				if (index == stage_select_en_words.Length - 1)
				{
					PlayerPrefs.SetInt("news_stage_select_en_num", 0);
				}
				else
				{
					PlayerPrefs.SetInt("news_stage_select_en_num", index + 1);
				}

				word = 2;
				if (word == 2)
				{
					wordImg = en_word + word.ToString() + "_android";
				}
				else
				{
					wordImg = en_word + word.ToString();
				}
			}
		}

		// The ad views hidden here are the same ones CloseNews shows again.
		if (word == 1)
		{
			if (gameManager.cmFlag)
			{	
				ImobileManager.HideImobile();
				GameObject.Find ("NendIcon").GetComponent<NendAdIcon>().Hide();
				GameObject.Find ("NendIcon2").GetComponent<NendAdIcon>().Hide();
				GameObject.Find ("GameFeat").GetComponent<GameFeatManager>().invisibleIconAd();
			}
			GoogleMobileAdsScript.instance.HideBanner();
		}
		// When beforeStatus is not STAGE_SELECT, word is still 0 and wordImg stays empty, so the
		// title methods match no case.
		News(wordImg, word);
	}

	void News(string wordImg, int word)
	{
		GameObject.Find("words").GetComponent<UISprite>().spriteName = wordImg;

		if (beforeStatus == GameManager.GAME_STATUS.TITLE)
		{
			if (LocalizeManager.local == "Japanese")
			{
				NewsTitleJp(word);
			}
			else
			{
				NewsTitleEn(word);
			}
		}
		else
		{
			if (LocalizeManager.local == "Japanese")
			{
				NewsStageSelectJp(word);
			}
			else
			{
				NewsStageSelectEn(word);
			}
		}
	}

	void NewsTitleJp(int word)
	{
		switch (word)
		{

			case 1:
				title_share_jp.SetActive(false);
				title_othre_jp.SetActive(true);
				break;
			case 2:
				title_share_jp.SetActive(true);
				title_othre_jp.SetActive(false);
				break;
		}
	}


	void NewsTitleEn(int word)
	{
		switch (word)
		{

			case 1:
				title_share_en.SetActive(false);
				title_othre_en.SetActive(true);
				break;
			case 2:
				title_share_en.SetActive(true);
				title_othre_en.SetActive(false);
				break;
		}
	}


	void NewsStageSelectJp(int word)
	{
		switch (word)
		{
			case 1:
				stage_select_share_jp.SetActive(false);
				stage_select_othre_jp.SetActive(true);
				StartCoroutine("ShowEffect", stage_select_othre_jp);
				break;
			case 2:
				stage_select_share_jp.SetActive(true);
				stage_select_othre_jp.SetActive(false);
				StartCoroutine("ShowEffect", stage_select_share_jp);
				break;
		}
	}

	void NewsStageSelectEn(int word)
	{
		switch (word)
		{
			case 1:
				stage_select_share_en.SetActive(false);
				stage_select_othre_en.SetActive(true);
				StartCoroutine("ShowEffect", stage_select_othre_en);
				break;
			case 2:
				stage_select_share_en.SetActive(true);
				stage_select_othre_en.SetActive(false);
				StartCoroutine("ShowEffect", stage_select_share_en);
				break;
		}
	}

	IEnumerator ShowEffect(GameObject obj)
	{
		// After one second the effect is created at the button's position, made its child and
		// scaled to 100 on x and y; the Vector2 becomes a Vector3 with z set to 0.
		yield return new WaitForSeconds(1f);
		GameObject effectObj = Instantiate(effectPref, obj.transform.position, Quaternion.identity) as GameObject;
		effectObj.transform.parent = obj.transform;
		effectObj.transform.localScale = new Vector2(100, 100);
	}

	public void CloseNews()
	{
		// The other ads are shown again only when cmFlag is set, while the banner is always shown
		// before the panel is destroyed.
		gameManager.gameStatus = beforeStatus;
		if (gameManager.cmFlag)
		{	
			ImobileManager.ShowImobile();
			GameObject.Find ("NendIcon").GetComponent<NendAdIcon>().Show();
			GameObject.Find ("NendIcon2").GetComponent<NendAdIcon>().Show();
			GameObject.Find("GameFeat").GetComponent<GameFeatManager>().visibleIconAd();
		}
		GoogleMobileAdsScript.instance.ShowBanner();

		Destroy(gameObject);
	}
}
