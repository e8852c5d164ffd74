/*
 * Tests the stage-select side of the Title scene. The language picks which button group is active,
 * and the stageLock string in PlayerPrefs decides which stages are open. Clearing every stage
 * brings one congratulations panel and opens stage 11, and opening a stage swaps the Title for the
 * Stage. Unity's GameObject.Find returns only active objects, so a null there means the object is
 * missing or inactive.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameManager.GAME_STATUS;

public class StageSelectTests
{
	[Fact]
	public void TitleButtonGroupsFollowTheLanguageAndIconAdsShow()
	{
		using (var play = new Play("ja_JP.UTF-8"))
		{
			Assert.True(Play.Find("button_group_title_jp").activeInHierarchy);
			Assert.Null(GameObject.Find("button_group_en"));
			Assert.Contains("ImobileManager ShowImobile", play.Printed());
		}
		using (new Play())
		{
			Assert.True(Play.Find("button_group_en").activeInHierarchy);
			Assert.Null(GameObject.Find("button_group_title_jp"));
		}
	}

	[Fact]
	public void AfterAClearTheTitleGoesStraightToStageSelectAndShowsAdsAfterAFifthOfASecond()
	{
		using var play = new Play(prefs: () => PlayerPrefs.SetInt("tutorial", 1));
		// The Title is loaded again in the CLEAR state with time frozen: the scene resets
		// timeScale to 1 and opens stage select directly instead of the title group.
		play.Manager.gameStatus = CLEAR;
		Time.timeScale = 0;
		Application.LoadLevel("Title");
		Host.Frame();
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(STAGE_SELECT, play.Manager.gameStatus);
		Assert.Equal("stageselect", Play.Sprite("title"));
		Assert.NotNull(GameObject.Find("StageSelect"));
		Assert.Null(GameObject.Find("TitleGroup"));
		play.Printed();
		// The ads come between 0.15 and 0.25 seconds after that.
		Host.Run(0.15f);
		Assert.DoesNotContain("ShowBanner", play.Printed());
		Host.Run(0.1f);
		Assert.Contains("GoogleMobileAds ShowBanner\nImobileManager ShowImobile", play.Printed());
	}

	[Fact]
	public void OpeningStageSelectSwapsGroupsChangesTheCatAndOpensTutorialAndNews()
	{
		using var play = new Play("ja_JP.UTF-8");
		// On a first visit with no tutorial pref, the status becomes TUTORIAL, tutorial and news
		// open together, the words count becomes 1 and the button SE plays.
		play.Tap("TitleGroup", "OpneStageSelect");
		Assert.Equal(TUTORIAL, play.Manager.gameStatus);
		Assert.Equal("stageselect", Play.Sprite("title"));
		Assert.Equal("neko_2", Play.Sprite("neko"));
		Assert.True(Play.Find("button_group_stage_select_jp").activeInHierarchy);
		Assert.Null(GameObject.Find("button_group_title_jp"));
		Assert.NotNull(Play.Find("Tutorial"));
		Assert.NotNull(Play.Find("News"));
		Assert.Equal(1, PlayerPrefs.GetInt("StageSelect_Words_Count"));
		Assert.Contains("se_button", Play.Find("SoundManager").GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name));

		play.Tap("News", "CloseNews");
		play.Tap("Tutorial", "CloseTutorial");
		Assert.Equal(STAGE_SELECT, play.Manager.gameStatus);
		play.Tap("StageSelect", "ReturnTitle");
		Assert.Equal(TITLE, play.Manager.gameStatus);
		Assert.Equal("title_ja", Play.Sprite("title"));
		Assert.Equal("neko_1", Play.Sprite("neko"));
		Assert.True(Play.Find("button_group_title_jp").activeInHierarchy);
		Assert.Null(GameObject.Find("StageSelect"));
		Assert.NotNull(GameObject.Find("TitleGroup"));

		// The second visit opens no tutorial and counts 2.
		play.Tap("TitleGroup", "OpneStageSelect");
		Assert.Null(Play.Find("Tutorial"));
		Assert.Equal(2, PlayerPrefs.GetInt("StageSelect_Words_Count"));
	}

	[Fact]
	public void StageStatesSetKeysAndColliders()
	{
		// Entry n-1 holds stage n, and nonzero means open: stage 3 reads 1 and is open, while
		// stage 4 reads 0 and keeps its key. keys starts at stage 2 and stage at stage 1, hence
		// the two offsets.
		using var play = new Play(prefs: () => PlayerPrefs.SetString("stageLock", "1|2|1|0|0|0|0|0|2|1|0|0|0"));
		play.Tap("TitleGroup", "OpneStageSelect");
		var select = Play.Find("StageSelect").GetComponent<StageSelectController>();
		foreach (var (stage, open) in new[] { (2, true), (3, true), (4, false), (10, true), (11, false) })
		{
			Assert.Equal(!open, select.keys[stage - 2].activeSelf);
			Assert.Equal(open, select.stage[stage - 1].GetComponent<BoxCollider>().enabled);
		}
		Assert.Null(GameObject.Find("stage_11"));
		Assert.Null(GameObject.Find("congratulations(Clone)"));
	}

	[Fact]
	public void AllClearShowsCongratulationsOnceOpensStage11AndTheSpecials()
	{
		using var play = new Play(prefs: () => PlayerPrefs.SetString("stageLock", "1|2|2|2|2|2|2|2|2|2|0|0|0"));
		play.Tap("TitleGroup", "OpneStageSelect");
		// Stages 1 to 10 are nonzero, which counts as all clear. The panel is made once, the
		// banner hides and all_clear is stored, and entry 10 becomes 1, which opens stage 11. A
		// second StageLockCheck adds no second panel.
		Assert.Single(Host.Objects, g => g.name == "congratulationsPref");
		Assert.Contains("HideBanner", play.Printed());
		Assert.Equal(1, PlayerPrefs.GetInt("all_clear"));
		Assert.Equal(1, play.Manager.stageLock[10]);
		Assert.True(Play.Find("stage_11").GetComponent<BoxCollider>().enabled);
		Assert.True(Play.Find("special_3").activeSelf);
		Assert.True(Play.Find("key_12").activeSelf);
		Play.Find("StageSelect").GetComponent<StageSelectController>().StageLockCheck();
		Assert.Single(Host.Objects, g => g.name == "congratulationsPref");
	}

	[Fact]
	public void OpeningAStageHidesAdsAndTitleAndMakesTheStage()
	{
		using var play = new Play();
		play.Tap("TitleGroup", "OpneStageSelect");
		play.Printed();
		Time.timeScale = 0;
		// Opening stage 3 from a frozen state stores the number, sets START and unfreezes time.
		play.Tap("StageSelect", "OpenStage_3");
		Assert.Equal(3, play.Manager.stageNum);
		Assert.Equal(START, play.Manager.gameStatus);
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("HideBanner", play.Printed());
		Assert.NotNull(GameObject.Find("Stage"));
		Assert.Null(GameObject.Find("Title"));
	}
}
