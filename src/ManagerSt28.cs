/*
 * Runs the room's puzzles by reacting to gimmick names passed to GimmicAction: a ten-key pad that
 * unlocks the door, a five-dial scroll lock, and a polaroid-and-vase step that reveals a photo.
 * Keypad input builds digit sprites and a digit array that Check compares against the code; a
 * correct code sets ClearFlg, which DoorAction then reads. UseItem and ItemUseFlgOff set and clear
 * the polaroid selection flag that KabinAction needs. Dial values live in KakejikuTenkeyCnt and
 * are read by KakejikuBtnCheck.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt28 : MonoBehaviour
{
	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;
	public GameObject DoorObj;
	public GameObject UpscreenCloseBtnObj;
	/// <summary>
	/// NumberClone holds one template per digit, indexed by key number; Number holds the clones
	/// currently shown, in entry order.
	/// </summary>
	public GameObject[] NumberClone = new GameObject[10]; 
	public GameObject[] Number = new GameObject[10]; 
	public int NumberCnt = 0;
	/// <summary>
	/// Holds the entered digits in entry order; its seven slots match the seven-digit limit in
	/// BtnOnMouseDown.
	/// </summary>
	private int[] NumberCheckCnt = new int[7]; 
	public tk2dSprite[] NumBtnSprite = new tk2dSprite[10];
	public tk2dSprite ClearBtnSprite;
	public tk2dSprite EnterBtnSprite;
	public tk2dSprite NumBerInputSprite;
	public tk2dSprite TenkeyLampSprite;
	/// <summary>
	/// Set only by a correct keypad code and never reset here, so once set, the door opens on every
	/// later tap.
	/// </summary>
	private bool ClearFlg = false;
	
	public GameObject KakejikuTenkeySSObj;
	public GameObject[] KakejikuTenkeyBtnObj;
	public tk2dSprite[] KakejikuTenkeyFontSprite;
	/// <summary>
	/// Current value of each of the five scroll dials, always 0 to 4.
	/// </summary>
	private int[] KakejikuTenkeyCnt = new int[5];
	public GameObject KakejikuTenkeyOkBtnObj;
	public tk2dSprite KakejikuTenkeyLampSprite;
	public GameObject KakejikuSSObj;
	private bool KakejikuFlg = false;
	
	public GameObject PoraroidObj;
	public GameObject KabinObj;
	public GameObject PhotoObj;
	private bool PoraroidUseFlg = false;
	
	//初期通過地点のためのもの
	void Start ()
	{
	}
	
	//ユースする時に呼び出される
	private void UseItem (string SpriteName)
	{
		// Each use of the polaroid flips the selection, so a second use deselects it.
		if ("st28_polaroid" == SpriteName) {
			if (PoraroidUseFlg == false) {
				PoraroidUseFlg = true;
			} else if (PoraroidUseFlg == true) {
				PoraroidUseFlg = false;
			}
		}
	}
	
	//ギミックを操作したとき
	private void GimmicAction (string GimmicName)
	{
		// Every branch is tested on its own, and each name matches at most one of them.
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
		if ("KakejikuBtn1" == GimmicName) {
			KakejikuBtnChange (1);
		}
		if ("KakejikuBtn2" == GimmicName) {
			KakejikuBtnChange (2);
		}
		if ("KakejikuBtn3" == GimmicName) {
			KakejikuBtnChange (3);
		}
		if ("KakejikuBtn4" == GimmicName) {
			KakejikuBtnChange (4);
		}
		if ("KakejikuBtn5" == GimmicName) {
			KakejikuBtnChange (5);
		}
		if ("KakejikuOkBtn" == GimmicName) {
			StartCoroutine (KakejikuBtnCheck ());
		}
		if ("Photo" == GimmicName) {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st_o_memo");
		}
		if ("Kabin" == GimmicName) {
			KabinAction ();
		}
		if ("Fish1" == GimmicName) {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st28_fish_leftup_tap");
		}
		if ("Fish2" == GimmicName) {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st28_fish_rightup_tap");
		}
		if ("Fish3" == GimmicName) {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st28_fish_mannaka_tap");
		}
		if ("Fish4" == GimmicName) {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st28_fish_leftdown_tap");
		}
		if ("Fish5" == GimmicName) {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st28_fish_rightdown_tap");
		}
		if ("3_Kakejiku" == GimmicName) {
			KakejikuAction ();
		}
		if ("KakejikuTenkey" == GimmicName) {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st_o_tenkey_tap");
		}
	}
	
	void KakejikuAction ()
	{
		// Each tap on the scroll flips the polaroid's collider, so the polaroid can be tapped only
		// after an odd number of taps.
		if (KakejikuFlg == false) {
			PoraroidObj.collider.enabled = true;
			KakejikuFlg = true;
		} else if (KakejikuFlg == true) {
			PoraroidObj.collider.enabled = false;
			KakejikuFlg = false;
		}
	}
	
	void KabinAction ()
	{
		// The vase reacts only while the polaroid is selected; its collider is then turned off so
		// the photo is revealed once, and the selection is cleared.
		if (PoraroidUseFlg == true) {
			KabinObj.collider.enabled = false;
			PhotoObj.SetActive (true);
			PoraroidUseFlg = false;
			IM.UseItemViewDisable ("st28_polaroid");
		}
	}
	
	// ボタンの入力時の処理
	void BtnOnMouseDown (int KeyNumber)
	{
		// Accepts input while the count is 0 to 6, so at most seven digits are taken and later
		// presses are ignored.
		if (NumberCnt <= 6) {
			NumberCnt++;
			Singleton<SoundManager>.Instance.PlaySE ("テンキー切り替え");
			NumberCheckCnt[NumberCnt - 1] = KeyNumber;
			Number [NumberCnt - 1] = (GameObject)Instantiate (NumberClone [KeyNumber]);
			Number [NumberCnt - 1].transform.parent = NumBerInputSprite.transform;  
			// The newest digit always sits at x = 110 and each earlier one moves 30 to the left;
			// after three presses they sit at 50, 80 and 110.
			Number [NumberCnt - 1].transform.localPosition = new Vector3 (110f, 0f, -1f);
			
			for (int i = 0; i < NumberCnt - 1; i++) {
				Number [i].transform.localPosition = new Vector3 (Number [i].transform.localPosition.x - 30f, Number [i].transform.localPosition.y, Number [i].transform.localPosition.z);
			}
		}
	}
	
	void Clear ()
	{
		// Removes only the last digit and moves the rest 30 to the right, undoing the shift from
		// BtnOnMouseDown.
		if (NumberCnt > 0) {
			Destroy (Number [NumberCnt - 1]); 
			NumberCheckCnt [NumberCnt - 1] = 0;
			for (int i = 0; i < NumberCnt - 1; i++) {
				Number [i].transform.localPosition = new Vector3 (Number [i].transform.localPosition.x + 30f, Number [i].transform.localPosition.y, Number [i].transform.localPosition.z);
			}
			NumberCnt -= 1;
		}
		// When the count is zero, slot 0 is also destroyed and its digit zeroed, including when
		// nothing was entered.
		if (NumberCnt == 0) {
			Destroy (Number [NumberCnt]); 
			NumberCheckCnt [NumberCnt] = 0;
		}
	}
	
	IEnumerator Check ()
	{	
		// Accepts exactly four digits, 3 5 8 4; the count check rejects 3 5 8 4 0 even though its
		// first four digits match.
		if (NumberCheckCnt [0] == 3 && NumberCheckCnt [1] == 5 && NumberCheckCnt [2] == 8 && NumberCheckCnt [3] == 4 && NumberCnt == 4) {
			
			for (int i = 0; i < NumBtnSprite.Length; i++) {
				NumBtnSprite [i].collider.enabled = false;
			}
			ClearBtnSprite.collider.enabled = false;
			EnterBtnSprite.collider.enabled = false;
			CM.CharaSerifuChange ("st_o_tenkey_clear");
			TenkeyLampSprite.SetSprite ("tenkey_clear");
			
			ClearFlg = true;
			Singleton<SoundManager>.Instance.PlaySE ("正解");
		} else {
			
			Singleton<SoundManager>.Instance.PlaySE ("不正解");
			
			for (int i = 0; i < NumBtnSprite.Length; i++) {
				NumBtnSprite [i].collider.enabled = false;
			}
			
			// A wrong code clears all seven slots and every shown digit, so the next try starts
			// empty.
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
			
			// Keys, Clear and Enter stay disabled for one second, which also stops a second check
			// from starting.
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
		// Before the keypad is solved, the door only opens the keypad screen; afterwards it sends
		// "Flg" and then "DoorMove" to the door object.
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
	
	void KakejikuBtnChange (int Num)
	{
		KakejikuTenkeyCnt [Num - 1]++;
		Singleton<SoundManager>.Instance.PlaySE ("テンキー切り替え");
		// The dial wraps from 4 to 0, so a dial at 4 shows sprite "st28_0" after one press.
		if (KakejikuTenkeyCnt [Num - 1] == 5) {
			KakejikuTenkeyCnt [Num - 1] = 0;
		}
		KakejikuTenkeyFontSprite [Num - 1].SetSprite ("st28_" + KakejikuTenkeyCnt [Num - 1]);
	}
	
	IEnumerator KakejikuBtnCheck ()
	{
		// The dial code is 0 1 4 3 2; unlike the keypad, wrong values are kept rather than reset.
		if (KakejikuTenkeyCnt [0] == 0 && KakejikuTenkeyCnt [1] == 1 && KakejikuTenkeyCnt [2] == 4
			&& KakejikuTenkeyCnt [3] == 3 && KakejikuTenkeyCnt [4] == 2) {
			
			for (int i = 0; i < KakejikuTenkeyCnt.Length; i++) {
				KakejikuTenkeyBtnObj [i].collider.enabled = false;
			}
			KakejikuTenkeyOkBtnObj.collider.enabled = false;
			CM.CharaSerifuChange ("st_o_tenkey_clear");
			KakejikuTenkeyLampSprite.SetSprite ("tenkey_clear");
			
			// Once solved, the dial screen's collider is turned off and the scroll's collider is
			// turned on.
			KakejikuTenkeySSObj.collider.enabled = false;
			KakejikuSSObj.collider.enabled = true;
			Singleton<SoundManager>.Instance.PlaySE ("正解");
		} else {
			
			Singleton<SoundManager>.Instance.PlaySE ("不正解");
			
			// The OK button is locked with the dials during the one-second wait, so a repeat press
			// cannot start a second check coroutine.
			for (int i = 0; i < KakejikuTenkeyCnt.Length; i++) {
				KakejikuTenkeyBtnObj [i].collider.enabled = false;
			}
			KakejikuTenkeyOkBtnObj.collider.enabled = false;
			CM.CharaSerifuChange ("st_o_tenkey_notclear");
			KakejikuTenkeyLampSprite.SetSprite ("tenkey_notclear");
			
			yield return new WaitForSeconds (1f);
			
			for (int i = 0; i < KakejikuTenkeyCnt.Length; i++) {
				KakejikuTenkeyBtnObj [i].collider.enabled = true;
			}
			KakejikuTenkeyOkBtnObj.collider.enabled = true;
			KakejikuTenkeyLampSprite.SetSprite ("tenkey_off");
		}
	}

	/// <summary>
	/// Lets other code clear the polaroid selection so that it matches the item view.
	/// </summary>
	public void ItemUseFlgOff (string SpriteName)
	{
		if ("st28_polaroid" == SpriteName) {
			PoraroidUseFlg = false;
		}
	}

}
