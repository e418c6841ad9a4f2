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
}
