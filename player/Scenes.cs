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
	/// The escape wall (an ad wall with its close button) and the question wall, as Title, Result and
	/// ExtraResult hold them, and the review popup with its tagged buttons.
	/// </summary>
	static GameObject Walls (UiManager ui) {
		GameObject wall = Obj ("Escape_wall", null);
		wall.AddComponent<AdEscapeWall> ();
		Button ("BtnClose", wall);
		GameObject question = Obj ("QuestionWall", null);
		Button ("QuestionFrame", question);
		Button ("QuestionClose", question);
		ui.ReviewPopUpObj = Obj ("ReviewPopUp", null);
		foreach (string name in new[] { "PopUpReview", "Report", "Close" }) {
			Button (name, ui.ReviewPopUpObj).tag = "review";
		}
		Button ("Review", null).tag = "review";
		foreach (string name in new[] { "btn_twitter", "btn_line", "MoreApp" }) {
			Button (name, null);
		}
		return wall;
	}

	static void Title () {
		Ad ();
		UiManager ui = Script<UiManager> ("UiManager");
		Walls (ui);
		Button ("btn_start", null);
		Button ("btn_select", null);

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

		TitleEfect effect = Script<TitleEfect> ("TitleEfect");
		effect.ManSprite = new[] { Sprite ("TitleMan1", "title_man_1", null, false), Sprite ("TitleMan2", "title_man_2", null, false), Sprite ("TitleMan3", "title_man_3", null, false) };
		effect.EffectFlg = new bool[3];
	}
}
