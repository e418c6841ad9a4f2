/*
 * Handles one stage's item selections and tap names. Selecting the key or the match flips a flag,
 * and tapping the door spends the key flag to send the door its messages. While the match is
 * selected, tapping the left or right hole lights that lantern and starts its open animation. Each
 * tap on the sliding door toggles whether Item1Obj can be tapped.
 */
using UnityEngine;

public class ManagerSt25 : MonoBehaviour {
	//Script
	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;
	//ギミック
	//扉
	public GameObject DoorObj; 

	//UPされた背景の左上のばつボタン
	public GameObject UpscreenCloseBtnObj;

	//扉のフラグ
	private bool KeyUseFlg = false;

	//ダンサドアのフラグ
	private bool DansaDoorFlg = false;

	//手榴弾
	public GameObject Item1Obj;

	//マッチフラグ
	private bool MattiUseFlg=false;

	//10ランタンアニメ
	public GameObject[] LantanSSObj;
	public GameObject[] LantanOpenSSObj;
	public tk2dSprite[] LantanHoleSSSprite;

	void Start () {

	
		}

	//アイテム使用メッセージ
	void UseItem(string SpriteName){ 

		//クリアフラグがたっていないとき
		if (SpriteName == "st1_key") {
			if (KeyUseFlg == false) {

				KeyUseFlg = true;

			} else if (KeyUseFlg == true) {
				KeyUseFlg = false;

			}

		}

		//マッチを使用したらフラグを切り替える
		if (SpriteName == "st25_matti") {
			if (MattiUseFlg == false) {

				MattiUseFlg = true;

			} else if (MattiUseFlg == true) {
				MattiUseFlg = false;

			}

		}
	}

	//ギミック稼働メッセージ
	void GimmicAction(string GimmicName){
		
		if (GimmicName == "Door") {
			DoorOpen ();
		}

		//ダンサードアを押したとき
		if (GimmicName == "4_Dansa_doorLeft_Right") {
			DansaDoorAction ();
		}

		//ランタンを押したとき「どう考えても開け方が分からない」と吹き出しがでる
		if (GimmicName == "1_LantanLeft") {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st_o_tenkey_tap");
		}

		//ランタンを押したとき「どう考えても開け方が分からない」と吹き出しがでる
		if (GimmicName == "1_LantanRight") {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st_o_tenkey_tap");
		}

		//穴を押したとき
		if (GimmicName == "HoleLeft") {
			HoleAction (0);
		}
		//穴を押したとき
		if (GimmicName == "HoleRight") {
			HoleAction (1);
		}

	}

	//ランタンのアニメ
	void HoleAction(int Num){

		// MattiUseFlg is not cleared here, so one match selection is enough to light both holes.
		// Num 0 and Num 1 index the left and right entries of all three lantern arrays, so each
		// array must hold two entries.
		if (MattiUseFlg == true) {
			if (Num == 0) {
				//BMのメソッド　戻るボタンを押したときと同じ動きをする
				BM.BackBtnOnMouseDown ("1_LantanLeft");

				//アニメを始めたときにスプライトをマッチで付けた火に切り替え
				LantanHoleSSSprite [0].SetSprite ("st25_lantern_red");

				//アニメを始めたときにランタンのシーンの当たり判定を除去する
				LantanSSObj [0].collider.enabled = false;

				//アニメを始める
				LantanOpenSSObj [0].SetActive (true);
			}
			if (Num == 1) {
				//BMのメソッド　戻るボタンを押したときと同じ動きをする
				BM.BackBtnOnMouseDown ("1_LantanRight");

				//アニメを始めたときにスプライトをマッチで付けた火に切り替え
				LantanHoleSSSprite [1].SetSprite ("st25_lantern_red");

				//アニメを始めたときにランタンのシーンの当たり判定を除去する
				LantanSSObj [1].collider.enabled = false;

				//アニメを始める
				LantanOpenSSObj [1].SetActive (true);
			}
		}
	}

	//ダンサードアのアニメ
	void DansaDoorAction(){
		//フラグが立っていないときは当たり判定を有効にさせフラグを立てる
		if (DansaDoorFlg == false) {

			// DansaDoorFlg starts false, so the first tap enables the item's collider and the
			// second tap disables it again.
			Item1Obj.collider.enabled = true;
			DansaDoorFlg = true;
		
			//フラグが立っているときは当たり判定を除去させフラグを戻す	
		} else if (DansaDoorFlg == true) {

			Item1Obj.collider.enabled = false;
			DansaDoorFlg = false;

		}
	}



	//扉が開いたときの処理
	void DoorOpen(){
		//アイテムの使用フラグがたっていたら次のステージへと移行するスクリプトへ飛ぶ。
		if(KeyUseFlg==true){
			DoorObj.SendMessage ("Flg",true);
			DoorObj.SendMessage ("DoorMove");
			
			//次のステージに行けるのでフラグを元に戻す
			KeyUseFlg=false;
			IM.UseItemViewDisable ("st1_key");
		}	
	}

	//クリアのステージからでるときフラグをおろす
	public void ItemUseFlgOff(string SpriteName){
		if (SpriteName == "st1_key") {
			KeyUseFlg = false;

		}
		// The match flag is cleared as well, so leaving the stage does not keep a match selection
		// armed.
		if (SpriteName == "st25_matti") {
			MattiUseFlg = false;

		}
	}

}
