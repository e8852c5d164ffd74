/*
 * Builds the play scene for the stage chosen in GameManager. It starts the game music, loads a
 * start sprite for the current language, instantiates the stage prefab under this object and
 * shrinks it for higher stages. It then shows the barrier when either PlayerPrefs flag is 1.
 */
using UnityEngine;

public class StageController : MonoBehaviour
{
	GameManager gameManager;

	CakeScript cakeScript;

	public GameObject[] stageArray;

	public GameObject barrier;

	void Awake(){
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}

	// Use this for initialization
	void Start()
	{

		SoundManager.Instance.PlayBGM (SoundManager.ENUM_BGM.GAME, 0.5f, true);

		if (LocalizeManager.local == "Japanese")
		{
			GameObject.Find("gamestart").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("other/gamestart_ja");
		}
		else
		{
			GameObject.Find("gamestart").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("other/gamestart_en");
		}

		// stageNum is 1-based, so stage 6 uses stageArray[5] and gets scale 0.6; a stageNum of 0
		// or past the array throws.
		GameObject stage = Instantiate(stageArray[gameManager.stageNum - 1]) as GameObject;
		stage.transform.parent = transform;
		// Stage numbers above 13 match no branch and keep the scale they have after parenting.
		if (gameManager.stageNum < 3)
		{
			stage.transform.localScale = new Vector2(1, 1);
		}
		else if (gameManager.stageNum >= 3 && gameManager.stageNum < 5)
		{
			stage.transform.localScale = new Vector2(0.8f, 0.8f);
		}
		else if (gameManager.stageNum >= 5 && gameManager.stageNum < 7)
		{
			stage.transform.localScale = new Vector2(0.6f, 0.6f);
		}
		else if (gameManager.stageNum >= 7 && gameManager.stageNum < 9)
		{
			stage.transform.localScale = new Vector2(0.5f, 0.5f);
		}
		else if (gameManager.stageNum >= 9 && gameManager.stageNum < 11)
		{
			stage.transform.localScale = new Vector2(0.4f, 0.4f);
		}
		else if (gameManager.stageNum == 11)
		{
			stage.transform.localScale = new Vector2(0.5f, 0.5f);
		}
		else if (gameManager.stageNum == 12)
		{
			stage.transform.localScale = new Vector2(0.5f, 0.5f);
		}
		else if (gameManager.stageNum == 13)
		{
			stage.transform.localScale = new Vector2(0.5f, 0.5f);
		}
		
		if(PlayerPrefs.GetInt("GameFeatFlag")==1 || PlayerPrefs.GetInt("BarrierFlag")==1){
			barrier.SetActive(true);
		}
	}

}
