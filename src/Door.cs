/*
 * On Start, finds the managers, the ClearObj object and the CharacterManager. Flg records whether
 * the door may open. The DoorMove coroutine then either slides the two door halves apart and,
 * after the slide, makes ClearObj clickable, or shows a speech sprite and sends UpScreen to
 * BtnManager.
 */
using UnityEngine;
using System.Collections;

public class Door : MonoBehaviour {
	private GameObject Manager;
	private GameObject BtnManager;
	private GameObject ClearObj;
	private CharacterManager CM;
	private bool ClearFlg;
	//該当扉の画像を代入（Two Size）
	public tk2dSprite[] DoorSprite;
	private int StageNo;
	
	// Use this for initialization
	void Start () {
		StageNo = int.Parse (Application.loadedLevelName.Substring (2));
		Manager = GameObject.Find ("Manager");
		BtnManager = GameObject.Find ("BtnManager");
		ClearObj = GameObject.Find ("ClearObj");
		CM = GameObject.Find ("CharacterManager").GetComponent<CharacterManager>();
	}
	
	//クリアフラグ
	public void Flg(bool clearstat) {
		if (clearstat ==false) {
			ClearFlg = false;
		} else if(clearstat==true){
			ClearFlg = true;
		}
	}
	//ドアを開く時のアニメ
	private IEnumerator DoorMove() {
		if (ClearFlg == true) {
			Singleton<SoundManager>.Instance.PlaySE ("ドアが開く音");
			// The collider is disabled before tweening so the door cannot start a second slide,
			// which would move the halves another 170 units.
			collider.enabled = false;

			//GoTween
			Go.to (DoorSprite [0].transform, 0.5f, new GoTweenConfig ().localPosition (new Vector3 (DoorSprite [0].transform.localPosition.x - 170f, DoorSprite [0].transform.localPosition.y, DoorSprite [0].transform.localPosition.z), false).onComplete(c=>{}));
			Go.to (DoorSprite [1].transform, 0.5f, new GoTweenConfig ().localPosition (new Vector3 (DoorSprite [1].transform.localPosition.x + 170f, DoorSprite [1].transform.localPosition.y, DoorSprite [1].transform.localPosition.z), false).onComplete(c=>{}));
			
			//２つの扉の位置をずらす
			
			//タイミングを取ってみる
			yield return new WaitForSeconds(0.5f);
			 // The 0.5 s wait matches the tween length, so ClearObj's collider is enabled only
			 // once the halves have finished moving.
			 ClearObj.collider.enabled = true;
		} else if (ClearFlg == false) {
			CM.CharaSerifuChange ("serifu_normal_01_door");
			BtnManager.SendMessage ("UpScreen", "SerifuUp");
		}
	}
}
