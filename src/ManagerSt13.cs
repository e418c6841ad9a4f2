/*
 * Runs a room whose door is locked by a keypad code. Start shows the opening dialogue, and
 * GimmicAction routes each tapped name to dialogue advance, digit entry, erase, submit, the memo
 * line or the door. BtnOnMouseDown and Clear keep three things in step: the digit values in
 * NumberCheckCnt, the spawned digit sprites in Number and the shared count NumberCnt. Check
 * accepts only 1, 9, 3, 6 and sets ClearFlg, after which DoorAction opens the door instead of
 * showing the keypad screen.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt13 : MonoBehaviour {

	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;
	
	public GameObject DoorObj;
	public GameObject UpscreenCloseBtnObj;

	private bool MermaidUseFlg = false;

	/// <summary>
	/// Digits currently entered, from 0 to 7; it is also the index of the next free slot in
	/// NumberCheckCnt and Number.
	/// </summary>
	public int NumberCnt = 0;

	public tk2dSprite ClearBtnSprite;
	public tk2dSprite EnterBtnSprite;
	public tk2dSprite NumBerInputSprite;
	public tk2dSprite TenkeyLampSprite;

	/// <summary>
	/// Set by a correct Check and read by DoorAction.
	/// </summary>
	private bool ClearFlg = false;

	/// <summary>
	/// NumberClone is indexed by digit value; Number holds the spawned clones in entry order.
	/// </summary>
	public GameObject[] NumberClone = new GameObject[10];
	public GameObject[] Number = new GameObject[10];

	private int[] NumberCheckCnt = new int[7];

	public tk2dSprite[] NumBtnSprite = new tk2dSprite[10];
	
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

		CM.CharaSerifuChange("st13_start_1");
		CM.UrashimaFaceChange("urasima_normal");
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
			// Runs as a coroutine so a wrong code can wait one second before the keys unlock.
			StartCoroutine(Check());
		}
		if(GimmicName == "ClearBtn"){
			Clear();
		}
		//　メモをタッチしたときのセリフ
		if(GimmicName == "MemoSS"){
			CM.CharaFaceOn();
			CM.SerifuBgRight();
			CM.CharaSerifuChange("st_memo");
		}
	}
	//==========================================================
	//　８バージョン
	//==========================================================
	void BtnOnMouseDown(int KeyNumber){
		// Up to seven digits are accepted; the eighth press is ignored.
		if(NumberCnt <= 6){
			NumberCnt++;		
			Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");
			
			NumberCheckCnt[NumberCnt-1] = KeyNumber;
			
			Number[NumberCnt-1] = (GameObject)Instantiate(NumberClone[KeyNumber]);
			//　数字のSpriteを生成する
			Number[NumberCnt-1].transform.parent = NumBerInputSprite.transform;
			Number[NumberCnt-1].transform.localPosition = new Vector3(110,0,-1);
					
			// Older digits move 30 left so the newest stays at x 110; two digits sit at 80 and
			// 110.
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
		// Erases only the newest digit and moves the others back 30 to the right.
		if(NumberCnt > 0){
			Destroy(Number[NumberCnt-1]);
			NumberCheckCnt[NumberCnt-1] = 0;
			for(int i = 0; i < NumberCnt-1;i++){
				Number[i].transform.localPosition = new Vector3(Number[i].transform.localPosition.x + 30 ,
				Number[i].transform.localPosition.y,Number[i].transform.localPosition.z);
			}
			--NumberCnt;
		}
		// Reached whenever the count is zero here, even when nothing was entered; it destroys
		// whatever Number[0] holds.
		if(NumberCnt == 0){//　要素が一つの場合
			Destroy(Number[NumberCnt]);
			NumberCheckCnt[NumberCnt] = 0;
		}
	}
	//==========================================================
	//　８バージョン
	//==========================================================
	IEnumerator Check(){
		// Needs exactly four digits, 1, 9, 3, 6 in order; a longer entry fails even with a
		// matching start.
		if(NumberCheckCnt[0] == 1 && NumberCheckCnt[1] == 9 && NumberCheckCnt[2] == 3 && NumberCheckCnt[3] == 6 && NumberCnt == 4){
			//　あっていたら
			for(int i=0;i<NumBtnSprite.Length;i++){
				// Success leaves every key locked and the digits shown; with no yield the
				// coroutine ends immediately.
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
				// Keys lock before the reset so no digit can be entered during the pause.
				NumBtnSprite[i].collider.enabled = false;
			}		
			for(int i=0;i<NumberCheckCnt.Length;i++){				
				NumberCheckCnt[i] = 0;
			}
			for(int i = 0;i < NumberCnt;i++){
				Destroy(Number[i]);
			}	
			NumberCnt = 0;
			//　消去、決定、のボタンを押せなくする
			ClearBtnSprite.collider.enabled = false;
			EnterBtnSprite.collider.enabled = false;
			
			CM.CharaSerifuChange("st_tenkey_notclear");
			TenkeyLampSprite.SetSprite("tenkey_notclear");
			// After one second the keypad unlocks and the lamp switches to its off sprite.
			yield return new WaitForSeconds(1f);	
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
		// Until the code is solved, a door tap shows the keypad screen with a prompt; afterwards
		// it sends Flg with true, then DoorMove.
		if(!ClearFlg){
			BM.UpScreen("TenkeySS");
			CM.CharaFaceOn();
			CM.SerifuBgRight();
			CM.CharaSerifuChange("st_tenkey_tap");
		}else if(ClearFlg){
			DoorObj.SendMessage("Flg",true);
			DoorObj.SendMessage("DoorMove");
		}	
	}
	//=================================================
	//　セリフ送り処理
	//=================================================
	void TalkChange(){	
		// Step 2 changes the mermaid's face and moves the bubble right; step 3 moves it left,
		// hides the tap button and shows the close button.
		TalkCnt++;
		Singleton<SoundManager>.Instance.PlaySE("セリフ切り替えの音");
		//===============================================
		//　戦国バージョン
		//===============================================
		if(TalkCnt == 2){
			CM.CharaSerifuChange("st13_start_" + TalkCnt);
			CM.MermaidFaceChange("mermaid_komaru");
			CM.SerifuBgRight();
		}
		if(TalkCnt == 3){
			CM.CharaSerifuChange("st13_start_" + TalkCnt);
			CM.SerifuBgLeft();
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
