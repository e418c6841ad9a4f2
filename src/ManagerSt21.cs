/*
 * Runs one stage's candle, shadow, rat and three-button keypad puzzles. UseItem arms or disarms
 * each candle item, and GimmicAction routes taps to handlers that consume an armed candle. A
 * lantern tap trades candle 1 for item 2. The door-side gimmick toggles whether the shadow can be
 * tapped, and tapping it with candle 2 armed fades the shadow and starts three looping rats.
 * Keypad presses are stored in order in CheckCnt, and OK accepts exactly 1, 3, 2. Success sets
 * ClearFlg, which turns the door tap from opening the keypad screen into opening the door.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt21 : MonoBehaviour
{

	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;

	public GameObject DoorObj;
	public GameObject UpscreenCloseBtnObj;

	bool MermaidUseFlg;

	/// <summary>
	/// Set or cleared by UseItem, cleared again when the candle is consumed or by ItemUseFlgOff;
	/// while true, the next lantern (candle 1) or shadow (candle 2) tap uses it.
	/// </summary>
	bool Candle1UseFlg;
	bool Candle2UseFlg;

	public tk2dSprite ShadowSprite;
	/// <summary>
	/// Mirrors whether the shadow's collider is on, so ShadowOnAction can flip both together.
	/// </summary>
	bool ShadowFlg;

	public tk2dSpriteAnimator[] RatAnime;
	public tk2dSprite[] RatSprite;

	public tk2dSprite[] BtnSprite;
	/// <summary>
	/// Presses since the last failed check; CheckCnt stores the number of the button pressed at
	/// position BtnCnt - 1.
	/// </summary>
	int BtnCnt;

	public tk2dSprite EnterBtnSprite;
	public tk2dSprite TenkeyLampSprite;

	int[] CheckCnt = new int[3];

	/// <summary>
	/// Set only by a correct code in BtnCheck, and read by DoorAction.
	/// </summary>
	bool ClearFlg;

	int TalkCnt = 1;

	void Start ()
	{

	
	}

	/*上から落ちてきたアイテムやドラッグしたアイテムの処理
	 */
	void UseItem (string SpriteName)
	{
	
		// Receiving the same item twice disarms it again.
		if (SpriteName == "st21_candle_1") {
			if (!Candle1UseFlg) {
				Candle1UseFlg = true;
			} else if (Candle1UseFlg) {
				Candle1UseFlg = false;
			}
		}

		if (SpriteName == "st21_candle_2") {
			if (!Candle2UseFlg) {
				Candle2UseFlg = true;
			} else if (Candle2UseFlg) {
				Candle2UseFlg = false;
			}
		}

	}

	/*ギミックのタッチやタップ、実行したいスクリプトを入れてください
	 */
	void GimmicAction (string GimmicName)
	{
		if (GimmicName == "6_LantanLeft" || GimmicName == "6_LantanRight") {
			
			CandleFireOn ();
		}

		if (GimmicName == "4_Dansa_doorLeft_Right") {
			ShadowOnAction ();
		}

		if (GimmicName == "Shadow") {
			
			ShadowOff ();
		}

		if (GimmicName == "Btn1") {
			BtnAction (1);
		}
		if (GimmicName == "Btn2") {
			BtnAction (2);
        }
		if (GimmicName == "Btn3") {
			BtnAction (3);
        }

		if (GimmicName == "OkBtn") {
			// Started as a coroutine because the failure path waits one second before unlocking.
			StartCoroutine (BtnCheck ());
		}

		if (GimmicName == "Door") {
			DoorAction ();
		}
	}

	/*ボタンの入力
	 */
	void BtnAction (int Num)
	{
		// Example: pressing Btn1, Btn3, Btn2 leaves CheckCnt = {1, 3, 2} and BtnCnt = 3, which
		// BtnCheck accepts.
		BtnCnt++;
        Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");
        
		// Keeps the write inside CheckCnt's three slots.
		if (BtnCnt < 4) {
			CheckCnt [BtnCnt - 1] = Num;
		}
		
		// Dims the pressed button and turns off its collider, so each button is pressed once per
		// attempt until a failed check re-enables it.
		BtnSprite [Num - 1].color = new Color (0.3f, 0.3f, 0.3f, 1);
		BtnSprite [Num - 1].collider.enabled = false;

	}

	/*ボタンの入力の正誤判定
	 */
	IEnumerator BtnCheck ()
	{
		// Both the order and the count must match; OK after only two presses fails even if those
		// two are right.
		if (CheckCnt [0] == 1 && CheckCnt [1] == 3 && CheckCnt [2] == 2 && BtnCnt == 3) {
			EnterBtnSprite.collider.enabled = false;
			
			CM.CharaSerifuChange ("st_o_tenkey_clear");
			TenkeyLampSprite.SetSprite ("tenkey_clear");
			
			for (int a = 0; a < BtnSprite.Length; a++) {
				BtnSprite [a].collider.enabled = false;
			}
			
			ClearFlg = true;

            Singleton<SoundManager>.Instance.PlaySE("正解");

		} else {
			Singleton<SoundManager>.Instance.PlaySE("不正解");

			// Only the counter is reset; earlier CheckCnt values are overwritten as the next
			// presses arrive.
			BtnCnt = 0;
			EnterBtnSprite.collider.enabled = false;

			CM.CharaSerifuChange ("st_o_tenkey_notclear");
			TenkeyLampSprite.SetSprite ("tenkey_notclear");

			for (int a = 0; a < BtnSprite.Length; a++) {
				BtnSprite [a].collider.enabled = false;
			}

			// All keys stay locked for one second, then are restored to full colour and made
			// tappable again, with the lamp turned off.
			yield return new WaitForSeconds (1);

			for (int a = 0; a < BtnSprite.Length; a++) {
				BtnSprite [a].color = new Color (1, 1, 1, 1);
				BtnSprite [a].collider.enabled = true;
			}
			EnterBtnSprite.collider.enabled = true;
			TenkeyLampSprite.SetSprite ("tenkey_off");
		}

	}

	/*影を消す
	 */
	void ShadowOff ()
	{
		// Nothing happens unless candle 2 is armed; it is consumed here.
		if (Candle2UseFlg) {
			IM.UseItemViewDisable ("st21_candle_2");
			Candle2UseFlg = false;
			
			StartCoroutine (GoAlpha0 (ShadowSprite, 1, () => {
				
			}));
			
			for (int a = 0; a < RatAnime.Length; a++) {
				RatAnime [a].renderer.enabled = true;
				RatAnime [a].Play ();
			}
			
			// Each rat tweens for one second to its own x at y = -80; on completion its z is set
			// to -2, -3 or -4 to fix their draw order.
			Go.to (RatSprite [0].transform, 1, new GoTweenConfig ().localPosition (new Vector3 (-5, -80, RatSprite [0].transform.localPosition.z), false)
			       .onComplete ((c) => {
				RatSprite [0].transform.localPosition = new Vector3 (RatSprite [0].transform.localPosition.x, RatSprite [0].transform.localPosition.y, -2f);
			}));
			
			Go.to (RatSprite [1].transform, 1, new GoTweenConfig ().localPosition (new Vector3 (10, -80, RatSprite [1].transform.localPosition.z), false)
			       .onComplete ((c) => {
				RatSprite [1].transform.localPosition = new Vector3 (RatSprite [1].transform.localPosition.x, RatSprite [1].transform.localPosition.y, -3f);
			}));
			
			Go.to (RatSprite [2].transform, 1, new GoTweenConfig ().localPosition (new Vector3 (30, -80, RatSprite [2].transform.localPosition.z), false)
			       .onComplete ((c) => {
				RatSprite [2].transform.localPosition = new Vector3 (RatSprite [2].transform.localPosition.x, RatSprite [2].transform.localPosition.y, -4f);
				// The third rat's completion starts the endless loops for all three rats.
				for (int i = 1; i < 4; i++) {
					RatAction (i);
				}
			}));
		}
	}

	/*ネズミの動き
	 */
	void RatAction (int Num)
	{
		if (Num == 1) {
			// Each rat slides to x = -250 (over 2, 5 or 3 seconds), jumps to x = 650 and calls
			// RatAction again from onComplete, so the loop never stops.
			Go.to (RatSprite [0].transform, 2, new GoTweenConfig ().localPosition (new Vector3 (-250, -80, RatSprite [0].transform.localPosition.z), false)
			       .onComplete ((c) => {
				RatSprite [0].transform.localPosition = new Vector3 (650, RatSprite [0].transform.localPosition.y, RatSprite [0].transform.localPosition.z);
				RatAction (1);
			}));
		}
		if (Num == 2) {
			Go.to (RatSprite [1].transform, 5, new GoTweenConfig ().localPosition (new Vector3 (-250, -80, RatSprite [1].transform.localPosition.z), false)
			       .onComplete ((c) => {
				RatSprite [1].transform.localPosition = new Vector3 (650, RatSprite [1].transform.localPosition.y, RatSprite [1].transform.localPosition.z);
				RatAction (2);
			}));
		}
		if (Num == 3) {
			Go.to (RatSprite [2].transform, 3, new GoTweenConfig ().localPosition (new Vector3 (-250, -80, RatSprite [2].transform.localPosition.z), false)
			       .onComplete ((c) => {
				RatSprite [2].transform.localPosition = new Vector3 (650, RatSprite [2].transform.localPosition.y, RatSprite [2].transform.localPosition.z);
				RatAction (3);
			}));
		}
		
	}
	
	/*影のオンオフ
	 */
	void ShadowOnAction ()
	{
		if (!ShadowFlg) {
			ShadowSprite.collider.enabled = true;
			ShadowFlg = true;
		} else if (ShadowFlg) {
			ShadowSprite.collider.enabled = false;
			ShadowFlg = false;
		}
	}

	/*火を灯す
	 */
	void CandleFireOn ()
	{
		// The lantern consumes candle 1 and grants item 2 through IM.ItemGet.
		if (Candle1UseFlg) {
			IM.UseItemViewDisable ("st21_candle_1");
			Candle1UseFlg = false;

			IM.ItemGet(2);

		}
	}

	/*扉のアクション
	 */
	void DoorAction ()
	{
		// Before clearing, the door opens the keypad screen with a hint line; afterwards it sends
		// Flg then DoorMove to the door object.
		if (!ClearFlg) {
			BM.UpScreen ("TenkeySS");
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st_o_tenkey_tap");
		} else if (ClearFlg) {
			DoorObj.SendMessage ("Flg", true);
			DoorObj.SendMessage ("DoorMove");
		}
	}

	/*ロウソクを再度アイテム欄に配置した時、アクションが起きないようにするために、
	 * ロウソクを使用した時についたフラグをfalseにします
	 */
	public void ItemUseFlgOff (string SpriteName)
	{
		// Disarms the candle handed back so a later tap does not consume it.
		if (SpriteName == "st21_candle_1") {
			Candle1UseFlg = false;
		}
		if (SpriteName == "st21_candle_2") {
			Candle2UseFlg = false;
		}
	}

	/*アルファを徐々に消していく
	*/
	public IEnumerator GoAlpha0 (tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime = 0;
		while (aTime < sec) {
			// Halving deltaTime doubles the duration: with sec = 1 the loop runs about 2 seconds
			// while alpha = sec - aTime falls from about 1 to 0 or below.
			aTime += Time.deltaTime / 2;
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);
			yield return 0;
		}
		
		// The callback runs only after the fade loop ends.
		if (cb != null) {
			cb ();
		}
		yield return 0;
	}

	/*アルファを徐々につけていく
	 */
	public IEnumerator GoAlpha255 (tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime = 0;
		
		while (aTime < sec) {
			aTime += Time.deltaTime / 2;
			// Alpha rises as aTime / sec, reaching 1 or more when the loop exits, again over about
			// 2 × sec seconds.
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
			yield return 0;
		}
		if (cb != null) {
			cb ();
		}
		yield return 0;
	}
}
