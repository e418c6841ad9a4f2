/*
 * Runs a stage with a ten-digit keypad and a hidden scroll. UseItem toggles a bottle flag, and a
 * MakimonoUp tap with the bottle armed consumes it and fades the scroll in. Digit taps append up
 * to seven digits. Each digit is shown by instantiating that digit's clone under the input sprite,
 * and earlier digits shift left. Clear removes the last digit and OK accepts exactly 4, 3, 7, 9.
 * Success sets ClearFlg so the door opens instead of showing the keypad screen.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt22 : MonoBehaviour
{

	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;

	public GameObject DoorObj;
	public GameObject UpscreenCloseBtnObj;

	bool MermaidUseFlg;

	/// <summary>
	/// NumberClone holds one template per digit, indexed by digit value; Number holds the spawned
	/// display objects in entry order, NumberCnt of them.
	/// </summary>
	public GameObject[] NumberClone = new GameObject[10];
	public GameObject[] Number = new GameObject[10];
	public int NumberCnt;

	public tk2dSprite ClearBtnSprite;
	public tk2dSprite EnterBtnSprite;

	public tk2dSprite NumBerInputSprite;
	public tk2dSprite TenkeyLampSprite;

	bool ClearFlg;

	/// <summary>
	/// Entered digits by position; seven slots match the entry cap in BtnOnMouseDown.
	/// </summary>
	int[] NumberCheckCnt = new int[7];
	public tk2dSprite[] NumBtnSprite = new tk2dSprite[10];

	bool BottleUseFlg;

	public tk2dSprite MakimonoSprite;

	void Start ()
	{

	
	}

	/*上から落ちてきたアイテムやドラッグしたアイテムの処理
	 */
	void UseItem (string SpriteName)
	{
	
		if (SpriteName == "st22_water_bin") {
			if (!BottleUseFlg) {
				BottleUseFlg = true;
			} else if (BottleUseFlg) {
				BottleUseFlg = false;
			}
		}
	}

	/*ギミックのタッチやタップ、実行したいスクリプトを入れてください
	 */
	void GimmicAction (string GimmicName)
	{
		if (GimmicName == "Door") {
			DoorAction ();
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
			// Run as a coroutine because a wrong code pauses one second before unlocking the keys.
			StartCoroutine (Check ());
		}
		if (GimmicName == "ClearBtn") {
			Clear ();
		}

		if (GimmicName == "MakimonoUp") {
			MakimonoAction ();
		}
	}

	/*巻物に水をやる
	 */
	void MakimonoAction ()
	{
		// Consumes the armed bottle and fades the scroll in over about 2 seconds, since GoAlpha255
		// halves deltaTime.
		if (BottleUseFlg) {
			IM.UseItemViewDisable ("st22_water_bin");
			BottleUseFlg = false;
			
			StartCoroutine (GoAlpha255 (MakimonoSprite, 1, () => {
				
			}));
		}
	}

	/*数字のボタンを押した時
	 */
	void BtnOnMouseDown (int KeyNumber)
	{
		// Caps input at seven digits: the press made with NumberCnt = 6 fills slot 6, and later
		// presses are ignored.
		if (NumberCnt <= 6) {

			NumberCnt++;
            Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");

			NumberCheckCnt [NumberCnt - 1] = KeyNumber;

			Number [NumberCnt - 1] = (GameObject)Instantiate (NumberClone [KeyNumber]); 
			Number [NumberCnt - 1].transform.parent = NumBerInputSprite.transform;
			// The newest digit sits at x = 110 and each older one moves 30 left; after entering 4
			// then 3, the 4 is at 80 and the 3 at 110.
			Number [NumberCnt - 1].transform.localPosition = new Vector3 (110, 0, -1);

			for (int i = 0; i < NumberCnt - 1; i++) {
				Number [i].transform.localPosition = new Vector3 (Number [i].transform.localPosition.x - 30, Number [i].transform.localPosition.y, Number [i].transform.localPosition.z);
			}

		}

	}

	/*クリアボタンを押した時
	 */
	void Clear ()
	{
		if (NumberCnt > 0) {
			
				// Destroys the last digit, zeroes its slot and moves the remaining digits 30
				// right, undoing the shift made on entry.
				Destroy (Number [NumberCnt - 1]);
				NumberCheckCnt [NumberCnt - 1] = 0;
				
			for (int i = 0; i < NumberCnt - 1; i++) {
					Number [i].transform.localPosition = new Vector3 (Number [i].transform.localPosition.x + 30, Number [i].transform.localPosition.y, Number [i].transform.localPosition.z);
				}
				NumberCnt--;
			
		}
		
		// Also runs when Clear is tapped with nothing entered, acting on slot 0.
		if (NumberCnt == 0) {
			Destroy (Number [NumberCnt]);
			NumberCheckCnt [NumberCnt] = 0;
		}
	}
	
	/*数字が合っているか判定
	 */
	IEnumerator Check ()
	{
		// Needs exactly four digits, so entries such as 43790 fail even though they begin with the
		// code.
		if (NumberCheckCnt [0] == 4 && NumberCheckCnt [1] == 3 && NumberCheckCnt [2] == 7 && NumberCheckCnt [3] == 9 && NumberCnt == 4) {
			
			for (int i = 0; i < NumBtnSprite.Length; i++) {
				NumBtnSprite [i].collider.enabled = false;
			}
			
			ClearBtnSprite.collider.enabled = false;
			EnterBtnSprite.collider.enabled = false;
			
			CM.CharaSerifuChange ("st_o_tenkey_clear");
			TenkeyLampSprite.SetSprite ("tenkey_clear");

			ClearFlg = true;

            Singleton<SoundManager>.Instance.PlaySE("正解");

		} else {
			Singleton<SoundManager>.Instance.PlaySE("不正解");

			// On failure all entered digits are destroyed and zeroed at once, and every key is
			// locked for one second before being re-enabled.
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
			
			CM.CharaSerifuChange ("st_o_tenkey_notclear");
			TenkeyLampSprite.SetSprite ("tenkey_notclear");
			
			yield return new WaitForSeconds (1);
			
			for (int i = 0; i < NumBtnSprite.Length; i++) {
				NumBtnSprite [i].collider.enabled = true;
			}
			ClearBtnSprite.collider.enabled = true;
			EnterBtnSprite.collider.enabled = true;
			
			TenkeyLampSprite.SetSprite ("tenkey_off");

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

	/// <summary>
	/// Has no body, so handing the bottle back leaves BottleUseFlg as it was.
	/// </summary>
	public void ItemUseFlgOff (string SpriteName)
	{

	}

	/*アルファを徐々に消していく
	*/
	public IEnumerator GoAlpha0 (tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime = 0;
		while (aTime < sec) {
			// With sec = 1 the fade takes about 2 seconds, because deltaTime is halved; alpha goes
			// from about sec down to 0 or below.
			aTime += Time.deltaTime / 2;
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);
			yield return 0;
		}
		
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
			// Alpha rises as aTime / sec until it reaches 1 or more.
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
			yield return 0;
		}
		if (cb != null) {
			cb ();
		}
		yield return 0;
	}
}
