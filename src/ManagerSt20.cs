/*
 * Runs a stage where three color dials unlock a box, showing the box to a character brings out an
 * old man who reveals an item, a memo uncovers text under a hanging scroll, and a key opens the
 * door. GimmicAction routes tap names to handlers. UseItem toggles per-item flags that the
 * handlers use up and ItemUseFlgOff clears. Check sets TamateBakoGetFlg, which OtohimeAction needs
 * together with the Bg1 state. OtohimeTap then needs TamateBakoUseFlg and runs a white fade
 * through GoAlpha255 and GoAlpha0.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt20 : MonoBehaviour
{
	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;

	public GameObject DoorObj;
	public GameObject UpscreenCloseBtnObj;
	private bool MermaidUseFlg;

	public GameObject TamatebakoSSObj;
	public tk2dSprite[] ColorSprite;
	public GameObject[] BtnObj;
	/// <summary>
	/// Current value of each dial, from 0 to 6.
	/// </summary>
	private int[] ColorNum = new int[3];

	public tk2dSprite TenkeyLampSprite;

	public GameObject OkBtnObj;

	private int TalkCnt = 1;

	/// <summary>
	/// Set when the dial answer is accepted and cleared when the box is handed over in OtohimeTap.
	/// </summary>
	private bool TamateBakoGetFlg;

	private bool MemoUseFlg;
	private bool TamateBakoUseFlg;
	private bool KeyUseFlg;
	public tk2dSprite MemoUpSprite;

	public GameObject OtohimeObj;

	public tk2dSprite WhiteBgSprite;
	public tk2dSprite JijiiSprite;

	public tk2dSprite Item3Obj;

	void Start ()
	{
		BM.UpScreen("SerifuUp");
		CM.CharaFaceOn();
		CM.UrashimaBodyOn();
		CM.MermaidBodyOn();
		CM.SerifuTapBtnOn();
		CM.SerifuBgRight();
		CM.CharaSerifuChange("st20_start_1");
		CM.UrashimaFaceChange("urasima_surprise");
		CM.MermaidFaceChange("mermaid_komaru");
	}

	private void UseItem(string SpriteName)
	{
		//鍵アイテムが使用された
		if(SpriteName == "st1_key")
		{
			//使用フラグがオフだったら
			if(KeyUseFlg == false)
			{
				KeyUseFlg = true;
			}
			//使用フラグがオンだったら
			else if(KeyUseFlg == true)
			{
				KeyUseFlg = false;
			}
		}

		//紙が使用された
		if(SpriteName == "st20_memo_item_ss")
		{
			//使用フラグがオフだったら
			if(MemoUseFlg == false)
			{
				MemoUseFlg = true;
			}
			//使用フラグがオンだったら
			else if(MemoUseFlg == true)
			{
				MemoUseFlg = false;
			}
		}
		//たまて箱が使用された
		if(SpriteName == "st20_tamatebako_tenkey_ss")
		{
			//使用フラグがオフだったら
			if(TamateBakoUseFlg == false)
			{
				TamateBakoUseFlg = true;
			}
			//使用フラグがオンだったら
			else if(TamateBakoUseFlg == true)
			{
				TamateBakoUseFlg = false;
			}
		}
	}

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
		//テンキーボタン１
		if(GimmicName == "Btn1")
		{
			BtnChange(0);
		}
		//テンキーボタン２
		if(GimmicName == "Btn2")
		{
			BtnChange(1);
		}
		//テンキーボタン３
		if(GimmicName == "Btn3")
		{
			BtnChange(2);
		}
		//決定
		if(GimmicName == "OkBtn")
		{
			StartCoroutine("Check");
		}
		//玉手箱の画面
		if(GimmicName == "TamateBakoSS")
		{
			CM.CharaFaceOn();
			CM.SerifuBgRight();
			CM.CharaSerifuChange("st20_tamatebako_tenkey_tap");
		}
		//掛け軸の下の紙
		if(GimmicName == "MemoUp")
		{
			MemoUpAction();
		}
		//掛け軸の下の文字
		if(GimmicName == "3_Kakejiku_moji")
		{
			CM.CharaFaceOn();
			CM.SerifuBgRight();
			CM.CharaSerifuChange("st_memo");
		}
		//乙姫が出す玉手箱
		if(GimmicName == "BtnLeft" || GimmicName == "BtnRight")
		{
			OtohimeAction();
		}
		//乙姫にテンキー画面を見せる
		if(GimmicName == "Otohime")
		{
			OtohimeTap();
		}
		//爺が着物を正した
		if(GimmicName == "Jijii")
		{
			BM.UpScreen("SerifuUp");
			CM.CharaFaceOn();
			CM.SerifuBgRight();
			CM.CharaSerifuChange("st20_zizii_tap");
			// Shows Item3Obj and turns off the old man's collider, so this happens once.
			MyExtension.SetActive(Item3Obj, true);
			JijiiSprite.collider.enabled = false;
		}

		//上の画面が乙姫だったら
		if(GimmicName == "UpscreenCloseBtn")
		{
			OtohimeObj.SetActive(false);
		}
		//扉がタップされた
		if(GimmicName == "Door")
		{
			DoorOpen();
		}
	}
	private void OtohimeTap()
	{
		// The box item is used up before the fade starts. Once the white fade-in ends, the
		// callback shows the old man, starts the fade-out, returns to SerifuUp and hides the upper
		// character without waiting for the fade-out.
		if(TamateBakoUseFlg == true)
		{
			IM.UseItemViewDisable("st20_tamatebako_tenkey_ss");
			TamateBakoGetFlg = false;
			TamateBakoUseFlg = false;
			StartCoroutine(GoAlpha255(WhiteBgSprite, 2, delegate() {
				JijiiSprite.gameObject.SetActive(true);
				StartCoroutine(GoAlpha0(WhiteBgSprite, 2, delegate() {}));
				BM.BackBtnOnMouseDown("SerifuUp");
				OtohimeObj.SetActive(false);
			}));
		}
	}
	private void OtohimeAction()
	{
		//玉手箱を持っていたら
		if(TamateBakoGetFlg == true && BM.StagetState == Constans.Stage.Bg1)
		{
			BM.UpScreen("SerifuUp");
			CM.CharaFaceOn();
			CM.SerifuBgRight();
			CM.CharaSerifuChange("st20_otohime_boy_tap");
			OtohimeObj.SetActive(true);
			UpscreenCloseBtnObj.SetActive(false);
		}

	}
	private void MemoUpAction()
	{
		//メモが使用されたら
		if(MemoUseFlg == true)
		{
			// The memo changes the paper sprite and turns off its collider, so this works once and
			// the memo item is used up.
			MemoUpSprite.SetSprite("st20_memo_item_up");
			MemoUpSprite.collider.enabled = false;
			IM.UseItemViewDisable("st20_memo_item_ss");
			MemoUseFlg = false;
		}
	}	
	private void BtnChange(int Num)
	{
		ColorNum[Num]++;
		Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");
		// Increments and then wraps at 7, so each dial cycles 0 to 6 and back to 0; the sprite
		// name follows the value, such as st20_tenkey_3.
		if(ColorNum[Num] == 7)
		{
			ColorNum[Num] = 0;
		} 
		ColorSprite[Num].SetSprite("st20_tenkey_"+ColorNum[Num]);
	}
	private IEnumerator Check()
	{
		//正解なら
		if(ColorNum[0] == 2 && ColorNum[1] == 4 && ColorNum[2] == 6)
		{
			Singleton<SoundManager>.Instance.PlaySE("正解");
			for(int count = 0; count < BtnObj.Length; count++)
			{
				BtnObj[count].collider.enabled = false;
			}
			OkBtnObj.collider.enabled = false;
			CM.CharaSerifuChange("st_tenkey_clear");
			TenkeyLampSprite.SetSprite("tenkey_clear");
			// The object is renamed Item2, then its screen is closed with BackBtnOnMouseDown
			// before IM.ItemGet(2) is called.
			TamatebakoSSObj.transform.name = "Item2";
			TamateBakoGetFlg = true;
			//アイテムをゲットした風に動かす。
			BM.BackBtnOnMouseDown("TamateBakoSS");
			//タマテボックスゲット画面に切り替える

			BM.UpScreen("SerifuUp");
			CM.CharaFaceOn();
			CM.SerifuBgRight();
			CM.CharaSerifuChange("st20_tamatebako_get");
			IM.ItemGet(2);
		}
		//不正解なら
		else
		{
			Singleton<SoundManager>.Instance.PlaySE("不正解");
			for(int count = 0; count < BtnObj.Length; count++)
			{
				BtnObj[count].collider.enabled = false;
			}
			OkBtnObj.collider.enabled = false;
			CM.CharaSerifuChange("st_tenkey_notclear");
			TenkeyLampSprite.SetSprite("tenkey_notclear");
			// A wrong answer blocks the dials and OK for one second while the wrong lamp shows.
			yield return new WaitForSeconds(1);
			for(int count = 0; count < BtnObj.Length; count++)
			{
				BtnObj[count].collider.enabled = true;
			}
			OkBtnObj.collider.enabled = true;
			TenkeyLampSprite.SetSprite("tenkey_off");
		}
	}
	private void DoorOpen()
	{
		//鍵アイテムが使用されていたら
		if(KeyUseFlg == true)
		{
			DoorObj.SendMessage("Flg",true);
			DoorObj.SendMessage("DoorMove");
			KeyUseFlg = false;
			IM.UseItemViewDisable("st1_key");
		}
	}

	private void TalkChange()
	{
		TalkCnt++;
		Singleton<SoundManager>.Instance.PlaySE("セリフ切り替えの音");
		if(TalkCnt == 2)
		{
			CM.CharaSerifuChange("st20_start_"+TalkCnt);
			CM.SerifuBgLeft();
		}
		if(TalkCnt == 3)
		{
			CM.CharaSerifuChange("st20_start_"+TalkCnt);
		}
		if(TalkCnt == 4)
		{
			CM.CharaSerifuChange("st20_start_"+TalkCnt);
		}
		if(TalkCnt == 5)
		{
			CM.CharaSerifuChange("st20_start_"+TalkCnt);
			CM.SerifuBgRight();
		}
		if(TalkCnt == 6)
		{
			CM.UrashimaFaceChange("urasima_komaru");
			CM.CharaSerifuChange("st20_start_"+TalkCnt);
			CM.SerifuBgLeft();
		}
		if(TalkCnt == 7)
		{
			CM.CharaSerifuChange("st20_start_"+TalkCnt);
			CM.SerifuBgRight();
		}
		if(TalkCnt == 8)
		{
			CM.UrashimaFaceChange("urasima_surprise");
			CM.CharaSerifuChange("st20_start_"+TalkCnt);
			CM.SerifuBgLeft();
			// Step 8 ends the dialogue by turning off the tap button and showing the close button.
			CM.SerifuTapBtnOff();
			UpscreenCloseBtnObj.SetActive(true);
		}

	}
	public void ItemUseFlgOff(string SpriteName)
	{
		//鍵アイテムが使用されていたら
		if(SpriteName == "st1_key")
		{
			KeyUseFlg = false;
		}
		if(SpriteName == "st20_memo_item_ss")
		{
			MemoUseFlg = false;
		}
		if(SpriteName == "st20_tamatebako_tenkey_ss")
		{
			TamateBakoUseFlg = false;
		}
	}
	/// <summary>
	/// aTime grows by half the frame time, so the fade lasts about 2 * sec seconds. The alpha
	/// written is sec - aTime, so with sec 2 it falls from about 2 to 0 and passes 1 after about
	/// two seconds; cb runs after the loop.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite,float sec,Action cb){
		float aTime = 0.0f;
		while(aTime < sec){
			aTime+=Time.deltaTime/2;
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sec-aTime);
			yield return 0;
		}
		if(cb != null) cb();
		yield return 0;
	}
	/// <summary>
	/// Alpha is aTime / sec, rising from 0 to 1 over about 2 * sec seconds, about four seconds for
	/// sec 2; then cb runs if it is given.
	/// </summary>
	public IEnumerator GoAlpha255(tk2dSprite sprite,float sec,Action cb){
		float aTime = 0.0f;
		while(aTime < sec){
			aTime+=Time.deltaTime/2;
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime/sec);
			yield return 0;
		}
		if(cb != null) cb();
		yield return 0;
	}
}
