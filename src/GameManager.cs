using UnityEngine;

public class GameManager : MonoBehaviour {
	public TestFlg Test;
	// Use this for initialization
	void Start () {
		Test |= TestFlg.UnnkoFlg;

		// HasFlag with two flags is true only when both are set.
		if (!Test.HasFlag (TestFlg.DoorTapFlg | TestFlg.UnnkoFlg)) {

			Debug.Log ("aaaaaaaaaa");
		}
		
		// Test に DoorTapFlg を追加
		Test |= TestFlg.DoorTapFlg;
		Debug.Log ("aaaaaaaaaa" + Test.ToString());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
