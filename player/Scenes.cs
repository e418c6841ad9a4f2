using UnityEngine;
using UnityHost;

/// <summary>
/// The scenes, built in code as Unity's player loads them from the build: each holds the objects its
/// scripts find by name and the inspector fields they read, in the plainest form (no art: every sprite
/// is a blank placeholder named as the scripts name it).
/// </summary>
public static partial class Scenes {

	public static void Register () {
		Host.Register ("Title", Title);
		Host.Register ("Opening", Opening);
		Host.Register ("StageSelect", StageSelect);
		Host.Register ("Ending", Ending);
		Host.Register ("Result", Result);
		Host.Register ("ExtraResult", ExtraResult);
		RegisterStages ();
	}

	/// <summary>
	/// An empty object, under parent when there is one.
	/// </summary>
	static GameObject Obj (string name, GameObject parent) {
		GameObject obj = new GameObject (name);
		if (parent != null) obj.transform.parent = parent.transform;
		return obj;
	}

	/// <summary>
	/// A sprite with its renderer; a tappable one has its collider too.
	/// </summary>
	static tk2dSprite Sprite (string name, string spriteName, GameObject parent, bool tappable) {
		GameObject obj = Obj (name, parent);
		obj.AddComponent<Renderer> ();
		if (tappable) obj.AddComponent<Collider> ();
		tk2dSprite sprite = obj.AddComponent<tk2dSprite> ();
		sprite.SetSprite (spriteName);
		return sprite;
	}

	static GameObject Button (string name, GameObject parent) {
		return Sprite (name, name, parent, true).gameObject;
	}

	static T Script<T> (string name) where T : Component {
		return Obj (name, null).AddComponent<T> ();
	}

	/// <summary>
	/// The "Ad" object every scene holds, with the ad manager.
	/// </summary>
	static AdManager Ad () {
		return Script<AdManager> ("Ad");
	}

	/// <summary>
	/// The bottom bar and the ad views BarManager places, over the banner it measures.
	/// </summary>
	static BarManager Bars () {
		BarManager bar = Script<BarManager> ("BarManager");
		bar.BottomBar = Obj ("BottomBar", null);
		bar.AdWebViewIcon = Script<AdWebView> ("AdWebViewIcon").gameObject;
		bar.AdViewTop = Script<AdWebView> ("AdViewTop").gameObject;
		bar.AdViewBottom = Script<AdWebView> ("AdViewBottom").gameObject;
		Sprite ("NendAdBanner", "nend_banner", null, false).transform.position = new Vector3 (0f, -416f, 0f);
		return bar;
	}

	/// <summary>
	/// The escape wall (an ad wall with its close button), the question wall with its buttons, and the
	/// review popup with its tagged buttons, as Title, Result and ExtraResult hold them.
	/// </summary>
	static UiManager Walls () {
		UiManager ui = Script<UiManager> ("UiManager");
		GameObject wall = Obj ("Escape_wall", null);
		wall.AddComponent<AdEscapeWall> ();
		Button ("BtnClose", wall);
		Obj ("QuestionWall", null);
		Button ("QuestionFrame", null);
		Button ("QuestionClose", null);
		ui.ReviewPopUpObj = Obj ("ReviewPopUp", null);
		foreach (string name in new[] { "PopUpReview", "Report", "Close" }) {
			Button (name, ui.ReviewPopUpObj).tag = "review";
		}
		return ui;
	}

	/// <summary>
	/// A sprite that fades in later: see-through at first.
	/// </summary>
	static tk2dSprite Faded (string name, string spriteName, GameObject parent) {
		tk2dSprite sprite = Sprite (name, spriteName, parent, false);
		sprite.color = new Color (1f, 1f, 1f, 0f);
		return sprite;
	}

	static GameObject Hidden (GameObject obj) {
		obj.SetActive (false);
		return obj;
	}

	static void Title () {
		Ad ();
		// TitleManager comes first: its Awake loads the settings UiManager's Awake reads.
		TitleManager title = Script<TitleManager> ("TitleManager");
		title.LoadXml = Obj ("LoadXml", null);
		title.LoadXml.AddComponent<LoadXml> ();
		title.AdView = Obj ("AdView", null);
		title.AdView.AddComponent<AdWebView> ();
		title.AdWindowBg = Sprite ("AdWindowBg", "ad_window_bg", null, false).gameObject;
		title.CharaBaseSprite = Sprite ("CharaBase", "snow_base_1", null, true);
		title.EyesSprite = Sprite ("Eyes", "snow_eye_0", title.CharaBaseSprite.gameObject, false);
		title.EyesAnime = title.EyesSprite.gameObject.AddComponent<tk2dSpriteAnimator> ();
		title.EyesAnime.Play ();

		Walls ();
		foreach (string name in new[] { "btn_start", "btn_select", "btn_twitter", "btn_line", "MoreApp" }) {
			Button (name, null);
		}
		Button ("Review", null).tag = "review";

		TitleEfect effect = Script<TitleEfect> ("TitleEfect");
		effect.ManSprite = new[] { Sprite ("TitleMan1", "title_man_1", null, false), Sprite ("TitleMan2", "title_man_2", null, false), Sprite ("TitleMan3", "title_man_3", null, false) };
		effect.EffectFlg = new bool[3];
		effect.gameObject.AddComponent<DestroyMyself> ().TE = effect;
		Sprite ("Gradiant", "title_gradiant", null, false).gameObject.AddComponent<Gradiant> ();
		Script<ANDPushNotification> ("ANDPushNotification");
		Script<GameManager> ("GameManager");
		Script<StartBtn> ("StartBtn");
		Script<Btn_title> ("Btn_title");
		PartyMove party = Script<PartyMove> ("PartyMove");
		party.MomotarouSprite = Sprite ("Momotarou", "momotarou", party.gameObject, false);
		party.PartySprite = new tk2dSprite[3];
		for (int i = 0; i < 3; i++) {
			party.PartySprite [i] = Sprite ("Party" + (i + 1), "party_" + (i + 1), party.gameObject, false);
			party.PartySprite [i].transform.localPosition = new Vector3 (-100f * (i + 1), 0f, 0f);
		}
	}

	static void Opening () {
		Ad ();
		Script<UiManager> ("UiManager");
		Opening op = Script<Opening> ("Opening");
		op.NextBtn = Button ("BtnNext", null);
		op.BgSprite = Sprite ("Bg", "op_bg_umi", null, false);
		op.SerifuSprite = Sprite ("Serifu", "op_serihu_1", null, false);
		op.UrashimaFaceSprite = Sprite ("UrashimaFace", "urasima_normal", null, false);
		op.ChildObj = Hidden (Sprite ("Child", "op_child", null, false).gameObject);
		op.TurtleObj = Hidden (Sprite ("Turtle", "op_turtle", null, false).gameObject);
		op.OtohimeObj = Hidden (Sprite ("Otohime", "op_otohime", null, false).gameObject);
		op.BikkuriObj = Hidden (Sprite ("Bikkuri", "op_bikkuri", null, false).gameObject);
		op.MermaidObj = Hidden (Sprite ("Mermaid", "op_mermaid", null, false).gameObject);
	}

	static void StageSelect () {
		Ad ();
		Script<UiManager> ("UiManager");
		StageSelect select = Script<StageSelect> ("StageSelect");
		select.StagePreObj = Obj ("StagePre", null);
		select.StageNextObj = Obj ("StageNext", null);
		select.StageSprite = new tk2dSprite[30];
		for (int i = 0; i < 30; i++) {
			select.StageSprite [i] = Sprite ("Stage" + (i + 1), "select_lock", i < 20 ? select.StagePreObj : select.StageNextObj, true);
			select.StageSprite [i].collider.enabled = i == 0;
		}
		select.StageNextObj.SetActive (false);
		select.ArrowSprite = new[] { Sprite ("ArrowRight", "arrow_right", null, true), Sprite ("ArrowLeft", "arrow_left", null, true) };
		foreach (tk2dSprite arrow in select.ArrowSprite) {
			arrow.collider.enabled = false;
			arrow.color = new Color (0.3f, 0.3f, 0.3f, 1f);
		}
		select.ExtraStageTextObj = Sprite ("ExtraStageText", "extra_stage_text", null, false).gameObject;
		select.ExtraStageTextObj.renderer.enabled = false;
		Button ("btn_home", null);

		// The paging strip and its two direction buttons, hidden at the ends.
		SelectViewBtnMaster paging = Script<SelectViewBtnMaster> ("SelectViewBtnMaster");
		paging.SelectView = Obj ("SelectView", null);
		paging.Stage = Obj ("StageStrip", paging.SelectView);
		paging.Direction = new[] { Hidden (Button ("SelectPrev", null)), Button ("SelectNext", null) };

		Bars ();
	}

	static void Ending () {
		Ending end = Script<Ending> ("Ending");
		end.EndingSprite = new[] { Sprite ("Ending1", "ending_1", null, false), Faded ("Ending2", "ending_2", null), Faded ("Ending3", "ending_3", null), Faded ("Ending4", "ending_4", null) };
		end.NextBtn = Button ("NextBtn", null);
	}

	static void Result () {
		Ad ();
		UiManager ui = Walls ();
		ResultManager result = Script<ResultManager> ("ResultManager");
		result.ReviewPopUpObj = ui.ReviewPopUpObj;
		result.EscapeWall = GameObject.Find ("Escape_wall");
		result.SerifuSprite = Sprite ("Serifu", "result_serihu_1", null, false);
		result.UrashimaFaceSprite = Sprite ("UrashimaFace", "urasima_normal", null, false);
		result.OtohimeFaceSprite = Sprite ("OtohimeFace", "otohime_normal", null, false);
		result.RyuuguujyouSprite = Sprite ("Ryuuguujyou", "ryuuguujyou", null, false);
		result.RyuuguujyouSprite.renderer.enabled = false;
		result.FrameObj = Obj ("Frame", null);
		result.LogoSprite = Faded ("Logo", "logo", null);
		result.ExtraSerifuSprite = new tk2dSprite[4];
		for (int i = 0; i < 4; i++) result.ExtraSerifuSprite [i] = Faded ("ExtraSerifu" + (i + 1), "result_extra_" + (i + 1), null);
		result.OtohimeObj = Hidden (Obj ("Otohime", null));
		result.BtnObj = ResultButtons ("btn_twitter", "btn_extra");
		result.BtnObj [6] = Button ("BtnNext", null);
	}

	/// <summary>
	/// The six buttons that come at the end of a result's story, hidden until then, and a seventh
	/// place for the story's own button. The tweet button takes the name of the way it tweets.
	/// </summary>
	static GameObject[] ResultButtons (string tweet, string last) {
		GameObject[] buttons = new GameObject[7];
		string[] names = { "btn_home", tweet, "btn_line", "MoreApp", "Review", last };
		for (int i = 0; i < 6; i++) {
			buttons [i] = Hidden (Button (names [i], null));
			if (names [i] == "Review") buttons [i].tag = "review";
		}
		return buttons;
	}

	static void ExtraResult () {
		Ad ();
		UiManager ui = Walls ();
		ExtraResultManager result = Script<ExtraResultManager> ("ExtraResultManager");
		result.ReviewPopUpObj = ui.ReviewPopUpObj;
		result.EscapeWall = GameObject.Find ("Escape_wall");
		result.SerifuSprite = Sprite ("Serifu", "extra_result_serihu_1", null, false);
		result.UrashimaBodyObj = Hidden (Obj ("UrashimaBody", null));
		result.OtohimeBodyObj = Obj ("OtohimeBody", null);
		result.UrashimaFaceSprite = Sprite ("UrashimaFace", "urasima_normal", result.UrashimaBodyObj, false);
		result.OtohimeFaceSprite = Sprite ("OtohimeFace", "otohime_normal", result.OtohimeBodyObj, false);
		result.ExclamationMarkObj = Sprite ("ExclamationMark", "bikkuri", null, false).gameObject;
		result.ExclamationMarkObj.renderer.enabled = false;
		result.FrameObj = Obj ("Frame", null);
		result.LastSerifuObj = Hidden (Obj ("LastSerifu", null));
		result.LogoSprite = Faded ("Logo", "logo", null);
		result.EndSerifu = new[] { Faded ("EndSerifu1", "end_serifu_1", null), Faded ("EndSerifu2", "end_serifu_2", null) };
		GameObject[] buttons = ResultButtons ("tweet_btn", "btn_select");
		result.BtnObj = new GameObject[7];
		result.BtnObj [0] = Button ("BtnNext", null);
		for (int i = 1; i < 7; i++) result.BtnObj [i] = buttons [i - 1];
	}
}
