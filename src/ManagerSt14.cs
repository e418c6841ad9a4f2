/*
 * Runs one stage's scene: the opening dialogue, item selection, a three-digit keypad that unlocks
 * the exit, and a few props that only show a line of dialogue. GimmicAction dispatches tapped
 * object names to handlers. UseItem and ItemUseFlgOff set or clear the flags for the selected
 * inventory item, and the handlers consume those flags. Keypad digits build up in NumberCheckCnt
 * and Number, which BtnOnMouseDown, Clear and the Check coroutine share, with NumberCnt as the
 * count. Only after Check accepts the code does tapping the door move it instead of opening the
 * keypad screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManagerSt14 : MonoBehaviour
{
	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;
	public tk2dSprite ClearBtnSprite;
	public tk2dSprite EnterBtnSprite;
	public tk2dSprite NumBerInputSprite;
	public tk2dSprite TenkeyLampSprite;
	public tk2dSprite Box3Sprite;
	public tk2dSprite[] NumBtnSprite = new tk2dSprite[10];
	public GameObject Item1Obj;
	public GameObject Item2Obj;
	public GameObject DoorObj;
	public GameObject MemoUpObj;
	public GameObject UpscreenCloseBtnObj;
	public GameObject[] NumberClone = new GameObject[10];
	public GameObject[] Number = new GameObject[10];
	/// <summary>
	/// Digits typed so far, in order, with index NumberCnt-1 the newest. Check reads the first
	/// three and resets all seven on a wrong entry.
	/// </summary>
	private int[] NumberCheckCnt = new int[7];
	private int TalkCnt = 1;
	private bool MermaidUseFlg;
	private bool DansaDoorFlg;
	/// <summary>
	/// Set once the keypad code is accepted; DoorAction then opens the door instead of showing the
	/// keypad.
	/// </summary>
	private bool ClearFlg;
	private bool KeyUseFlg;
	/// <summary>
	/// Number of digits currently entered, from 0 to 7; BtnOnMouseDown takes a digit only while
	/// this is at most 6.
	/// </summary>
	public int NumberCnt;
	private bool MemoUseFlg;

	void Start ()
	{
		BM.UpScreen ("SerifuUp");	
		CM.CharaFaceOn ();
		CM.UrashimaBodyOn ();
		CM.MermaidBodyOn ();
		CM.SerifuTapBtnOn ();
		CM.SerifuBgLeft ();
		CM.CharaSerifuChange ("st14_start_1");
		CM.UrashimaFaceChange ("urasima_normal");
		CM.MermaidFaceChange ("mermaid_normal");
	}


	/// <summary>
	/// Selecting the same item again deselects it. Box3Action and MemoSetAction consume these
	/// flags, and ItemUseFlgOff clears them.
	/// </summary>
	private void UseItem (string SpriteName)
	{
		if (SpriteName == "st4_box_key") {
			if (!KeyUseFlg) {
				KeyUseFlg = true;
			} else if (KeyUseFlg) {
				KeyUseFlg = false;
			}
		}
		if (SpriteName == "st14_butai_picture_memo_up") {
			if (!MemoUseFlg) {
				MemoUseFlg = true;
			} else if (MemoUseFlg) {
				MemoUseFlg = false;
			}
		}
	}


	/// <summary>
	/// Each tapped object name is tested on its own and matches at most one branch; names not
	/// listed do nothing.
	/// </summary>
	private void GimmicAction (string GimmicName)
	{
		if (GimmicName == "btn_serifutap") {
			TalkChange ();
		} //セリフ送り
		if (GimmicName == "MermaidBtn") {
			if (!MermaidUseFlg) {
				MermaidUseFlg = true;
			} else if (MermaidUseFlg) {
				MermaidUseFlg = false;
			}
		}//人魚設定
		if (GimmicName == "Door") {
            DoorAction();
		}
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
			// Runs as a coroutine because a wrong entry pauses for one second before the keypad is
			// enabled again.
			StartCoroutine (Check ());
		}
		if (GimmicName == "ClearBtn") {
			Clear ();
		}
		if (GimmicName == "4_Dansa_doorLeft_Right") {
			DansaDoorAction ();
		}
		if (GimmicName == "3_Box_close") {
			Box3Action ();
		}


		if (GimmicName == "Koshimino") {
			BM.UpScreen ("SerifuUp");	
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st14_koshimino_tap");
		}
		if (GimmicName == "CurseBox") {
			BM.UpScreen ("SerifuUp");	
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st14_curse_box_tap");

		}
		if (GimmicName == "PictureUp") {
			MemoSetAction ();
		}
	}


	/// <summary>
	/// Acts only while the memo item is selected: it shows the memo sprite, clears the selection
	/// and removes the item from the used-item view, so a second tap does nothing.
	/// </summary>
	private void MemoSetAction ()
	{
		if (MemoUseFlg) {
			MemoUpObj.renderer.enabled = true;
			MemoUseFlg = false;
			IM.UseItemViewDisable ("st14_butai_picture_memo_up");
		}
	}


	/// <summary>
	/// Needs the key selected. Disabling the box collider keeps the open box from being tapped
	/// again, and Item2Obj is revealed inside.
	/// </summary>
	private void Box3Action ()
	{
		if (KeyUseFlg) {
			Box3Sprite.GetComponent<Collider>().enabled = false;
			Box3Sprite.SetSprite ("3_box_open");
			Item2Obj.SetActive (true);
			KeyUseFlg = false;
			IM.UseItemViewDisable ("st4_box_key");
		}
	}

	/// <summary>
	/// Each tap flips whether Item1Obj can be tapped, so the item is reachable only after an odd
	/// number of taps.
	/// </summary>
	private void DansaDoorAction ()
	{
		if (!DansaDoorFlg) {
			Item1Obj.GetComponent<Collider> ().enabled = true;
			DansaDoorFlg = true;
		} else if (DansaDoorFlg) {
			Item1Obj.GetComponent<Collider> ().enabled = false;
			DansaDoorFlg = false;
		}
	}


	/// <summary>
	/// The new digit is placed at local x 110 and every earlier digit shifts 30 to the left, so the
	/// display reads left to right. Example: after typing 3 then 1, the 3 sits at 80 and the 1 at
	/// 110.
	/// </summary>
	private void BtnOnMouseDown (int KeyNumber)
	{
		if (NumberCnt <= 6) {
			NumberCnt++;
			Singleton<SoundManager>.Instance.PlaySE ("セリフ切り替えの音");
			// NumberCnt was just incremented, so NumberCnt-1 is the slot for this digit.
			NumberCheckCnt [NumberCnt - 1] = KeyNumber;
			Number [NumberCnt - 1] = (GameObject)Instantiate (NumberClone [KeyNumber]);
			Number [NumberCnt - 1].transform.parent = NumBerInputSprite.transform;
			Number [NumberCnt - 1].transform.localPosition = new Vector3 (110, 0, -1);

			for (int i = 0; i < NumberCnt - 1; i++) {
				Number [i].transform.localPosition = new Vector3 (Number [i].transform.localPosition.x - 30, Number [i].transform.localPosition.y, Number [i].transform.localPosition.z);
			}
		}
	}


	/// <summary>
	/// Removes the newest digit and shifts the remaining ones 30 back to the right, undoing
	/// BtnOnMouseDown's shift. Example: with 3 at 80 and 1 at 110, Clear destroys the 1 and moves
	/// the 3 to 110.
	/// </summary>
	private void Clear ()
	{
		if (NumberCnt > 0) {
			Destroy (Number [NumberCnt - 1]);
			NumberCheckCnt [NumberCnt - 1] = 0;
			for (int i = 0; i < NumberCnt - 1; i++) {
				Number [i].transform.localPosition = new Vector3 (Number [i].transform.localPosition.x + 30, Number [i].transform.localPosition.y, Number [i].transform.localPosition.z);
			}
			NumberCnt -= 1;
		}
		// Once the count reaches zero, slot 0 is also destroyed and zeroed; this runs even when
		// Clear is called with nothing entered.
		if (NumberCnt == 0) {
			Destroy (Number [NumberCnt]);
			NumberCheckCnt [NumberCnt] = 0;
		}
	}

	IEnumerator Check ()
	{
		// Accepts only the exact entry 3, 1, 7 with no extra digits, so 3, 1, 7, 0 fails on the
		// count.
		if (NumberCheckCnt [0] == 3 && NumberCheckCnt [1] == 1 && NumberCheckCnt [2] == 7 && NumberCnt == 3) {
			// On success the whole keypad stays disabled, since nothing here enables these
			// colliders again.
			for (int i = 0; i < NumBtnSprite.Length; i++) {
				NumBtnSprite [i].collider.enabled = false;
			}
			ClearBtnSprite.collider.enabled = false;
			EnterBtnSprite.collider.enabled = false;
			CM.CharaSerifuChange ("st_tenkey_clear");
			TenkeyLampSprite.SetSprite ("tenkey_clear");
			ClearFlg = true;
			Singleton<SoundManager>.Instance.PlaySE ("正解");
		} else {
			Singleton<SoundManager>.Instance.PlaySE ("不正解");

			// The buttons are disabled during the one-second wait, so no digit lands in the arrays
			// while they are being reset.
			for (int i = 0; i < NumBtnSprite.Length; i++) {
				NumBtnSprite [i].collider.enabled = false;
			}
			for (int i = 0; i < NumberCheckCnt.Length; i++) {
				NumberCheckCnt [i] = 0;
			}
			for (int i = 0; i < NumberCnt; i++) {
				Destroy (Number [i]);
			}
			NumberCnt = 0;
			ClearBtnSprite.collider.enabled = false;
			EnterBtnSprite.collider.enabled = false;
			CM.CharaSerifuChange ("st_tenkey_notclear");
			TenkeyLampSprite.SetSprite ("tenkey_notclear");
			yield return new WaitForSeconds (1.0f);

			for (int i = 0; i < NumBtnSprite.Length; i++) {
				NumBtnSprite [i].collider.enabled = true;
			}
			ClearBtnSprite.collider.enabled = true;
			EnterBtnSprite.collider.enabled = true;
			TenkeyLampSprite.SetSprite ("tenkey_off");
		}
		yield break;
	}

   /// <summary>
   /// Before the keypad is solved, tapping the door opens the keypad screen. Afterwards it messages
   /// the door object by method name to set its flag and move.
   /// </summary>
   private void DoorAction()
   {
		if (!ClearFlg) {
			BM.UpScreen ("TenkeySS");	
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st_tenkey_tap");
		} else if (ClearFlg) {
			DoorObj.SendMessage ("Flg", true);
			DoorObj.SendMessage ("DoorMove");
		}
   }

	/// <summary>
	/// Steps through opening lines st14_start_2 and st14_start_3. The last step hides the tap
	/// button and shows the close button, so later taps no longer advance the dialogue.
	/// </summary>
	private void TalkChange ()
	{
		TalkCnt++;
		Singleton<SoundManager>.Instance.PlaySE ("セリフ切り替えの音");
		if (TalkCnt == 2) {
			CM.CharaSerifuChange ("st14_start_" + TalkCnt);
			CM.MermaidFaceChange ("mermaid_komaru");
			CM.SerifuBgRight ();
		}
		if (TalkCnt == 3) {
			CM.CharaSerifuChange ("st14_start_" + TalkCnt);
			CM.SerifuBgLeft ();
			CM.SerifuTapBtnOff ();
			UpscreenCloseBtnObj.SetActive (true);
		}
	}
	/// <summary>
	/// Clears a selection without toggling, so the item ends up deselected whatever its previous
	/// state.
	/// </summary>
	public void ItemUseFlgOff (string SpriteName)
	{
		if (SpriteName == "st4_box_key") {
			KeyUseFlg = false;
		}
		if (SpriteName == "st14_butai_picture_memo_up") {
			MemoUseFlg = false;
		}
	}
}
