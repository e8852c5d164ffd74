/*
 * Shows a paged story followed by a tutorial image, then returns the game to its earlier status.
 * Awake saves the current status and switches it to TUTORIAL. Start loads page 1 for the current
 * language. Each Story call moves one page forward, and after the tutorial image CloseTutorial
 * shows the ads, restores the status and destroys the object.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {

	const string spritePath = "story/";
	const string spriteName ="story";

	private GameManager gameManager;
	private GameManager.GAME_STATUS beforeStatus;

	/// <summary>
	/// Starts at 1 because Start has already shown page 1.
	/// </summary>
	private int count = 1;

	void Awake(){
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		// The status must be read before it is overwritten on the next line, or it could not be
		// restored.
		beforeStatus = gameManager.gameStatus;
		gameManager.gameStatus = GameManager.GAME_STATUS.TUTORIAL;
	}

	void Start(){

		if(LocalizeManager.local == "Japanese"){
			GameObject.Find ("story_img").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(spritePath + spriteName + "_ja_1");

		}else{
			GameObject.Find ("story_img").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(spritePath + spriteName + "_en_1");

		}

	}

	public void Story(){
	

		// Tracing the calls: taps 1 to 3 make count 2 to 4 and load story pages 2 to 4. Tap 4
		// makes count 5 and shows the tutorial image. Tap 5 makes count 6 and closes.
		count ++;
		if (count < 5) {
						if(LocalizeManager.local == "Japanese"){
					
			GameObject.Find ("story_img").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(spritePath + spriteName + "_ja_" + count);

			}else{
			GameObject.Find ("story_img").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(spritePath + spriteName + "_en_" + count);

			}
		} else if (count == 5) {
			if(LocalizeManager.local == "Japanese"){
				GameObject.Find ("story_img").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(spritePath + "tutorial_ja");

			}else{
				GameObject.Find ("story_img").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(spritePath + "tutorial_en");
				
			}
		} else {
			CloseTutorial();		
		}

	}

	public void CloseTutorial(){
		//バナー表示
		GoogleMobileAdsScript.instance.ShowBanner();
		
		if(gameManager.cmFlag){
			ImobileManager.ShowImobile();
			GameObject.Find("NendIcon").GetComponent<NendAdIcon>().Show();
			GameObject.Find("NendIcon2").GetComponent<NendAdIcon>().Show();
			GameObject.Find ("GameFeat").GetComponent<GameFeatManager> ().visibleIconAd ();
		}

		// Restores the status saved in Awake, so the screen that opened the tutorial carries on as
		// before.
		gameManager.gameStatus = beforeStatus;
		Destroy(this.gameObject);
	}

}
