using UnityEngine;

/// <summary>
/// Each stage's own objects: what its Manager's inspector fields hold, the names its GimmicAction
/// compares, and its items with the sprite names its UseItem compares.
/// </summary>
public static partial class Scenes {

	static void RegisterStageParts () {
		StageParts [1] = Stage1;
		StageParts [2] = Stage2;
		StageParts [3] = Stage3;
		StageParts [4] = Stage4;
		StageParts [5] = (manager, scene) => Keypad (manager, scene, 10);
		StageParts [6] = (manager, scene) => Keypad (manager, scene, 4);
		StageParts [7] = Stage7;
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
			foreach (string name in new[] { "Ankou", "Octpus1", "Octpus2" }) Button (name, scene.Rooms [1]);
		};
		StageParts [18] = (manager, scene) => {
			Keypad (manager, scene, 7);
			scene.CloseUp ("Memo1SS", 3);
			scene.CloseUp ("Memo2SS", 4);
		};
		StageParts [19] = Stage19;
		StageParts [20] = Stage20;
	}

	static void Stage1 (MonoBehaviour manager, StageScene scene) {
		ManagerSt1 st = (ManagerSt1)manager;
		GameObject octopus = scene.CloseUp ("St1_Octpus", 1);
		st.OctpusUpObj = Button ("OctpusUp", octopus);
		st.Item1Obj = scene.Item (1, "st1_key", octopus, false);
		scene.Item (2, "st1_fish_dishes", scene.Rooms [2], true);
		st.CursorAnime = new[] { Obj ("Cursor1", octopus).AddComponent<Animation> (), Obj ("Cursor2", octopus).AddComponent<Animation> () };
		foreach (Animation cursor in st.CursorAnime) cursor.gameObject.SetActive (false);
		st.MermaidBtn = GameObject.Find ("MermaidBtn");
		st.MermaidBtn.collider.enabled = false;

		st.HowtoPlaySprite = scene.HowToPlay;
		st.HowtoPlayCloseBtnObj = Button ("PlayClose", scene.HowToPlay.gameObject);
		st.HowtoPlayCloseBtnObj.SetActive (false);
		st.HowtoPlayDirBtnObj = new[] { Button ("HowToPlayLeft", scene.HowToPlay.gameObject), Button ("HowToPlayRight", scene.HowToPlay.gameObject) };
		st.HowtoPlayDirBtnObj [0].SetActive (false);
	}

	/// <summary>
	/// A keypad close-up "TenkeySS" with its keys Btn0.., OkBtn, ClearBtn, display and lamp, and the
	/// digit sprites the Manager copies onto the display; fills the Manager's keypad fields.
	/// </summary>
	static GameObject Keypad (MonoBehaviour manager, StageScene scene, int keys) {
		GameObject pad = scene.CloseUp ("TenkeySS", 0);
		GameObject digits = Obj ("NumberClones", null);
		tk2dSprite[] keySprites = new tk2dSprite[keys];
		GameObject[] clones = new GameObject[keys];
		for (int i = 0; i < keys; i++) {
			keySprites [i] = Sprite ("Btn" + i, "tenkey_" + i, pad, true);
			clones [i] = Sprite ("NumberClone" + i, "number_" + i, digits, false).gameObject;
		}
		Field (manager, "NumBtnSprite", keySprites);
		Field (manager, "NumberClone", clones);
		Field (manager, "ClearBtnSprite", Sprite ("ClearBtn", "tenkey_clear_btn", pad, true));
		Field (manager, "EnterBtnSprite", Sprite ("OkBtn", "tenkey_ok_btn", pad, true));
		Field (manager, "NumBerInputSprite", Sprite ("NumberInput", "tenkey_input", pad, false));
		Field (manager, "TenkeyLampSprite", Sprite ("TenkeyLamp", "tenkey_off", pad, false));
		return pad;
	}

	static void Stage2 (MonoBehaviour manager, StageScene scene) {
		tk2dSprite broken = Sprite ("BinBroken", "st2_bin_broken", scene.Rooms [2], false);
		((ManagerSt2)manager).BinSprite = new[] { Sprite ("Bin", "st2_bin", scene.Rooms [2], false), broken };
		scene.Item (1, "st1_key", broken.gameObject, true);
		broken.gameObject.SetActive (false);
	}

	static void Stage3 (MonoBehaviour manager, StageScene scene) {
		ManagerSt3 st = (ManagerSt3)manager;
		GameObject turtles = scene.CloseUp ("St3_Turtle", 3);
		Button ("TurtleUp", turtles);
		Button ("LanternUp", turtles);
		st.TurtleSprite = new[] { Sprite ("Turtle1", "st3_turtle", turtles, true), Sprite ("Turtle2", "st3_turtle", turtles, true) };
		st.TurtleAnime = new[] { st.TurtleSprite [0].gameObject.AddComponent<Animation> (), st.TurtleSprite [1].gameObject.AddComponent<Animation> () };
		st.LanternSprite = new[] { Sprite ("Lantern1", "st3_nose_lantern", turtles, false), Sprite ("Lantern2", "st3_nose_lantern", turtles, false) };
		st.LanternAnime = new[] { st.LanternSprite [0].gameObject.AddComponent<tk2dSpriteAnimator> (), st.LanternSprite [1].gameObject.AddComponent<tk2dSpriteAnimator> () };
		foreach (tk2dSpriteAnimator lantern in st.LanternAnime) lantern.Play ();
		scene.Item (1, "st1_key", turtles, true);
		scene.Item (2, "st3_kushi", scene.Rooms [4], true);
	}

	static void Stage4 (MonoBehaviour manager, StageScene scene) {
		ManagerSt4 st = (ManagerSt4)manager;
		GameObject shelf = GameObject.Find ("3_Shelf_doorRight");
		st.Item1Obj = scene.Item (1, "st4_box_key", scene.Rooms [2], true);
		st.Item1Obj.collider.enabled = false;
		st.Box3Sprite = Sprite ("3_Box_close", "3_box_close", scene.Rooms [2], true);
		st.Item2Obj = scene.Item (2, "6_yellow_fish", st.Box3Sprite.gameObject, false);
		st.FishBanObj = Button ("FishItaban", scene.Rooms [5]);
		st.YellowFishObj = Sprite ("YellowFish", "6_yellow_fish", st.FishBanObj, false).gameObject;
		st.YellowFishObj.renderer.enabled = false;
		st.Item3Obj = scene.Item (3, "st1_key", st.FishBanObj, false);
		st.PictureSSObj = Hidden (scene.CloseUp ("PictureSS", 5));
		st.PictureSSObj.collider.enabled = false;
	}

	static void Stage7 (MonoBehaviour manager, StageScene scene) {
		Keypad (manager, scene, 2);
		((ManagerSt7)manager).FishSprite = new tk2dSprite[4];
		for (int i = 0; i < 4; i++) {
			((ManagerSt7)manager).FishSprite [i] = Sprite ("Fish" + (i + 1), "st7_fish_" + (i + 1), scene.Rooms [1], false);
		}
	}

	static void Stage9 (MonoBehaviour manager, StageScene scene) {
		ManagerSt9 st = (ManagerSt9)manager;
		Keypad (manager, scene, 10);
		st.DoorSprite = scene.Door.GetComponent<Door> ().DoorSprite;
		st.SwipeAreaObj = new[] { Button ("SwipeLeft", scene.Door), Button ("SwipeRight", scene.Door) };
		foreach (GameObject area in st.SwipeAreaObj) area.collider.enabled = false;
		st.DirSprite = new[] { Faded ("DirLeft", "st9_arrow_left", scene.Door), Faded ("DirRight", "st9_arrow_right", scene.Door) };
		st.ClearObj = GameObject.Find ("ClearObj");
	}

	static void Stage11 (MonoBehaviour manager, StageScene scene) {
		Keypad (manager, scene, 10);
		((ManagerSt11)manager).MemoSSObj = new[] { Hidden (Button ("MemoSS1", scene.Rooms [3])), Hidden (Button ("MemoSS2", scene.Rooms [2])) };
	}

	static void Stage12 (MonoBehaviour manager, StageScene scene) {
		ManagerSt12 st = (ManagerSt12)manager;
		st.Item1Obj = scene.Item (1, "st1_key", scene.Rooms [4], false);
		st.SunayamaNumSprite = Faded ("SunayamaNum", "st12_sunayama_num", scene.CloseUp ("SunayamaSS", 3));
		st.ZabutonBaseObj = new GameObject[4];
		GameObject[][] layers = new GameObject[4][];
		int[] start = { 1, 3, 2, 4 };
		for (int i = 0; i < 4; i++) {
			st.ZabutonBaseObj [i] = Button ("Zabuton" + (i + 1), scene.Rooms [4]);
			layers [i] = new GameObject[5];
			for (int layer = 0; layer < 5; layer++) {
				layers [i] [layer] = Sprite ("Zabuton" + (i + 1) + "_" + (layer + 1), "st12_zabuton", st.ZabutonBaseObj [i], false).gameObject;
				layers [i] [layer].renderer.enabled = layer < start [i];
			}
		}
		st.Z1Obj = layers [0];
		st.Z2Obj = layers [1];
		st.Z3Obj = layers [2];
		st.Z4Obj = layers [3];
	}

	static void Stage14 (MonoBehaviour manager, StageScene scene) {
		ManagerSt14 st = (ManagerSt14)manager;
		Keypad (manager, scene, 10);
		st.Item1Obj = scene.Item (1, "st4_box_key", scene.Rooms [3], true);
		st.Item1Obj.collider.enabled = false;
		st.Box3Sprite = Sprite ("3_Box_close", "3_box_close", scene.Rooms [2], true);
		st.Item2Obj = scene.Item (2, "st14_butai_picture_memo_up", st.Box3Sprite.gameObject, false);
		GameObject picture = Button ("PictureUp", scene.Rooms [4]);
		st.MemoUpObj = Sprite ("MemoUp", "st14_butai_picture_memo", picture, false).gameObject;
		st.MemoUpObj.renderer.enabled = false;
		Button ("Koshimino", scene.Rooms [4]);
		Button ("CurseBox", scene.Rooms [5]);
	}

	static void Stage15 (MonoBehaviour manager, StageScene scene) {
		ManagerSt15 st = (ManagerSt15)manager;
		scene.Door.collider.enabled = false;
		st.FakeDoorObj = new GameObject[4];
		for (int i = 0; i < 4; i++) st.FakeDoorObj [i] = Button ("Door" + (i + 1), scene.Door);
		GameObject pad = scene.CloseUp ("TenkeySS", 0);
		st.TenkeyHoleObj = Button ("TenkeyKeyHole", pad);
		st.TenkeyHoleObj.collider.enabled = false;
		st.TenkeyLampSprite = Sprite ("TenkeyLamp", "tenkey_off", pad, false);
		st.Item1Obj = scene.Item (1, "st1_key", scene.Rooms [0], false);
	}

	static void Stage16 (MonoBehaviour manager, StageScene scene) {
		ManagerSt16 st = (ManagerSt16)manager;
		st.Item1Obj = scene.Item (1, "st16_zoukin", scene.Rooms [2], true);
		st.Item1Obj.collider.enabled = false;
		st.YogoreSprite = Sprite ("Yogore", "st16_yogore", scene.Rooms [5], true);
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
		st.OtohimeObj = Hidden (Sprite ("Otohime", "st19_otohime", null, false).gameObject);
		st.OtohimeFaceSprite = Sprite ("OtohimeFace", "otohime_normal", st.OtohimeObj, false);
		st.Box3Sprite = Sprite ("3_Box_close", "3_box_close", scene.Rooms [2], true);
		st.Memo3SSObj = Hidden (scene.CloseUp ("Memo3SS", 2));
		st.Memo4SSObj = scene.CloseUp ("Memo4SS", 3);
		st.Memo4SSObj.collider.enabled = false;
		scene.CloseUp ("Memo1SS", 4);
		scene.CloseUp ("Memo2SS", 5);
	}

	static void Stage20 (MonoBehaviour manager, StageScene scene) {
		ManagerSt20 st = (ManagerSt20)manager;
		st.TamatebakoSSObj = scene.CloseUp ("TamateBakoSS", 4);
		st.TamatebakoSSObj.GetComponent<tk2dSprite> ().SetSprite ("st20_tamatebako_tenkey_ss");
		st.ColorSprite = new tk2dSprite[3];
		st.BtnObj = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			st.BtnObj [i] = Button ("Btn" + (i + 1), st.TamatebakoSSObj);
			st.ColorSprite [i] = Sprite ("Color" + (i + 1), "st20_tenkey_0", st.TamatebakoSSObj, false);
		}
		st.OkBtnObj = Button ("OkBtn", st.TamatebakoSSObj);
		st.TenkeyLampSprite = Sprite ("TenkeyLamp", "tenkey_off", st.TamatebakoSSObj, false);
		scene.Item (1, "st20_memo_item_ss", scene.Rooms [3], true);
		st.MemoUpSprite = Sprite ("MemoUp", "st20_memo", scene.Rooms [2], true);
		st.OtohimeObj = Hidden (Button ("Otohime", null));
		st.WhiteBgSprite = Faded ("WhiteBg", "white", null);
		st.JijiiSprite = Sprite ("Jijii", "st20_jijii", scene.Rooms [0], true);
		st.JijiiSprite.gameObject.SetActive (false);
		st.Item3Obj = Sprite ("Item3", "st1_key", st.JijiiSprite.gameObject, true);
		st.Item3Obj.gameObject.SetActive (false);
	}
}
