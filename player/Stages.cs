/*
 * Builds each stage's own objects on top of the shared stage scene. RegisterStageParts fills
 * StageParts with one builder per stage number, 1 through 30; Stage in Stage.cs calls the matching
 * builder last, after the shared objects exist and the Manager's common fields are set. Most
 * builders cast the Manager to its ManagerStN type and assign its fields directly. Keypad and
 * Dials instead go through Field by name, so a Manager without one of those fields is simply left
 * unset. Many objects start hidden, faded, with the renderer off or with the collider off; the
 * Manager turns them on as play goes on.
 */
using UnityEngine;

/// <summary>
/// Each stage's own objects: what its Manager's inspector fields hold, the names its GimmicAction
/// compares, and its items with the sprite names its UseItem compares.
/// </summary>
public static partial class Scenes {

	/// <summary>
	/// Runs from RegisterStages before any stage builds. Indexer assignment overwrites an entry
	/// rather than throwing, so calling this twice is harmless.
	/// </summary>
	static void RegisterStageParts () {
		StageParts [1] = Stage1;
		StageParts [2] = Stage2;
		StageParts [3] = Stage3;
		StageParts [4] = Stage4;
		// Stages 5 and 6 need only the keypad; with 4 keys, stage 6 gets Btn0..Btn3 and
		// NumberClone0..NumberClone3.
		StageParts [5] = (manager, scene) => Keypad (manager, scene, 10);
		StageParts [6] = (manager, scene) => Keypad (manager, scene, 4);
		StageParts [7] = Stage7;
		// Rooms are indexed from 0, so the memo close-up sits in the fifth room.
		StageParts [8] = (manager, scene) => { Keypad (manager, scene, 10); scene.CloseUp ("MemoSS", 4); };
		StageParts [9] = Stage9;
		StageParts [10] = (manager, scene) => { Keypad (manager, scene, 10); scene.CloseUp ("MemoSS", 4); };
		StageParts [11] = Stage11;
		StageParts [12] = Stage12;
		StageParts [13] = (manager, scene) => { Keypad (manager, scene, 10); scene.CloseUp ("MemoSS", 4); };
		StageParts [14] = Stage14;
		StageParts [15] = Stage15;
		StageParts [16] = Stage16;
		StageParts [17] = (manager, scene) => {
			Keypad (manager, scene, 10);
			// These three plain buttons are not close-ups and are not under Gimmic; the Manager
			// finds them by name.
			foreach (string name in new[] { "Ankou", "Octpus1", "Octpus2" }) Button (name, scene.Rooms [1]);
		};
		StageParts [18] = (manager, scene) => {
			Keypad (manager, scene, 7);
			// Two memo close-ups in the fourth and fifth rooms, besides a keypad with keys 0 to 6.
			scene.CloseUp ("Memo1SS", 3);
			scene.CloseUp ("Memo2SS", 4);
		};
		StageParts [19] = Stage19;
		StageParts [20] = Stage20;
		StageParts [21] = Stage21;
		StageParts [22] = Stage22;
		StageParts [23] = Stage23;
		StageParts [24] = Stage24;
		StageParts [25] = Stage25;
		StageParts [26] = Stage26;
		StageParts [27] = Stage27;
		StageParts [28] = Stage28;
		StageParts [29] = Stage29;
		StageParts [30] = Stage30;
	}

	static void Stage1 (MonoBehaviour manager, StageScene scene) {
		// The cast matches the component Stage added for this number, since both come from
		// "ManagerSt" plus the same number.
		ManagerSt1 st = (ManagerSt1)manager;
		GameObject octopus = scene.CloseUp ("St1_Octpus", 1);
		st.OctpusUpObj = Button ("OctpusUp", octopus);
		// The key starts inactive inside the octopus close-up, to be shown later.
		st.Item1Obj = scene.Item (1, "st1_key", octopus, false);
		scene.Item (2, "st1_fish_dishes", scene.Rooms [2], true);
		st.CursorAnime = new[] { Obj ("Cursor1", octopus).AddComponent<Animation> (), Obj ("Cursor2", octopus).AddComponent<Animation> () };
		// Both cursors start inactive.
		foreach (Animation cursor in st.CursorAnime) cursor.gameObject.SetActive (false);
		// Found by name because the shared stage builder created it earlier in the same Stage
		// call. Its collider is off, so it can't be tapped at the start.
		st.MermaidBtn = GameObject.Find ("MermaidBtn");
		st.MermaidBtn.collider.enabled = false;

		// Reuses the HowToPlay sprite the shared builder made and left inactive.
		st.HowtoPlaySprite = scene.HowToPlay;
		st.HowtoPlayCloseBtnObj = Button ("PlayClose", scene.HowToPlay.gameObject);
		st.HowtoPlayCloseBtnObj.SetActive (false);
		st.HowtoPlayDirBtnObj = new[] { Button ("HowToPlayLeft", scene.HowToPlay.gameObject), Button ("HowToPlayRight", scene.HowToPlay.gameObject) };
		// At the start only the right arrow shows, as on the first page; the close button and the
		// left arrow are hidden.
		st.HowtoPlayDirBtnObj [0].SetActive (false);
	}

	/// <summary>
	/// A keypad close-up "TenkeySS" with its keys Btn0.., OkBtn, ClearBtn, display and lamp, and the
	/// digit sprites the Manager copies onto the display; fills the Manager's keypad fields.
	/// </summary>
	static GameObject Keypad (MonoBehaviour manager, StageScene scene, int keys) {
		// Every keypad opens from the first room.
		GameObject pad = scene.CloseUp ("TenkeySS", 0);
		// The digit sprites sit at the root, not under the pad.
		GameObject digits = Obj ("NumberClones", null);
		tk2dSprite[] keySprites = new tk2dSprite[keys];
		GameObject[] clones = new GameObject[keys];
		// For keys = 10 this makes Btn0..Btn9 with sprites tenkey_0..tenkey_9, and
		// NumberClone0..NumberClone9.
		for (int i = 0; i < keys; i++) {
			keySprites [i] = Sprite ("Btn" + i, "tenkey_" + i, pad, true);
			clones [i] = Sprite ("NumberClone" + i, "number_" + i, digits, false).gameObject;
		}
		// Field looks up public fields only and skips a name the Manager lacks. A field of another
		// type makes SetValue throw.
		Field (manager, "NumBtnSprite", keySprites);
		Field (manager, "NumberClone", clones);
		Field (manager, "ClearBtnSprite", Sprite ("ClearBtn", "tenkey_clear_btn", pad, true));
		Field (manager, "EnterBtnSprite", Sprite ("OkBtn", "tenkey_ok_btn", pad, true));
		Field (manager, "NumBerInputSprite", Sprite ("NumberInput", "tenkey_input", pad, false));
		Field (manager, "TenkeyLampSprite", Sprite ("TenkeyLamp", "tenkey_off", pad, false));
		return pad;
	}

	static void Stage2 (MonoBehaviour manager, StageScene scene) {
		// The broken bin is built first so that the key can be its child.
		tk2dSprite broken = Sprite ("BinBroken", "st2_bin_broken", scene.Rooms [2], false);
		((ManagerSt2)manager).BinSprite = new[] { Sprite ("Bin", "st2_bin", scene.Rooms [2], false), broken };
		scene.Item (1, "st1_key", broken.gameObject, true);
		// Deactivating the broken bin hides the key with it, even though the key itself was made
		// shown. BinSprite holds the intact bin at 0 and the broken one at 1.
		broken.gameObject.SetActive (false);
	}

	static void Stage3 (MonoBehaviour manager, StageScene scene) {
		ManagerSt3 st = (ManagerSt3)manager;
		GameObject turtles = scene.CloseUp ("St3_Turtle", 3);
		Button ("TurtleUp", turtles);
		Button ("LanternUp", turtles);
		// Both turtles use the same sprite name; TurtleAnime holds an Animation for each, in the
		// same order.
		st.TurtleSprite = new[] { Sprite ("Turtle1", "st3_turtle", turtles, true), Sprite ("Turtle2", "st3_turtle", turtles, true) };
		st.TurtleAnime = new[] { st.TurtleSprite [0].gameObject.AddComponent<Animation> (), st.TurtleSprite [1].gameObject.AddComponent<Animation> () };
		st.LanternSprite = new[] { Sprite ("Lantern1", "st3_nose_lantern", turtles, false), Sprite ("Lantern2", "st3_nose_lantern", turtles, false) };
		st.LanternAnime = new[] { st.LanternSprite [0].gameObject.AddComponent<tk2dSpriteAnimator> (), st.LanternSprite [1].gameObject.AddComponent<tk2dSpriteAnimator> () };
		// The lantern animators start playing as soon as the scene is built.
		foreach (tk2dSpriteAnimator lantern in st.LanternAnime) lantern.Play ();
		scene.Item (1, "st1_key", turtles, true);
		scene.Item (2, "st3_kushi", scene.Rooms [4], true);
	}

	static void Stage4 (MonoBehaviour manager, StageScene scene) {
		ManagerSt4 st = (ManagerSt4)manager;
		GameObject shelf = GameObject.Find ("3_Shelf_doorRight");
		// The box key is visible, but its collider is off, so it can't be picked up until the
		// Manager enables it.
		st.Item1Obj = scene.Item (1, "st4_box_key", scene.Rooms [2], true);
		st.Item1Obj.collider.enabled = false;
		st.Box3Sprite = Sprite ("3_Box_close", "3_box_close", scene.Rooms [2], true);
		// The fish item starts hidden under the closed box.
		st.Item2Obj = scene.Item (2, "6_yellow_fish", st.Box3Sprite.gameObject, false);
		st.FishBanObj = Button ("FishItaban", scene.Rooms [5]);
		st.YellowFishObj = Sprite ("YellowFish", "6_yellow_fish", st.FishBanObj, false).gameObject;
		// The fish on the board starts undrawn, and the key under the board starts hidden.
		st.YellowFishObj.renderer.enabled = false;
		st.Item3Obj = scene.Item (3, "st1_key", st.FishBanObj, false);
		// The picture close-up starts inactive, with its collider off as well.
		st.PictureSSObj = Hidden (scene.CloseUp ("PictureSS", 5));
		st.PictureSSObj.collider.enabled = false;
	}

	static void Stage7 (MonoBehaviour manager, StageScene scene) {
		// A two-key pad: Btn0 and Btn1 only.
		Keypad (manager, scene, 2);
		((ManagerSt7)manager).FishSprite = new tk2dSprite[4];
		for (int i = 0; i < 4; i++) {
			((ManagerSt7)manager).FishSprite [i] = Sprite ("Fish" + (i + 1), "st7_fish_" + (i + 1), scene.Rooms [1], false);
		}
	}

	static void Stage9 (MonoBehaviour manager, StageScene scene) {
		ManagerSt9 st = (ManagerSt9)manager;
		Keypad (manager, scene, 10);
		// Shares the Door component's own array, so the Manager and the door see the same two door
		// halves.
		st.DoorSprite = scene.Door.GetComponent<Door> ().DoorSprite;
		st.SwipeAreaObj = new[] { Button ("SwipeLeft", scene.Door), Button ("SwipeRight", scene.Door) };
		// Swipe areas can't be tapped at first, and both arrow sprites start transparent.
		foreach (GameObject area in st.SwipeAreaObj) area.collider.enabled = false;
		st.DirSprite = new[] { Faded ("DirLeft", "st9_arrow_left", scene.Door), Faded ("DirRight", "st9_arrow_right", scene.Door) };
		// Found by name because the shared builder created ClearObj under the first room.
		st.ClearObj = GameObject.Find ("ClearObj");
	}

	static void Stage11 (MonoBehaviour manager, StageScene scene) {
		// The two memos are plain hidden buttons in rooms 4 and 3, not close-ups under Gimmic.
		Keypad (manager, scene, 10);
		((ManagerSt11)manager).MemoSSObj = new[] { Hidden (Button ("MemoSS1", scene.Rooms [3])), Hidden (Button ("MemoSS2", scene.Rooms [2])) };
	}

	static void Stage12 (MonoBehaviour manager, StageScene scene) {
		ManagerSt12 st = (ManagerSt12)manager;
		// The key starts hidden in the fifth room.
		st.Item1Obj = scene.Item (1, "st1_key", scene.Rooms [4], false);
		// The number on the sand close-up starts fully transparent.
		st.SunayamaNumSprite = Faded ("SunayamaNum", "st12_sunayama_num", scene.CloseUp ("SunayamaSS", 3));
		st.ZabutonBaseObj = new GameObject[4];
		GameObject[][] layers = new GameObject[4][];
		// The number of layers each cushion shows at the start, in cushion order.
		int[] start = { 1, 3, 2, 4 };
		for (int i = 0; i < 4; i++) {
			st.ZabutonBaseObj [i] = Button ("Zabuton" + (i + 1), scene.Rooms [4]);
			layers [i] = new GameObject[5];
			for (int layer = 0; layer < 5; layer++) {
				layers [i] [layer] = Sprite ("Zabuton" + (i + 1) + "_" + (layer + 1), "st12_zabuton", st.ZabutonBaseObj [i], false).gameObject;
				// Only layers below the start count are drawn. For cushion 2, start is 3, so
				// Zabuton2_1 to Zabuton2_3 show and Zabuton2_4 and Zabuton2_5 are undrawn.
				layers [i] [layer].renderer.enabled = layer < start [i];
			}
		}
		// Each of Z1Obj..Z4Obj gets its cushion's five layer objects, bottom first.
		st.Z1Obj = layers [0];
		st.Z2Obj = layers [1];
		st.Z3Obj = layers [2];
		st.Z4Obj = layers [3];
	}

	static void Stage14 (MonoBehaviour manager, StageScene scene) {
		ManagerSt14 st = (ManagerSt14)manager;
		Keypad (manager, scene, 10);
		// As in stage 4, the box key is visible but can't be tapped at first.
		st.Item1Obj = scene.Item (1, "st4_box_key", scene.Rooms [3], true);
		st.Item1Obj.collider.enabled = false;
		st.Box3Sprite = Sprite ("3_Box_close", "3_box_close", scene.Rooms [2], true);
		// The memo item starts hidden inside the closed box.
		st.Item2Obj = scene.Item (2, "st14_butai_picture_memo_up", st.Box3Sprite.gameObject, false);
		GameObject picture = Button ("PictureUp", scene.Rooms [4]);
		st.MemoUpObj = Sprite ("MemoUp", "st14_butai_picture_memo", picture, false).gameObject;
		// The memo on the picture starts undrawn.
		st.MemoUpObj.renderer.enabled = false;
		Button ("Koshimino", scene.Rooms [4]);
		Button ("CurseBox", scene.Rooms [5]);
	}

	static void Stage15 (MonoBehaviour manager, StageScene scene) {
		ManagerSt15 st = (ManagerSt15)manager;
		// The real door can't be tapped at the start; the four fake doors Door1..Door4 are its
		// children.
		scene.Door.collider.enabled = false;
		st.FakeDoorObj = new GameObject[4];
		for (int i = 0; i < 4; i++) st.FakeDoorObj [i] = Button ("Door" + (i + 1), scene.Door);
		// Built by hand, not through Keypad: this pad has no number keys, only a keyhole, whose
		// collider starts off, and a lamp.
		GameObject pad = scene.CloseUp ("TenkeySS", 0);
		st.TenkeyHoleObj = Button ("TenkeyKeyHole", pad);
		st.TenkeyHoleObj.collider.enabled = false;
		st.TenkeyLampSprite = Sprite ("TenkeyLamp", "tenkey_off", pad, false);
		// The key starts hidden in the first room.
		st.Item1Obj = scene.Item (1, "st1_key", scene.Rooms [0], false);
	}

	static void Stage16 (MonoBehaviour manager, StageScene scene) {
		ManagerSt16 st = (ManagerSt16)manager;
		// The cloth is visible but can't be picked up at first, and the same holds for the key in
		// the second room.
		st.Item1Obj = scene.Item (1, "st16_zoukin", scene.Rooms [2], true);
		st.Item1Obj.collider.enabled = false;
		st.YogoreSprite = Sprite ("Yogore", "st16_yogore", scene.Rooms [5], true);
		// A box close-up in the fifth room, with two buttons, a lamp and the hidden magic hand
		// item.
		GameObject box = scene.CloseUp ("St16_Box", 4);
		st.Box3Sprite = Sprite ("3_Box_close", "3_box_close", box, true);
		st.BoxBtnSprite = new[] { Sprite ("Btn1", "st16_btn_1", box, true), Sprite ("Btn2", "st16_btn_2", box, true) };
		st.BoxLampSprite = Sprite ("BoxLamp", "tenkey_off", box, false);
		st.Item2Obj = scene.Item (2, "st16_magic_hand", box, false);
		st.Item3Obj = scene.Item (3, "st1_key", scene.Rooms [1], true);
		st.Item3Obj.collider.enabled = false;
	}

	static void Stage19 (MonoBehaviour manager, StageScene scene) {
		ManagerSt19 st = (ManagerSt19)manager;
		Keypad (manager, scene, 10);
		// The Otohime figure starts inactive, and its face is a child of it.
		st.OtohimeObj = Hidden (Sprite ("Otohime", "st19_otohime", null, false).gameObject);
		st.OtohimeFaceSprite = Sprite ("OtohimeFace", "otohime_normal", st.OtohimeObj, false);
		st.Box3Sprite = Sprite ("3_Box_close", "3_box_close", scene.Rooms [2], true);
		// Memo3SS starts inactive and Memo4SS starts untappable, while Memo1SS and Memo2SS are
		// ordinary close-ups.
		st.Memo3SSObj = Hidden (scene.CloseUp ("Memo3SS", 2));
		st.Memo4SSObj = scene.CloseUp ("Memo4SS", 3);
		st.Memo4SSObj.collider.enabled = false;
		scene.CloseUp ("Memo1SS", 4);
		scene.CloseUp ("Memo2SS", 5);
	}

	static void Stage20 (MonoBehaviour manager, StageScene scene) {
		ManagerSt20 st = (ManagerSt20)manager;
		st.TamatebakoSSObj = scene.CloseUp ("TamateBakoSS", 4);
		// CloseUp names the sprite after the object; this replaces it with the close-up's real
		// sprite.
		st.TamatebakoSSObj.GetComponent<tk2dSprite> ().SetSprite ("st20_tamatebako_tenkey_ss");
		st.ColorSprite = new tk2dSprite[3];
		st.BtnObj = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			st.BtnObj [i] = Button ("Btn" + (i + 1), st.TamatebakoSSObj);
			// Each colour display starts on st20_tenkey_0.
			st.ColorSprite [i] = Sprite ("Color" + (i + 1), "st20_tenkey_0", st.TamatebakoSSObj, false);
		}
		st.OkBtnObj = Button ("OkBtn", st.TamatebakoSSObj);
		st.TenkeyLampSprite = Sprite ("TenkeyLamp", "tenkey_off", st.TamatebakoSSObj, false);
		scene.Item (1, "st20_memo_item_ss", scene.Rooms [3], true);
		st.MemoUpSprite = Sprite ("MemoUp", "st20_memo", scene.Rooms [2], true);
		// Otohime and Jijii start inactive, and WhiteBg starts transparent.
		st.OtohimeObj = Hidden (Button ("Otohime", null));
		st.WhiteBgSprite = Faded ("WhiteBg", "white", null);
		st.JijiiSprite = Sprite ("Jijii", "st20_jijii", scene.Rooms [0], true);
		st.JijiiSprite.gameObject.SetActive (false);
		// Built directly rather than through scene.Item, so that the field holds a tk2dSprite; it
		// is inactive under the inactive Jijii.
		st.Item3Obj = Sprite ("Item3", "st1_key", st.JijiiSprite.gameObject, true);
		st.Item3Obj.gameObject.SetActive (false);
	}

	/// <summary>
	/// A close-up's dials: buttons named prefix+1.., their number sprites, an OK button and a lamp;
	/// fills the Manager's fields named field+"BtnObj", "FontSprite", "OkBtnObj" and "LampSprite".
	/// </summary>
	static GameObject[] Dials (MonoBehaviour manager, string field, GameObject box, string prefix, int count, string okName) {
		// Numbering starts at 1, unlike Keypad's Btn0. Dials(manager, "Tenkey", box, "Btn", 4,
		// "OkBtn") makes Btn1..Btn4, BtnFont1..BtnFont4, OkBtn and BtnLamp, and sets TenkeyBtnObj,
		// TenkeyFontSprite, TenkeyOkBtnObj and TenkeyLampSprite.
		GameObject[] buttons = new GameObject[count];
		tk2dSprite[] fonts = new tk2dSprite[count];
		for (int i = 0; i < count; i++) {
			buttons [i] = Button (prefix + (i + 1), box);
			fonts [i] = Sprite (prefix + "Font" + (i + 1), "dial_0", box, false);
		}
		Field (manager, field + "BtnObj", buttons);
		Field (manager, field + "FontSprite", fonts);
		Field (manager, field + "OkBtnObj", Button (okName, box));
		Field (manager, field + "LampSprite", Sprite (prefix + "Lamp", "tenkey_off", box, false));
		// Returns the buttons so that a caller can disable them.
		return buttons;
	}

	static void Stage21 (MonoBehaviour manager, StageScene scene) {
		ManagerSt21 st = (ManagerSt21)manager;
		scene.Item (1, "st21_candle_1", scene.Rooms [2], true);
		// The second candle is visible but can't be picked up at first.
		scene.Item (2, "st21_candle_2", scene.Rooms [5], true).collider.enabled = false;
		Button ("6_LantanLeft", scene.Rooms [5]);
		Button ("6_LantanRight", scene.Rooms [5]);
		st.ShadowSprite = Sprite ("Shadow", "st21_shadow", scene.Rooms [3], true);
		// The shadow starts untappable.
		st.ShadowSprite.collider.enabled = false;
		st.RatSprite = new tk2dSprite[3];
		st.RatAnime = new tk2dSpriteAnimator[3];
		for (int i = 0; i < 3; i++) {
			st.RatSprite [i] = Sprite ("Rat" + (i + 1), "st21_rat", scene.Rooms [3], false);
			st.RatSprite [i].renderer.enabled = false;
			// The rats start undrawn, and their animators are added without being played.
			st.RatAnime [i] = st.RatSprite [i].gameObject.AddComponent<tk2dSpriteAnimator> ();
		}
		// A hand-built pad with three buttons, an OK button and a lamp, instead of number keys.
		GameObject pad = scene.CloseUp ("TenkeySS", 0);
		st.BtnSprite = new[] { Sprite ("Btn1", "st21_btn_1", pad, true), Sprite ("Btn2", "st21_btn_2", pad, true), Sprite ("Btn3", "st21_btn_3", pad, true) };
		st.EnterBtnSprite = Sprite ("OkBtn", "tenkey_ok_btn", pad, true);
		st.TenkeyLampSprite = Sprite ("TenkeyLamp", "tenkey_off", pad, false);
	}

	static void Stage22 (MonoBehaviour manager, StageScene scene) {
		Keypad (manager, scene, 10);
		scene.Item (1, "st22_water_bin", scene.Rooms [1], true);
		((ManagerSt22)manager).MakimonoSprite = Faded ("Makimono", "st22_makimono", Button ("MakimonoUp", scene.Rooms [4]));
	}

	static void Stage23 (MonoBehaviour manager, StageScene scene) {
		ManagerSt23 st = (ManagerSt23)manager;
		// Each item carries a child sprite with its own picture. TenkeyBtnSSObj is the child of
		// Item1, and TenkeyOkBtnSSObj is the child of Item2.
		st.TenkeyBtnSSObj = Sprite ("TenkeyBtnSS", "st20_tamatebako_tenkey_btn", scene.Item (1, "st20_tamatebako_tenkey_btn", scene.Rooms [1], true), false).gameObject;
		st.TenkeyOkBtnSSObj = Sprite ("TenkeyOkBtnSS", "tenkey_ok", scene.Item (2, "tenkey_ok", scene.Rooms [4], true), false).gameObject;
		Button ("Memo1", scene.Rooms [3]);
		Button ("Memo2", scene.Rooms [5]);
		GameObject box = scene.CloseUp ("3_Box_close", 2);
		st.BoxSprite = box.GetComponent<tk2dSprite> ();
		// The dial buttons start untappable.
		foreach (GameObject dial in Dials (manager, "Tenkey", box, "Btn", 4, "OkBtn")) dial.collider.enabled = false;
		// Must come after Dials, which sets TenkeyOkBtnObj through Field; before that the field is
		// unset.
		st.TenkeyOkBtnObj.collider.enabled = false;
		st.BtnAbsentObj = Button ("AbsentBase1", box);
		st.OkBtnAbsentObj = Button ("AbsentBase2", box);
		st.BtnObj = Sprite ("PlacedBtn", "st20_tamatebako_tenkey_btn", box, false).gameObject;
		st.OkBtnObj = Sprite ("PlacedOkBtn", "tenkey_ok", box, false).gameObject;
		// The placed button sprites start undrawn. The chained assignment turns off both
		// renderers.
		st.BtnObj.renderer.enabled = st.OkBtnObj.renderer.enabled = false;
		// The key starts hidden inside the box.
		st.Item3Obj = scene.Item (3, "st1_key", box, false);
	}

	static void Stage24 (MonoBehaviour manager, StageScene scene) {
		ManagerSt24 st = (ManagerSt24)manager;
		GameObject box = scene.CloseUp ("3_Box_close", 2);
		st.Box3Sprite = box.GetComponent<tk2dSprite> ();
		st.BoxBtnSprite = new[] { Sprite ("Btn1", "st24_btn_1", box, true), Sprite ("Btn2", "st24_btn_2", box, true) };
		st.BoxLampSprite = Sprite ("BoxLamp", "tenkey_off", box, false);
		// The memo starts hidden inside the box close-up.
		st.MemoObj = Hidden (Button ("MemoSS", box));
		// BinObj holds the intact bin at 0 and the broken bin, which starts hidden, at 1.
		st.BinObj = new[] { Sprite ("Bin", "st24_bin", scene.Rooms [2], false).gameObject, Hidden (Sprite ("BinBroken", "st24_bin_broken", scene.Rooms [2], false).gameObject) };
		st.LightObj = Sprite ("Light", "st24_light", scene.Rooms [2], false).gameObject;
		// The key starts hidden in the third room.
		st.Item1Obj = scene.Item (1, "st1_key", scene.Rooms [2], false);
	}

	static void Stage25 (MonoBehaviour manager, StageScene scene) {
		ManagerSt25 st = (ManagerSt25)manager;
		// The match item is visible but can't be picked up at first.
		st.Item1Obj = scene.Item (1, "st25_matti", scene.Rooms [3], true);
		st.Item1Obj.collider.enabled = false;
		// Both lantern close-ups open from the first room.
		st.LantanSSObj = new[] { scene.CloseUp ("1_LantanLeft", 0), scene.CloseUp ("1_LantanRight", 0) };
		st.LantanHoleSSSprite = new[] { Sprite ("HoleLeft", "st25_hole", st.LantanSSObj [0], true), Sprite ("HoleRight", "st25_hole", st.LantanSSObj [1], true) };
		st.LantanOpenSSObj = new[] { Hidden (Sprite ("LantanOpenLeft", "st25_lantern_open", scene.Rooms [0], false).gameObject), Hidden (Sprite ("LantanOpenRight", "st25_lantern_open", scene.Rooms [0], false).gameObject) };
		// The key is made shown, but it stays hidden with its parent, the inactive right open
		// lantern.
		scene.Item (2, "st1_key", st.LantanOpenSSObj [1], true);
	}

	static void Stage26 (MonoBehaviour manager, StageScene scene) {
		ManagerSt26 st = (ManagerSt26)manager;
		st.Item1Obj = scene.Item (1, "st26_memo", scene.Rooms [4], true);
		// Both the memo item and the scroll close-up start untappable, and the memo on the scroll
		// starts undrawn.
		st.Item1Obj.collider.enabled = false;
		st.MakimonoSSObj = scene.CloseUp ("Makimono", 2);
		st.MakimonoSSObj.collider.enabled = false;
		Button ("MakimonoUp", st.MakimonoSSObj);
		st.MemoUpObj = Sprite ("MemoUp", "st26_memo_up", st.MakimonoSSObj, false).gameObject;
		st.MemoUpObj.renderer.enabled = false;
		// A plain inactive object in the second room, not a close-up under Gimmic.
		st.TurtleSSObj = Hidden (Obj ("TurtleSS", scene.Rooms [1]));
		Button ("TurtleUp", st.TurtleSSObj);
		GameObject box = scene.CloseUp ("3_Box_close", 3);
		st.BoxSprite = box.GetComponent<tk2dSprite> ();
		// Five dials, Btn1..Btn5. Their colliders stay on, since the returned buttons are unused.
		Dials (manager, "Tenkey", box, "Btn", 5, "OkBtn");
		// The key starts hidden inside the box.
		st.Item2Obj = scene.Item (2, "st1_key", box, false);
	}

	static void Stage27 (MonoBehaviour manager, StageScene scene) {
		ManagerSt27 st = (ManagerSt27)manager;
		Keypad (manager, scene, 10);
		scene.Item (1, "st4_box_key", scene.Rooms [1], true);
		st.Box3Sprite = Sprite ("3_Box_close", "3_box_close", scene.Rooms [2], true);
		// The scroll starts hidden under the closed box.
		st.MakimonoObj = Hidden (Button ("Makimono", st.Box3Sprite.gameObject));
		Button ("Memo", scene.Rooms [4]);
	}

	static void Stage28 (MonoBehaviour manager, StageScene scene) {
		ManagerSt28 st = (ManagerSt28)manager;
		Keypad (manager, scene, 10);
		st.KakejikuTenkeySSObj = scene.CloseUp ("KakejikuTenkey", 2);
		// Fills KakejikuTenkeyBtnObj, KakejikuTenkeyFontSprite, KakejikuTenkeyOkBtnObj and
		// KakejikuTenkeyLampSprite, with buttons KakejikuBtn1..KakejikuBtn5.
		Dials (manager, "KakejikuTenkey", st.KakejikuTenkeySSObj, "KakejikuBtn", 5, "KakejikuOkBtn");
		// The scroll made by the shared builder; its collider is turned off for this stage.
		st.KakejikuSSObj = GameObject.Find ("3_Kakejiku");
		st.KakejikuSSObj.collider.enabled = false;
		st.PoraroidObj = scene.Item (1, "st28_polaroid", scene.Rooms [2], true);
		// The polaroid is visible but can't be picked up at first.
		st.PoraroidObj.collider.enabled = false;
		st.KabinObj = Button ("Kabin", scene.Rooms [3]);
		// The photo starts hidden under the vase.
		st.PhotoObj = Hidden (Button ("Photo", st.KabinObj));
		// Five plain fish buttons in the second room.
		for (int i = 1; i <= 5; i++) Button ("Fish" + i, scene.Rooms [1]);
	}

	static void Stage29 (MonoBehaviour manager, StageScene scene) {
		ManagerSt29 st = (ManagerSt29)manager;
		Keypad (manager, scene, 10);
		GameObject box = scene.CloseUp ("Box", 2);
		st.BoxSprite = box.GetComponent<tk2dSprite> ();
		// Four dials, BoxBtn1..BoxBtn4, with their fields named from "BoxTenkey".
		Dials (manager, "BoxTenkey", box, "BoxBtn", 4, "BoxOkBtn");
		st.JewelObj = Hidden (Button ("Jewel", box));
		st.MemoObj = Button ("Memo1", scene.Rooms [3]);
		// The jewel starts hidden, and the memo starts untappable.
		st.MemoObj.collider.enabled = false;
	}

	static void Stage30 (MonoBehaviour manager, StageScene scene) {
		ManagerSt30 st = (ManagerSt30)manager;
		GameObject box = scene.CloseUp ("3_Box_close", 2);
		st.BoxSprite = box.GetComponent<tk2dSprite> ();
		// The same four-dial box as stage 29, here in the third room.
		Dials (manager, "BoxTenkey", box, "BoxBtn", 4, "BoxOkBtn");
		st.MemoObj = Button ("Memo1", scene.Rooms [3]);
		st.MemoObj.collider.enabled = false;
		// The black star is built first so that it can be the third StarSprite. It starts hidden
		// inside the box.
		st.Item3Obj = scene.Item (3, "st30_star_black", box, false);
		// StarSprite order is pink (second room), yellow (sixth room), black.
		st.StarSprite = new[] { scene.Item (1, "st30_star_pink", scene.Rooms [1], true).GetComponent<tk2dSprite> (), scene.Item (2, "st30_star_yellow", scene.Rooms [5], true).GetComponent<tk2dSprite> (), st.Item3Obj.GetComponent<tk2dSprite> () };

		st.DynamiteSSObj = scene.CloseUp ("Dynamite", 4);
		st.DynamiteTenkeySSSprite = Sprite ("DynamiteTenkey", "st30_tenkey", st.DynamiteSSObj, false);
		st.StarBtnSprite = new tk2dSprite[3];
		// Three grey star buttons on the dynamite close-up.
		for (int i = 0; i < 3; i++) st.StarBtnSprite [i] = Sprite ("Star" + (i + 1), "st30_star_grey", st.DynamiteSSObj, true);
		st.DynamiteOkBtnSprite = Sprite ("DynamiteOkBtn", "tenkey_ok_btn", st.DynamiteSSObj, true);
		// The OK button and the switch start untappable.
		st.DynamiteOkBtnSprite.collider.enabled = false;
		st.DynamiteLampSprite = Sprite ("DynamiteLamp", "tenkey_off", st.DynamiteSSObj, false);
		st.DynamiteSwitchSprite = Sprite ("Switch", "st30_switch", scene.Rooms [4], true);
		st.DynamiteSwitchSprite.collider.enabled = false;
		st.RockSprite = Sprite ("Rock", "st30_rock", scene.Rooms [0], false);
		st.RockBreakSprite = Sprite ("RockBreak", "st30_rock_break", scene.Rooms [0], false);
		// The rock shows at first; the broken rock in the same room starts undrawn.
		st.RockBreakSprite.renderer.enabled = false;
	}
}
