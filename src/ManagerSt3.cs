/*
 * Runs the opening dialogue and the room's item puzzles from gimmick names and item uses. Start
 * shows both characters with the first line, and each tap on the dialogue advances TalkCnt until
 * the close button appears. Using the comb on the turtles' nose bubbles pops them and wakes the
 * turtles, while the key opens the door; both selections are cleared once used.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt3 : MonoBehaviour
{
	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;
	public GameObject DoorObj;
	public GameObject UpscreenCloseBtnObj;
	private bool MermaidUseFlg = false;
	private bool KeyUseFlg = false;
	private bool KushiUseFlg = false;
	public GameObject Item1Obj;
	public Animation[] TurtleAnime;
	public tk2dSprite[] TurtleSprite;
	public tk2dSpriteAnimator[] LanternAnime;
	public tk2dSprite[] LanternSprite;
	
	/// <summary>
	/// Starts at 1 to match the first line shown in Start, and each tap raises it.
	/// </summary>
	private int TalkCnt = 1; 
	
	//初期通過地点のためのもの
	void Start ()
	{
		BM.UpScreen ("SerifuUp");
		CM.CharaFaceOn ();
		CM.UrashimaBodyOn ();
		CM.MermaidBodyOn ();
		CM.SerifuTapBtnOn ();
		CM.SerifuBgLeft ();
		CM.CharaSerifuChange ("st3_start_1"); 
		CM.UrashimaFaceChange ("urasima_normal");
		CM.MermaidFaceChange ("mermaid_normal");
	}

	//ユースする時に呼び出される
	private void UseItem (string SpriteName)
	{
		// Each use flips the selection, so using the same item again deselects it.
		if ("st1_key" == SpriteName) {//扉を開ける鍵
			if (KeyUseFlg == false) {
				KeyUseFlg = true;
			} else if (KeyUseFlg == true) {
				KeyUseFlg = false;
			}
		}
		if ("st3_kushi" == SpriteName) {
			if (KushiUseFlg == false) {
				KushiUseFlg = true;
			} else if (KushiUseFlg == true) {
				KushiUseFlg = false;
			}
		}
	}
	
	//ギミックを操作したとき
	private void GimmicAction (string GimmicName)
	{
		if ("btn_serifutap" == GimmicName) {
			TalkChange ();
		}
		// The mermaid button flips a flag, and turtle taps give dialogue only while that flag is
		// set.
		if ("MermaidBtn" == GimmicName) {
			if (MermaidUseFlg == false) {
				MermaidUseFlg = true;
			} else if (MermaidUseFlg == true) {
				MermaidUseFlg = false;
			}
		}
		if ("Door" == GimmicName) {
			DoorOpen ();
		}
		if ("TurtleUp" == GimmicName && MermaidUseFlg == true) {
			TurtleTalk ();
		}
		if ("LanternUp" == GimmicName && KushiUseFlg) {
			StartCoroutine (LanternBreakAction ());
		}

	}
	
	IEnumerator LanternBreakAction ()
	{
		// Clears the comb selection first, so a second tap during the waits cannot start the
		// sequence again.
		KushiUseFlg = false;
		IM.UseItemViewDisable ("st3_kushi");
		LanternAnime [0].Stop ();
		LanternAnime [1].Stop ();
		// Pops both bubbles one second after stopping their animation, then hides them one second
		// later and starts both turtles' animations.
		yield return new WaitForSeconds (1.0f);
		LanternSprite [0].SetSprite ("st3_nose_lantern_crack");
		LanternSprite [1].SetSprite ("st3_nose_lantern_crack");
		Singleton<SoundManager>.Instance.PlaySE ("風船割れる音");
		TurtleSprite [0].SetSprite ("st3_turtle_getup");
		TurtleSprite [1].collider.enabled = false;
		TurtleSprite [1].SetSprite ("st3_turtle_getup");
		yield return new WaitForSeconds (1.0f);
		LanternSprite [0].renderer.enabled = false;
		LanternSprite [1].renderer.enabled = false;
		TurtleAnime [0].Play ();
		TurtleAnime [1].Play ();
	}
	
	void TurtleTalk ()
	{
		CM.CharaFaceOn ();
		CM.CharaSerifuChange ("st3_turtle_tap");
	}
	
	void DoorOpen ()
	{
		// Acts only while the key is selected, and then clears that selection.
		if (KeyUseFlg) {
			DoorObj.SendMessage ("Flg", true);
			DoorObj.SendMessage ("DoorMove");
			KeyUseFlg = false;
			IM.UseItemViewDisable ("st1_key");
		}
	}
	
	void TalkChange ()
	{ 
	
		TalkCnt++;
		Singleton<SoundManager>.Instance.PlaySE ("セリフ切り替えの音");
		if (TalkCnt == 2) {
			CM.CharaSerifuChange ("st3_start_" + TalkCnt);
			CM.SerifuBgRight ();
			CM.UrashimaFaceChange ("urasima_surprise");
		}
		if (TalkCnt == 3) {
			CM.CharaSerifuChange ("st3_start_" + TalkCnt);
			CM.SerifuBgLeft ();
		}
		// The last line turns off the tap button and shows the close button of the upper screen.
		if (TalkCnt == 4) {
			CM.CharaSerifuChange ("st3_start_" + TalkCnt);
			CM.SerifuBgRight ();
			CM.MermaidFaceChange ("mermaid_smile");
			CM.SerifuTapBtnOff ();
			UpscreenCloseBtnObj.SetActive (true);
		}
	}

	public void ItemUseFlgOff (string SpriteName)
	{
		// Clears the matching selection flag when the item is deselected elsewhere.
		if ("st1_key" == SpriteName) {
			KeyUseFlg = false;
		}
		if ("st3_kushi" == SpriteName) {
			KushiUseFlg = false;
		}
	}
}
