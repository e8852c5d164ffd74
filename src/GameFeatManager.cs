/*
 * Sets up an Android icon-ad plugin and an offer wall for the game, and lets other scripts show or
 * hide the icons. Awake keeps the object alive across scene loads, renames it, and caches the
 * Unity player class, the current activity and the plugin class. Start then activates the plugin's
 * SDK and places the icons using sizes scaled from a 480x854 design layout. TapWall opens the
 * wall, and visibleIconAd and invisibleIconAd reuse the cached activity and plugin.
 */
using UnityEngine;

public class GameFeatManager : MonoBehaviour {

	private AndroidJavaClass unityPlayer;
	private AndroidJavaObject activity;
	private AndroidJavaObject plugin;

	void Awake()
	{
		// Without this the cached Java handles would be lost on each scene change, along with the
		// icon setup done in Start.
		DontDestroyOnLoad(gameObject);
		gameObject.name = "GameFeatManager";

		// 各種オブジェクトの初期化
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// The activity and plugin are kept for visibleIconAd and invisibleIconAd, which the title
		// calls before this object's Start has run.
		activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		plugin = new AndroidJavaClass("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
	}
	
	void Start () {

		// SDKの初期化
		// 第１引数...Androidのcontext（アクティビティ）
		// 第２引数...アプリ内通貨利用時のポップアップの表示フラグ（trueで表示 falseで非表示)
		// 第３引数...AdColonyのバーを表示するかどうか(trueで表示 falseで非表示)
		// 第４引数...AdColonyのリワード再生データをGameFeatSDKへ通知するかどうか(trueで通知 falseで通知しない)
		plugin.CallStatic("activateGF", activity, false, true, false);

		ShowIcon();
	}
	
	private void ShowIcon(){

		// ゲーム画面ON時にアイコン広告出現
		float designedIconHeight = 100f;							// アイコン広告の高さ
		float designedWidth = 480f;									// 画面の横サイズ
		float designedHeight = 854f;								// 画面の縦サイズ
		// Gives 854/2 - 100/2 = 377 design pixels, placing the icon half an icon above the
		// vertical centre.
		float designedYpos = designedHeight/2f - designedIconHeight/2f;	// アイコン広告の設置先Y座標(下の縁合わせ）
		
		
		float designedIconTopMargin = 16f;							// アイコン広告上マージン（100x100の場合に必要）
		
		// Each design value is scaled by the screen's own axis. On 1080x1920: iconHeight =
		// floor(100/854*1920) = 224, yPos = floor(377/854*1920) = 847, topMargin =
		// floor(16/480*1080) = 36.
		int iconHeight = Mathf.FloorToInt(designedIconHeight / designedHeight * Screen.height);
		int yPos = Mathf.FloorToInt(designedYpos / designedHeight * Screen.height);
		int topMargin = Mathf.FloorToInt(designedIconTopMargin / designedWidth * Screen.width);

		// Androidの場合、GameFeatUnityPluginを使用
		AndroidJavaClass clazz = new AndroidJavaClass("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
		
		// UnityのcontextとなるAndroidのactivityを取得
		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// This local activity shadows the cached field and is fetched afresh.
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		
		// GameFeat固有の処理
		clazz.CallStatic("initIconAd", activity);
		// iconHeight is passed for both width and height, so the icons stay square.
		clazz.CallStatic("setIconAd", activity, iconHeight, iconHeight, topMargin, yPos);
		clazz.CallStatic("loadIconAd", activity);
	}
	
	/// <summary>
	/// Plays the button sound at volume 0.3, then builds a new controller and shows the wall on the
	/// current activity.
	/// </summary>
	public void TapWall(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.3f);
		AndroidJavaObject gameFeatAppController = new AndroidJavaObject("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController");
		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		gameFeatAppController.Call("show", activity);
       
	}

	public void invisibleIconAd(){
		// Throws if called before Awake has set plugin.
		plugin.CallStatic("invisibleIconAd", activity);
	}
	
	public void visibleIconAd(){
		plugin.CallStatic("visibleIconAd", activity);
	}
	


}
