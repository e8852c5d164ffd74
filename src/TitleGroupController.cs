/*
 * Sets up the title screen's buttons and moves the scene from the title to stage select. Start
 * finds the game manager and the cat by name and turns on the Japanese or English button group. If
 * the game status is a clear or game over, it goes straight to stage select; otherwise it shows
 * the icon ads when cmFlag is set. OpneStageSelect swaps the title sprite and character, sets the
 * status, and shows the tutorial on first use. It then hides this group and enables the
 * stage-select prefab. ShowAd waits briefly before showing the banner and the flagged ads.
 */
using UnityEngine;
using System.Collections;

public class TitleGroupController : MonoBehaviour {

	public GameObject stageSelectPref;

	public GameObject button_group_jp;
	public GameObject button_group_title_jp;
	public GameObject button_group_stage_select_jp;

	public GameObject button_group_en;

	private GameManager gameManager;
	private NekoController nekoController;

	void Awake(){
	}

	// Use this for initialization
	void Start () {
		// Both lookups need objects with exactly these names in the scene, or GetComponent is
		// called on null.
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		nekoController = GameObject.Find("neko").GetComponent<NekoController>();

		if(LocalizeManager.local == "Japanese"){
			button_group_jp.SetActive(true);
			button_group_title_jp.SetActive(true);
		}else{
			button_group_en.SetActive(true);
		}

		if(gameManager.gameStatus == GameManager.GAME_STATUS.CLEAR ||
		   gameManager.gameStatus == GameManager.GAME_STATUS.GAMEOVER){
			// ShowAd waits with WaitForSeconds, which counts scaled time, so at a time scale of 0
			// the delay would never end.
			Time.timeScale = 1.0f;
			OpneStageSelect();
		}else{
            if (gameManager.cmFlag)
            {
                ImobileManager.ShowImobile();
                GameObject.Find("NendIcon").GetComponent<NendAdIcon>().Show();
                GameObject.Find("NendIcon2").GetComponent<NendAdIcon>().Show();
                GameObject.Find ("GameFeat").GetComponent<GameFeatManager> ().visibleIconAd ();
            }
		}

	}

	//ステージ選択にする
	public void OpneStageSelect(){
		// The status is read here before it is overwritten with STAGE_SELECT below. The ad
		// coroutine runs only after a clear or game over, and the button sound plays only from the
		// title. It runs on the GameManager, because this object is hidden below, which would stop it.
		if(gameManager.gameStatus == GameManager.GAME_STATUS.CLEAR ||
		   gameManager.gameStatus == GameManager.GAME_STATUS.GAMEOVER){
			gameManager.StartCoroutine(ShowAd());
		}else if(gameManager.gameStatus == GameManager.GAME_STATUS.TITLE){
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.3f);
		}
		GameObject.Find ("title").GetComponent<UISprite>().spriteName = "stageselect";
		nekoController.ChangeCharactor();
		gameManager.gameStatus = GameManager.GAME_STATUS.STAGE_SELECT;

		// GetInt returns 0 for a missing key, so the tutorial shows on the first stage select
		// only. The flag is saved before the tutorial opens.
		if(PlayerPrefs.GetInt("tutorial") == 0){
			PlayerPrefs.SetInt("tutorial", 1);
			GameObject.Find("button_group").GetComponent<ButtonProcessScript>().ShowTutorial();
		}
		
		this.gameObject.SetActive(false);
		stageSelectPref.SetActive(true);

		// Only the Japanese layout has a separate stage-select group, so English keeps its single
		// group.
		if(LocalizeManager.local == "Japanese"){
			button_group_title_jp.SetActive(false);
			button_group_stage_select_jp.SetActive(true);
		}

		gameManager.ShowNews("StageSelect_Words_Count");

	}

    IEnumerator ShowAd()
    {

        // This uses scaled time, so it depends on the time scale reset in Start.
        yield return new WaitForSeconds(0.2f);

        GoogleMobileAdsScript.instance.ShowBanner();

        // The banner shows every time, but the other ad networks show only when cmFlag is set.
        if (gameManager.cmFlag)
        {
            ImobileManager.ShowImobile();
            GameObject.Find("NendIcon").GetComponent<NendAdIcon>().Show();
            GameObject.Find("NendIcon2").GetComponent<NendAdIcon>().Show();
            GameObject.Find("GameFeat").GetComponent<GameFeatManager>().visibleIconAd();
        }
    }

}
