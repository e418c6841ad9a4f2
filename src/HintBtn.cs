using UnityEngine;

public class HintBtn : MonoBehaviour {

	//現在進行中のステージ
	public int StageNo;

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Does nothing yet.
	/// </summary>
	private void HintView () {
	}
}
