/*
 * Tests SoundManager through the AudioSource components on the SoundManager object. Playing lists
 * the clip names of the sources now playing in component order, which is the order the expected
 * arrays follow. The Title scene already plays one source, the title music, once Play is built.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests
{
	static SoundManager Sound => SoundManager.Instance;
	static AudioSource[] Sources => Play.Find("SoundManager").GetComponents<AudioSource>();
	static string[] Playing => Sources.Where(s => s.isPlaying).Select(s => s.clip.name).ToArray();

	[Fact]
	public void SoundManagerPlaysAndTogglesBgmSeAndVoice()
	{
		using var play = new Play();
		var bgm = Sources.Single(s => s.isPlaying);
		Host.Run(1);
		// Asking for the BGM that is already playing keeps the same source and only changes its
		// volume.
		Sound.PlayBGM(SoundManager.ENUM_BGM.TITLE, 0.5f, true);
		Assert.Same(bgm, Sources.Single(s => s.isPlaying));
		Assert.Equal(0.5f, bgm.volume);
		Sound.PlaySE(SoundManager.ENUM_SE.CONGRATULATIONS, 0.3f);
		Sound.PlayVoice(SoundManager.ENUM_VOICE.NEKO);
		Assert.Equal(new[] { "bgm_title", "se_congratulations", "voice_neko" }, Playing);

		// With sound and SE switched off, the title music stops and neither the game music nor the
		// button SE starts; sounds started earlier go on.
		play.Tap("SoundManager", "ChangeSoundActive");
		Sound.PlayBGM(SoundManager.ENUM_BGM.GAME, 0.5f, true);
		play.Tap("SoundManager", "ChangeSEActive");
		Sound.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.3f);
		Sound.PlayVoice(SoundManager.ENUM_VOICE.NEKO);
		Assert.Equal(new[] { "se_congratulations", "voice_neko" }, Playing);
		Assert.False(Sound.isSoundActive() || Sound.isSeActive());

		// The settings are saved and read again at the next start.
		Host.Reset(play.Folder);
		// The folder is kept, so the off settings are read back from the saved prefs, and nothing
		// plays until both are switched on again.
		Host.LoadScene("Title");
		Host.Frame();
		Assert.Empty(Playing);
		play.Tap("SoundManager", "ChangeSoundActive");
		play.Tap("SoundManager", "ChangeSEActive");
		Sound.PlayBGM(SoundManager.ENUM_BGM.GAME, 0.5f, true);
		Sound.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.3f);
		Assert.Equal(new[] { "bgm_game", "se_button" }, Playing);
	}

	[Fact]
	public void LevelsAndMuteReachEverySourceOnTheNextFrame()
	{
		using var play = new Play();
		Sound.volume.Mute = true;
		Sound.volume.Voice = 0.7f;
		Sound.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.4f);
		Assert.DoesNotContain(Sources, s => s.mute);
		// Mute and levels reach the sources only on the next frame; afterwards 33 sources hold one
		// of the three levels.
		Host.Frame();
		Assert.All(Sources, s => Assert.True(s.mute));
		Assert.Equal(1 + 16 * 2, Sources.Count(s => s.volume == 0.5f || s.volume == 0.4f || s.volume == 0.7f));
	}

	[Fact]
	public void SixteenSeAtOnceAndTheSeventeenthIsNotPlayed()
	{
		using var play = new Play();
		Host.Run(1);
		// Sixteen block SEs take every SE slot, so the seventeenth call, a success SE, is dropped;
		// a quarter second later the block clips have ended and it plays.
		for (int i = 0; i < 17; i++) Sound.PlaySE(i < 16 ? SoundManager.ENUM_SE.BLOCK : SoundManager.ENUM_SE.SUCCESS, 0.3f);
		Assert.Equal(16, Playing.Count(n => n == "se_block"));
		Assert.DoesNotContain("se_success", Playing);
		Host.Run(0.25f);
		Sound.PlaySE(SoundManager.ENUM_SE.SUCCESS, 0.3f);
		Assert.Equal(new[] { "bgm_title", "se_success" }, Playing);
	}

	[Fact]
	public void IconAdIsPlacedFromTheScreenSizeAndOpensTheOfferWall()
	{
		using (var play = new Play())
		{
			var printed = play.Printed();
			Assert.Contains("GameFeatUnityPlugin.activateGF(currentActivity, false, true, false)", printed);
			Assert.Contains("GameFeatUnityPlugin.setIconAd(currentActivity, 224, 224, 36, 847)", printed);
			Assert.Contains("GameFeatUnityPlugin.visibleIconAd(currentActivity)", printed);
			play.Tap("GameFeat", "TapWall");
			Assert.Contains("GameFeatAppController.show(currentActivity)", play.Printed());
			play.Tap("TitleGroup", "OpneStageSelect");
			Assert.Contains("GameFeatUnityPlugin.invisibleIconAd(currentActivity)", play.Printed());
		}
		// With cmFlag off, no ad object is made and nothing is printed for GameFeat.
		using (var play = new Play(cmFlag: false))
		{
			Assert.DoesNotContain("GameFeat", play.Printed());
			Assert.Null(GameObject.Find("GameFeat"));
			Assert.Null(GameObject.Find("ImobileManager"));
			Assert.Null(GameObject.Find("NendIcon"));
		}
	}
}
