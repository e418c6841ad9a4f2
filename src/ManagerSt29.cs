/*
 * Runs this room's puzzles from gimmick names given to GimmicAction: a ten-key pad that unlocks
 * the door and a four-dial box lock that reveals a jewel. The keypad code works the same way as in
 * the other rooms: digits are instantiated into the display and kept in NumberCheckCnt, and Check
 * sets ClearFlg, which DoorAction reads to open the door. Box dials cycle through four values in
 * BoxTenkeyCnt, and BoxBtnCheck compares them to the code. A door toggle controls whether the memo
 * can be tapped, and UseItem and ItemUseFlgOff do nothing here.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt29 : MonoBehaviour
{
	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;
	public GameObject DoorObj;
	public GameObject UpscreenCloseBtnObj;
	public GameObject[] NumberClone = new GameObject[10]; 
	public GameObject[] Number = new GameObject[10]; 
	public int NumberCnt = 0;
	/// <summary>
	/// Entered digits in entry order, one slot for each of the up to seven digits accepted.
	/// </summary>
	private int[] NumberCheckCnt = new int[7]; 
	public tk2dSprite[] NumBtnSprite = new tk2dSprite[10];
	public tk2dSprite ClearBtnSprite;
	public tk2dSprite EnterBtnSprite;
	public tk2dSprite NumBerInputSprite;
	public tk2dSprite TenkeyLampSprite;
	private bool ClearFlg = false;
	
	public GameObject[] BoxTenkeyBtnObj;
	public tk2dSprite[] BoxTenkeyFontSprite;
	/// <summary>
	/// Current value of each box dial, always 0 to 3.
	/// </summary>
	private int[] BoxTenkeyCnt = new int[4];
	public GameObject BoxTenkeyOkBtnObj;
	public tk2dSprite BoxTenkeyLampSprite;
	public tk2dSprite BoxSprite;
	public GameObject JewelObj;
	public GameObject MemoObj;
	/// <summary>
	/// Flipped by each tap on the stepped door; while it is true, the memo's collider is on.
	/// </summary>
	private bool DansaDoorFlg = false;
	
	//初期通過地点のためのもの
	void Start ()
	{
	}
	
	//ユースする時に呼び出される
	private void UseItem (string SpriteName)
	{
	}
	
	//ギミックを操作したとき
	private void GimmicAction (string GimmicName)
	{
		if ("Door" == GimmicName) {
			DoorAction ();
		}
		if ("Btn0" == GimmicName) {
			BtnOnMouseDown (0);
		}
		if ("Btn1" == GimmicName) {
			BtnOnMouseDown (1);
		}
		if ("Btn2" == GimmicName) {
			BtnOnMouseDown (2);
		}
		if ("Btn3" == GimmicName) {
			BtnOnMouseDown (3);
		}
		if ("Btn4" == GimmicName) {
			BtnOnMouseDown (4);
		}
		if ("Btn5" == GimmicName) {
			BtnOnMouseDown (5);
		}
		if ("Btn6" == GimmicName) {
			BtnOnMouseDown (6);
		}
		if ("Btn7" == GimmicName) {
			BtnOnMouseDown (7);
		}
		if ("Btn8" == GimmicName) {
			BtnOnMouseDown (8);
		}
		if ("Btn9" == GimmicName) {
			BtnOnMouseDown (9);
		}
		if ("OkBtn" == GimmicName) {
			StartCoroutine (Check ());
		}
		if ("ClearBtn" == GimmicName) {
			Clear ();
		}
		if ("BoxBtn1" == GimmicName) {
			BoxBtnChange (1);
		}
		if ("BoxBtn2" == GimmicName) {
			BoxBtnChange (2);
		}
		if ("BoxBtn3" == GimmicName) {
			BoxBtnChange (3);
		}
		if ("BoxBtn4" == GimmicName) {
			BoxBtnChange (4);
		}
		if ("BoxBtn5" == GimmicName) {
			BoxBtnChange (5);
		}
		if ("BoxOkBtn" == GimmicName) {
			StartCoroutine (BoxBtnCheck ());
		}
		if ("Jewel" == GimmicName) {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st_o_memo");
		}
		
		if ("Memo1" == GimmicName) {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st_o_memo");
		}
		if ("Box" == GimmicName) {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st_o_tenkey_tap");
		}
		if ("4_Dansa_doorLeft_Right" == GimmicName) {
			DansaDoorAction ();
		}
	}
	
	void DansaDoorAction ()
	{
		if (DansaDoorFlg == false) {
			MemoObj.collider.enabled = true;
			DansaDoorFlg = true;
		} else if (DansaDoorFlg == true) {
			MemoObj.collider.enabled = false;
			DansaDoorFlg = false;
		}
	}
	
	// ボタンの入力時の処理
	void BtnOnMouseDown (int KeyNumber)
	{
		// Counts 0 to 6 accept a digit, so input stops at seven digits.
		if (NumberCnt <= 6) {
			NumberCnt++;
			Singleton<SoundManager>.Instance.PlaySE ("テンキー切り替え");
			NumberCheckCnt[NumberCnt - 1] = KeyNumber;
			Number [NumberCnt - 1] = (GameObject)Instantiate (NumberClone [KeyNumber]);
			Number [NumberCnt - 1].transform.parent = NumBerInputSprite.transform;  
			// The newest digit sits at x = 110 and earlier digits move 30 left; after two presses
			// they sit at 80 and 110.
			Number [NumberCnt - 1].transform.localPosition = new Vector3 (110f, 0f, -1f);
			
			for (int i = 0; i < NumberCnt - 1; i++) {
				Number [i].transform.localPosition = new Vector3 (Number [i].transform.localPosition.x - 30f, Number [i].transform.localPosition.y, Number [i].transform.localPosition.z);
			}
		}
	}
	
	void Clear ()
	{
		// Removes only the last digit and moves the rest back 30 to the right.
		if (NumberCnt > 0) {
			Destroy (Number [NumberCnt - 1]); 
			NumberCheckCnt [NumberCnt - 1] = 0;
			for (int i = 0; i < NumberCnt - 1; i++) {
				Number [i].transform.localPosition = new Vector3 (Number [i].transform.localPosition.x + 30f, Number [i].transform.localPosition.y, Number [i].transform.localPosition.z);
			}
			NumberCnt -= 1;
		}
		if (NumberCnt == 0) {
			Destroy (Number [NumberCnt]); 
			NumberCheckCnt [NumberCnt] = 0;
		}
	}
	
	IEnumerator Check ()
	{	
		// Accepts exactly four digits, 5 4 1 7; a fifth digit makes the count check fail.
		if (NumberCheckCnt [0] == 5 && NumberCheckCnt [1] == 4 && NumberCheckCnt [2] == 1 && NumberCheckCnt [3] == 7 && NumberCnt == 4) {
			
			for (int i = 0; i < NumBtnSprite.Length; i++) {
				NumBtnSprite [i].collider.enabled = false;
			}
			ClearBtnSprite.collider.enabled = false;
			EnterBtnSprite.collider.enabled = false;
			CM.CharaSerifuChange ("st_o_tenkey_clear");
			TenkeyLampSprite.SetSprite ("tenkey_clear");
			
			// ClearFlg stays set, and the keypad's colliders stay off for the rest of the room.
			ClearFlg = true;
			Singleton<SoundManager>.Instance.PlaySE ("正解");
		} else {
			
			Singleton<SoundManager>.Instance.PlaySE ("不正解");
			
			for (int i = 0; i < NumBtnSprite.Length; i++) {
				NumBtnSprite [i].collider.enabled = false;
			}
			
			// A wrong code empties every digit slot and destroys all shown digits before the
			// one-second lock.
			for (int i = 0; i < NumberCheckCnt.Length; i++) {
				NumberCheckCnt [i] = 0;//テンキー認証番号の初期化
			}
			
			for (int i = 0; i < NumberCnt; i++) {
				Destroy (Number [i]); 
			}
			NumberCnt = 0;
			
			ClearBtnSprite.collider.enabled = false;
			EnterBtnSprite.collider.enabled = false;
			CM.CharaSerifuChange ("st_o_tenkey_notclear");
			TenkeyLampSprite.SetSprite ("tenkey_notclear");
			
			yield return new WaitForSeconds (1f);
			
			for (int i = 0; i < NumBtnSprite.Length; i++) {
				NumBtnSprite [i].collider.enabled = true;
			}
			ClearBtnSprite.collider.enabled = true;
			EnterBtnSprite.collider.enabled = true;
			TenkeyLampSprite.SetSprite ("tenkey_off");
		}
	}
	
	void DoorAction ()
	{
		if (ClearFlg == false) {
			BM.UpScreen ("TenkeySS");
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st_o_tenkey_tap");
		} else if (ClearFlg == true) {
			DoorObj.SendMessage ("Flg", true);
			DoorObj.SendMessage ("DoorMove");
		}
	}
	
	void BoxBtnChange (int Num)
	{
		BoxTenkeyCnt [Num - 1]++;
		Singleton<SoundManager>.Instance.PlaySE ("テンキー切り替え");
		// A dial wraps after 3, so pressing a dial at 3 sets it to 0 and shows "st29_0".
		if (BoxTenkeyCnt [Num - 1] == 4) {
			BoxTenkeyCnt [Num - 1] = 0;
		}
		BoxTenkeyFontSprite [Num - 1].SetSprite ("st29_" + BoxTenkeyCnt [Num - 1]);
	}
	
	IEnumerator BoxBtnCheck ()
	{
		// The box code is 0 3 2 1, and dial values are kept after a wrong try.
		if (BoxTenkeyCnt [0] == 0 && BoxTenkeyCnt [1] == 3 && BoxTenkeyCnt [2] == 2 && BoxTenkeyCnt [3] == 1) {
			
			for (int i = 0; i < BoxTenkeyCnt.Length; i++) {
				BoxTenkeyBtnObj [i].collider.enabled = false;
			}
			BoxTenkeyOkBtnObj.collider.enabled = false;
			CM.CharaSerifuChange ("st_o_tenkey_clear");
			BoxTenkeyLampSprite.SetSprite ("tenkey_clear");
			
			// Turns off the box's collider before swapping in the open sprite and showing the
			// jewel, so the box is no longer tappable.
			BoxSprite.collider.enabled = false;
			BoxSprite.SetSprite ("3_box_open");
			JewelObj.SetActive (true);
			Singleton<SoundManager>.Instance.PlaySE ("正解");
		} else {
			
			Singleton<SoundManager>.Instance.PlaySE ("不正解");
			
			// On a wrong code the dials and the OK button are locked for one second.
			for (int i = 0; i < BoxTenkeyCnt.Length; i++) {
				BoxTenkeyBtnObj [i].collider.enabled = false;
			}
			BoxTenkeyOkBtnObj.collider.enabled = false;
			CM.CharaSerifuChange ("st_o_tenkey_notclear");
			BoxTenkeyLampSprite.SetSprite ("tenkey_notclear");
			
			yield return new WaitForSeconds (1f);
			
			for (int i = 0; i < BoxTenkeyCnt.Length; i++) {
				BoxTenkeyBtnObj [i].collider.enabled = true;
			}
			BoxTenkeyOkBtnObj.collider.enabled = true;
			BoxTenkeyLampSprite.SetSprite ("tenkey_off");
		}
	}

	public void ItemUseFlgOff (string SpriteName)
	{
	}

}
