/*
 * Drives the stage-select screen. On start it registers itself with the GameManager and shows each
 * stage button as locked or open, based on the GameManager's stageLock array. When stageLock[9]
 * equals 2, it reveals three special stage buttons. On the first such visit only, it also hides
 * the ad views and shows a congratulations overlay. Each OpenStage_N button handler stores N as
 * the chosen stage and then calls one shared method that spawns the stage prefab and hides the
 * title object; ReturnTitle switches back to the title screen.
 */
using UnityEngine;

public class StageSelectController : MonoBehaviour
{
    public GameObject[] stage;
    public GameObject titlePref;
    public GameObject congratulationsPref;
    public GameObject special_1;
    public GameObject special_2;
    public GameObject special_3;
    public GameObject button_group_title_jp;
    public GameObject button_group_stage_select_jp;
    public GameObject StagePref;

    private GameManager gameManager;
    private NekoController nekoController;

    /// <summary>
    /// Padlock overlays, offset by one from stage: keys[i] covers stage[i + 1], so at least 12
    /// entries are needed.
    /// </summary>
    public GameObject[] keys;

    int StageNum = 10;//ステージ数予定

    void Awake()
    {
        // Both lookups are by object name and need those objects to be active in the scene when
        // this Awake runs.
        gameManager = GameObject.Find ("GameManager").GetComponent<GameManager>();
        nekoController = GameObject.Find("neko").GetComponent<NekoController>();
    }

    // Use this for initialization
    void Start()
    {
        gameManager.stageSelectPref = gameObject;
        StageLockCheck();
    }

    public void StageLockCheck()
    {
        // The all_clear preference makes this block run once per install: it is set to 1 below, so
        // later visits skip the overlay even though stageLock[9] stays 2.
        if (gameManager.stageLock[9] == 2 &&
            PlayerPrefs.GetInt("all_clear") == 0)
        {
            if (gameManager.cmFlag){
                ImobileManager.HideImobile ();
                GameObject.Find ("NendIcon").GetComponent<NendAdIcon>().Hide();
                GameObject.Find ("NendIcon2").GetComponent<NendAdIcon>().Hide();
                GameObject.Find("GameFeat").GetComponent<GameFeatManager>().invisibleIconAd();
            }
            GoogleMobileAdsScript.instance.HideBanner();

            // Written before the loop below, so stage 10 (i = 9) is already unlocked in this same
            // pass.
            gameManager.stageLock [10] = 1;
            GameObject obj = Instantiate(congratulationsPref) as GameObject;
            obj.name = "congratulationsPref";
            PlayerPrefs.SetInt("all_clear", 1);
        }

        //スペシャルステージ
        if (gameManager.stageLock[9] == 2){
            special_1.SetActive (true);
            special_2.SetActive (true);
            special_3.SetActive (true);
            StageNum = 13;
        }
        
        // Maps i to stage i + 1; for example, i = 0 checks stageLock[1] and toggles keys[0] and
        // stage[1]. Values 1 and 2 both open the stage; any other value shows the key and disables
        // the click collider.
        for (int i = 0; i < 12; i++)
        {
            if (gameManager.stageLock[i + 1] == 2)
            {
                keys[i].SetActive(false);
                stage[i + 1].GetComponent<BoxCollider>().enabled = true;
            }
            else if (gameManager.stageLock[i + 1] == 1)
            {
                keys[i].SetActive(false);
                stage[i + 1].GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                keys[i].SetActive(true);
                stage[i + 1].GetComponent<BoxCollider>().enabled = false;
            }
         }
	}

    public void OpenStage_1()
    {
        gameManager.stageNum = 1;
        OpenStage();
    }

    public void OpenStage_2()
    {
        gameManager.stageNum = 2;
        OpenStage();
    }

    public void OpenStage_3()
    {
        gameManager.stageNum = 3;
        OpenStage();
    }

    public void OpenStage_4()
    {
        gameManager.stageNum = 4;
        OpenStage();
    }

    public void OpenStage_5()
    {
        gameManager.stageNum = 5;
        OpenStage();
    }

    public void OpenStage_6()
    {
        gameManager.stageNum = 6;
        OpenStage();
    }

    public void OpenStage_7()
    {
        gameManager.stageNum = 7;
        OpenStage();
    }

    public void OpenStage_8()
    {
        gameManager.stageNum = 8;
        OpenStage();
    }

    public void OpenStage_9()
    {
        gameManager.stageNum = 9;
        OpenStage();
    }

    public void OpenStage_10()
    {
        gameManager.stageNum = 10;
        OpenStage();
    }

    public void OpenStage_11()
    {
        gameManager.stageNum = 11;
        OpenStage();
    }

    public void OpenStage_12()
    {
        gameManager.stageNum = 12;
        OpenStage();
    }

    public void OpenStage_13()
    {
        gameManager.stageNum = 13;
        OpenStage();
    }

    /// <summary>
    /// Shared path for all OpenStage_N handlers, which must set gameManager.stageNum first. Time is
    /// unpaused in case it was frozen.
    /// </summary>
    void OpenStage()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.3f);
        Time.timeScale = 1;
        if (gameManager.cmFlag){
            ImobileManager.HideImobile();
            GameObject.Find ("NendIcon").GetComponent<NendAdIcon>().Hide();
            GameObject.Find ("NendIcon2").GetComponent<NendAdIcon>().Hide();
            GameObject.Find("GameFeat").GetComponent<GameFeatManager>().invisibleIconAd();
        }
        GoogleMobileAdsScript.instance.HideBanner();
        gameManager.gameStatus = GameManager.GAME_STATUS.START;
        GameObject obj = Instantiate(StagePref) as GameObject;
        obj.name = "Stage";
        // GameObject.Find only returns active objects, so once Title is hidden here, a later Find
        // by that name returns null until it is reactivated.
        GameObject.Find("Title").SetActive(false);

    }

    public void ReturnTitle()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.3f);
        nekoController.ChangeCharactor();
        gameManager.gameStatus = GameManager.GAME_STATUS.TITLE;
        gameObject.SetActive(false);
        // The title must be active before the Find calls below, since Find skips inactive objects.
        // Only the Japanese branch swaps button groups; other languages change just the title
        // sprite.
        titlePref.SetActive(true);
        if (LocalizeManager.local == "Japanese")
        {
            button_group_title_jp.SetActive(true);
            button_group_stage_select_jp.SetActive(false);
            GameObject.Find("title").GetComponent<UISprite>().spriteName = "title_ja";
        }
        else
        {
            GameObject.Find("title").GetComponent<UISprite>().spriteName = "title_en";
        }
    }
}
