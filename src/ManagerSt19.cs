/*
 * Runs one stage: an opening dialogue stepped by taps, a keypad whose entered keys appear as
 * cloned number objects, a treasure box that reveals a memo, a mirror that switches a second
 * memo's collider, and a door. GimmicAction routes each tapped gimmick name to its handler.
 * BtnOnMouseDown, Clear and Check share NumberCnt, NumberCheckCnt and Number, which must stay in
 * step slot for slot. Check sets ClearFlg when the entry matches, and DoorAction reads it to
 * choose between showing the keypad screen and opening the door.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt19 : MonoBehaviour
{
	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;

	public GameObject DoorObj;
	public GameObject UpscreenCloseBtnObj;
	private bool MermaidUseFlg;

	/// <summary>
	/// Prefabs indexed by key index; BtnOnMouseDown clones NumberClone[k] for key k.
	/// </summary>
	public GameObject[] NumberClone = new GameObject[10];
	/// <summary>
	/// Clones shown in the entry display, filled from slot 0 upward; only the first NumberCnt slots
	/// hold live entries, and entry stops after seven keys.
	/// </summary>
	public GameObject[] Number = new GameObject[10];

	/// <summary>
	/// Key index entered at each position, parallel to Number; Check compares the first four slots
	/// against the answer, and Clear and Check reset slots to 0.
	/// </summary>
	private int[] NumberCheckCnt = new int[7];
	/// <summary>
	/// Keys entered so far, from 0 up to 7.
	/// </summary>
	public int NumberCnt = 0;

	public tk2dSprite ClearBtnSprite;
	public tk2dSprite EnterBtnSprite;
	public tk2dSprite[] NumBtnSprite = new tk2dSprite[10];
	public tk2dSprite NumBerInputSprite;
	public tk2dSprite TenkeyLampSprite;

	/// <summary>
	/// Set once the keypad answer is accepted; from then on DoorAction opens the door instead of
	/// showing the keypad.
	/// </summary>
	private bool ClearFlg;

	public GameObject OtohimeObj;
	public tk2dSprite OtohimeFaceSprite;

	/// <summary>
	/// Starts at 1 because Start already shows the first line, so the first tap moves to step 2.
	/// </summary>
	private int TalkCnt = 1;

	public tk2dSprite Box3Sprite;
	public GameObject Memo3SSObj;
	/// <summary>
	/// Flipped on each mirror tap together with the Memo4SS collider, so the memo can be tapped
	/// after odd taps and not after even ones.
	/// </summary>
	private bool DansaDoorFlg;
	public GameObject Memo4SSObj;

	void Start ()
	{
		BM.UpScreen("SerifuUp");
		CM.CharaFaceOn();
		CM.UrashimaBodyOn();
		CM.MermaidBodyOn();
		CM.SerifuTapBtnOn();
		CM.SerifuBgLeft();
		CM.CharaSerifuChange("st19_start_1");
		CM.UrashimaFaceChange("urasima_normal");
		CM.MermaidFaceChange("mermaid_normal");
	}

	private void UseItem(string SpriteName)
	{
	}

	/// <summary>
	/// Each if is checked in turn, so a name runs every branch it equals exactly; Btn0 to Btn9 pass
	/// key indices 0 to 9, and the labels beside them show Btn0 as key 1 and Btn9 as key 0.
	/// </summary>
	private void GimmicAction(string GimmicName)
	{
		//セリフタップされた
		if(GimmicName == "btn_serifutap")
		{
			TalkChange();
		}

		//乙姫の出すアンプルが使用された
		if(GimmicName == "MermaidBtn")
		{
			//使用フラグがオフだったら
			if(MermaidUseFlg == false)
			{
				MermaidUseFlg = true;
			}
			//使用フラグがオンだったら
			else if(MermaidUseFlg == true)
			{
				MermaidUseFlg = false;
			}
		}

		//扉がタップされた
		if(GimmicName == "Door")
		{
			DoorAction();
		}

		//テンキー１
		if(GimmicName == "Btn0")
		{
			BtnOnMouseDown(0);
		}
		//テンキー２
		if(GimmicName == "Btn1")
		{
			BtnOnMouseDown(1);
		}
		//テンキー３
		if(GimmicName == "Btn2")
		{
			BtnOnMouseDown(2);
		}
		//テンキー４
		if(GimmicName == "Btn3")
		{
			BtnOnMouseDown(3);
		}
		//テンキー５
		if(GimmicName == "Btn4")
		{
			BtnOnMouseDown(4);
		}
		//テンキー６
		if(GimmicName == "Btn5")
		{
			BtnOnMouseDown(5);
		}
		//テンキー７
		if(GimmicName == "Btn6")
		{
			BtnOnMouseDown(6);
		}
		//テンキー８
		if(GimmicName == "Btn7")
		{
			BtnOnMouseDown(7);
		}
		//テンキー９
		if(GimmicName == "Btn8")
		{
			BtnOnMouseDown(8);
		}
		//テンキー０
		if(GimmicName == "Btn9")
		{
			BtnOnMouseDown(9);
		}
		//エンターボタンが押された時
		if(GimmicName == "OkBtn")
		{
			// Check runs as a coroutine because its wrong-answer path waits one second before
			// enabling the keys again.
			StartCoroutine(Check());
		}
		//クリアボタンが押された時
		if(GimmicName == "ClearBtn")
		{
			Clear();
		}
		//3の宝箱がタップされた
		if(GimmicName == "3_Box_close")
		{
			BoxOpenAction();
		}
		//踊り子の部屋鏡左
		if(GimmicName == "4_Dansa_doorRight_Left")
		{
			DansaDoorAction();
		}
		//紙(part1)がタップされた
		if(GimmicName == "Memo1SS")
		{
			CM.CharaFaceOn();
			CM.SerifuBgRight();
			CM.CharaSerifuChange("st_memo");
		}
		//紙(part2)がタップされた
		if(GimmicName == "Memo2SS")
		{
			CM.CharaFaceOn();
			CM.SerifuBgRight();
			CM.CharaSerifuChange("st_memo");
		}
		//紙(part3)がタップされた
		if(GimmicName == "Memo3SS")
		{
			CM.CharaFaceOn();
			CM.SerifuBgRight();
			CM.CharaSerifuChange("st_memo");
		}
		//紙(part4)がタップされた
		if(GimmicName == "Memo4SS")
		{
			CM.CharaFaceOn();
			CM.SerifuBgRight();
			CM.CharaSerifuChange("st_memo");
		}

		//上の画面が乙姫だったら
		if(GimmicName == "UpscreenCloseBtn")
		{
			// Hides the upper character that TalkChange turns on at step 3.
			OtohimeObj.SetActive(false);
		}
	}
	private void DansaDoorAction()
	{
		if(DansaDoorFlg == false)
		{
			Memo4SSObj.collider.enabled = true;
			DansaDoorFlg = true; 
		}
		else if(DansaDoorFlg == true)
		{
			Memo4SSObj.collider.enabled = false;
			DansaDoorFlg = false; 
		}

	}
	private void BoxOpenAction()
	{
		Singleton<SoundManager>.Instance.PlaySE("宝箱が開く音");
		Box3Sprite.SetSprite("3_box_open");
		// Turning off the box collider means the box can only be opened once.
		Box3Sprite.collider.enabled = false;
		Memo3SSObj.SetActive(true);
	}
	private void BtnOnMouseDown(int KeyNumber)
	{
		// NumberCnt is 0 to 6 before the increment, so seven keys fit the seven slots of
		// NumberCheckCnt; any later press is ignored and plays no sound.
		if(NumberCnt <= 6)
		{
			NumberCnt++;
			Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");
			// NumberCnt was incremented first, so NumberCnt - 1 is the slot for this key.
			NumberCheckCnt[NumberCnt -1] = KeyNumber;
			Number[NumberCnt -1] = Instantiate(NumberClone[KeyNumber]) as GameObject;
			Number[NumberCnt -1].transform.parent = NumBerInputSprite.transform;
			// The new key is placed at x 110 and each earlier one moves 30 to the left, so the
			// display grows leftward: after three keys they sit at 50, 80 and 110.
			Number[NumberCnt -1].transform.localPosition = new Vector3(110f,0,-1);
			for(int count = 0; count < NumberCnt - 1; count++)
			{
				Number[count].transform.localPosition = new Vector3(Number[count].transform.localPosition.x - 30f, Number[count].transform.localPosition.y, Number[count].transform.localPosition.z);
			}
		}
	}
	private void Clear()
	{
		// Removes only the newest key and moves the others back 30 to the right, undoing
		// BtnOnMouseDown's shift; from 50, 80, 110 it leaves 80 and 110.
		if(NumberCnt > 0)
		{
			Destroy(Number[NumberCnt -1]);
			NumberCheckCnt[NumberCnt - 1] = 0;
			for(int count = 0; count < NumberCnt - 1; count++)
			{
				Number[count].transform.localPosition = new Vector3(Number[count].transform.localPosition.x + 30f, Number[count].transform.localPosition.y, Number[count].transform.localPosition.z);
			}
			NumberCnt--;
		}
		// Once the count is 0, slot 0's clone is also destroyed and its key set to 0, and this
		// also runs when Clear is pressed with nothing entered.
		if(NumberCnt == 0)
		{
			Destroy(Number[NumberCnt]);
			NumberCheckCnt[NumberCnt] = 0;
		}
	}
	private IEnumerator Check()
	{
		// The entry must be exactly four keys: NumberCnt == 4 rejects a correct start followed by
		// more keys, and the values compared are key indices as stored by BtnOnMouseDown.
		if(NumberCheckCnt[0] == 4 && NumberCheckCnt[1] == 6 && NumberCheckCnt[2] == 2 && NumberCheckCnt[3] == 5 && NumberCnt == 4)
		{
			// On success the keys, Clear and Enter stay disabled, so the accepted entry cannot
			// change.
			for(int count = 0; count < NumBtnSprite.Length; count++)
			{
				NumBtnSprite[count].collider.enabled = false;
			}
			ClearBtnSprite.collider.enabled = false;
			EnterBtnSprite.collider.enabled = false;
			CM.CharaSerifuChange("st_tenkey_clear");
			TenkeyLampSprite.SetSprite("tenkey_clear");
			ClearFlg = true;
			Singleton<SoundManager>.Instance.PlaySE("正解");
		}
		else
		{
			Singleton<SoundManager>.Instance.PlaySE("不正解");
			// On a wrong answer the entry is wiped and all input is blocked for one second while
			// the wrong lamp shows; then input returns with the lamp off.
			for(int count = 0; count < NumBtnSprite.Length; count++)
			{
				NumBtnSprite[count].collider.enabled = false;
			}
			for(int count = 0; count < NumberCheckCnt.Length; count++)
			{
				NumberCheckCnt[count] = 0;
			}
			for(int count = 0; count < NumberCnt; count++)
			{
				Destroy(Number[count]);
			}
			NumberCnt = 0;
			ClearBtnSprite.collider.enabled = false;
			EnterBtnSprite.collider.enabled = false;
			CM.CharaSerifuChange("st_tenkey_notclear");
			TenkeyLampSprite.SetSprite("tenkey_notclear");
			yield return new WaitForSeconds(1);
			for(int count = 0; count < NumBtnSprite.Length; count++)
			{
				NumBtnSprite[count].collider.enabled = true;
			}
			ClearBtnSprite.collider.enabled = true;
			EnterBtnSprite.collider.enabled = true;

			TenkeyLampSprite.SetSprite("tenkey_off");
		}
	}
	private void DoorAction()
	{
		//クリアフラグがオフの場合
		if(ClearFlg == false)
		{
			// Before the answer is accepted, tapping the door only opens the keypad screen with a
			// hint line.
			BM.UpScreen("TenkeySS");
			CM.CharaFaceOn();
			CM.SerifuBgRight();
			CM.CharaSerifuChange("st_tenkey_tap");
		}
		else if(ClearFlg == true)
		{
			// SendMessage calls methods named Flg, with true, and then DoorMove on DoorObj's
			// components, in that order.
			DoorObj.SendMessage("Flg",true);
			DoorObj.SendMessage("DoorMove");
		}
	}
	private void TalkChange()
	{
		// Each tap moves one step, and the dialogue key is built from the step number, so step 4
		// shows st19_start_4; SerifuBgLeft and SerifuBgRight move the speech bubble per step.
		TalkCnt++;
		Singleton<SoundManager>.Instance.PlaySE("セリフ切り替えの音");
		if(TalkCnt == 2)
		{
			CM.MermaidFaceChange("mermaid_komaru");
			CM.CharaSerifuChange("st19_start_"+TalkCnt);
			CM.SerifuBgRight();
		}
		if(TalkCnt == 3)
		{
			// Moves the mermaid body and mirrors it with an x scale of -1 as the upper character
			// appears.
			CM.MermaidBodySprite.transform.localPosition = new Vector3(-120.0388f, CM.MermaidBodySprite.transform.localPosition.y, 2f);
			CM.MermaidBodySprite.transform.localScale = new Vector3(-1f,1f,1f);
			OtohimeObj.SetActive(true);
			CM.MermaidFaceChange("mermaid_normal");
			CM.CharaSerifuChange("st19_start_"+TalkCnt);
			CM.SerifuBgRight();
		}
		if(TalkCnt == 4)
		{
			CM.CharaSerifuChange("st19_start_"+TalkCnt);
			CM.SerifuBgLeft();
		}
		if(TalkCnt == 5)
		{
			CM.CharaSerifuChange("st19_start_"+TalkCnt);
		}
		if(TalkCnt == 6)
		{
			CM.CharaSerifuChange("st19_start_"+TalkCnt);
			CM.SerifuBgRight();
		}
		if(TalkCnt == 7)
		{
			CM.MermaidFaceChange("mermaid_komaru");
			CM.CharaSerifuChange("st19_start_"+TalkCnt);
			CM.SerifuBgLeft();
		}
		if(TalkCnt == 8)
		{
			CM.CharaSerifuChange("st19_start_"+TalkCnt);
			CM.SerifuBgRight();
		}
		if(TalkCnt == 9)
		{
			CM.MermaidFaceChange("mermaid_normal");
			CM.CharaSerifuChange("st19_start_"+TalkCnt);
			CM.SerifuBgLeft();
		}
		if(TalkCnt == 10)
		{
			CM.CharaSerifuChange("st19_start_"+TalkCnt);
			CM.SerifuBgRight();
		}
		if(TalkCnt == 11)
		{
			CM.CharaSerifuChange("st19_start_"+TalkCnt);
			CM.SerifuBgLeft();
			CM.UrashimaFaceChange("urasima_smile");
			// The last step turns the tap button off, which ends the dialogue, and shows the
			// button that hides the upper character.
			CM.SerifuTapBtnOff();
			UpscreenCloseBtnObj.SetActive(true);
		}
	}

	public void ItemUseFlgOff(string SpriteName)
	{
	}

}
