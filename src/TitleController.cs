/*
 * Title-screen bootstrap: Awake creates any missing shared managers from prefabs, naming each so
 * the name lookup finds it on later loads, and registers itself with the GameManager. Ad managers
 * are created and the icon ads shown only when cmFlag is set. Start sets the music and the sound
 * button tint, localizes the title image, shows the banner, schedules an interstitial, and swaps
 * the background once stageLock[4] equals 2.
 */
using UnityEngine;
using System.Collections;

public class TitleController : MonoBehaviour
{
    const string title_jp = "title_ja";
    const string title_en = "title_en";
    public GameObject gameManagerPref;
    public GameObject localizePref;
    public GameObject imobilePref;
    public GameObject nendPref;
    public GameObject nend2Pref;
    public GameObject gamefeatPref;
    public GameObject soundManagerPref;
    public UISprite titleImg;
    private GameManager gameManager;

    void Awake()
    {
        if (GameObject.Find("GameManager") == null)
        {
            // Names are set explicitly because Instantiate appends "(Clone)", which would defeat
            // the Find check next time.
            GameObject obj = Instantiate(gameManagerPref) as GameObject;
            obj.name = "GameManager";
        }

        if (GameObject.Find("Localize") == null)
        {
            GameObject obj = Instantiate(localizePref) as GameObject;
            obj.name = "Localize";
        }

        if (GameObject.Find("SoundManager") == null)
        {
            GameObject obj = Instantiate(soundManagerPref) as GameObject;
            obj.name = "SoundManager";
        }

        // Must follow the creation block above so GetComponent always finds a GameManager; cmFlag
        // is read from it just below.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        gameManager.titlePref = gameObject;

        if (GameObject.Find("ImobileManager") == null && gameManager.cmFlag){
            GameObject obj = Instantiate (imobilePref) as GameObject;
            obj.name = "ImobileManager";
        }

        if(GameObject.Find("GameFeat") == null && gameManager.cmFlag){
            GameObject obj = Instantiate(gamefeatPref) as GameObject;
            obj.name = "GameFeat";
        }
        // Find only sees active objects, so these icons must be active in the scene when this
        // runs.
        GameObject.Find ("NendIcon").SetActive (gameManager.cmFlag);
        GameObject.Find ("NendIcon2").SetActive (gameManager.cmFlag);
    }

    void Start()
    {
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("Play");
        }
        if (SoundManager.Instance.soundEnableFlg)
        {
            SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.TITLE, 0.5f, true);
            // Full white marks sound as on; 0.2 grey dims the button when sound is off.
            GameObject.Find("sound_bg").GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f);
        }
        else
        {
            GameObject.Find("sound_bg").GetComponent<UISprite>().color = new Color(0.2f, 0.2f, 0.2f);
        }

        if (LocalizeManager.local == "Japanese")
        {
            titleImg.spriteName = title_jp;
        }
        else
        {
            titleImg.spriteName = title_en;
        }
        
        GoogleMobileAdsScript.instance.ShowBanner();
        StartCoroutine("AdmobInterstitial");

        ChangeBackGround();
    }

    IEnumerator AdmobInterstitial()
    {
        // WaitForSeconds uses scaled time, so a timeScale of 0 would hold the interstitial back.
        yield return new WaitForSeconds(5);
        GoogleMobileAdsScript.instance.ShowInterstitial();
    }

	public void ChangeBackGround()
    {
        if (gameManager.stageLock[4] == 2){
            GameObject.Find ("back_game").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("background/back_game2");
        }

    }
}
