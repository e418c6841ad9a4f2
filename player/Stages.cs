using UnityEngine;

/// <summary>
/// Each stage's own objects: what its Manager's inspector fields hold, the names its GimmicAction
/// compares, and its items with the sprite names its UseItem compares.
/// </summary>
public static partial class Scenes {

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
}
