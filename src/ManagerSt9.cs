/*
 * Runs a puzzle stage with a ten-key pad and a pair of sliding doors. Start shows the opening
 * dialogue, and taps on the dialogue advance it through TalkChange. Named touches arrive through
 * GimmicAction, which sends digit keys to BtnOnMouseDown, the backspace key to Clear and the enter
 * key to Check. These share NumberCnt, NumberCheckCnt and the Number display objects. A correct
 * code fades in two arrows and enables the swipe areas. Update then reads swipes that slide each
 * door panel open, and once both panels are open ClearObj becomes tappable.
 */
using UnityEngine;
using System;
using System.Collections;
using Holoville.HOTween;
using System.Collections.Generic;

public class ManagerSt9 : MonoBehaviour {

	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;

	public GameObject DoorObj;
	public GameObject UpscreenCloseBtnObj;

	private bool MermaidUseFlg;


	//--------------------------
	//左側
	public int NumberCnt;
	public GameObject[] NumberClone = new GameObject[10];
	public GameObject[] Number = new GameObject[10];
	/// <summary>
	/// Entered digits in order; seven slots match the seven-digit limit in BtnOnMouseDown.
	/// </summary>
	private int[] NumberCheckCnt = new int[7];


	public tk2dSprite ClearBtnSprite;
	public tk2dSprite EnterBtnSprite;
	public tk2dSprite[] NumBtnSprite = new tk2dSprite[10];
	public tk2dSprite NumBerInputSprite;
	public tk2dSprite TenkeyLampSprite;

	private int TalkCnt = 1;

	//--------------------------
	//右側
	private bool ClearFlg;
	public tk2dSprite[] DoorSprite;
	public GameObject[] SwipeAreaObj;
	public tk2dSprite[] DirSprite;
	/// <summary>
	/// Set per door panel once its slide tween completes; both must be true before ClearObj accepts
	/// touches.
	/// </summary>
	private bool[] DirFlg = new bool[2];
	public GameObject ClearObj;

	//スワイプ
	private float[] BeganPos = new float[2];   // スワイプ開始位置
	private float[] EndedPos = new float[2];   // スワイプ終了位置


	// Use this for initialization
	void Start () {
		BM.UpScreen("SerifuUp");

		CM.CharaFaceOn();
		CM.UrashimaBodyOn();
		CM.MermaidBodyOn();
		CM.SerifuTapBtnOn();

		CM.SerifuBgLeft();

		CM.CharaSerifuChange("st9_start_1");

		CM.UrashimaFaceChange("urasima_normal");
		CM.MermaidFaceChange("mermaid_normal");
    }
	
	// Update is called once per frame
	void Update () {

		if(Input.touchCount != 0)
		{
			if (Input.GetTouch (0).phase.Equals(TouchPhase.Began))
			{
				// An area this touch does not begin on has no start (NaN compares false), so a swipe
				// that only ends there opens nothing.
				BeganPos[0] = float.NaN;
				BeganPos[1] = float.NaN;
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit;
				if( Physics.Raycast(ray, out hit, Mathf.Infinity) )
				{
					if (hit.transform.name == "SwipeLeft")
					{
						BeganPos[0] = Input.GetTouch (0).position.x;
					}
					if (hit.transform.name == "SwipeRight")
					{
						BeganPos[1] = Input.GetTouch (0).position.x;
					}
				}
			}
			if (Input.GetTouch (0).phase.Equals (TouchPhase.Ended)) 
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit;
				if( Physics.Raycast(ray, out hit, Mathf.Infinity) )
				{
					if (hit.transform.name == "SwipeLeft")
					{
						EndedPos[0] = Input.GetTouch (0).position.x;
						// The left panel opens only when the finger ends further left than it
						// began on the same area.
						if (BeganPos[0] > EndedPos[0])
						{
							SwipeAreaObj[0].collider.enabled = false;
							// Slides the panel 170 units left over 0.5 seconds; its swipe collider
							// is disabled first so a second swipe cannot slide it again.
							Go.to(DoorSprite[0].transform, 0.5f, new GoTweenConfig().localPosition(new Vector3(DoorSprite[0].transform.localPosition.x-170,DoorSprite[0].transform.localPosition.y,DoorSprite[0].transform.localPosition.z), false).onComplete(c => {
								DirFlg[0] = true;
								if (DirFlg[0] && DirFlg[1])
								{
									ClearObj.collider.enabled = true;
								}
							}));
						}
					}
					if (hit.transform.name == "SwipeRight")
					{
						EndedPos[1] = Input.GetTouch (0).position.x;
						// The right panel mirrors the left: the finger must move rightward, and
						// the panel slides 170 units right.
						if (BeganPos[1] < EndedPos[1])
						{
							SwipeAreaObj[1].collider.enabled = false;
							Go.to(DoorSprite[1].transform, 0.5f, new GoTweenConfig().localPosition(new Vector3(DoorSprite[1].transform.localPosition.x+170,DoorSprite[1].transform.localPosition.y,DoorSprite[1].transform.localPosition.z), false).onComplete(c => {
								DirFlg[1] = true;
								if (DirFlg[0] && DirFlg[1])
								{
									ClearObj.collider.enabled = true;
								}
							}));
						}
					}
				}
			}
		}
	}

	//アイテムを使うとき
	private void UseItem(string SpriteName){
		
	}

	//ギミックをタッチの処理
	private void GimmicAction(string GimmicName){

		if (GimmicName == "btn_serifutap") {
			TalkChange();
		}
		if(GimmicName == "MermaidBtn"){
			// Toggles the flag; nothing in this class reads it.
			if (!MermaidUseFlg)
			{
				MermaidUseFlg = true;
			}
			else if (MermaidUseFlg)
			{
				MermaidUseFlg = false;
			}
		}
		if(GimmicName == "Door"){
			DoorAction();
		}
			
		if (GimmicName == "Btn0") 
		{
			BtnOnMouseDown(0);
		}
		if (GimmicName == "Btn1") 
		{
			BtnOnMouseDown(1);
		}
		if (GimmicName == "Btn2") 
		{
			BtnOnMouseDown(2);
		}
		if (GimmicName == "Btn3") 
		{
			BtnOnMouseDown(3);
		}
		if (GimmicName == "Btn4") 
		{
			BtnOnMouseDown(4);
		}
		if (GimmicName == "Btn5") 
		{
			BtnOnMouseDown(5);
		}
		if (GimmicName == "Btn6") 
		{
			BtnOnMouseDown(6);
		}
		if (GimmicName == "Btn7") 
		{
			BtnOnMouseDown(7);
		}
		if (GimmicName == "Btn8") 
		{
			BtnOnMouseDown(8);
		}
		if (GimmicName == "Btn9") 
		{
			BtnOnMouseDown(9);
		}

		if (GimmicName == "OkBtn")
		{
			StartCoroutine (Check ());
		}
		if (GimmicName == "ClearBtn")
		{
			Clear();
		}
	}

	void BtnOnMouseDown(int KeyNumber)
	{
		// Accepts at most seven digits: the guard passes while NumberCnt is 0 to 6.
		if (NumberCnt <= 6)
		{
			NumberCnt ++;
			Singleton<SoundManager>.Instance.PlaySE ("テンキー切り替え");

			NumberCheckCnt [NumberCnt - 1] = KeyNumber;
			Number [NumberCnt - 1] = (GameObject)Instantiate (NumberClone [KeyNumber]);
			Number [NumberCnt - 1].transform.parent = NumBerInputSprite.transform;
			// The newest digit always sits at x = 110, and every earlier digit shifts 30 left. For
			// example, three digits end at 50, 80 and 110.
			Number [NumberCnt - 1].transform.localPosition = new Vector3 (110, 0, -1) ;
			for(int i = 0; i < NumberCnt -1; i++)
			{
				Number [i].transform.localPosition = new Vector3 (Number [i].transform.localPosition.x - 30, Number [i].transform.localPosition.y, Number [i].transform.localPosition.z);
			}
		}
	}

	void Clear()
	{
		// Removes the last digit and shifts the remaining ones back 30 to the right, which undoes
		// the layout from BtnOnMouseDown.
		if (NumberCnt > 0)
		{
			Destroy (Number [NumberCnt - 1]);
			NumberCheckCnt [NumberCnt - 1] = 0;

			for(int i = 0; i < NumberCnt-1; i++)
			{
				Number [i].transform.localPosition = new Vector3 (Number [i].transform.localPosition.x + 30, Number [i].transform.localPosition.y, Number [i].transform.localPosition.z);
			}
			NumberCnt --;
		}
		if (NumberCnt == 0)
		{
			Destroy (Number [NumberCnt]);
			NumberCheckCnt [NumberCnt] = 0;
		}
	}
		
	IEnumerator Check()
	{
		// Accepts only exactly three digits, 3, 2, 3. NumberCnt == 3 rejects longer entries that
		// begin with the same digits.
		if (NumberCheckCnt [0] == 3 && NumberCheckCnt [1] == 2 && NumberCheckCnt [2] == 3 && NumberCnt == 3) 
		{
			for (int i = 0; i < NumBtnSprite.Length; i ++) 
			{
				NumBtnSprite [i].collider.enabled = false;
			}
			ClearBtnSprite.collider.enabled = false;
			EnterBtnSprite.collider.enabled = false;
			// Locks the keypad and door so the code cannot be entered again; the swipe colliders
			// open only after each arrow finishes fading in.
			DoorObj.collider.enabled = false;
			StartCoroutine (GoAlpha255 (DirSprite [0], 1, () => 
				{
					SwipeAreaObj[0].collider.enabled = true;
				}));
			StartCoroutine (GoAlpha255 (DirSprite [1], 1, () => 
				{
					SwipeAreaObj[1].collider.enabled = true;
				}));
			CM.CharaSerifuChange ("st_tenkey_clear");
			TenkeyLampSprite.SetSprite ("tenkey_clear");
			Singleton<SoundManager>.Instance.PlaySE ("正解");
		}
		else 
		{
			Singleton<SoundManager>.Instance.PlaySE ("不正解");
			for (int i = 0; i < NumBtnSprite.Length; i ++) 
			{
				NumBtnSprite [i].collider.enabled = false;
			}
			for (int i = 0; i < NumberCheckCnt.Length; i ++) 
			{
				NumberCheckCnt [i] = 0;
			}
			for (int i = 0; i < NumberCnt; i ++) 
			{
				Destroy(Number[i]);
			}
			NumberCnt = 0;
			ClearBtnSprite.collider.enabled = false;
			EnterBtnSprite.collider.enabled = false;

			CM.CharaSerifuChange ("st_tenkey_notclear");
			TenkeyLampSprite.SetSprite ("tenkey_notclear");

			yield return new WaitForSeconds(1);

			for (int i = 0; i < NumBtnSprite.Length; i ++) 
			{
				NumBtnSprite [i].collider.enabled = true;
			}
			ClearBtnSprite.collider.enabled = true;
			EnterBtnSprite.collider.enabled = true;

			TenkeyLampSprite.SetSprite ("tenkey_off");
		}
	}

	void DoorAction()
	{
		// The keypad screen opens only while ClearFlg is false.
		if (!ClearFlg)
		{
			BM.UpScreen ("TenkeySS");
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st_tenkey_tap");
		}
	}

	void TalkChange()
	{
		TalkCnt ++;
		Singleton<SoundManager>.Instance.PlaySE ("テンキー切り替え");

		if (TalkCnt == 2) 
		{
			CM.CharaSerifuChange ("st9_start_" + TalkCnt);

			CM.MermaidFaceChange ("mermaid_smile");

			CM.SerifuBgRight ();
		}

		if (TalkCnt == 3) 
		{
			CM.CharaSerifuChange ("st9_start_" + TalkCnt);

			CM.SerifuBgLeft ();

			CM.UrashimaFaceChange ("urasima_komaru");

			// At the last line, the tap button is replaced by the screen's close button.
			CM.SerifuTapBtnOff ();

			UpscreenCloseBtnObj.SetActive (true);
		}

	}

	public void ItemUseFlgOff(string SpriteName)
	{
	}
		
	/// <summary>
	/// Fades alpha from sec down toward 0 and then runs cb. Time advances at half speed, so sec = 1
	/// takes about two seconds.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime = 0f;

		while( aTime < sec ){

			// The loop stops once aTime reaches sec, so the final frame can leave alpha slightly
			// below zero.
			aTime += Time.deltaTime/2;

			sprite.color = new Color(
				sprite.color.r,
				sprite.color.g,
				sprite.color.b, sec - aTime);
			yield return 0;
		}
		if( cb != null ) cb();

		yield return 0;
	}

	/// <summary>
	/// Fades alpha from 0 up to about 1 at half speed; with sec = 1, as Check uses, the arrow
	/// appears over about two seconds before cb enables its swipe area.
	/// </summary>
	public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, System.Action cb){

		float aTime = 0f;

		while( aTime < sec ){

			aTime += Time.deltaTime/2;

			sprite.color = new Color(
				sprite.color.r,
				sprite.color.g,
				sprite.color.b,
				aTime / sec);

			yield return 0;
		}
		if( cb != null ) cb();

		yield return 0;
	}
}
