/*
 * Pause menu: on creation it localizes its three button sprites and moves the game from INGAME to
 * STOP. Resume restores INGAME, re-enables the background collider, unpauses time and removes the
 * menu. The title button unpauses and reloads the Title scene.
 */
using UnityEngine;

public class StopController : MonoBehaviour
{
    private GameManager gameManager;
    public UISprite returnGame;
    public UISprite returnTitle;
    public UISprite othre;

    void Awake()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        if (LocalizeManager.local == "Japanese")
        {
            returnGame.spriteName = "button_resume_ja";
            returnTitle.spriteName = "button_backtotitle_ja";
            othre.spriteName = "button_moreapps2_ja";
        }
        else
        {
            returnGame.spriteName = "button_resume_en";
            returnTitle.spriteName = "button_backtotitle_en";
            othre.spriteName = "button_moreapps2_en";
        }
        // Only INGAME is changed, so opening the menu in another state leaves that state as it is.
        if (gameManager.gameStatus == GameManager.GAME_STATUS.INGAME){
            gameManager.gameStatus = GameManager.GAME_STATUS.STOP;
        }
    }

    public void ReturnGame()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.3f);
        // Restores INGAME only if the status is still STOP, so a state set elsewhere while paused
        // is kept.
        if (gameManager.gameStatus == GameManager.GAME_STATUS.STOP){
            gameManager.gameStatus = GameManager.GAME_STATUS.INGAME;
        }
        GameObject.Find("background").GetComponent<BoxCollider2D>().enabled = true;
        Time.timeScale = 1;
        Destroy(gameObject);
    }

    public void ReturnTitle()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.3f);
        gameManager.gameStatus = GameManager.GAME_STATUS.TITLE;
        // timeScale is global and survives scene loads, so it is reset before leaving; Destroy is
        // deferred to the end of the frame, so LoadLevel still runs.
        Time.timeScale = 1;
        Destroy(gameObject);
        Application.LoadLevel("Title");
    }

    public void ShowGameFeat()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.3f);
        GameObject.Find ("GameFeat").GetComponent<GameFeatManager>().TapWall();
    }
}
