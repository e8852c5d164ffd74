/*
 * Holds the shared volume and mute values that SoundManager copies into its audio sources each
 * frame.
 */
using UnityEngine;

public class SoundVolume
{
	public float BGM = 1.0f;
	public float Voice = 1.0f;
	public float SE = 1.0f;
	
	public bool Mute = false;
	
	//初期化
	public void Init()
	{
		this.BGM = 1.0f;
		this.Voice = 1.0f;
		this.SE = 1.0f;
		this.Mute = false;
	}
}
