/*
 * Plays the success effect and bounces the clear panel to full scale over one second with iTween,
 * whose oncomplete calls CloseClear. While "valuation" is 0, CloseClear counts clears in
 * PlayerPrefs, and on every fourth one it shows the valuation prefab and resets the count.
 * Otherwise it sets autoMoveFlg so Update returns to the title after three seconds; a click
 * returns at once.
 */
using UnityEngine;
using System.Collections;

public class StageClearController : MonoBehaviour
{
	GameManager gameManager;

	public GameObject stageSelectPref;
	public GameObject valuationPref;
	public GameObject titlePref;

	public bool autoMoveFlg;
	const float AUTO_MOVE_TIME = 3f;
	float time;
	// Use this for initialization
	void Awake()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	// Use this for initialization
	void Start()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SUCCESS, 0.3f);
		Hashtable args = new Hashtable();
		args.Add("x", 1f);
		args.Add("y", 1f);
		args.Add("Time", 1f);
		args.Add("easetype", iTween.EaseType.easeOutBounce);
		args.Add("oncomplete", "CloseClear");
		args.Add("oncompletetarget", gameObject);
		iTween.ScaleTo(gameObject, args);
	}

	void Update()
	{
		if (autoMoveFlg)
		{
			time += Time.deltaTime;
			if (time >= AUTO_MOVE_TIME)
			{
				MoveTitle();
			}
		}
	}

	void CloseClear()
	{
		if(PlayerPrefs.GetInt("valuation")==0){
			// Disabling the collider stops OnMouseUp, so a click cannot skip past the valuation
			// step.
			gameObject.GetComponent<BoxCollider> ().enabled = false;
			int stageClear = PlayerPrefs.GetInt ("StageClear");
			if (stageClear == 3) {
				Instantiate (valuationPref);				
				PlayerPrefs.SetInt ("StageClear", 0);
			} else {
				PlayerPrefs.SetInt ("StageClear", (stageClear + 1));
				autoMoveFlg = true;
			}

		}else{
			autoMoveFlg = true;
		}

	}

	void OnMouseUp()
	{
		MoveTitle();
	}

	void MoveTitle()
	{

		gameManager.MoveTitle();
		Destroy(gameObject);
	}
}
