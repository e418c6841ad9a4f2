/*
 * Runs a stage where shaking the device breaks a bottle and the key item opens the door. Update
 * counts tilt swings only while the stage state is Bg3. UseItem and ItemUseFlgOff keep KeyUseFlg
 * in step with the selected item, and DoorOpen uses up the key when the flag is set.
 */
using UnityEngine;

public class ManagerSt2 : MonoBehaviour
{
	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;

	public GameObject DoorObj;
	public GameObject UpscreenCloseBtnObj;
	private bool MermaidUseFlg;

	public tk2dSprite[] BinSprite;

	/// <summary>
	/// Side of the last counted swing; a swing counts only when it is on the opposite side from the
	/// previous one.
	/// </summary>
	private bool DirFlg;
	private int DirCnt;

	private bool KeyUseFlg;

	private int TalkCnt = 1;

	private bool AcceralationFlg;

	void Start ()
	{
		BM.UpScreen("SerifuUp");
		CM.CharaFaceOn();
		CM.UrashimaBodyOn();
		CM.MermaidBodyOn();
		CM.SerifuTapBtnOn();
		CM.CharaSerifuChange("st2_start_1");
		CM.UrashimaFaceChange("urasima_surprise");
		CM.MermaidFaceChange("mermaid_komaru");
	}
	/// <summary>
	/// The shake is only counted while BM.StagetState is Bg3 and stops being read once the bottle has
	/// broken.
	/// </summary>
	void Update()
	{
		//シェイク開始
		if(BM.StagetState == Constans.Stage.Bg3 && AcceralationFlg == false)
		{
			float x = Input.acceleration.x;

			// DirFlg forces swings to alternate: x above 0.8 counts only at the start or after a
			// left swing, and x below -0.8 only after a right swing, so 10 counts are five
			// right-left pairs.
			if(x > 0.8f  && DirFlg == false)
			{
				DirCnt++;
				DirFlg = true;
			}
			if(x < -0.8f && DirFlg == true)
			{
				DirCnt++;
				DirFlg = false;
			}
			if(DirCnt == 10)
			{
				BinSprite[0].gameObject.SetActive(false);
				BinSprite[1].gameObject.SetActive(true);
				AcceralationFlg = true;
				Singleton<SoundManager>.Instance.PlaySE("瓶が割れる音");
			}
		}
	}
	private void UseItem(string SpriteName)
	{
		//鍵が使用された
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
	}

	private void GimmicAction(string GimmicName)
	{
		//セリフタップされた
		if(GimmicName == "btn_serifutap")
		{
			TalkChange();
		}
		//扉がタップされた
		if(GimmicName == "Door")
		{
			DoorOpen();
		}
	}
	private void DoorOpen()
	{
		//鍵アイテムが使用されていたら
		if(KeyUseFlg == true)
		{
			DoorObj.SendMessage("Flg",true);
			DoorObj.SendMessage("DoorMove");
			// Clearing the flag and hiding the item means one key opens the door once.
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
			CM.CharaSerifuChange("st2_start_"+TalkCnt);
			CM.SerifuBgRight();
			// With the tap button off after step 2, the dialogue ends there.
			CM.SerifuTapBtnOff();
			UpscreenCloseBtnObj.SetActive(true);
		}
	}
	public void ItemUseFlgOff(string SpriteName)
	{
		//鍵が使用された
		if(SpriteName == "st1_key")
		{
			KeyUseFlg = false;
		}
	}

}
