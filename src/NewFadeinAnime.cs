using UnityEngine;
using System.Collections;

/// <summary>
/// The fade over a stage. UiManager sends Fadeout: 1 the same stage again, 2 the next stage, 3 the
/// Ending after stage 20, 4 the ExtraResult after stage 30. The sprite fades in, then the scene loads.
/// </summary>
public class NewFadeinAnime : MonoBehaviour {

	private int StageNo;

	void Awake () {
		StageNo = int.Parse (Application.loadedLevelName.Substring (2));
	}

	private IEnumerator Fadeout (int FadeMode) {
		string NextScene = "st" + StageNo;
		switch (FadeMode) {
			case 2:
				NextScene = "st" + (StageNo + 1);
				break;
			case 3:
				NextScene = "Ending";
				break;
			case 4:
				NextScene = "ExtraResult";
				break;
			default:
				break;
		}

		tk2dSprite FadeSprite = GetComponent<tk2dSprite> ();
		FadeSprite.renderer.enabled = true;
		float aTime = 0;
		while (aTime < 0.5f) {
			aTime += Time.deltaTime;
			FadeSprite.color = new Color (FadeSprite.color.r, FadeSprite.color.g, FadeSprite.color.b, aTime / 0.5f);
			yield return 0;
		}
		Application.LoadLevel (NextScene);
	}
}
