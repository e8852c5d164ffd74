/*
 * Drives the tutorial, news, present, share and success panels of the Title scene through Play.
 * Each test picks a language and earlier PlayerPrefs, taps buttons by object and method name, and
 * advances time with Host.Frame and Host.Run. It then checks sprites, gameStatus, PlayerPrefs and
 * the lines printed by the ad and share calls. Play.Printed empties the captured output and fails
 * on any "Error", so a bare call first drops older lines.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static GameManager.GAME_STATUS;

public class PanelTests
{
	static string StorySprite() => Play.Find("story_img").GetComponent<SpriteRenderer>().sprite.name;

	/// <summary>
	/// News is opened from the stage-select state, and one frame is run so the panel's first frame
	/// has passed before the caller checks it.
	/// </summary>
	static void OpenNews(Play play)
	{
		play.Manager.gameStatus = STAGE_SELECT;
		play.Manager.ShowNews("StageSelect_Words_Count");
		Host.Frame();
	}

	[Fact]
	public void TutorialWalksTheSlidesAndRestoresStatusAndAds()
	{
		// No tutorial pref is set, so the first stage select opens the tutorial as well as news;
		// closing news leaves the first story slide.
		using var play = new Play("ja_JP.UTF-8");
		play.Tap("TitleGroup", "OpneStageSelect");
		play.Tap("News", "CloseNews");
		Assert.Equal("story_ja_1", StorySprite());
		foreach (var slide in new[] { "story_ja_2", "story_ja_3", "story_ja_4", "tutorial_ja" })
		{
			play.Tap("Tutorial", "Story");
			Assert.Equal(slide, StorySprite());
		}
		play.Printed();
		play.Tap("Tutorial", "Story");
		Assert.Null(Play.Find("Tutorial"));
		Assert.Equal(STAGE_SELECT, play.Manager.gameStatus);
		Assert.Contains("GoogleMobileAds ShowBanner\nImobileManager ShowImobile", play.Printed());
	}

	[Fact]
	public void NewsCyclesItsIndexAndShowsTheEffectUnderTheShareObject()
	{
		using (var play = new Play(prefs: () => PlayerPrefs.SetInt("tutorial", 1)))
		{
			// With no index saved yet, opening stores 1, then 0, then 1, while the words sprite
			// stays the same.
			foreach (var index in new[] { 1, 0, 1 })
			{
				OpenNews(play);
				Assert.Equal(index, PlayerPrefs.GetInt("news_stage_select_en_num"));
				Assert.Equal("words_en_2_android", Play.Sprite("words"));
				// The effect is made between 0.9 and 1.0 seconds after opening and is parented to
				// the share object.
				Host.Run(0.9f);
				Assert.Null(GameObject.Find("effect(Clone)"));
				Host.Run(0.1f);
				Assert.Equal(GameObject.Find("stage_select_share_en").transform, GameObject.Find("effect(Clone)").transform.parent);
				play.Manager.gameStatus = START;
				play.Tap("News", "CloseNews");
				Assert.Equal(STAGE_SELECT, play.Manager.gameStatus);
				Assert.Null(Play.Find("News"));
			}
		}
		using (var play = new Play("ja_JP.UTF-8", () => PlayerPrefs.SetInt("tutorial", 1)))
		{
			OpenNews(play);
			Assert.Equal("words_ja_2_android", Play.Sprite("words"));
			Assert.NotNull(GameObject.Find("stage_select_share_jp"));
		}
	}

	[Fact]
	public void NewsRemovesItselfUnderTheCongratulationsPanel()
	{
		using var play = new Play();
		// With an object named congratulationsPref present, news destroys itself at once and no
		// effect appears a second later.
		play.Open("congratulations").name = "congratulationsPref";
		OpenNews(play);
		Assert.Null(Play.Find("News"));
		Host.Run(1);
		Assert.Null(GameObject.Find("effect(Clone)"));
	}

	[Fact]
	public void PresentSharesItsPictureAndFollowsByLanguage()
	{
		foreach (var (lang, stageLock, picture, account) in new[] {
			("ja_JP.UTF-8", "1|2|2|2|2|2|2|2|2|1|0|0|0", "sns_picture_ja_1.png", "ixvato_jp"),
			("en_US.UTF-8", "1|2|2|2|2|2|2|2|2|2|1|0|0", "sns_picture_en_3.png", "ixvato_com") })
			using (var play = new Play(lang, () => PlayerPrefs.SetString("stageLock", stageLock)))
			{
				play.Open("Present");
				play.Tap("Present", "Applay");
				Host.Frame();
				// Applay copies the picture from streamingAssetsPath into the save folder byte for
				// byte and shares that copy's path.
				var copy = Path.Combine(play.Folder, picture);
				Assert.Equal(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, picture)), File.ReadAllBytes(copy));
				var printed = play.Printed();
				Assert.Contains("SocialConnector Share \"" + (lang.StartsWith("ja") ? "アプリ" : "App "), printed);
				Assert.Contains("\"  " + copy + "\n", printed);
				play.Tap("Present", "Follow");
				Assert.Contains("OpenURL https://twitter.com/" + account + "\n", play.Printed());
				play.Tap("Present", "ClosePresent");
				Assert.Null(Play.Find("Present"));
				Assert.Contains("GoogleMobileAds ShowBanner\nImobileManager ShowImobile", play.Printed());
			}
	}

	[Fact]
	public void ShareAlternatesPicturesTellsTheClearedStagesAndStepsTheTweetCount()
	{
		using var play = new Play(prefs: () => { PlayerPrefs.SetInt("tutorial", 1); PlayerPrefs.SetInt("tweetCount", 5); });
		OpenNews(play);
		// tweetCount starts at 5 and goes 5 → 6 → 0 → 1, so after 6 it wraps to 0; the pictures
		// alternate 1, 2, 1 and the text follows stageClear (0, 3 or 10).
		foreach (var (cleared, picture, text, tweetCount) in new[] {
			(0, "sns_picture_en_1.png", "App ", 6), (3, "sns_picture_en_2.png", "I've finished stage 3 on ", 0), (10, "sns_picture_en_1.png", "Completed all stages on ", 1) })
		{
			PlayerPrefs.SetInt("stageClear", cleared);
			play.Tap("stage_select_share_en", "ViewTwitter");
			Host.Frame();
			var printed = play.Printed();
			Assert.Contains("HideBanner", printed);
			Assert.Contains("SocialConnector Share \"" + text, printed);
			Assert.Contains("\"  " + Path.Combine(play.Folder, picture) + "\n", printed);
			Assert.True(File.Exists(Path.Combine(play.Folder, picture)));
			Assert.Equal(1, PlayerPrefs.GetInt("BarrierFlag"));
			int before = PlayerPrefs.GetInt("tweetCount");
			// The count is stepped only after ten seconds: it is unchanged at 9.9 and changed at
			// 10.1.
			Host.Run(9.9f);
			Assert.Equal(before, PlayerPrefs.GetInt("tweetCount"));
			Host.Run(0.2f);
			Assert.Equal(tweetCount, PlayerPrefs.GetInt("tweetCount"));
		}
	}

	[Fact]
	public void AlbumWriteOpensTheSuccessPanelOnTitleOrStageSelectWithoutError()
	{
		using var play = new Play("ja_JP.UTF-8", () => PlayerPrefs.SetInt("tutorial", 1));
		OpenNews(play);
		// An error text, or START with no error, opens no Success panel; only TITLE or
		// STAGE_SELECT with an empty error opens it.
		play.Tap("stage_select_share_jp", "DidImageWriteToAlbum", "no space");
		play.Manager.gameStatus = START;
		play.Tap("stage_select_share_jp", "DidImageWriteToAlbum", "");
		Assert.Null(Play.Find("Success"));
		foreach (var status in new[] { TITLE, STAGE_SELECT })
		{
			play.Manager.gameStatus = status;
			play.Tap("stage_select_share_jp", "DidImageWriteToAlbum", "");
			Assert.Equal("cameraroll_ja", Play.Sprite("success_bg"));
			// The frame is run after Destroy, which in Unity takes effect only at the end of a
			// frame, before the next status reopens the panel.
			UnityEngine.Object.Destroy(Play.Find("Success"));
			Host.Frame();
		}
	}

	[Fact]
	public void SuccessPanelClosesAndShowsTheAds()
	{
		using var play = new Play();
		play.Open("Success");
		Assert.Equal("cameraroll_en", Play.Sprite("success_bg"));
		play.Printed();
		play.Tap("Success", "Close");
		Assert.Null(Play.Find("Success"));
		Assert.Contains("GoogleMobileAds ShowBanner\nImobileManager ShowImobile", play.Printed());
	}
}
