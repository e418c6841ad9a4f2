/*
 * Drives a stage that opens with a scripted dialogue and then works through item-and-gimmick
 * steps. UseItem arms a flag when the key, box key or yellow fish is selected, and GimmicAction
 * sends taps to handlers that act only when the matching flag is armed, then clear it and remove
 * the item from view. Opening the shelf door makes Item1Obj tappable, the box key opens the box to
 * show Item2Obj, and fixing the fish to the board reveals Item3Obj and the picture screen. The
 * door moves only when the key is used on it.
 */
using UnityEngine;

public class ManagerSt4 : MonoBehaviour {

	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;
	public GameObject DoorObj;
	public GameObject UpscreenCloseBtnObj;
	private bool MermaidUseFlg = false;
	private bool KeyUseFlg = false;
	private bool ShelfKeyUseFlg = false;
	private bool YellowFishUseFlg = false;
	/// <summary>
	/// Starts at 1 because Start already shows line "st4_start_1"; TalkChange increments it before
	/// choosing the next line.
	/// </summary>
	private int TalkCnt = 1;
	public GameObject Item1Obj;
	public GameObject Item2Obj;
	public tk2dSprite Box3Sprite;
	public GameObject FishBanObj;
	public GameObject YellowFishObj;
	public GameObject Item3Obj;
	public GameObject PictureSSObj;
	private bool ShelfDoorFlg = false;

	/// <summary>
	/// Opens the dialogue screen with both characters' bodies and neutral faces and shows the tap
	/// button that advances the talk.
	/// </summary>
	void Start () {
		BM.UpScreen("SerifuUp");
		CM.CharaFaceOn();
		CM.UrashimaBodyOn();
		CM.MermaidBodyOn();
		CM.SerifuTapBtnOn();
		CM.CharaSerifuChange("st4_start_1");
		CM.UrashimaFaceChange("urasima_normal");
		CM.MermaidFaceChange("mermaid_normal");
	}//Start
	
	/// <summary>
	/// Arming only records the selection; nothing changes in the scene until a gimmick tap reads
	/// the flag.
	/// </summary>
	void UseItem(string SpriteName){

		if(SpriteName == "st1_key"){
			if(KeyUseFlg == false){
				KeyUseFlg = true;
			}//if
			else if(KeyUseFlg == true){
				KeyUseFlg = false;
			}//else if ※使用中にもう一度押して非表示にしたとき。１度離した後、再度押してちゃんと使用できるように
		}//if

		//アイテム4
		if(SpriteName == "st4_box_key"){
			if(ShelfKeyUseFlg == false){
				ShelfKeyUseFlg = true;
			}//if
			else if(ShelfKeyUseFlg == true){
				ShelfKeyUseFlg = true;
			}//else if
		}//if

		//アイテム6
		if(SpriteName == "6_yellow_fish"){
			if(YellowFishUseFlg == false){
				YellowFishUseFlg = true;
			}//if
			else if(YellowFishUseFlg == true){
				YellowFishUseFlg = true;
			}//else if
		}//if
	}//UseItem

	/// <summary>
	/// Each name is matched independently against fixed strings; an unknown name does nothing.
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
			DoorOpen();
		}//if
		if(GimmicName == "3_Shelf_doorRight"){
			ShelfDoorAction();
		}//if
		if(GimmicName == "3_Box_close"){
			BoxAction();
		}//if
		if(GimmicName == "FishItaban"){
			FishItaSetAction();
		}//if
		if(GimmicName == "Item3"){
			PictureSSAction();
		}//if
		if(GimmicName == "PictureSS"){
			CM.CharaFaceOn();
			CM.SerifuBgRight();
			CM.CharaSerifuChange("st_memo");
		}//if

	}//GimmicAction

	/// <summary>
	/// Makes the picture tappable before opening its upper screen, so tapping it there reaches the
	/// "PictureSS" branch and shows the memo line again.
	/// </summary>
	void PictureSSAction(){
		PictureSSObj.collider.enabled = true;
		BM.UpScreen("PictureSS");
		CM.CharaFaceOn();
		CM.SerifuBgRight();
		CM.CharaSerifuChange("st_memo");
	}//PictureSSAction

	/// <summary>
	/// With the fish armed, the fish is used up, the board's collider is turned off so it cannot
	/// repeat, and the fish, Item3Obj and picture screen appear. Without it, a hint line is shown
	/// on the dialogue screen.
	/// </summary>
	void FishItaSetAction(){
		//魚があるかどうかチェック
		if(YellowFishUseFlg == true){
			//魚を板に貼り付け
			YellowFishUseFlg = false;
			IM.UseItemViewDisable("6_yellow_fish");
			FishBanObj.collider.enabled = false;
			YellowFishObj.renderer.enabled = true;
			Item3Obj.SetActive(true);
			PictureSSObj.SetActive(true);
		}//if
		else if(YellowFishUseFlg == false){
			BM.UpScreen("SerifuUp");
			CM.CharaFaceOn();
			CM.SerifuBgRight();
			CM.CharaSerifuChange("st4_fish_itaban_tap");
		}//else if
	}//FishItaSetAction

	/// <summary>
	/// Without the box key armed a tap does nothing; on use the box shows open and loses its
	/// collider so it is opened only once.
	/// </summary>
	void BoxAction(){
		if(ShelfKeyUseFlg == true){
			Singleton<SoundManager>.Instance.PlaySE("宝箱が開く音");
			ShelfKeyUseFlg = false;
			IM.UseItemViewDisable("st4_box_key");
			Box3Sprite.SetSprite("3_box_open");
			Box3Sprite.collider.enabled = false;
			Item2Obj.SetActive(true);
		}//if
	}//BoxAction

	/// <summary>
	/// Each tap toggles whether Item1Obj can be tapped, so the item is reachable only while the
	/// shelf door flag is true.
	/// </summary>
	void ShelfDoorAction(){
		if(ShelfDoorFlg == false){
			Item1Obj.collider.enabled = true;
			ShelfDoorFlg = true;
		}//if
		else if(ShelfDoorFlg == true){
			Item1Obj.collider.enabled = false;
			ShelfDoorFlg = false;
		}//else if
	}//ShelfDoorAction

	/// <summary>
	/// Using the key consumes it: the door is told to move, the flag is cleared and the key leaves
	/// the item view.
	/// </summary>
	void DoorOpen(){
		if(KeyUseFlg == true){
			DoorObj.SendMessage("Flg",true);
			DoorObj.SendMessage("DoorMove");
			KeyUseFlg = false;
			IM.UseItemViewDisable("st1_key");
		}//if
	}//DoorOpen

	void TalkChange(){
		TalkCnt++;
		Singleton<SoundManager>.Instance.PlaySE("セリフ切り替えの音");
		if(TalkCnt == 2){
			CM.CharaSerifuChange("st4_start_"+TalkCnt);
			CM.MermaidFaceChange("mermaid_komaru");
			CM.SerifuBgRight();
		}//if
		if(TalkCnt == 3){
			CM.CharaSerifuChange("st4_start_"+TalkCnt);
			CM.SerifuBgLeft();
			CM.UrashimaFaceChange("urasima_surprise");
			CM.SerifuTapBtnOff();
			UpscreenCloseBtnObj.SetActive(true);
		}//if
	}//TalkChange

	/// <summary>
	/// Clears the armed flag for the named item without any scene change; other names are ignored.
	/// </summary>
	public void ItemUseFlgOff(string SpriteName){
		if(SpriteName == "st1_key"){
			KeyUseFlg = false;
		}//if
		if(SpriteName == "st4_box_key"){
			ShelfKeyUseFlg = false;
		}//if
		if(SpriteName == "6_yellow_fish"){
			YellowFishUseFlg = false;
		}//if
	}//ItemUseFlgOff

}//ManagerSt4
