/*
 * Runs one puzzle stage through two message handlers: UseItem records which held item is selected,
 * and GimmicAction maps a tapped object's name to an action. Selecting the key arms KeyUseFlg, and
 * a later Door tap spends it to send the door its move messages. Btn1 and Btn2 feed a nine-press
 * sequence lock; solving it opens a box, shows the memo and sets BinFlg. Update then watches the
 * accelerometer and reveals the item once the device is tilted. The two alpha coroutines fade a
 * sprite out or in over time.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt24 : MonoBehaviour {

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

	//メモ
	public GameObject		MemoObj;

	//7_1_Box3_R扉
	public tk2dSprite Box3Sprite;

	//あってる押したボタンのスプライトを切り替える
	public tk2dSprite[] BoxBtnSprite;

	//ライトのスプライトを切り替える
	public tk2dSprite BoxLampSprite;

	//あってる数を数える
	private int BoxCntUp=0;
	//配列の数を数える
	private int[] BoxBtnCnt = new int[9];

	//宝箱の中身のフラグ
	private bool BinFlg = false;

	//宝箱
	public GameObject[] BinObj;

	//ライト
	public GameObject LightObj;

	//手榴弾
	public GameObject Item1Obj;

	// Use this for initialization
	void Start () {

	
		}

	/// <summary>
	/// Polls every frame instead of waiting for an event, so the reveal fires on the first frame
	/// the tilt passes the threshold.
	/// </summary>
	void Update(){
		//宝箱の中にあるフラグがたっているときに画面の傾きが入力されると発光し、宝箱が開いて手榴弾が出現する
		if (BinFlg == true && BM.StagetState == Constans.Stage.Bg3) {
			// A reading above 0.8 on the y axis is a strong tilt along that axis.
			float yAccel = Input.acceleration.y;
			if (yAccel > 0.8f) {
				// The flag is cleared first so that later frames with the device still tilted do
				// not repeat the reveal.
				BinFlg = false;
			
				LightObj.renderer.enabled = false;
				// BinObj holds two states of the box: index 0 is hidden and index 1 is shown, so
				// both entries must be assigned.
				BinObj[0].SetActive (false);
				BinObj[1].SetActive (true);
				Item1Obj.SetActive (true);
				}
			}
		}

	//アイテム使用メッセージ
	void UseItem(string SpriteName){

		//クリアフラグがたっていないとき
		if (SpriteName == "st1_key") {
			// Each key selection flips the flag, so selecting the key twice disarms it again;
			// DoorOpen acts only while the flag is true.
			if (KeyUseFlg == false) {

				KeyUseFlg = true;

			} else if (KeyUseFlg == true) {
				KeyUseFlg = false;

			}

		}
	}

	//ギミック稼働メッセージ
	void GimmicAction(string GimmicName){

		if (GimmicName == "Door") {
			DoorOpen ();
		}

		//ボタンが押された時それぞれの番号を入れる
		if (GimmicName == "Btn1") {
			// Each press runs as its own coroutine so the failure pause does not block this
			// handler; 1 and 2 are the values the sequence check compares against.
			StartCoroutine(BoxBtnAction (1));
		}
		if (GimmicName == "Btn2") {
			StartCoroutine(BoxBtnAction (2));
		}

		//テンキーの画面から直接戻る時吹き出し「開けるまで時間が掛かった」とセリフがでる。
		if (GimmicName == "3_Box_close") {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange("st_o_tenkey_tap");
		}

		//ひつじの紙をUpさせたとき「日記、いや、暗号もあるかな・・・」とセリフがでる。
		if (GimmicName == "MemoSS") {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange("st_o_memo");
		}

	}


	//パスワードのテンキー操作
	IEnumerator BoxBtnAction(int Num){
		//ボタンを押した数を入れる
		BoxCntUp++;

		// BoxCntUp is raised before the value is stored, so the press count is also the 1-based
		// slot. The accepted order is Btn2, Btn2, Btn1 four times, then Btn2 three times. Each
		// press is checked only against its own slot, so a wrong press fails at once.
		Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");
		//ボタンを押した数を配列にいれる
		BoxBtnCnt[BoxCntUp-1] = Num;
		//一回目の配列が正解でないときボタンを押した数、配列に入れられた数をクリアする
		if (BoxCntUp == 1 && BoxBtnCnt[0] != 2) {

			//ボタン押した数を入れる配列を0クリア
			for (int i = 0; i < BoxBtnCnt.Length; i++) {
				BoxBtnCnt [i] = 0;
			}

			//ボタンの当たり判定除去
			for(int i=0; i < BoxBtnSprite.Length; i++){
				// The colliders stay off during the pause so that no press can run while the
				// failure lamp shows.
				BoxBtnSprite[i].collider.enabled=false;
			}

			//テンキーのライトの色を変える
			BoxLampSprite.SetSprite("tenkey_notclear");

			//SSボタンを押した数を0クリア
			BoxCntUp = 0;

			// BoxCntUp is already 0 at this point, so every later count check in this call fails.
			// For example, pressing Btn1 first stores 1 in slot 0 and runs this block, and the
			// next press starts again at slot 0.
			yield return new WaitForSeconds(0.5f);

			//テンキーのライトの色を初めの色に戻す
			BoxLampSprite.SetSprite("tenkey_off");

			CM.CharaSerifuChange ("st_tenkey_notclear");

			//ボタンの当たり判定有効
			for(int i=0; i < BoxBtnSprite.Length; i++){
				BoxBtnSprite[i].collider.enabled=true;
			}

		}

		//二回目の配列が正解でないときボタンを押した数、配列に入れられた数をクリアする
		if (BoxCntUp == 2 && BoxBtnCnt[1] != 2) {

			//ボタン押した数を入れる配列を0クリア
			for (int i = 0; i < BoxBtnCnt.Length; i++) {
				BoxBtnCnt [i] = 0;
			}


			//ボタンの当たり判定除去
			for(int i=0; i < BoxBtnSprite.Length; i++){
				BoxBtnSprite[i].collider.enabled=false;
			}

			//テンキーのライトの色を変える
			BoxLampSprite.SetSprite("tenkey_notclear");
			//SSボタンを押した数を0クリア
			BoxCntUp = 0;

			yield return new WaitForSeconds(0.5f);

			//テンキーのライトの色を初めの色に戻す
			BoxLampSprite.SetSprite("tenkey_off");

			CM.CharaSerifuChange ("st_tenkey_notclear");

			//ボタンの当たり判定有効
			for(int i=0; i < BoxBtnSprite.Length; i++){
				BoxBtnSprite[i].collider.enabled=true;
			}
		}

		//三回目の配列が正解でないときボタンを押した数、配列に入れられた数をクリアする
		if (BoxCntUp == 3 && BoxBtnCnt[2] != 1) {

			//ボタン押した数を入れる配列を0クリア
			for (int i = 0; i < BoxBtnCnt.Length; i++) {
				BoxBtnCnt [i] = 0;
			}


			//ボタンの当たり判定除去
			for(int i=0; i < BoxBtnSprite.Length; i++){
				BoxBtnSprite[i].collider.enabled=false;
			}

			//テンキーのライトの色を変える
			BoxLampSprite.SetSprite("tenkey_notclear");
			//SSボタンを押した数を0クリア
			BoxCntUp = 0;

			yield return new WaitForSeconds(0.5f);

			//テンキーのライトの色を初めの色に戻す
			BoxLampSprite.SetSprite("tenkey_off");

			CM.CharaSerifuChange ("st_tenkey_notclear");

			//ボタンの当たり判定有効
			for(int i=0; i < BoxBtnSprite.Length; i++){
				BoxBtnSprite[i].collider.enabled=true;
			}
		}

		//四回目の配列が正解でないときボタンを押した数、配列に入れられた数をクリアする
		if (BoxCntUp == 4 && BoxBtnCnt[3] != 1) {

			//ボタン押した数を入れる配列を0クリア
			for (int i = 0; i < BoxBtnCnt.Length; i++) {
				BoxBtnCnt [i] = 0;
			}


			//ボタンの当たり判定除去
			for(int i=0; i < BoxBtnSprite.Length; i++){
				BoxBtnSprite[i].collider.enabled=false;
			}

			//テンキーのライトの色を変える
			BoxLampSprite.SetSprite("tenkey_notclear");
			//SSボタンを押した数を0クリア
			BoxCntUp = 0;

			yield return new WaitForSeconds(0.5f);

			//テンキーのライトの色を初めの色に戻す
			BoxLampSprite.SetSprite("tenkey_off");

			CM.CharaSerifuChange ("st_tenkey_notclear");

			//ボタンの当たり判定有効
			for(int i=0; i < BoxBtnSprite.Length; i++){
				BoxBtnSprite[i].collider.enabled=true;
			}
		}

		//五回目の配列が正解でないときボタンを押した数、配列に入れられた数をクリアする
		if (BoxCntUp == 5 && BoxBtnCnt[4] != 1) {

			//ボタン押した数を入れる配列を0クリア
			for (int i = 0; i < BoxBtnCnt.Length; i++) {
				BoxBtnCnt [i] = 0;
			}


			//ボタンの当たり判定除去
			for(int i=0; i < BoxBtnSprite.Length; i++){
				BoxBtnSprite[i].collider.enabled=false;
			}

			//テンキーのライトの色を変える
			BoxLampSprite.SetSprite("tenkey_notclear");

			//SSボタンを押した数を0クリア
			BoxCntUp = 0;

			yield return new WaitForSeconds(0.5f);

			//テンキーのライトの色を初めの色に戻す
			BoxLampSprite.SetSprite("tenkey_off");

			CM.CharaSerifuChange ("st_tenkey_notclear");

			//ボタンの当たり判定有効
			for(int i=0; i < BoxBtnSprite.Length; i++){
				BoxBtnSprite[i].collider.enabled=true;
			}
		}

		//六回目の配列が正解でないときボタンを押した数、配列に入れられた数をクリアする
		if (BoxCntUp == 6 && BoxBtnCnt[5] != 1) {

			//ボタン押した数を入れる配列を0クリア
			for (int i = 0; i < BoxBtnCnt.Length; i++) {
				BoxBtnCnt [i] = 0;
			}


			//ボタンの当たり判定除去
			for(int i=0; i < BoxBtnSprite.Length; i++){
				BoxBtnSprite[i].collider.enabled=false;
			}

			//テンキーのライトの色を変える
			BoxLampSprite.SetSprite("tenkey_notclear");
			//SSボタンを押した数を0クリア
			BoxCntUp = 0;

			yield return new WaitForSeconds(0.5f);

			//テンキーのライトの色を初めの色に戻す
			BoxLampSprite.SetSprite("tenkey_off");

			CM.CharaSerifuChange ("st_tenkey_notclear");

			//ボタンの当たり判定有効
			for(int i=0; i < BoxBtnSprite.Length; i++){
				BoxBtnSprite[i].collider.enabled=true;
			}
		}

		//七回目の配列が正解でないときボタンを押した数、配列に入れられた数をクリアする
		if (BoxCntUp == 7 && BoxBtnCnt[6] != 2) {
			BoxCntUp = 0;
			//ボタン押した数を入れる配列を0クリア
			for (int i = 0; i < BoxBtnCnt.Length; i++) {
				BoxBtnCnt [i] = 0;
			}
		}

		//八回目の配列が正解でないときボタンを押した数、配列に入れられた数をクリアする
		if (BoxCntUp == 8 && BoxBtnCnt[7] != 2) {

			//ボタン押した数を入れる配列を0クリア
			for (int i = 0; i < BoxBtnCnt.Length; i++) {
				BoxBtnCnt [i] = 0;
			}


			//ボタンの当たり判定除去
			for(int i=0; i < BoxBtnSprite.Length; i++){
				BoxBtnSprite[i].collider.enabled=false;
			}
			//テンキーのライトの色を変える
			BoxLampSprite.SetSprite("tenkey_notclear");

			//SSボタンを押した数を0クリア
			BoxCntUp = 0;

			yield return new WaitForSeconds(0.5f);

			//テンキーのライトの色を初めの色に戻す
			BoxLampSprite.SetSprite("tenkey_off");

			CM.CharaSerifuChange ("st_tenkey_notclear");

			//ボタンの当たり判定有効
			for(int i=0; i < BoxBtnSprite.Length; i++){
				BoxBtnSprite[i].collider.enabled=true;
			}
		}

		//九回目の配列が正解でないときボタンを押した数、配列に入れられた数をクリアする
		if (BoxCntUp == 9 && BoxBtnCnt[8] != 2) {

			//ボタン押した数を入れる配列を0クリア
			for (int i = 0; i < BoxBtnCnt.Length; i++) {
				BoxBtnCnt [i] = 0;
			}
			//ボタンの当たり判定除去
			for(int i=0; i < BoxBtnSprite.Length; i++){
				BoxBtnSprite[i].collider.enabled=false;
			}

			//テンキーのライトの色を変える
			BoxLampSprite.SetSprite("tenkey_notclear");

			//SSボタンを押した数を0クリア
			BoxCntUp = 0;

			yield return new WaitForSeconds(0.5f);

			//テンキーのライトの色を初めの色に戻す
			BoxLampSprite.SetSprite("tenkey_off");

			CM.CharaSerifuChange ("st_tenkey_notclear");

			//ボタンの当たり判定有効
			for(int i=0; i < BoxBtnSprite.Length; i++){
				BoxBtnSprite[i].collider.enabled=true;
			}
		}

		//正解の配列に入っているとき正解判定へ飛ぶ
		if (BoxCntUp == 9 && BoxBtnCnt[0] == 2 && BoxBtnCnt[1] == 2 && BoxBtnCnt[2] == 1 && BoxBtnCnt[3] == 1 && BoxBtnCnt[4] == 1 && BoxBtnCnt[5] == 1 && BoxBtnCnt[6] == 2 && BoxBtnCnt[7] == 2 && BoxBtnCnt[8] == 2) {

			// Each wrong press resets the count, so reaching nine presses with this pattern means
			// nine correct presses in a row.
			Singleton<SoundManager>.Instance.PlaySE("正解");
			//ボタンの当たり判定除去
			for(int i=0; i < BoxBtnSprite.Length; i++){
				// The buttons stay disabled after success, which also keeps BoxCntUp from passing
				// 9.
				BoxBtnSprite[i].collider.enabled=false;
			}



			//メモが出現
			MemoObj.SetActive(true);

			//宝箱空
			Box3Sprite.SetSprite("st16_box_open");

			//宝箱の当たり判定除去
			Box3Sprite.collider.enabled=false;

			//宝箱の中にあるフラグをたてる
			BinFlg = true;

			//テンキーのライトの色を変える
			BoxLampSprite.SetSprite("tenkey_clear");
			// Setting BinFlg above lets Update open the box when the device is tilted, but only
			// while BM.StagetState is Bg3.
			CM.CharaSerifuChange ("st_o_tenkey_clear");

		}

	}
	//扉が開いたときの処理
	void DoorOpen(){
		//アイテムの使用フラグがたっていたら次のステージへと移行するスクリプトへ飛ぶ。
		if(KeyUseFlg==true){
				// SendMessage runs Flg before DoorMove, so the door already has its flag set when
				// it is asked to move.
				DoorObj.SendMessage ("Flg",true);
				DoorObj.SendMessage ("DoorMove");

			//次のステージに行けるのでフラグを元に戻す
				KeyUseFlg=false;
			IM.UseItemViewDisable ("st1_key");
		}	
	}

	//クリアのステージからでるときフラグをおろす
	public void ItemUseFlgOff(string SpriteName){
		// Unlike UseItem, which toggles the flag, this always clears the key flag.
		if (SpriteName == "st1_key") {
			KeyUseFlg = false;
	
		}
	}

	/// <summary>
	/// Fades the sprite out while keeping its RGB. aTime grows by half of each frame's time, so the
	/// loop lasts about twice sec in seconds, and alpha is sec minus aTime. With sec 1 and
	/// 0.02-second frames, aTime rises by 0.01 per frame and alpha goes 0.99, 0.98 and so on, down
	/// to about 0 after 100 frames. A sec above 1 starts alpha above 1. cb, when it is not null,
	/// runs after the loop, and then one more frame passes.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime = 0;
		
		while (aTime < sec)
		{
			aTime += Time.deltaTime / 2;
			
			sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,sec - aTime);
			
			yield return 0;
		}
		
		if (cb != null) {
			cb ();
		}
		
		yield return 0;
	}
	
	/// <summary>
	/// Fades in the same way, but alpha is aTime divided by sec, so it climbs to 1 over about twice
	/// sec seconds for any positive sec. For example, sec 0.5 with 0.02-second frames gives 0.02,
	/// 0.04 and so on, reaching 1 after 50 frames. With sec 0 the loop never runs, so alpha is left
	/// unchanged and cb runs at once.
	/// </summary>
	public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime = 0;
		
		while (aTime < sec)
		{
			aTime += Time.deltaTime / 2;
			
			sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,aTime/sec);
			
			yield return 0;
		}
		
		if (cb != null) {
			cb ();
		}
		yield return 0;
	}
}
