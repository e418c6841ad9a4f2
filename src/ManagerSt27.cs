/*
 * Runs one stage whose door opens only after a four-digit code is entered on a keypad. Start
 * derives the code from the current year. Number buttons append a digit and a digit clone to the
 * display, Clear removes the last one, and OK compares the entries with the code, setting ClearFlg
 * on a match. Door taps show the keypad until ClearFlg is set and then send the door its messages.
 * Separately, the box key opens the box and reveals the scroll.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt27 : MonoBehaviour {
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

	//クローンの数を数える
	public int NumberCnt=0;

	//クリアボタンのスプライト
	public tk2dSprite ClearBtnSprite;
	//Enterボタンのスプライト
	public tk2dSprite EnterBtnSprite;
	//テキスの入力スプライト
	public tk2dSprite NumBerInputSprite;
	//テンキーのランプスプライト
	public tk2dSprite TenkeyLampSprite;

	//クリアフラグ
	private bool ClearFlg = false;
	//宝箱
	public tk2dSprite Box3Sprite;
	//巻物のスプライト
	public GameObject MakimonoObj;

	//宝箱のキーのフラグ
	private bool BoxKeyUseFlg = false;

	//ナンバークローン
	public GameObject[] NumberClone = new GameObject[10];

	//番号をいれる配列 番号を置いて行く配列
	public GameObject[] Number = new GameObject[10];

	//番号をいれて正解判定を返すための配列
	private int[] NumberCheckCnt = new int[7];

	//数字ボタンのスプライト
	public tk2dSprite[] NumBtnSprite = new tk2dSprite[10];

	//正解判定の番号
	private int[] ClearCnt = new int[4];

	void Start () {

			// The code is the current year minus nine as a decimal string, and each of its first
			// four characters is parsed into ClearCnt. For example, a result of 1234 gives 1, 2, 3
			// and 4. It is computed once, when the component starts.
			string ClearCode = (System.DateTime.Now.Year - 9).ToString ();

			ClearCnt [0] = int.Parse (ClearCode.Substring (0,1));
			ClearCnt [1] = int.Parse (ClearCode.Substring (1,1));
			ClearCnt [2] = int.Parse (ClearCode.Substring (2,1));
			ClearCnt [3] = int.Parse (ClearCode.Substring (3,1));

	
		}
		
		//アイテム使用メッセージ
		void UseItem(string SpriteName){

		//クリアフラグがたっていないとき
		if (SpriteName == "st4_box_key") {
			// Both branches set the flag to true, so selecting the box key keeps it armed until
			// BoxOpenAction or ItemUseFlgOff clears it.
			if(BoxKeyUseFlg==false){
					
				BoxKeyUseFlg=true;
	
			}else if(BoxKeyUseFlg==true){
				BoxKeyUseFlg=true;
			
			}
				
			}

	
	}
		
		//ギミック稼働メッセージ
		void GimmicAction(string GimmicName){

		//扉を押したとき
		if (GimmicName == "Door") {
			DoorAction ();
		}

		//ボタンを押した時
		if (GimmicName == "Btn0") {
			BtnOnMouseDown (0);
		}
		if (GimmicName == "Btn1") {
			BtnOnMouseDown (1);
		}
		if (GimmicName == "Btn2") {
			BtnOnMouseDown (2);
		}
		if (GimmicName == "Btn3") {
			BtnOnMouseDown (3);
		}
		if (GimmicName == "Btn4") {
			BtnOnMouseDown (4);
		}
		if (GimmicName == "Btn5") {
			BtnOnMouseDown (5);
		}
		if (GimmicName == "Btn6") {
			BtnOnMouseDown (6);
		}
		if (GimmicName == "Btn7") {
			BtnOnMouseDown (7);
		}
		if (GimmicName == "Btn8") {
			BtnOnMouseDown (8);
		}
		if (GimmicName == "Btn9") {
			BtnOnMouseDown (9);
		}
		if (GimmicName == "OkBtn") {
			StartCoroutine (Check ());
		}
		if (GimmicName == "ClearBtn") {
			Clear ();
		}

		//宝箱を押したとき
		if (GimmicName == "3_Box_close") {
			BoxOpenAction ();
		}

		//巻物を押したとき
		if (GimmicName == "Makimono") {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st_o_memo");
			

		}

		//付箋を押したとき
		if (GimmicName == "Memo") {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st_o_memo");

		}

		}
		
		//宝箱の処理
		void BoxOpenAction(){

			// Acts only while the box key is armed. The flag and the item view are cleared first,
			// and the box collider is disabled so the box cannot be opened twice.
			if (BoxKeyUseFlg == true) {

				Singleton<SoundManager>.Instance.PlaySE("宝箱が開く音");
				BoxKeyUseFlg = false;
				IM.UseItemViewDisable ("st4_box_key");
			
				//宝箱の当たり判定除去
				Box3Sprite.collider.enabled=false;

				//宝箱開ける
				Box3Sprite.SetSprite ("3_box_open");
			
				//巻物SSをあらわす
				MakimonoObj.SetActive (true);
				
			}
			
			
		}
		
		//テンキーのボタン処理***********************************************
		void BtnOnMouseDown(int KeyNumber){

		//ナンバー入力できる最大数を決める
		if (NumberCnt <= 6) {

			//カウント数を数える
			NumberCnt++;

			// NumberCnt must be 6 or less before it is incremented, so at most seven digits are
			// held, filling indexes 0 to 6 of NumberCheckCnt and Number.
			Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");
			
			//正解判定確認のためにナンバーをいれる配列に代入する
			NumberCheckCnt [NumberCnt-1] = KeyNumber;

			//ボタンが押されたら、クローンを上限から9、8、7、6で増やしていくナンバーを入れる配列に代入する
			Number [NumberCnt - 1] = (GameObject)Instantiate (NumberClone [KeyNumber]);

			//入力画面の子供にしてクローンの場所を決める
			Number[NumberCnt-1].transform.parent = NumBerInputSprite.transform;
			// Each new digit is placed at x 110 and every earlier digit moves 30 to the left, so
			// after three presses the clones sit at 50, 80 and 110.
			Number[NumberCnt-1].transform.localPosition = new Vector3(110,0,-1);
			
		//上記のように子供にしたものを左に30ずつずらす処理	
		for (int i = 0; i < NumberCnt - 1; i++) {

				Number[i].transform.localPosition = new Vector3(Number[i].transform.localPosition.x - 30,Number[i].transform.localPosition.y,Number[i].transform.localPosition.z);
		}
		}
	}

	//クリアボタン処理
	void Clear(){

		//クローンを0以下にしないため
		if (NumberCnt > 0) {

			//ナンバーを入れる配列の後ろからクローンを除去
			Destroy (Number [NumberCnt - 1]);

			//正解判定確認のための配列を除去したクローンと同じ分の位置を0クリアする
			NumberCheckCnt[NumberCnt - 1] = 0;
			
			//クローンを右にずらす
			for (int i = 0; i < NumberCnt -1; i++) {
				
				// Shifting the remaining clones 30 to the right undoes the shift made when the
				// removed digit was added; for example, 50 and 80 become 80 and 110.
				Number[i].transform.localPosition = new Vector3(Number[i].transform.localPosition.x + 30,Number[i].transform.localPosition.y,Number[i].transform.localPosition.z);
			}

			//正解判定確認のための配列をクリアしたらクローンを置く場所の配列を元に戻したいのでマイナスする
			NumberCnt--;
		}


		//クローンを0以下にしないための処理 クリア処理をかける前に0以下にいかないように設置
		if (NumberCnt == 0) {

			//ナンバーを入れる配列の後ろからクローンを除去
			Destroy (Number [NumberCnt]);

			//正解判定確認のための配列を除去したクローンと同じ分の位置を0クリアする
			NumberCheckCnt[NumberCnt] = 0;

		}
	}	

	//正解をチェックする**************************************************************
	IEnumerator Check(){

		//正解の配列で止めたとき
		if (NumberCheckCnt [0] == ClearCnt [0] && NumberCheckCnt [1] == ClearCnt [1] && NumberCheckCnt [2] == ClearCnt [2] && NumberCheckCnt [3] == ClearCnt [3] && NumberCnt == 4) {

			//ボタンのあたり判定除去
			for(int i=0; i< NumBtnSprite.Length; i++){
					// A match needs exactly four digits that equal ClearCnt in order, so a fifth
					// digit fails even when the first four are right. On success the entered
					// clones stay on the display.
					NumBtnSprite[i].collider.enabled = false;
			}

			//ボタンのあたり判定除去
			ClearBtnSprite.collider.enabled = false;
				
			//ボタンのあたり判定除去
			EnterBtnSprite.collider.enabled = false;

			CM.CharaSerifuChange ("st_tenkey_clear");
			//Lampの色を変える
			TenkeyLampSprite.SetSprite ("tenkey_clear");

			//クリアフラグを立てる
				ClearFlg=true;

			Singleton<SoundManager>.Instance.PlaySE("正解");

			//不正解を入れたとき
		} else {

			Singleton<SoundManager>.Instance.PlaySE("不正解");

			//ボタンのあたり判定除去
			for(int i=0; i< NumBtnSprite.Length; i++){
					NumBtnSprite[i].collider.enabled = false;
			}

			//正解判定の配列を0クリア
			for(int i=0; i < NumberCheckCnt.Length; i++){
			NumberCheckCnt[i]=0;
			}
			//ナンバーをいれる配列のクローンを除去する
			for(int i=0; i < NumberCnt; i++){
			// Only the first NumberCnt clones exist, so destroying them and zeroing NumberCheckCnt
			// empties the display before NumberCnt is reset.
			Destroy(Number[i]);
			}

			NumberCnt=0;
			//ボタンのあたり判定除去
			ClearBtnSprite.collider.enabled = false;
				
			//ボタンのあたり判定除去
			EnterBtnSprite.collider.enabled = false;

			CM.CharaSerifuChange ("st_tenkey_notclear");
			//Lampの色を変える
			TenkeyLampSprite.SetSprite ("tenkey_notclear");
			// The number, Clear and Enter buttons stay disabled for the one second of the failure
			// lamp; then all of them are re-enabled and the lamp is reset.
			yield return new WaitForSeconds(1);

			//ボタンのあたり判定有効
			for(int i=0; i< NumBtnSprite.Length; i++){
				NumBtnSprite[i].collider.enabled = true;
			}

			//ボタンのあたり判定有効
			ClearBtnSprite.collider.enabled = true;
			
			//ボタンのあたり判定有効
			EnterBtnSprite.collider.enabled = true;

			//Lampの色を戻す
			TenkeyLampSprite.SetSprite ("tenkey_off");
		
		}
		
	}



		//扉をタップすると
		void DoorAction(){

		//クリアのフラグが立っていないときはテンキーを表示させる
		if(ClearFlg == false){

				// Until the code is solved, a door tap opens the keypad screen through BM and
				// shows the keypad line. After that, it sends Flg and then DoorMove to the door.
				BM.UpScreen ("TenkeySS");
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st_tenkey_tap");
		//クリアのフラグが立っているときは次のステージへと情報を入れるメッセージを飛ぶ
		}else if (ClearFlg == true) {

				DoorObj.SendMessage ("Flg", true);
				DoorObj.SendMessage ("DoorMove");
			
		}
	}
	//クリアのステージからでるときフラグをおろす
	public void ItemUseFlgOff(string SpriteName){
		if (SpriteName == "st4_box_key") {
			BoxKeyUseFlg = false;

		}
	}

}
