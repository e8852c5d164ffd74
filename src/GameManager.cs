using UnityEngine;

/// <summary>
/// Game state shared by every screen. It survives scene loads, so the title finds it again and
/// does not make a second one.
/// </summary>
public class GameManager : MonoBehaviour
{
	public enum GAME_STATUS
	{
		TITLE,
		STAGE_SELECT,
		START,
		INGAME,
		STOP,
		CLEAR,
		GAMEOVER,
		TUTORIAL
	};

	public GAME_STATUS gameStatus;
	public bool cmFlag;
	// ステージの状態（0:ロック 1:解放 2:クリア）
	public int[] stageLock;
	public int stageNum;
	public GameObject titlePref;
	public GameObject stageSelectPref;
	public GameObject newsPref;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		stageLock = PlayerPrefsX.GetIntArray("stageLock", 0, 13);
	}

	public void MoveTitle()
	{
		Application.LoadLevel("Title");
	}

	/// <summary>
	/// Counts the opening under key and opens the news panel over the current screen.
	/// </summary>
	public void ShowNews(string key)
	{
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + 1);
		GameObject obj = Instantiate(newsPref) as GameObject;
		obj.GetComponent<NekoNewsController>().beforeStatus = gameStatus;
	}
}
