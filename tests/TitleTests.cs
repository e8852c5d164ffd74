/*
 * Tests the start of the Title scene: it makes the shared service objects, logs the screen, shows
 * the banner and plays the title music, and loading it again keeps one of each service. Saved
 * prefs change the start, so soundActive 0 dims sound_bg to 0.2 red and nothing plays.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void TitleStartMakesTheServicesPlaysTitleMusicAndShowsAds()
	{
		using var play = new Play("ja_JP.UTF-8");
		var printed = play.Printed();
		foreach (var name in new[] { "GameManager", "Localize", "SoundManager", "ImobileManager", "GameFeat", "NendIcon", "NendIcon2" })
			Assert.NotNull(GameObject.Find(name));
		Assert.Contains("GoogleAnalytics LogScreen Play", printed);
		Assert.Contains("GoogleMobileAds ShowBanner", printed);
		Assert.Equal("title_ja", Play.Sprite("title"));
		Assert.Equal(1f, Play.Find("sound_bg").GetComponent<UISprite>().color.r);
		Assert.Equal("bgm_title", Play.Find("SoundManager").GetComponents<AudioSource>().Single(s => s.isPlaying).clip.name);
		Assert.Equal("back_game", Play.Find("back_game").GetComponent<SpriteRenderer>().sprite.name);
		// The interstitial is shown between 4.5 and 5 seconds after start.
		Host.Run(4.5f);
		Assert.DoesNotContain("ShowInterstitial", play.Printed());
		Host.Run(0.5f);
		Assert.Contains("ShowInterstitial", play.Printed());
	}

	[Fact]
	public void TitleAgainKeepsOneOfEachServiceAndReadsSavedState()
	{
		using var play = new Play(prefs: () =>
		{
			PlayerPrefs.SetString("stageLock", "1|2|2|2|2|0|0|0|0|0|0|0|0");
			PlayerPrefs.SetInt("soundActive", 0);
		});
		Assert.Equal("title_en", Play.Sprite("title"));
		// With this stageLock the background is back_game2 instead of back_game.
		Assert.Equal("back_game2", Play.Find("back_game").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(0.2f, Play.Find("sound_bg").GetComponent<UISprite>().color.r);
		Application.LoadLevel("Title");
		Host.Frame();
		foreach (var name in new[] { "GameManager", "Localize", "SoundManager", "GameFeat" })
			Assert.Single(Host.Objects, g => g.name == name);
		Assert.DoesNotContain(Play.Find("SoundManager").GetComponents<AudioSource>(), s => s.isPlaying);
	}
}
