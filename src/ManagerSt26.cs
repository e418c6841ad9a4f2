/*
 * Runs one stage's item selections and tap names. The key flag is spent by a Door tap. The memo
 * flag is spent by tapping the scroll, which shows the memo picture and activates the turtle. Two
 * toggling doors switch the colliders of Item1Obj and the scroll, so each can be tapped only while
 * its door flag is set. Five dial buttons each cycle a digit from 0 to 4, and the OK button checks
 * all five at once, opening the box and showing Item2Obj on a match.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt26 : MonoBehaviour {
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

	//マーメイクのメモフラグ
	private bool MermaidUseFlg=false;

	//扉のフラグ
	private bool KeyUseFlg = false;

	//メモフラグ
	private bool MemoUseFlg = false;

	//8_1_tenkey
	public GameObject[] TenkeyBtnObj;
	public tk2dSprite[] TenkeyFontSprite;
	public GameObject TenkeyOkBtnObj;
	public tk2dSprite TenkeyLampSprite;


	//10番目のシーン Box4
	public tk2dSprite BoxSprite;
	//Box4の中身
	public GameObject Item2Obj;

	//手榴弾
	public GameObject Item1Obj;

	//3_4_Box_box_door_R ダンサドアのフラグ
	private bool Door5Flg = false;

	//巻物のスプライト
	public GameObject MakimonoSSObj;

	//棚のフラグ
	private bool ShelfDoorFlg = false;

	//11、12番目のシーンのメモ
	public GameObject MemoUpObj;

	//亀
	public GameObject TurtleSSObj;

	//配列の数を数える
	private int[] TenkeyCnt = new int[5];

	void Start () {

	
		}
		
		//アイテム使用メッセージ
		void UseItem(string SpriteName){

		//クリアフラグがたっていないとき
		if (SpriteName == "st1_key") {
			if(KeyUseFlg==false){
					
					KeyUseFlg=true;
	
			}else if(KeyUseFlg==true){
				KeyUseFlg=false;
			
			}
				
			}

		//メモを使用したら
		if (SpriteName == "st26_memo") {
			if (MemoUseFlg == false) {
					
				MemoUseFlg = true;
	
			} else if (MemoUseFlg == true) {
				MemoUseFlg = false;
			
			}
				
		}
	}
		
		//ギミック稼働メッセージ
		void GimmicAction(string GimmicName){

		//巻物をタップしたとき
		if (GimmicName == "Makimono") {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st_o_memo");
		}

		//ボタンを押した時
		if (GimmicName == "Btn1") {
			// Btn1 to Btn5 pass the values 1 to 5, which BtnChange turns into 0-based indexes into
			// TenkeyCnt and TenkeyFontSprite.
			BtnChange (1);
		}
		if (GimmicName == "Btn2") {
			BtnChange (2);
		}
		if (GimmicName == "Btn3") {
			BtnChange (3);
		}
		if (GimmicName == "Btn4") {
			BtnChange (4);
		}
		if (GimmicName == "Btn5") {
			BtnChange (5);
		}
		if (GimmicName == "OkBtn") {
			StartCoroutine (BtnCheck ());
		}
		//テンキーを開いていきなり戻るボタンを押したとき
		if (GimmicName == "3_Box_close") {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st_o_tenkey_tap");
		}

		//扉を押したとき
		if (GimmicName == "Door") {
			DoorOpen ();
		}

		//棚のドア
		if (GimmicName == "3_Shelf_doorRight") {
			ShelfDoorAction ();
		}

		//巻物を押したとき
		if (GimmicName == "MakimonoUp") {
			MemoSet ();
		}


		//亀が押されたとき
		if (GimmicName == "TurtleUp") {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st26_turtle_tap");
			
			
		}

		//五番目のアニメが押されたとき
		if (GimmicName == "5_DoorRight_Left") {
			Door5Action ();
		}

		}

	//メモを使用したら使うスプライトを表示
	void MemoSet(){
		// Does nothing unless the memo was selected first. The flag is then cleared and the memo
		// is removed from the used-item view, so this runs once per selection.
		if (MemoUseFlg) {

			MemoUpObj.renderer.enabled = true;
			MemoUseFlg = false;
			IM.UseItemViewDisable ("st26_memo");

			//亀をあらわす
			TurtleSSObj.SetActive(true);

		}
	}

	//7番目のシーンの扉の挙動
	void Door5Action(){
		//フラグが立っていないときはイメージを表示させフラグを立てる
		if (Door5Flg == false) {

			Item1Obj.collider.enabled = true;
			Door5Flg = true;

			//フラグが立っているときはイメージを非表示にさせフラグを戻す	
		} else if (Door5Flg == true) {

			Item1Obj.collider.enabled = false;
			Door5Flg = false;

		}
	}

	//5番目のシーンの扉の挙動
	void ShelfDoorAction(){
		//フラグが立っていないときはイメージを表示させフラグを立てる
		if (ShelfDoorFlg == false) {

			// The scroll can be tapped only while the shelf door flag is set; the flag starts
			// false, so the first tap is the one that opens the door.
			MakimonoSSObj.collider.enabled = true;
			ShelfDoorFlg = true;

			//フラグが立っているときはイメージを非表示にさせフラグを戻す	
		} else if (ShelfDoorFlg == true) {

			MakimonoSSObj.collider.enabled = false;
			ShelfDoorFlg = false;

		}
	}
		
		
	//ボタンを切り替える
	void BtnChange(int Num){

		//それぞれ押した数を数える
		TenkeyCnt [Num - 1]++;

		// Each dial counts presses modulo 5: the value is incremented, wrapped from 5 back to 0,
		// and then shown with the sprite named st26_ plus the digit. For example, dial 3 at 4
		// becomes 5, wraps to 0 and shows st26_0.
		Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");
		//一桁目の配列が0～5でリセットする
		if (TenkeyCnt [Num-1] == 5) {
			TenkeyCnt [Num-1] = 0;

		}

			//文字を表示させる
			TenkeyFontSprite [Num - 1].SetSprite ("st26_" + TenkeyCnt [Num - 1]);
	
	}

	//OKボタンを押した時の動き
	IEnumerator BtnCheck(){

		

		//正解の数字を入れた時
		if (TenkeyCnt [0] == 1 && TenkeyCnt [1] == 3 && TenkeyCnt [2] == 4 && TenkeyCnt [3] == 0 && TenkeyCnt [4] == 2) {

			//ボタンの当たり判定除去
			for (int i = 0; i < TenkeyCnt.Length; i++) {
				// The loop bound is TenkeyCnt.Length, so TenkeyBtnObj needs at least five entries.
				// The accepted dial values are 1, 3, 4, 0 and 2.
				TenkeyBtnObj [i].collider.enabled = false;
			}
				
			//ボタンの当たり判定除去
			TenkeyOkBtnObj.collider.enabled = false;

			CM.CharaSerifuChange ("st_o_tenkey_clear");

			//Lampの色を変える
			TenkeyLampSprite.SetSprite ("tenkey_clear");

			//BoxSpriteの当たり判定除去
			BoxSprite.collider.enabled = false;

			//Box4 空ける
			BoxSprite.SetSprite ("3_box_open");

			//Box4の中身を表示させる
			Item2Obj.SetActive (true);

			Singleton<SoundManager>.Instance.PlaySE("正解");
			
		//不正解を入れた時
		} else {

			//間違った時の音
			Singleton<SoundManager>.Instance.PlaySE("不正解");

			//ボタンの当たり判定除去
			for (int i = 0; i < TenkeyCnt.Length; i++) {
				// The OK button is locked with the dials and switched back on after the wait.
				TenkeyBtnObj [i].collider.enabled = false;
			}
			TenkeyOkBtnObj.collider.enabled = false;
			CM.CharaSerifuChange ("st_o_tenkey_notclear");

			//Lampの色を変える
			TenkeyLampSprite.SetSprite ("tenkey_notclear");

			// The dial values are kept after a wrong answer, so the player adjusts from the
			// current digits. The one-second wait keeps the failure lamp visible while input is
			// blocked.
			yield return new WaitForSeconds(1);

			//ボタンの当たり判定有効
			for (int i = 0; i < TenkeyCnt.Length; i++) {
				TenkeyBtnObj [i].collider.enabled = true;
			}

			//ボタンの当たり判定有効
			TenkeyOkBtnObj.collider.enabled = true;

			//Lampの色を戻す
			TenkeyLampSprite.SetSprite ("tenkey_off");
			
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
		if (SpriteName == "st26_memo") {
			MemoUseFlg = false;

		}
	}

}
