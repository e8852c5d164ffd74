using UnityEngine;

public class ValuationController : MonoBehaviour {

	const string IOS_URL_EN = 	"https://itunes.apple.com/app/id909200637";
	const string IOS_URL_JA = 	"https://itunes.apple.com/jp/app/sweetscatbreakout/id909200637?l=ja&ls=1&mt=8";

	#if UNITY_ANDROID
	const string ANDROID_URL = 	"https://play.google.com/store/apps/details?id=com.norlaren.SweetsCatBlock";
	#endif
	
	public GameObject jpPref;
	public GameObject enPref;

	private string ios_url;
	private GameManager gameManager;

	void Awake(){
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	// Use this for initialization
	void Start () {

		if(LocalizeManager.local == "Japanese"){
			jpPref.SetActive(true);

			ios_url = IOS_URL_JA;
		}else{
			enPref.SetActive(true);
			
			ios_url = IOS_URL_EN;
		}
	}

	public void ShowAppStore(){
		#if UNITY_IOS
		Application.OpenURL(ios_url);
		#endif
		#if UNITY_ANDROID
		Application.OpenURL(ANDROID_URL);
		#endif
		PlayerPrefs.SetInt("valuation", 1);
		CloseValuation();
	}

	public void CloseValuation(){
		Application.LoadLevel("Title");
	}

	public void NeverValuation(){
		PlayerPrefs.SetInt("valuation", 1);
		CloseValuation();
	}

}
