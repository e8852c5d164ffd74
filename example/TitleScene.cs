// The host's part: builds the Title scene and the prefabs that the game's scripts look up, with
// only the objects, names and fields that they use.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Build is registered as the Title scene's builder. It creates every object afresh, then uses
/// Host.Prefab to take out of the scene the trees that the scripts instantiate, so only what
/// remains wakes when LoadScene finishes.
/// </summary>
public static class TitleScene
{
	/// <summary>Set on the GameManager prefab: the optional ad networks are on.</summary>
	public static bool cmFlag = true;
	/// <summary>The prefabs of the last build, by name.</summary>
	public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

	/// <summary>Loads the Title scene and runs its first frame, as the player's start does.</summary>
	public static void Start()
	{
		// This must be registered before LoadScene, which calls Scenes[name]() directly and would
		// throw on a missing key.
		Host.Scenes["Title"] = Build;
		Host.LoadScene("Title");
		// LoadScene has already run Awake. This frame (1/32 s) runs Start and the first Update, so
		// the first command sees a started title.
		Host.Frame();
	}

	/// <summary>An active object by name; one the game instantiated carries "(Clone)".</summary>
	public static GameObject Find(string name) => GameObject.Find(name) ?? GameObject.Find(name + "(Clone)");

	/// <summary>A tap: sends the method to the object, then runs one frame.</summary>
	public static void Tap(GameObject target, string method, string arg)
	{
		// Every MonoBehaviour on the object that has the method receives it, and none logs an
		// error. A text arg such as "2" is converted to an int parameter's type; arg is null when
		// the command has no third word.
		target.SendMessage(method, arg);
		Host.Frame();
	}

	/// <summary>Opens a prefab as the full game's other scripts do, then runs one frame.</summary>
	public static GameObject Open(string prefab)
	{
		// Host.Clone copies the tree, points fields inside it at the copies and runs Awake at
		// once, because no scene is loading. Renaming drops "(Clone)", so Find matches the plain
		// prefab name.
		var obj = UnityEngine.Object.Instantiate(Prefabs[prefab]);
		obj.name = prefab;
		Host.Frame();
		return obj;
	}

	/// <summary>
	/// New objects join the scene list. While Build runs, Host's loading flag makes SetActive and
	/// AddComponent skip Awake, which LoadScene runs afterwards.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name);
		// A null parent makes the object a root of the scene.
		g.transform.parent = parent?.transform;
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() => Obj(name, parent, active).AddComponent<T>();

	static UISprite Sprite(string name, GameObject parent, string spriteName, bool active = true)
	{
		var sprite = Add<UISprite>(name, parent, active);
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>
	/// This removes the root and every child attached so far, keyed by the root's name, so a later
	/// prefab of the same name replaces it. The returned object is the prefab that Instantiate
	/// copies.
	/// </summary>
	static GameObject Prefab(Component root)
	{
		Prefabs[root.gameObject.name] = Host.Prefab(root.gameObject);
		return root.gameObject;
	}

	/// <summary>
	/// The length ends a non-looping AudioSource's isPlaying: se_button at 0.3 s still plays after
	/// 9 frames (0.28125 s) and stops after 10 (0.3125 s).
	/// </summary>
	static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

	static void Build()
	{
		// Every load of Title rebuilds all prefabs. Objects kept by DontDestroyOnLoad are not part
		// of this list.
		Prefabs.Clear();
		var manager = Add<GameManager>("GameManager");
		// Clones copy fields memberwise, so each GameManager instantiated from this prefab starts
		// with this flag.
		manager.cmFlag = cmFlag;
		var success = Add<SuccessController>("Success");
		// successBg lies inside the Success tree, so a clone's field is remapped to the cloned
		// child.
		success.successBg = Sprite("success_bg", success.gameObject, null);
		var news = Add<NekoNewsController>("News");
		Sprite("words", news.gameObject, null);
		// effect is a separate root, so clones of News keep pointing at the effect prefab itself.
		news.effectPref = Prefab(Sprite("effect", null, "effect"));
		news.stage_select_jp_pref = Obj("stage_select_jp_pref", news.gameObject, false);
		news.stage_select_en_pref = Obj("stage_select_en_pref", news.gameObject, false);
		Prefab(success);
		foreach (var lang in new[] { "jp", "en" })
		{
			var panel = lang == "jp" ? news.stage_select_jp_pref : news.stage_select_en_pref;
			var share = Sprite("stage_select_share_" + lang, panel, "button_share_" + lang, false);
			// Success is outside the News tree, so each cloned TwitterController still points at
			// the Success prefab, not at a copy.
			share.gameObject.AddComponent<TwitterController>().success = success.gameObject;
			var other = Sprite("stage_select_othre_" + lang, panel, "button_other_" + lang, false).gameObject;
			if (lang == "jp") { news.stage_select_share_jp = share.gameObject; news.stage_select_othre_jp = other; }
			else { news.stage_select_share_en = share.gameObject; news.stage_select_othre_en = other; }
		}
		// News is made a prefab only after both language panels are attached, because Prefab
		// removes only the children present at that call. A child added later would stay in the
		// scene.
		manager.newsPref = Prefab(news);

		var sound = Add<SoundManager>("SoundManager");
		// Host's Copy carries the tag over, so clones of this prefab can be found by tag.
		sound.gameObject.tag = "SoundManager";
		sound.BGM = new[] { Clip("bgm_title", 60), Clip("bgm_game", 60) };
		sound.SE = new[] { Clip("se_button", 0.3f), Clip("se_block", 0.2f), Clip("se_success", 1.5f), Clip("se_congratulations", 3) };
		sound.Voice = new[] { Clip("voice_neko", 1) };

		var stage = Add<StageController>("Stage");
		Add<BoxCollider2D>("background", stage.gameObject).gameObject.AddComponent<SpriteRenderer>();
		Add<SpriteRenderer>("gamestart", stage.gameObject);
		stage.barrier = Sprite("barrier", stage.gameObject, "barrier", false).gameObject;
		stage.stageArray = new GameObject[13];
		// For i = 0 this gives the prefab "stage1" with sprite "blocks_1", up to "stage13" with
		// "blocks_13".
		for (int i = 0; i < 13; i++) stage.stageArray[i] = Prefab(Sprite("stage" + (i + 1), null, "blocks_" + (i + 1)));

		var stop = Add<StopController>("Stop");
		stop.returnGame = Sprite("button_resume", stop.gameObject, null);
		stop.returnTitle = Sprite("button_backtotitle", stop.gameObject, null);
		stop.othre = Sprite("button_moreapps", stop.gameObject, null);

		var valuation = Add<ValuationController>("Valuation");
		valuation.jpPref = Sprite("valuation_ja", valuation.gameObject, "valuation_ja", false).gameObject;
		valuation.enPref = Sprite("valuation_en", valuation.gameObject, "valuation_en", false).gameObject;
		var clear = Sprite("StageClear", null, "stageclear");
		clear.gameObject.AddComponent<BoxCollider>();
		// The zero scale hides nothing from Look, which checks only activeInHierarchy.
		clear.transform.localScale = Vector3.zero;
		clear.gameObject.AddComponent<StageClearController>().valuationPref = Prefab(valuation);

		var tutorial = Add<TutorialController>("Tutorial");
		Add<SpriteRenderer>("story_img", tutorial.gameObject);
		var present = Sprite("Present", null, "present").gameObject.AddComponent<PresentController>();
		// Each of these roots becomes a prefab with its whole tree, so none wakes with the scene.
		// The scripts reach them only through the fields that point at them.
		foreach (var prefab in new Component[] { manager, sound, stage, stop, clear, tutorial, present })
			Prefab(prefab);

		// The scene.
		var title = Add<TitleController>("Title");
		title.gameManagerPref = manager.gameObject;
		title.localizePref = Prefab(Add<LocalizeManager>("Localize"));
		title.soundManagerPref = sound.gameObject;
		title.imobilePref = Prefab(Add<ImobileManager>("ImobileManager"));
		title.gamefeatPref = Prefab(Add<GameFeatManager>("GameFeat"));
		Add<SpriteRenderer>("back_game", title.gameObject).sprite = new Sprite { name = "back_game" };
		title.titleImg = Sprite("title", title.gameObject, null);
		Sprite("sound_bg", title.gameObject, "button_sound");
		// The sprite starts as charactorNames[0], so the first ChangeCharactor shows neko_2 and
		// the second shows neko_1 again.
		var neko = Sprite("neko", title.gameObject, "neko_1").gameObject.AddComponent<NekoController>();
		neko.charactorNames = new[] { "neko_1", "neko_2" };

		var buttons = Add<ButtonProcessScript>("button_group", title.gameObject);
		buttons.tutorialPref = tutorial.gameObject;
		var group = Sprite("TitleGroup", title.gameObject, "button_start").gameObject.AddComponent<TitleGroupController>();
		group.button_group_jp = Obj("button_group_jp", buttons.gameObject, false);
		group.button_group_title_jp = Sprite("button_group_title_jp", group.button_group_jp, "buttons_title_ja", false).gameObject;
		group.button_group_stage_select_jp = Sprite("button_group_stage_select_jp", group.button_group_jp, "buttons_stageselect_ja", false).gameObject;
		group.button_group_en = Sprite("button_group_en", buttons.gameObject, "buttons_en", false).gameObject;

		// StageSelect starts inactive, so Awaken skips it and its children until SetActive(true).
		var select = Add<StageSelectController>("StageSelect", title.gameObject, false);
		group.stageSelectPref = select.gameObject;
		// titlePref points at the live TitleGroup in the scene, not at a prefab.
		select.titlePref = group.gameObject;
		select.button_group_title_jp = group.button_group_title_jp;
		select.button_group_stage_select_jp = group.button_group_stage_select_jp;
		select.congratulationsPref = Prefab(Sprite("congratulations", null, "congratulations"));
		select.StagePref = stage.gameObject;
		select.special_1 = Obj("special_1", select.gameObject, false);
		select.special_2 = Obj("special_2", select.gameObject, false);
		select.special_3 = Obj("special_3", select.gameObject, false);
		select.stage = new GameObject[13];
		// There is one key fewer than stages because stage 1 has none: i = 1 stores key_2 in
		// keys[0].
		select.keys = new GameObject[12];
		for (int i = 0; i < 13; i++)
		{
			// Stages 11 to 13 are the specials.
			var parent = i < 10 ? select.gameObject : i == 10 ? select.special_1 : i == 11 ? select.special_2 : select.special_3;
			select.stage[i] = Sprite("stage_" + (i + 1), parent, "stage_" + (i + 1)).gameObject;
			select.stage[i].AddComponent<BoxCollider>();
			if (i > 0) select.keys[i - 1] = Sprite("key_" + (i + 1), parent, "key").gameObject;
		}

		// These stay in the scene and wake after Build; GoogleMobileAdsScript's Awake sets the
		// instance that other scripts call.
		Add<NendAdIcon>("NendIcon");
		Add<NendAdIcon>("NendIcon2");
		Add<GoogleMobileAdsScript>("GoogleMobileAds");
		Add<GoogleAnalytics>("GoogleAnalytics");
	}

	/// <summary>Prints each shown object that has a picture or text, and each playing sound.</summary>
	public static void Look()
	{
		// Host.Objects leaves out prefabs and destroyed objects and lists the rest in creation
		// order, clones after the scene.
		foreach (var g in Host.Objects)
		{
			// This also skips objects whose own flag is set but whose parent is inactive.
			if (!g.activeInHierarchy) continue;
			// A tint is printed only when red is below 1, so (1, 0.5, 0.5) prints nothing and
			// (0.5, 1, 1) is printed.
			foreach (var sprite in g.GetComponents<UISprite>())
				Console.WriteLine(g.name + ": " + sprite.spriteName + (sprite.color.r < 1 ? " " + sprite.color : ""));
			// A renderer without a sprite, such as gamestart, prints "(none)".
			foreach (var sprite in g.GetComponents<SpriteRenderer>())
				Console.WriteLine(g.name + ": " + (sprite.sprite == null ? "(none)" : sprite.sprite.name));
			foreach (var label in g.GetComponents<UILabel>())
				Console.WriteLine(g.name + ": " + label.text);
			// A muted source still counts as playing and is listed, marked muted.
			foreach (var audio in g.GetComponents<AudioSource>())
				if (audio.isPlaying) Console.WriteLine(g.name + ": plays " + audio.clip.name + (audio.mute ? " (muted)" : ""));
		}
	}
}
