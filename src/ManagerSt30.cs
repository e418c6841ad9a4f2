/*
 * Runs the puzzles of one stage: GimmicAction takes a tapped object's name and routes it to a
 * handler, while UseItem and ItemUseFlgOff arm or disarm one of three star items. Tapping a grey
 * slot while a star is armed places that star, records its name and raises StarCnt, and once three
 * are placed the dynamite OK button is enabled. DynamiteCheck accepts only pink, yellow, black in
 * slot order; a correct order enables the switch, and RockBreakAction then sets ClearFlg, which
 * DoorAction requires before the door moves. A separate four-wheel keypad opens a box and shows
 * Item3Obj when set to 9-1-1-1.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt30 : MonoBehaviour {

	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;
	public GameObject DoorObj;
	public GameObject UpscreenCloseBtnObj;
	/// <summary>
	/// Name of the star placed in each of the three slots, in slot order, compared against the
	/// solution by DynamiteCheck.
	/// </summary>
	public string[] StarNameStr = new string[3];
	public tk2dSprite[] StarBtnSprite;
	public tk2dSprite[] StarSprite;
	/// <summary>
	/// Number of placements since the last wrong answer; DynamiteOkBtnCheck needs exactly 3 before
	/// it enables the OK button.
	/// </summary>
	private int StarCnt = 0;
	public tk2dSprite DynamiteOkBtnSprite;
	public tk2dSprite DynamiteLampSprite;
	/// <summary>
	/// Set only when the rock-break animation finishes, and read by DoorAction, so the door cannot
	/// move before the switch is used.
	/// </summary>
	private bool ClearFlg = false;
	public GameObject DynamiteSSObj;
	public tk2dSprite DynamiteTenkeySSSprite;
	public tk2dSprite DynamiteSwitchSprite;
	public tk2dSprite RockSprite;
	public tk2dSprite RockBreakSprite;
	/// <summary>
	/// Armed-star flags: UseItem flips one per selection, and a slot tap or ItemUseFlgOff clears it
	/// again.
	/// </summary>
	private bool BlackStarUseFlg = false;
	private bool YellowStarUseFlg = false;
	private bool PinkStarUseFlg = false;
	public GameObject[] BoxTenkeyBtnObj;
	public tk2dSprite[] BoxTenkeyFontSprite;
	public GameObject BoxTenkeyOkBtnObj;
	public tk2dSprite BoxTenkeyLampSprite;
	/// <summary>
	/// Current digit (0 to 9) on each of the four box wheels, indexed by wheel number minus one.
	/// </summary>
	private int[] BoxTenkeyCnt = new int[4];
	public tk2dSprite BoxSprite;
	public GameObject Item3Obj;
	public GameObject MemoObj;
	private bool DansaDoorFlg = false;

	//BGM:なし

	void Start () {
	}

	/// <summary>
	/// Selecting a star a second time disarms it, so tapping a slot afterwards places nothing;
	/// names other than the three star sprites are ignored.
	/// </summary>
	void UseItem(string SpriteName){

		if(SpriteName == "st30_star_black"){
			if(BlackStarUseFlg == false){
				BlackStarUseFlg = true;
			}//if
			else if(BlackStarUseFlg == true){
				BlackStarUseFlg = false;
			}//else if
		}//if
		if(SpriteName == "st30_star_pink"){
			if(PinkStarUseFlg == false){
				PinkStarUseFlg = true;
			}//if
			else if(PinkStarUseFlg == true){
				PinkStarUseFlg = false;
			}//else if
		}//if
		if(SpriteName == "st30_star_yellow"){
			if(YellowStarUseFlg == false){
				YellowStarUseFlg = true;
			}//if
			else if(YellowStarUseFlg == true){
				YellowStarUseFlg = false;
			}//else if
		}//if
	}//UseItem

	/// <summary>
	/// Each name is tested independently against a fixed string, so an unknown name does nothing
	/// and each known name reaches exactly one handler.
	/// </summary>
	void GimmicAction(string GimmicName){

		if(GimmicName == "Door"){
			DoorAction();
		}//if
		if(GimmicName == "BoxBtn1"){
			BoxBtnChange(1);
		}//if
		if(GimmicName == "BoxBtn2"){
			BoxBtnChange(2);
		}//if
		if(GimmicName == "BoxBtn3"){
			BoxBtnChange(3);
		}//if
		if(GimmicName == "BoxBtn4"){
			BoxBtnChange(4);
		}//if
		if(GimmicName == "BoxOkBtn"){
			StartCoroutine(BoxBtnCheck());
		}//if
		if(GimmicName == "Memo1"){
			CM.CharaFaceOn();
			CM.SerifuBgRight();
			CM.CharaSerifuChange("st_o_memo");
		}//if
		if(GimmicName == "3_Box_close"){
			CM.CharaFaceOn();
			CM.SerifuBgRight();
			CM.CharaSerifuChange("st_o_tenkey_tap");
		}//if
		if(GimmicName == "4_Dansa_doorLeft_Right"){
			DansaDoorAction();
		}//if
		if(GimmicName == "Star1"){
			StarGrey1();
		}//if
		if(GimmicName == "Star2"){
			StarGrey2();
		}//if
		if(GimmicName == "Star3"){
			StarGrey3();
		}//if
		if(GimmicName == "DynamiteOkBtn"){
			StartCoroutine(DynamiteCheck());
		}//if
		if(GimmicName == "Dynamite"){
			CM.CharaFaceOn();
			CM.SerifuBgRight();
			CM.CharaSerifuChange("st_o_tenkey_tap");
		}//if
		if(GimmicName == "Switch"){
			RockBreakAction();
		}//if

	}//GimmicAction

	/// <summary>
	/// The switch tweens to local y 25 over one second; only after that does the rock fade, and
	/// only after the fade do the broken rock appear and ClearFlg get set, so the door stays shut
	/// for the whole animation.
	/// </summary>
	void RockBreakAction(){
		Singleton<SoundManager>.Instance.PlaySE("岩が崩れる音");
		Go.to(DynamiteSwitchSprite.transform,1f,new GoTweenConfig().localPosition(new Vector3(DynamiteSwitchSprite.transform.localPosition.x,25,DynamiteSwitchSprite.transform.localPosition.z),false).onComplete(
			delegate (AbstractGoTween c){
				StartCoroutine(GoAlpha0(RockSprite,1f,delegate {
					RockBreakSprite.renderer.enabled = true;
					ClearFlg = true;
				}));
			}));
	}//RockBreakAction

	/// <summary>
	/// Fills slot 0 with whichever star is armed: shows its sprite, disables the slot's collider so
	/// it cannot be refilled, records the name, removes the item from the item view, and disarms
	/// it. DynamiteOkBtnCheck runs even when nothing was armed, where it changes nothing unless
	/// three stars are already placed.
	/// </summary>
	void StarGrey1(){
		if(BlackStarUseFlg == true){
			StarBtnSprite[0].SetSprite("st30_star_black");
			StarBtnSprite[0].collider.enabled = false;
			StarNameStr[0] = "st30_star_black";
			IM.UseItemViewDisable("st30_star_black");
			StarCnt++;
			BlackStarUseFlg = false;
		}//if
		if(PinkStarUseFlg == true){
			StarBtnSprite[0].SetSprite("st30_star_pink");
			StarBtnSprite[0].collider.enabled = false;
			StarNameStr[0] = "st30_star_pink";
			IM.UseItemViewDisable("st30_star_pink");
			StarCnt++;
			PinkStarUseFlg = false;
		}//if
		if(YellowStarUseFlg == true){
			StarBtnSprite[0].SetSprite("st30_star_yellow");
			StarBtnSprite[0].collider.enabled = false;
			StarNameStr[0] = "st30_star_yellow";
			IM.UseItemViewDisable("st30_star_yellow");
			StarCnt++;
			YellowStarUseFlg = false;
		}//if
		DynamiteOkBtnCheck();
	}//StarGrey1

	/// <summary>
	/// Same steps as StarGrey1, applied to slot 1.
	/// </summary>
	void StarGrey2(){
		if(BlackStarUseFlg == true){
			StarBtnSprite[1].SetSprite("st30_star_black");
			StarBtnSprite[1].collider.enabled = false;
			StarNameStr[1] = "st30_star_black";
			IM.UseItemViewDisable("st30_star_black");
			StarCnt++;
			BlackStarUseFlg = false;
		}//if
		if(PinkStarUseFlg == true){
			StarBtnSprite[1].SetSprite("st30_star_pink");
			StarBtnSprite[1].collider.enabled = false;
			StarNameStr[1] = "st30_star_pink";
			IM.UseItemViewDisable("st30_star_pink");
			StarCnt++;
			PinkStarUseFlg = false;
		}//if
		if(YellowStarUseFlg == true){
			StarBtnSprite[1].SetSprite("st30_star_yellow");
			StarBtnSprite[1].collider.enabled = false;
			StarNameStr[1] = "st30_star_yellow";
			IM.UseItemViewDisable("st30_star_yellow");
			StarCnt++;
			YellowStarUseFlg = false;
		}//if
		DynamiteOkBtnCheck();
	}//StarGrey2

	/// <summary>
	/// Same steps as StarGrey1, applied to slot 2.
	/// </summary>
	void StarGrey3(){
		if(BlackStarUseFlg == true){
			StarBtnSprite[2].SetSprite("st30_star_black");
			StarBtnSprite[2].collider.enabled = false;
			StarNameStr[2] = "st30_star_black";
			IM.UseItemViewDisable("st30_star_black");
			StarCnt++;
			BlackStarUseFlg = false;
		}//if
		if(PinkStarUseFlg == true){
			StarBtnSprite[2].SetSprite("st30_star_pink");
			StarBtnSprite[2].collider.enabled = false;
			StarNameStr[2] = "st30_star_pink";
			IM.UseItemViewDisable("st30_star_pink");
			StarCnt++;
			PinkStarUseFlg = false;
		}//if
		if(YellowStarUseFlg == true){
			StarBtnSprite[2].SetSprite("st30_star_yellow");
			StarBtnSprite[2].collider.enabled = false;
			StarNameStr[2] = "st30_star_yellow";
			IM.UseItemViewDisable("st30_star_yellow");
			StarCnt++;
			YellowStarUseFlg = false;
		}//if
		DynamiteOkBtnCheck();
	}//StarGrey3

	/// <summary>
	/// The solution is pink in slot 0, yellow in slot 1 and black in slot 2. On success the
	/// dynamite screen's collider is turned off, the switch becomes tappable, and the back button
	/// is triggered to leave that screen.
	/// </summary>
	IEnumerator DynamiteCheck(){

		if(StarNameStr[0] == "st30_star_pink" && StarNameStr[1] == "st30_star_yellow" && StarNameStr[2] == "st30_star_black"){
			DynamiteLampSprite.SetSprite("tenkey_clear");
			DynamiteSSObj.collider.enabled = false;
			DynamiteSwitchSprite.collider.enabled = true;
			DynamiteTenkeySSSprite.SetSprite("st30_tenkey_clear");
			BM.BackBtnOnMouseDown("Dynamite");
			Singleton<SoundManager>.Instance.PlaySE("正解");
		}//if
		else{
			Singleton<SoundManager>.Instance.PlaySE("不正解");
			CM.CharaSerifuChange("st_o_tenkey_notclear");
			DynamiteLampSprite.SetSprite("tenkey_notclear");
			// The OK button is locked and StarCnt zeroed before the wait, so the answer cannot be
			// checked again during the one-second pause.
			DynamiteOkBtnSprite.collider.enabled = false;
			StarCnt = 0;
			yield return new WaitForSeconds(1);
			// After the pause every slot is reset to grey and made tappable again, its star sprite
			// is reactivated, and IM.ItemGet is called with 1, 2 and 3. StarNameStr keeps the old
			// names, but because StarCnt is now 0 the following DynamiteOkBtnCheck leaves OK
			// disabled until three stars are placed again.
			for(int i=0; i<StarBtnSprite.Length; i++){
				StarBtnSprite[i].collider.enabled = true;
				StarBtnSprite[i].SetSprite("st30_star_grey");
				StarSprite[i].gameObject.SetActive(true);
				IM.ItemGet(i+1);
			}//for
			DynamiteOkBtnCheck();
			DynamiteLampSprite.SetSprite("tenkey_off");
		}//else
	}//DynamiteCheck

	/// <summary>
	/// Only ever enables the OK button and sets its colour to opaque white; disabling it happens in
	/// DynamiteCheck.
	/// </summary>
	void DynamiteOkBtnCheck(){
		if(StarNameStr[0] != string.Empty && StarNameStr[1] != string.Empty && StarNameStr[2] != string.Empty && StarCnt == 3){
			DynamiteOkBtnSprite.collider.enabled = true;
			DynamiteOkBtnSprite.color = new Color(1,1,1,1);
		}//if
	}//DynamiteOkBtnCheck

	/// <summary>
	/// Each tap toggles whether the memo can be tapped, so the memo is reachable only while this
	/// flag is true.
	/// </summary>
	void DansaDoorAction(){
		if(DansaDoorFlg == false){
			MemoObj.collider.enabled = true;
			DansaDoorFlg = true;
		}//if
		else if(DansaDoorFlg == true){
			MemoObj.collider.enabled = false;
			DansaDoorFlg = false;
		}//else if
	}//DansaDoorAction

	/// <summary>
	/// Taps before ClearFlg is set do nothing; afterwards the door object receives "Flg" with true
	/// and then "DoorMove".
	/// </summary>
	void DoorAction(){
		if(ClearFlg == true){
			DoorObj.SendMessage("Flg",true);
			DoorObj.SendMessage("DoorMove");
		}//if
	}//DoorAction

	/// <summary>
	/// Num is 1 to 4 and selects the wheel at Num-1. Each tap adds one and wraps 10 back to 0, so a
	/// wheel showing 9 moves to 0 and displays sprite "n_0".
	/// </summary>
	void BoxBtnChange(int Num){
		BoxTenkeyCnt[Num-1]++;
		Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");
		if(BoxTenkeyCnt[Num-1] == 10){
			BoxTenkeyCnt[Num-1] = 0;
		}//if
		BoxTenkeyFontSprite[Num-1].SetSprite("n_"+BoxTenkeyCnt[Num-1]);
	}//BoxBtnChange

	IEnumerator BoxBtnCheck(){
		// The answer is wheel 1 at 9 and wheels 2 to 4 at 1.
		if(BoxTenkeyCnt[0] == 9 && BoxTenkeyCnt[1] == 1 && BoxTenkeyCnt[2] == 1 && BoxTenkeyCnt[3] == 1){
			// The loop length comes from BoxTenkeyCnt (4), so BoxTenkeyBtnObj needs at least four
			// entries. On success the keys, OK button and box collider stay disabled, leaving the
			// keypad solved for good.
			for(int i=0; i<BoxTenkeyCnt.Length; i++){
				BoxTenkeyBtnObj[i].collider.enabled = false;
			}//for
			BoxTenkeyOkBtnObj.collider.enabled = false;
			CM.CharaSerifuChange("st_o_tenkey_clear");
			BoxTenkeyLampSprite.SetSprite("tenkey_clear");
			BoxSprite.collider.enabled = false;
			BoxSprite.SetSprite("3_box_open");
			Item3Obj.SetActive(true);
			Singleton<SoundManager>.Instance.PlaySE("正解");
		}//if
		else{
			Singleton<SoundManager>.Instance.PlaySE("不正解");
			for(int i=0; i<BoxTenkeyCnt.Length; i++){
				BoxTenkeyBtnObj[i].collider.enabled = false;
			}//for
			BoxTenkeyOkBtnObj.collider.enabled = false;
			CM.CharaSerifuChange("st_o_tenkey_notclear");
			BoxTenkeyLampSprite.SetSprite("tenkey_notclear");
			// During the one-second wait the digit keys and OK are locked, but the wheels keep
			// their values so the player can adjust them rather than start over.
			yield return new WaitForSeconds(1);
			for(int i=0; i<BoxTenkeyCnt.Length; i++){
				BoxTenkeyBtnObj[i].collider.enabled = true;
			}//for
			BoxTenkeyOkBtnObj.collider.enabled = true;
			BoxTenkeyLampSprite.SetSprite("tenkey_off");
		}//else
	}//BoxBtnCheck

	/// <summary>
	/// Clears the armed flag for a star name without touching any slot; other names are ignored.
	/// </summary>
	public void ItemUseFlgOff(string SpriteName){
		if(SpriteName == "st30_star_black"){
			BlackStarUseFlg = false;
		}//if
		if(SpriteName == "st30_star_pink"){
			PinkStarUseFlg = false;
		}//if
		if(SpriteName == "st30_star_yellow"){
			YellowStarUseFlg = false;
		}//if
	}//ItemUseFlgOff

	/// <summary>
	/// aTime grows by half of each frame's deltaTime, so with sec 1 the fade lasts about two
	/// seconds and alpha falls from 1 toward 0 as 1 - aTime. The callback runs once, after the loop
	/// ends.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite,float sec,System.Action cb)
	{
		float aTime = 0;
		while(aTime < sec)
		{
			aTime += Time.deltaTime/2;
			sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,sec-aTime);
			yield return 0;
		}//while
		
		if(cb != null)
			cb();
		
		yield return 0;
	}//GoAlpha0

	/// <summary>
	/// Mirror of GoAlpha0: alpha rises as aTime/sec, taking about twice sec seconds to reach 1,
	/// then the callback runs.
	/// </summary>
	public IEnumerator GoAlpha255(tk2dSprite sprite,float sec,System.Action cb)
	{
		float aTime = 0;
		while(aTime < sec)
		{
			aTime += Time.deltaTime/2;
			sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,aTime/sec);
			yield return 0;
		}//while
		
		if(cb != null)
			cb();
		
		yield return 0;
	}//GoAlpha255

}//ManagerSt30
