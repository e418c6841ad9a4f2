/*
 * Runs one room's keypad door puzzle. Start opens the dialogue, and GimmicAction then routes each
 * tapped object name to one of these actions: advance the dialogue, toggle a memo, enter a digit,
 * erase, submit, or use the door. BtnOnMouseDown stores each digit twice: its value goes in
 * NumberCheckCnt and its spawned sprite goes in Number. NumberCnt is the count shared by both
 * arrays, and Clear and Check must keep all three in step. Check accepts only 3, 1, 0, 0 and then
 * sets ClearFlg. DoorAction reads ClearFlg to choose between showing the keypad screen and opening
 * the door.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt11 : MonoBehaviour {

	/// <summary>
	/// BM switches the upper screen and CM drives character faces, bodies and dialogue lines.
	/// </summary>
	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;
	
	/// <summary>
	/// DoorObj receives the Flg and DoorMove messages once the code is accepted;
	/// UpscreenCloseBtnObj is shown when the opening dialogue ends.
	/// </summary>
	public GameObject DoorObj;
	public GameObject UpscreenCloseBtnObj;

	/// <summary>
	/// Flipped on each MermaidBtn tap.
	/// </summary>
	private bool MermaidUseFlg = false;

	/// <summary>
	/// Number of digits currently entered, from 0 to 7; it is also the next free slot in
	/// NumberCheckCnt and Number.
	/// </summary>
	public int NumberCnt = 0;

	public tk2dSprite ClearBtnSprite;
	public tk2dSprite EnterBtnSprite;
	public tk2dSprite NumBerInputSprite;
	public tk2dSprite TenkeyLampSprite;

	/// <summary>
	/// Set by a correct Check; after that a door tap opens the door instead of the keypad screen.
	/// </summary>
	private bool ClearFlg = false;

	/// <summary>
	/// NumberClone holds one template per key, indexed by the digit itself; Number holds the clones
	/// shown for the entered digits, in entry order.
	/// </summary>
	public GameObject[] NumberClone = new GameObject[10];
	public GameObject[] Number = new GameObject[10];

	/// <summary>
	/// Entered digit values in entry order; its seven slots match the seven digits BtnOnMouseDown
	/// accepts.
	/// </summary>
	private int[] NumberCheckCnt = new int[7];

	public tk2dSprite[] NumBtnSprite = new tk2dSprite[10];


	/// <summary>
	/// The two memo objects toggled by MemoSS1Action and MemoSS2Action, so at least two entries are
	/// needed.
	/// </summary>
	public GameObject[] MemoSSObj;
	
	//============================================
	//　スタート関数
	//============================================
	private int TalkCnt = 1;

	void Start(){

		BM.UpScreen("SerifuUp");
		CM.CharaFaceOn();
		CM.UrashimaBodyOn();
		CM.MermaidBodyOn();
		CM.SerifuTapBtnOn();
		CM.SerifuBgLeft();

		CM.CharaSerifuChange("st11_start_1");
		CM.UrashimaFaceChange("urasima_komaru");
		CM.MermaidFaceChange("mermaid_normal");
	}
	//==============================================
	//　使用するアイテムを選択
	//==============================================
	void UseItem(string SpriteName){
	}
	//==============================================
	//　ピックできるギミックを選択
	//==============================================
	void GimmicAction(string GimmicName){
		//　セリフ送りボタン
		if(GimmicName == "btn_serifutap"){
			TalkChange();//　上のボタンを非表示にする
		}
		//　人魚のニセタマテバコをタッチ
		if(GimmicName == "MermaidBtn"){
			if(!MermaidUseFlg)
				MermaidUseFlg = true;
			else if(MermaidUseFlg)
				MermaidUseFlg = false;
		}
		//　ドアをタップ
		if(GimmicName == "Door"){
			DoorAction();
		}
		//　0~9のテンキー
		//==========================================================
		//　８バージョン
		//==========================================================
		//　0~9のテンキー
		if(GimmicName == "Btn0"){
			// Each key name maps to its own digit, so Btn0 enters 0 and Btn9 enters 9.
			BtnOnMouseDown(0);
		}
		if(GimmicName == "Btn1"){
			BtnOnMouseDown(1);
		}
		if(GimmicName == "Btn2"){
			BtnOnMouseDown(2);
		}
		if(GimmicName == "Btn3"){
			BtnOnMouseDown(3);
		}
		if(GimmicName == "Btn4"){
			BtnOnMouseDown(4);
		}
		if(GimmicName == "Btn5"){
			BtnOnMouseDown(5);
		}
		if(GimmicName == "Btn6"){
			BtnOnMouseDown(6);
		}
		if(GimmicName == "Btn7"){
			BtnOnMouseDown(7);
		}
		if(GimmicName == "Btn8"){
			BtnOnMouseDown(8);
		}
		if(GimmicName == "Btn9"){
			BtnOnMouseDown(9);
		}		
		//　決定ボタンと消去ボタン
		if(GimmicName == "OkBtn"){
			// Check runs as a coroutine because a wrong code pauses for one second before the
			// keypad is re-enabled.
			StartCoroutine(Check());
		}
		if(GimmicName == "ClearBtn"){
			Clear();
		}
		if(GimmicName == "4_Dansa_doorLeft_Right"){
			// These two object names toggle the memos; each tap flips a memo's visibility.
			MemoSS1Action();
		}
		if(GimmicName == "3_Kakejiku"){
			MemoSS2Action();
		}
		//　メモをタッチしたときのセリフ
		if(GimmicName == "MemoSS1"){
			CM.CharaFaceOn();
			CM.SerifuBgRight();
			CM.CharaSerifuChange("st_memo");
		}
		if(GimmicName == "MemoSS2"){
			CM.CharaFaceOn();
			CM.SerifuBgRight();
			CM.CharaSerifuChange("st_memo");
		}
	}

	//==========================================================
	//　８バージョン
	//==========================================================
	private bool[] MemoSSFlg = new bool[2];

	/// <summary>
	/// Shows the first memo on one tap and hides it on the next; MemoSSFlg[0] holds the state this
	/// method last set.
	/// </summary>
	void MemoSS1Action(){
		if(!MemoSSFlg[0]){
			MemoSSObj[0].SetActive(true);
			MemoSSFlg[0] = true;
		}else if(MemoSSFlg[0]){
			MemoSSObj[0].SetActive(false);
			MemoSSFlg[0] = false;
		}
	}	
	void MemoSS2Action(){
		if(!MemoSSFlg[1]){
			MemoSSObj[1].SetActive(true);
			MemoSSFlg[1] = true;
		}else if(MemoSSFlg[1]){
			MemoSSObj[1].SetActive(false);
			MemoSSFlg[1] = false;
		}
	}
	//==========================================================
	//　８バージョン
	//==========================================================
	void BtnOnMouseDown(int KeyNumber){
		// A digit is accepted only while fewer than seven are entered, so the count stops at 7.
		if(NumberCnt <= 6){
			NumberCnt++;		
			Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");
			
			NumberCheckCnt[NumberCnt-1] = KeyNumber;
			
			// The clone is parented to the input display and placed at x 110, the rightmost slot.
			Number[NumberCnt-1] = (GameObject)Instantiate(NumberClone[KeyNumber]);
			//　数字のSpriteを生成する
			Number[NumberCnt-1].transform.parent = NumBerInputSprite.transform;
			Number[NumberCnt-1].transform.localPosition = new Vector3(110,0,-1);
					
			// Earlier digits shift 30 to the left, so the newest digit always sits at 110; after
			// three keys the digits sit at 50, 80 and 110.
			for(int i = 0; i < NumberCnt-1;i++){
				Number[i].transform.localPosition = new Vector3(Number[i].transform.localPosition.x - 30 ,
				Number[i].transform.localPosition.y,Number[i].transform.localPosition.z);//　数字の移動
			}
		}
	}
	//==========================================================
	//　８バージョン
	//==========================================================
	void Clear(){
		// Removes the newest digit and shifts the rest 30 to the right, undoing one key press;
		// digits at 50, 80 and 110 become 80 and 110.
		if(NumberCnt > 0){
			Destroy(Number[NumberCnt-1]);
			NumberCheckCnt[NumberCnt-1] = 0;
			for(int i = 0; i < NumberCnt-1;i++){
				Number[i].transform.localPosition = new Vector3(Number[i].transform.localPosition.x + 30 ,
				Number[i].transform.localPosition.y,Number[i].transform.localPosition.z);
			}
			--NumberCnt;
		}
		// Runs whenever the count is zero at this point, including when Clear is pressed with
		// nothing entered; it destroys whatever Number[0] holds and zeroes the first stored digit.
		if(NumberCnt == 0){//　要素が一つの場合
			Destroy(Number[NumberCnt]);
			NumberCheckCnt[NumberCnt] = 0;
		}
	}
	//==========================================================
	//　８バージョン
	//==========================================================
	IEnumerator Check(){
		// Accepted only when exactly four digits were entered, in the order 3, 1, 0, 0; a fifth
		// digit fails even if the first four match.
		if(NumberCheckCnt[0] == 3 && NumberCheckCnt[1] == 1 && NumberCheckCnt[2] == 0 && NumberCheckCnt[3] == 0 && NumberCnt == 4){
			//　あっていたら
			for(int i=0;i<NumBtnSprite.Length;i++){
				// On success the keys stay locked and the entered digits stay on display; this
				// branch never yields, so the coroutine ends at once.
				NumBtnSprite[i].collider.enabled = false;
			}
			//　消去、決定、のボタンを押せなくする
			ClearBtnSprite.collider.enabled = false;
			EnterBtnSprite.collider.enabled = false;
			CM.CharaSerifuChange("st_tenkey_clear");
			TenkeyLampSprite.SetSprite("tenkey_clear");
			ClearFlg = true;
			Singleton<SoundManager>.Instance.PlaySE("正解");
		}else{
			Singleton<SoundManager>.Instance.PlaySE("不正解");
			//　間違えていたら
			//　入力された数字が表示されているものを削除する
			//　スプライトもリセット
			for(int i=0;i<NumBtnSprite.Length;i++){
				NumBtnSprite[i].collider.enabled = false;
			}		
			for(int i=0;i<NumberCheckCnt.Length;i++){				
				NumberCheckCnt[i] = 0;
			}
			// The values, the sprites and the count are all reset, so the next attempt starts from
			// an empty display.
			for(int i = 0;i < NumberCnt;i++){
				Destroy(Number[i]);
			}	
			NumberCnt = 0;
			//　消去、決定、のボタンを押せなくする
			ClearBtnSprite.collider.enabled = false;
			EnterBtnSprite.collider.enabled = false;
			
			CM.CharaSerifuChange("st_tenkey_notclear");
			TenkeyLampSprite.SetSprite("tenkey_notclear");
			yield return new WaitForSeconds(1f);	
			// After the wait, the keys and the two buttons accept presses again and the lamp
			// returns to its off sprite.
			for(int i=0;i<NumBtnSprite.Length;i++){
				NumBtnSprite[i].collider.enabled = true;
			}
			ClearBtnSprite.collider.enabled = true;
			EnterBtnSprite.collider.enabled = true;		
			TenkeyLampSprite.SetSprite("tenkey_off");
		}

	}
	//==========================================================
	//　８バージョン
	//==========================================================
	void DoorAction(){
		if(!ClearFlg){
			BM.UpScreen("TenkeySS");
			CM.CharaFaceOn();
			CM.SerifuBgRight();
			CM.CharaSerifuChange("st_tenkey_tap");
		}else if(ClearFlg){
			// Flg with true is sent before DoorMove, in that order.
			DoorObj.SendMessage("Flg",true);
			DoorObj.SendMessage("DoorMove");
		}	
	}
	//=================================================
	//　セリフ送り処理
	//=================================================
	void TalkChange(){	
		// Only step 2 changes anything beyond the sound: it shows line st11_start_2, hides the tap
		// button and reveals the close button.
		TalkCnt++;
		Singleton<SoundManager>.Instance.PlaySE("セリフ切り替えの音");
		//===============================================
		//　戦国バージョン
		//===============================================
		if(TalkCnt == 2){
			CM.CharaSerifuChange("st11_start_" + TalkCnt);
			CM.SerifuBgRight();
			CM.SerifuTapBtnOff();
			UpscreenCloseBtnObj.SetActive(true);
		}		
	}
	//============================================
	//　アイテム仕様解除
	//============================================
	public void ItemUseFlgOff(string SpriteName){
	}
}
