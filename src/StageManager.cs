using UnityEngine;
using System.Collections;

/// <summary>
/// The stage's progress: ClearObj sends StageSave and logToServer when the stage is cleared.
/// </summary>
public class StageManager : MonoBehaviour {

	private int StageNo;

	void Awake () {
		// Same scene-name rule as ClearObj: a two-character prefix, then the stage number.
		StageNo = int.Parse (Application.loadedLevelName.Substring (2));
	}

	//クリアしたステージを保存（StageSelectが読む）
	private void StageSave () {
		PlayerPrefs.SetInt ("StageNo" + StageNo, 1);
	}

	private IEnumerator logToServer () {
		WWWForm form = new WWWForm ();
		form.AddField ("myHash", PlayerPrefs.GetInt ("myHash"));
		form.AddField ("MyScore", PlayerPrefs.GetInt ("MyScore"));
		form.AddField ("os", PlayerPrefs.GetInt ("os"));
		form.AddField ("clearstage", StageNo);

		WWW www = new WWW ("http://game-server.example/urashima/clear_update.php", form);
		yield return www;
	}
}
