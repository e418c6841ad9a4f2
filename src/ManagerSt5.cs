/*
 * Runs a stage whose door opens only after a code is entered on a keypad. Start shows an opening
 * dialogue that TalkChange advances over five lines, then closes. Digit keys append up to seven
 * digits, each shown as a cloned sprite in a row that slides left, ClearBtn removes the last
 * digit, and OkBtn runs Check, which accepts 3-5-9-1 and sets ClearFlg. Until ClearFlg is set a
 * door tap opens the keypad screen; afterwards it moves the door.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt5 : MonoBehaviour {

	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;
	public GameObject DoorObj;
	public GameObject UpscreenCloseBtnObj;
	private bool MermaidUseFlg = false;
	private int TalkCnt = 1;
	/// <summary>
	/// Count of digits entered so far (0 to 7); slot NumberCnt-1 of Number and NumberCheckCnt holds
	/// the newest digit.
	/// </summary>
	public int NumberCnt = 0;
	public tk2dSprite ClearBtnSprite;
	public GameObject[] NumberClone = new GameObject[10];
	public GameObject[] Number = new GameObject[10];
	/// <summary>
	/// Digits in entry order; Check reads the first four and requires NumberCnt to be exactly 4.
	/// </summary>
	private int[] NumberCheckCnt = new int[7];
	public tk2dSprite[] NumBtnSprite = new tk2dSprite[10];
	public tk2dSprite EnterBtnSprite;
	public tk2dSprite NumBerInputSprite;
	public tk2dSprite TenkeyLampSprite;
	/// <summary>
	/// Set only by a correct Check, and never cleared here, so the door stays usable afterwards.
	/// </summary>
	private bool ClearFlg = false;

	//BGM:なし

	void Start () {
		// Shows the first dialogue line with both characters, bubble on the left; TalkCnt already
		// starts at 1 to match it.
		BM.UpScreen("SerifuUp");
		CM.CharaFaceOn();
		CM.UrashimaBodyOn();
		CM.MermaidBodyOn();
		CM.SerifuTapBtnOn();
		CM.SerifuBgLeft();
		CM.CharaSerifuChange("st5_start_1");
		CM.UrashimaFaceChange("urasima_normal");
		CM.MermaidFaceChange("mermaid_normal");
	}//Start

	void UseItem(string SpriteName){

	}//UseItem

	/// <summary>
	/// Each name is matched independently against fixed strings; "Btn0" to "Btn9" pass their digit
	/// to BtnOnMouseDown.
	/// </summary>
	void GimmicAction(string GimmicName){

		if(GimmicName == "btn_serifutap"){
			TalkChange();
		}//if
		if(GimmicName == "MermaidBtn"){
			if(MermaidUseFlg == false){
				MermaidUseFlg = true;
			}//if
			else if(MermaidUseFlg == true){
				MermaidUseFlg = false;
			}//else if
		}//if
		if(GimmicName == "Door"){
			DoorAction();
		}//if
		if(GimmicName == "Btn0"){
			BtnOnMouseDown(0);
		}//if
		if(GimmicName == "Btn1"){
			BtnOnMouseDown(1);
		}//if
		if(GimmicName == "Btn2"){
			BtnOnMouseDown(2);
		}//if
		if(GimmicName == "Btn3"){
			BtnOnMouseDown(3);
		}//if
		if(GimmicName == "Btn4"){
			BtnOnMouseDown(4);
		}//if
		if(GimmicName == "Btn5"){
			BtnOnMouseDown(5);
		}//if
		if(GimmicName == "Btn6"){
			BtnOnMouseDown(6);
		}//if
		if(GimmicName == "Btn7"){
			BtnOnMouseDown(7);
		}//if
		if(GimmicName == "Btn8"){
			BtnOnMouseDown(8);
		}//if
		if(GimmicName == "Btn9"){
			BtnOnMouseDown(9);
		}//if
		if(GimmicName == "OkBtn"){
			StartCoroutine(Check());
		}//if
		if(GimmicName == "ClearBtn"){
			Clear();
		}//if

	}//GimmicAction

	/// <summary>
	/// Accepts a key only while NumberCnt is at most 6, so at most seven digits fit the seven-slot
	/// array. The new digit sits at x 110 and each earlier digit moves 30 left, so after three
	/// presses they lie at 50, 80 and 110.
	/// </summary>
	void BtnOnMouseDown(int KeyNumber){
		if(NumberCnt <= 6){
			NumberCnt++;	//テンキー入力回数
			Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");
			NumberCheckCnt[NumberCnt-1] = KeyNumber;	//押された数字を配列に格納
			Number[NumberCnt-1] = (GameObject)Instantiate(NumberClone[KeyNumber]);
			Number[NumberCnt-1].transform.parent = NumBerInputSprite.transform;
			Number[NumberCnt-1].transform.localPosition = new Vector3(110,0,-1);
			for(int a=0; a<NumberCnt-1; a++){
				Number[a].transform.localPosition = new Vector3(Number[a].transform.localPosition.x-30,Number[a].transform.localPosition.y,Number[a].transform.localPosition.z);
			}//for
		}//if
	}//BtnOnMouseDown

	/// <summary>
	/// Removes the newest digit and moves the rest 30 right, reversing one BtnOnMouseDown step;
	/// with no digits entered the first branch is skipped.
	/// </summary>
	void Clear(){
		if(NumberCnt > 0){
			Destroy(Number[NumberCnt-1]);
			NumberCheckCnt[NumberCnt-1] = 0;	//押された数字を配列から削除
			for(int a=0; a<NumberCnt-1; a++){
				Number[a].transform.localPosition = new Vector3(Number[a].transform.localPosition.x+30,Number[a].transform.localPosition.y,Number[a].transform.localPosition.z);
			}//for
			NumberCnt--;	//テンキー入力回数
		}//if
		if(NumberCnt == 0){
			Destroy(Number[NumberCnt]);
			NumberCheckCnt[NumberCnt] = 0;
		}//if
	}//Clear	※クリアを押したら、数字が一つづつなくなる

	/// <summary>
	/// Besides 3, 5, 9, 1 in the first four slots, NumberCnt must be 4, so extra digits after a
	/// correct prefix are rejected. On success every key stays disabled.
	/// </summary>
	IEnumerator Check(){
		if(NumberCheckCnt[0] == 3 && NumberCheckCnt[1] == 5 && NumberCheckCnt[2] == 9 && NumberCheckCnt[3] == 1 && NumberCnt == 4){
			Singleton<SoundManager>.Instance.PlaySE("正解");
			for(int i=0; i<NumBtnSprite.Length; i++){
				NumBtnSprite[i].collider.enabled = false;
			}//for
			ClearBtnSprite.collider.enabled = false;
			EnterBtnSprite.collider.enabled = false;
			CM.CharaSerifuChange("st_tenkey_clear");
			TenkeyLampSprite.SetSprite("tenkey_clear");
			ClearFlg = true;
		}//if
		else{
			Singleton<SoundManager>.Instance.PlaySE("不正解");
			for(int i=0; i<NumBtnSprite.Length; i++){
				NumBtnSprite[i].collider.enabled = false;
			}//for
			// A wrong entry wipes all stored digits and destroys the shown ones, so the player
			// re-enters the code from the start after the one-second lock.
			for(int i=0; i<NumberCheckCnt.Length; i++){
				NumberCheckCnt[i] = 0;
			}//for
			for(int i=0; i<NumberCnt; i++){
				Destroy(Number[i]);
			}//for
			NumberCnt = 0;
			ClearBtnSprite.collider.enabled = false;
			EnterBtnSprite.collider.enabled = false;
			CM.CharaSerifuChange("st_tenkey_notclear");
			TenkeyLampSprite.SetSprite("tenkey_notclear");
			yield return new WaitForSeconds(1);
			for(int i=0; i<NumBtnSprite.Length; i++){
				NumBtnSprite[i].collider.enabled = true;
			}//for
			ClearBtnSprite.collider.enabled = true;
			EnterBtnSprite.collider.enabled = true;
			TenkeyLampSprite.SetSprite("tenkey_off");
		}//else
	}//Check

	/// <summary>
	/// Before the code is solved a door tap opens the keypad screen with a hint line; afterwards
	/// the door receives "Flg" with true and then "DoorMove".
	/// </summary>
	void DoorAction(){
		if(ClearFlg == false){
			BM.UpScreen("TenkeySS");
			CM.CharaFaceOn();
			CM.SerifuBgRight();
			CM.CharaSerifuChange("st_tenkey_tap");
		}//if
		else if(ClearFlg == true){
			DoorObj.SendMessage("Flg",true);
			DoorObj.SendMessage("DoorMove");
		}//else if
	}//DoorAction

	/// <summary>
	/// Lines are keyed as "st5_start_" plus TalkCnt, with the bubble switching sides on each step.
	/// At 5 the tap button is turned off and the close button is shown, ending the dialogue.
	/// </summary>
	void TalkChange(){
		TalkCnt++;
		Singleton<SoundManager>.Instance.PlaySE("セリフ切り替えの音");
		if(TalkCnt == 2){
			CM.CharaSerifuChange("st5_start_"+TalkCnt);
			CM.SerifuBgRight();
		}//if
		if(TalkCnt == 3){
			CM.CharaSerifuChange("st5_start_"+TalkCnt);
			CM.SerifuBgLeft();
			CM.MermaidFaceChange("mermaid_komaru");
		}//if
		if(TalkCnt == 4){
			CM.CharaSerifuChange("st5_start_"+TalkCnt);
			CM.SerifuBgRight();
			CM.MermaidFaceChange("mermaid_normal");
		}//if
		if(TalkCnt == 5){
			CM.CharaSerifuChange("st5_start_"+TalkCnt);
			CM.SerifuBgLeft();
			CM.UrashimaFaceChange("urasima_smile");
			CM.SerifuTapBtnOff();
			UpscreenCloseBtnObj.SetActive(true);
		}//if
	}//TalkChange

	public void ItemUseFlgOff(string SpriteName){

	}//ItemUseFlgOff

}//ManagerSt5
