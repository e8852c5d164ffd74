/*
 * Tests the Stage opened from the title. StartStage stores the stage number on GameManager before
 * opening the Stage prefab, which places the matching stageN prefab at its scale. Further tests
 * cover the barrier flags, the Stop pause panel, the StageClear panel with its timed return to
 * stage select, and the Valuation prompt on the fourth clear while no rating is saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameManager.GAME_STATUS;

public class StageTests
{
	/// <summary>
	/// The number has to be set first, because the Stage prefab picks stage n from it while being
	/// opened.
	/// </summary>
	static void StartStage(Play play, int stageNum)
	{
		play.Manager.stageNum = stageNum;
		play.Open("Stage");
	}

	/// <summary>
	/// Music is told apart from SEs as the only looping source that plays.
	/// </summary>
	static string Bgm() => Play.Find("SoundManager").GetComponents<AudioSource>().Single(s => s.loop && s.isPlaying).clip.name;

	[Fact]
	public void StageStartPlaysGameMusicAndPlacesTheStage()
	{
		using (var play = new Play("ja_JP.UTF-8"))
		{
			play.Tap("TitleGroup", "OpneStageSelect");
			play.Tap("StageSelect", "OpenStage_1");
			Host.Frame();
			Assert.Equal("bgm_game", Bgm());
			Assert.Equal("gamestart_ja", Play.Find("gamestart").GetComponent<SpriteRenderer>().sprite.name);
			Assert.NotNull(GameObject.Find("stage1(Clone)"));
			Assert.Null(GameObject.Find("barrier"));
		}
		using (var play = new Play())
		{
			StartStage(play, 1);
			Assert.Equal("gamestart_en", Play.Find("gamestart").GetComponent<SpriteRenderer>().sprite.name);
		}
	}

	[Fact]
	public void StageNumberPicksThePrefabAndItsScale()
	{
		using var play = new Play();
		// The scale for stage n is at index n - 1: stage 5 reads scales[4] = 0.6, and stages 11 to
		// 13 go back to 0.5.
		float[] scales = { 1, 1, 0.8f, 0.8f, 0.6f, 0.6f, 0.5f, 0.5f, 0.4f, 0.4f, 0.5f, 0.5f, 0.5f };
		for (int n = 1; n <= 13; n++)
		{
			StartStage(play, n);
			var placed = Play.Find("stage" + n);
			Assert.Equal(scales[n - 1], placed.transform.localScale.x);
			Assert.Equal("Stage", placed.transform.parent.gameObject.name);
			UnityEngine.Object.Destroy(GameObject.Find("Stage"));
			Host.Frame();
		}
	}

	[Fact]
	public void BarrierShowsWithEitherFlag()
	{
		// Either flag alone at 1 is enough for the barrier; with neither, as in the first test, no
		// barrier is made.
		foreach (var flag in new[] { "GameFeatFlag", "BarrierFlag" })
			using (var play = new Play(prefs: () => PlayerPrefs.SetInt(flag, 1)))
			{
				StartStage(play, 1);
				Assert.NotNull(GameObject.Find("barrier"));
			}
	}

	[Fact]
	public void PauseMovesIngameToStopAndBack()
	{
		using var play = new Play("ja_JP.UTF-8");
		StartStage(play, 1);
		play.Manager.gameStatus = INGAME;
		// This sets up a paused game: status INGAME, background collider off and time frozen.
		// ReturnGame undoes all three.
		Play.Find("background").GetComponent<BoxCollider2D>().enabled = false;
		Time.timeScale = 0;
		play.Open("Stop");
		Assert.Equal(STOP, play.Manager.gameStatus);
		Assert.Equal("button_resume_ja", Play.Sprite("button_resume"));
		Assert.Equal("button_moreapps2_ja", Play.Sprite("button_moreapps"));
		play.Tap("Stop", "ShowGameFeat");
		Assert.Contains("GameFeatAppController.show(currentActivity)", play.Printed());
		play.Tap("Stop", "ReturnGame");
		Assert.Equal(INGAME, play.Manager.gameStatus);
		Assert.True(Play.Find("background").GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("Stop"));

		play.Manager.gameStatus = START;
		play.Open("Stop");
		Assert.Equal(START, play.Manager.gameStatus);
		play.Tap("Stop", "ReturnGame");
		Assert.Equal(START, play.Manager.gameStatus);
	}

	[Fact]
	public void PauseReturnTitleLoadsTheTitleSceneUnfrozen()
	{
		using var play = new Play();
		StartStage(play, 1);
		Time.timeScale = 0;
		play.Open("Stop");
		Assert.Equal("button_backtotitle_en", Play.Sprite("button_backtotitle"));
		var title = Play.Find("Title");
		play.Tap("Stop", "ReturnTitle");
		Host.Frame();
		// UnityEngine.Object converts to false once destroyed, so this checks that the old Title
		// was replaced by the reloaded scene.
		Assert.False(title);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(TITLE, play.Manager.gameStatus);
		Assert.NotNull(GameObject.Find("TitleGroup"));
		Assert.Null(GameObject.Find("Stage"));
		Assert.Equal("bgm_title", Bgm());
	}

	[Fact]
	public void StageClearBouncesThenGoesBackToTheTitleAfterThreeSeconds()
	{
		using var play = new Play(prefs: () => PlayerPrefs.SetInt("tutorial", 1));
		StartStage(play, 1);
		play.Manager.gameStatus = CLEAR;
		var clear = play.Open("StageClear");
		Assert.Contains("se_success", Play.Find("SoundManager").GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name));
		// After one second the bounce is over at scale 1, the clear counter has gone from 0 to 1
		// and the panel no longer takes taps.
		Host.Run(1);
		Assert.Equal(1, clear.transform.localScale.x);
		Assert.Equal(1, PlayerPrefs.GetInt("StageClear"));
		Assert.False(clear.GetComponent<BoxCollider>().enabled);
		// The panel lives until between 3.9 and 4.1 seconds after opening, and then stage select
		// is shown.
		Host.Run(2.9f);
		Assert.True(clear);
		Host.Run(0.2f);
		Assert.False(clear);
		Assert.Equal("stageselect", Play.Sprite("title"));
		Assert.NotNull(GameObject.Find("StageSelect"));
	}

	[Fact]
	public void StageClearTapGoesBackAtOnce()
	{
		using var play = new Play();
		StartStage(play, 1);
		play.Tap(play.Open("StageClear").name, "OnMouseUp");
		Assert.Null(GameObject.Find("StageClear"));
		Assert.NotNull(GameObject.Find("TitleGroup"));
	}

	[Fact]
	public void ReviewPromptOnTheFourthClearWhileNotRated()
	{
		// After three earlier clears, the fourth opens Valuation and resets the counter to 0, and
		// the StageClear panel is still there 5 seconds in.
		using (var play = new Play(prefs: () => PlayerPrefs.SetInt("StageClear", 3)))
		{
			play.Open("StageClear");
			Host.Run(1);
			Assert.NotNull(Play.Find("Valuation"));
			Assert.Equal(0, PlayerPrefs.GetInt("StageClear"));
			Host.Run(4);
			Assert.NotNull(GameObject.Find("StageClear"));
		}
		using (var play = new Play(prefs: () => { PlayerPrefs.SetInt("StageClear", 3); PlayerPrefs.SetInt("valuation", 1); }))
		{
			play.Open("StageClear");
			Host.Run(1);
			Assert.Null(Play.Find("Valuation"));
			Assert.Equal(3, PlayerPrefs.GetInt("StageClear"));
		}
	}

	[Fact]
	public void ReviewPromptButtonsSetValuationAndGoBackToTheTitle()
	{
		// All three buttons reload the Title; only Close leaves valuation at 0, and only
		// ShowAppStore opens the store page.
		foreach (var (lang, button) in new[] { ("ja_JP.UTF-8", "ShowAppStore"), ("en_US.UTF-8", "NeverValuation"), ("en_US.UTF-8", "CloseValuation") })
			using (var play = new Play(lang))
			{
				var valuation = play.Open("Valuation");
				Assert.True(Play.Find(lang.StartsWith("ja") ? "valuation_ja" : "valuation_en").activeSelf);
				var title = Play.Find("Title");
				play.Tap("Valuation", button);
				Assert.False(title);
				Assert.NotNull(GameObject.Find("Title"));
				Assert.Equal(button == "CloseValuation" ? 0 : 1, PlayerPrefs.GetInt("valuation"));
				Assert.Equal(button == "ShowAppStore", play.Printed().Contains("OpenURL https://play.google.com/store/apps/details?id="));
			}
	}
}
