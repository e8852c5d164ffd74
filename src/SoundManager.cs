/*
 * Plays music, sound effects and voices from one object kept across scene loads. Awake adds one
 * looping music source plus 16 effect and 16 voice sources. It also loads the music and effect
 * switches from PlayerPrefs, defaulting to on. Play methods put a clip on a free source and store
 * the requested volume in the shared SoundVolume. Update copies that volume into every source of
 * the same kind each frame, so the last volume requested applies to all of them. Other code
 * reaches the manager through Instance, which finds it lazily.
 */
using UnityEngine;

public partial class SoundManager : MonoBehaviour
{
	
	
	/// <summary>
	/// Set lazily by Instance through FindObjectOfType; Awake does not assign it.
	/// </summary>
	protected static SoundManager instance;	
	
	// BGM.
	private AudioSource BGMsource;	

	// BGM.
	public AudioClip[] BGM;
	// SE.
	public AudioClip[] SE;
	// ボイス.
	public AudioClip[] Voice;
	
	

	
	
	public bool soundEnableFlg;
	public bool seEnableFlg;
	
	// SE発生用オーディオソース.
	private AudioSource[] SEsources = new AudioSource[16];	
	// ボイス発生用オーディオソース.
	private AudioSource[] VoiceSources = new AudioSource[16];	
	
	public SoundVolume volume = new SoundVolume();
	
	public enum ENUM_BGM : int{
		TITLE,
		GAME
	};

	public enum ENUM_SE : int{
		BUTTON,
		BLOCK,
		SUCCESS,
		CONGRATULATIONS,
		NONE = 99,
	};

	/// <summary>
	/// インスタンス.
	/// </summary>
	public static SoundManager Instance
	{
		get 
		{
			if(instance == null) {
				instance = (SoundManager)FindObjectOfType(typeof(SoundManager));
				if (instance == null) 
				{
					Debug.LogError("SoundManager Instance Error");
				}
			}
			
			return instance;
		}
	}
	

	
	void Awake()
	{
		var soundManagerList = GameObject.FindGameObjectsWithTag("SoundManager");
		// A second tagged object destroys itself, but Destroy waits until the end of the frame, so
		// the rest of Awake still runs on it.
		if(1 < soundManagerList.Length) 
			GameObject.Destroy(this.gameObject);
		else
			DontDestroyOnLoad(gameObject);

		if (PlayerPrefs.GetInt("soundActive", 1) == 1)
		{
			soundEnableFlg = true;
		}
		else
		{
			soundEnableFlg = false;
		}
		if (PlayerPrefs.GetInt("seActive", 1) == 1)
		{
			seEnableFlg = true;
		}
		else
		{
			seEnableFlg = false;
		}

		BGMsource = gameObject.AddComponent<AudioSource>();
		BGMsource.loop = true;
		
		for(int i=0; i < SEsources.Length; i++){
			SEsources[i] = gameObject.AddComponent<AudioSource>();			
		}
		for(int i=0; i < VoiceSources.Length; i++){
			VoiceSources[i] = gameObject.AddComponent<AudioSource>();			
		}
	}
	
	
	void Update ()
	{
		this.BGMsource.mute = volume.Mute;
		foreach(AudioSource se in this.SEsources){
			se.mute = volume.Mute;
		}
		foreach(AudioSource voice in this.VoiceSources){
			voice.mute = volume.Mute;
		}
		
		this.BGMsource.volume = volume.BGM;
		foreach(AudioSource se in this.SEsources){
			se.volume = volume.SE;
		}
		foreach(AudioSource voice in this.VoiceSources){
			voice.volume = volume.Voice;
		}		
	}
	
	
	/// <summary>
	/// BGM再生.
	/// </summary>
	/// <param name="bgmNo">BGMの番号.</param>
	/// <param name="loopFlg">ループ再生</param>
	public void PlayBGM(ENUM_BGM bgmNo , float volumeNum = 0.5f ,bool loopFlg = true)
	{
		int bgmEnum = (int)bgmNo;
		if (soundEnableFlg)
		{
			// 値が不正か？
			if(0 > bgmEnum  ||  this.BGM.Length <= bgmEnum ){
				return;
			}
			
			// なにも変化する必要がないか？
			if(this.BGMsource.clip == BGM[bgmEnum]){
				return;
			}

			this.BGMsource.loop = loopFlg;
			volume.BGM = volumeNum;

			
			// 曲の変更とともに再生開始.
			BGMsource.Stop ();
			this.BGMsource.clip = BGM[bgmEnum];
			this.BGMsource.Play();
			
		}
	}
	

	
	/// <summary>
	/// BGM停止.
	/// </summary>
	public void StopBGM(){
		
		// 停止させて、設定もクリア
		this.BGMsource.Stop();
		this.BGMsource.clip = null;
	}
	
	/// <summary>
	/// SE再生.
	/// </summary>
	/// <param name="seNo">SEの番号.</param>
	public void PlaySE(ENUM_SE seNo , float volumeNum = 0.3f)
	{
		int seEnum = (int)seNo;
		if (seEnableFlg)
		{

			// 値が不正か？
			if(0 > seEnum  ||  this.SE.Length <= seEnum ){
				return;
			}
			
			
			// 再生されていないAudioSourceを探す.（シンプルだけど最適な方法じゃない）
			foreach(AudioSource source in SEsources){
				if(source.isPlaying == false){
					//  設定して、再生.
					source.clip = SE[seEnum];
					volume.SE = volumeNum;
					source.Play();
					return;
				}
			}		
		}
		return;
	}
	
	/// <summary>
	/// SE停止.
	/// </summary>
	public void StopSE()
	{
		
		foreach(AudioSource source in SEsources){
			// 全部流してステートはクリア.
			source.Stop();
			source.clip = null;
		}
	}
	
	/// <summary>
	/// ボイス発生.
	/// </summary>
	/// <param name="voiceNo">ボイス番号.</param>
	public void PlayVoice(ENUM_VOICE voiceNo ,  float volumeNum = 1f)
	{
		int voiceEnum = (int)voiceNo;
		// Voices are gated by the effect switch, not the music switch.
		if (seEnableFlg)
		{
			// 値が不正か？
			if(0 > voiceEnum  ||  this.Voice.Length <= voiceEnum ){
				return;
			}
			
			
			// 再生されていないAudioSourceを探す.（シンプルだけど最適な方法じゃない）
			foreach(AudioSource source in VoiceSources){
				if(source.isPlaying == false){
					//  設定して、再生.
					source.clip = Voice[voiceEnum];
					volume.Voice = volumeNum;
					source.Play();
					return ;
				}
			}		
		}
		return ;
	}
	
	/// <summary>
	/// ボイス停止
	/// </summary>
	public void StopVoice()
	{
		foreach(AudioSource source in VoiceSources){
			// 全部流してステートはクリア.
			source.Stop();
			source.clip = null;
		}
	}

		
	public void ChangeSoundActive()
	{
		if (soundEnableFlg)
		{
			setSoundNonActive();
		}
		else
		{
			setSoundActive();
		}
	}

	public void ChangeSEActive()
	{
		if (seEnableFlg)
		{
			setSENonActive();
		}
		else
		{
			setSEActive();
		}
	}
	/////BGM///////
	public void setSoundActive()
	{
		soundEnableFlg = true;
		PlayerPrefs.SetInt("soundActive", 1);
		PlayerPrefs.Save();
	}
	
	public void setSoundNonActive()
	{
		// Turning music off stops it at once, while setSENonActive only blocks new effects and
		// lets playing ones finish.
		StopBGM();
		soundEnableFlg = false;
		PlayerPrefs.SetInt("soundActive", 0);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// SEの有効設定
	/// </summary>
	public void setSEActive()
	{
		seEnableFlg = true;
		PlayerPrefs.SetInt("seActive", 1);
		PlayerPrefs.Save();
	}
	
	public void setSENonActive()
	{
		seEnableFlg = false;
		PlayerPrefs.SetInt("seActive", 0);
		PlayerPrefs.Save();
	}
	
	public bool isSoundActive()
	{
		return soundEnableFlg;
	}
	
	public bool isSeActive()
	{
		return seEnableFlg;
	}

}
