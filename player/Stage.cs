using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityHost;

/// <summary>
/// The stage scenes "st1".."st30": one builder holds what every stage shares (the six rooms, arrows,
/// item box, dialogue, menu, door, clear, fade, hint, tweet and ad bars) and the stage's own Manager;
/// each stage then adds its own objects (Stages.cs).
/// </summary>
public static partial class Scenes {

	/// <summary>
	/// Each stage's own objects, by stage number, given the Manager and the shared scene.
	/// </summary>
	static readonly Dictionary<int, Action<MonoBehaviour, StageScene>> StageParts = new Dictionary<int, Action<MonoBehaviour, StageScene>> ();

	/// <summary>
	/// The shared objects a stage's own parts hang on.
	/// </summary>
	public class StageScene {
		public GameObject[] Rooms = new GameObject[6];
		public GameObject Gimmic;
		public GameObject Door;
		public tk2dSprite HowToPlay;

		/// <summary>
		/// A tappable close-up: a child of Gimmic, so BtnManager opens it when it is tapped.
		/// </summary>
		public GameObject CloseUp (string name, int room) {
			GameObject up = Button (name, Gimmic);
			up.transform.position = Rooms [room].transform.position;
			return up;
		}

		/// <summary>
		/// An item to pick up: "Item"+N showing its sprite.
		/// </summary>
		public GameObject Item (int number, string spriteName, GameObject parent, bool shown) {
			GameObject item = Sprite ("Item" + number, spriteName, parent, true).gameObject;
			item.SetActive (shown);
			return item;
		}
	}

	static void RegisterStages () {
		RegisterStageParts ();
		for (int i = 1; i <= 30; i++) {
			int stage = i;
			Host.Register ("st" + stage, () => Stage (stage));
		}
	}

	static void Stage (int number) {
		StageScene scene = new StageScene ();
		Ad ();
		Script<UiManager> ("UiManager");
		Script<ItemManager> ("ItemManager");
		Script<BtnManager> ("BtnManager");
		Script<StageManager> ("StageManager");

		for (int i = 0; i < 6; i++) {
			scene.Rooms [i] = Sprite ("Bg" + (i + 1), "bg_" + (i + 1), null, false).gameObject;
			scene.Rooms [i].transform.position = new Vector3 (1000f * i, 0f, 0f);
		}
		scene.Gimmic = Obj ("Gimmic", null);
		Sprite ("StageName", "room_tobira", null, false);
		Button ("BtnLeft", null);
		Button ("BtnRight", null);
		Button ("UpscreenCloseBtn", null);
		for (int i = 1; i <= 3; i++) {
			Sprite ("UseItemBox" + i, "item_box_off", null, false);
			tk2dSprite slot = Sprite ("UseItem" + i, "blank", null, true);
			slot.renderer.enabled = false;
			slot.collider.enabled = false;
		}
		Sprite ("MermaidBtn", "item_box_mermaid_off", null, true);

		// The stage 3, 4 and 5 furniture BtnManager finds in every stage.
		Button ("3_Shelf_doorRight", scene.Rooms [2]);
		Sprite ("3_Kakejiku", "3_kakejiku_open", scene.Rooms [2], true);
		Sprite ("3_Kakejiku_moji", "3_kakejiku_moji", scene.Rooms [2], false);
		Button ("4_Dansa_doorLeft_Right", scene.Rooms [3]);
		Button ("4_Dansa_doorRight_Left", scene.Rooms [3]);
		Button ("5_DoorLeft_Right", scene.Rooms [4]);
		Button ("5_DoorRight_Left", scene.Rooms [4]);

		// Dialogue.
		Script<CharacterManager> ("CharacterManager");
		GameObject character = Obj ("Character", null);
		GameObject bg = Sprite ("CharacterCommentBg", "comment_bg", character, false).gameObject;
		Sprite ("Serifu", "blank", bg, false);
		Sprite ("UrashimaFace", "urasima_normal", Sprite ("Urashima", "urasima_body", character, false).gameObject, false);
		Sprite ("MermaidFace", "mermaid_normal", Sprite ("Mermaid", "mermaid_body", character, false).gameObject, false);
		Button ("btn_serifutap", character);

		// Menu, with the tweet popup and the way home.
		Button ("BtnMenu", null);
		Button ("btn_close", null);
		GameObject menu = Obj ("Menu", null);
		Sprite ("MenuStNum", "blank", menu, false);
		Button ("btn_home", menu);
		Button ("btn_twitter", menu);
		GameObject tweet = Obj ("TweetpopUp", menu);
		Button ("tweet_btn", tweet);
		Button ("tweet_close_btn", tweet);

		// Hint.
		Button ("btn_hint", null).AddComponent<HintBtn> ().StageNo = number;
		tk2dSprite hintClose = Sprite ("HintCloseBtn", "hint_close", null, true);
		hintClose.gameObject.AddComponent<AdWebViewMenu> ();
		scene.HowToPlay = Sprite ("HowToPlay", "play_game_1", null, false);
		scene.HowToPlay.gameObject.SetActive (false);

		// The door, the clear and what comes after it.
		scene.Door = Button ("Door", scene.Rooms [0]);
		Door door = scene.Door.AddComponent<Door> ();
		door.DoorSprite = new[] { Sprite ("DoorLeft", "door_left", scene.Door, false), Sprite ("DoorRight", "door_right", scene.Door, false) };
		Button ("ClearObj", scene.Rooms [0]).AddComponent<ClearObj> ().collider.enabled = false;
		GameObject joint = Obj ("Joint", null);
		Sprite ("JointNum", "blank", joint, false);
		Button ("btn_next", joint);
		Button ("btn_retry", joint);
		Button ("btn_select", joint);
		tk2dSprite fade = Sprite ("NewFadeinAnime", "fade", null, false);
		fade.gameObject.AddComponent<NewFadeinAnime> ();
		fade.renderer.enabled = false;
		fade.color = new Color (0f, 0f, 0f, 0f);
		GameObject wall = Obj ("Escape_wall", null);
		wall.AddComponent<AdEscapeWall> ();
		Button ("BtnClose", wall);

		// Ad bars, and pinch zoom on the tk2d camera.
		Bars ().Toolarea = Script<Toolarea> ("Toolarea").gameObject;
		Script<StagePinch> ("StagePinch").Tk2dCamera = Script<tk2dCamera> ("tk2dCamera");

		// The stage's own Manager: the fields every Manager has, then the stage's own parts.
		MonoBehaviour manager = (MonoBehaviour)Obj ("Manager", null).AddComponent (Type.GetType ("ManagerSt" + number + ", Game"));
		Field (manager, "BM", GameObject.Find ("BtnManager").GetComponent<BtnManager> ());
		Field (manager, "UM", GameObject.Find ("UiManager").GetComponent<UiManager> ());
		Field (manager, "IM", GameObject.Find ("ItemManager").GetComponent<ItemManager> ());
		Field (manager, "CM", GameObject.Find ("CharacterManager").GetComponent<CharacterManager> ());
		Field (manager, "DoorObj", scene.Door);
		Field (manager, "UpscreenCloseBtnObj", GameObject.Find ("UpscreenCloseBtn"));
		Action<MonoBehaviour, StageScene> parts;
		if (StageParts.TryGetValue (number, out parts)) parts (manager, scene);
	}

	/// <summary>
	/// Sets a Manager's inspector field by name, where it has one.
	/// </summary>
	static void Field (MonoBehaviour manager, string name, object value) {
		FieldInfo field = manager.GetType ().GetField (name);
		if (field != null) field.SetValue (manager, value);
	}
}
