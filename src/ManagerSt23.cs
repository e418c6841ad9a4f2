/*
 * Runs a stage where a four-dial keypad must be assembled and then solved. UseItem toggles arm
 * flags for the key, dial-button and OK-button items. Tapping each empty base with its item armed
 * installs that part, and once both parts are in, BtnSetCheck enables the dial and OK colliders.
 * Each dial cycles through 0–9, and OK accepts 6, 0, 5, 9, which opens the box and activates
 * Item3Obj. The door opens only while the key is armed, and opening it consumes the key.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt23 : MonoBehaviour
{

	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;

	public GameObject DoorObj;
	public GameObject UpscreenCloseBtnObj;

	bool MermaidUseFlg;

	bool KeyUseFlg;

	public GameObject TenkeyBtnSSObj;
	public GameObject TenkeyOkBtnSSObj;

	bool BtnUseFlg;
	bool OkBtnUseFlg;

	public GameObject OkBtnObj;
	public GameObject BtnObj;

	public GameObject OkBtnAbsentObj;
	public GameObject BtnAbsentObj;

	public GameObject[] TenkeyBtnObj;
	public tk2dSprite[] TenkeyFontSprite;

	public GameObject TenkeyOkBtnObj;

	/// <summary>
	/// Index 0 marks the dial button installed and index 1 the OK button; the keypad unlocks only
	/// when both are true.
	/// </summary>
	bool[] BtnSetFlg = new bool[2];

	public tk2dSprite TenkeyLampSprite;
	/// <summary>
	/// Current digit of each of the four dials, 0–9.
	/// </summary>
	int[] TenkeyCnt = new int[4];

	public tk2dSprite BoxSprite;
	public GameObject Item3Obj;

	void Start ()
	{

	
	}

	/*上から落ちてきたアイテムやドラッグしたアイテムの処理
	 */
	void UseItem (string SpriteName)
	{
	
		if (SpriteName == "st1_key") {
			if (!KeyUseFlg) {
				KeyUseFlg = true;
			} else if (KeyUseFlg) {
				KeyUseFlg = false;
			}
		}
		
		if (SpriteName == "st20_tamatebako_tenkey_btn") {
			if (!BtnUseFlg) {
				BtnUseFlg = true;
			} else if (BtnUseFlg) {
				BtnUseFlg = false;
			}
		}
		
		if (SpriteName == "tenkey_ok") {
			if (!OkBtnUseFlg) {
				OkBtnUseFlg = true;
			} else if (OkBtnUseFlg) {
				OkBtnUseFlg = false;
			}
		}
		
	}

	/*ギミックのタッチやタップ、実行したいスクリプトを入れてください
	 */
	void GimmicAction (string GimmicName)
	{
		if (GimmicName == "Item1") {
			// Item1 and Item2 taps hide the renderers of the keypad part objects.
			TenkeyBtnSSObj.renderer.enabled = false;
		}
		if (GimmicName == "Item2") {
			TenkeyOkBtnSSObj.renderer.enabled = false;
		}
		
		// Both memos show the same character line.
		if (GimmicName == "Memo1") {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st_o_memo");
		}
		if (GimmicName == "Memo2") {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st_o_memo");
		}
		
		if (GimmicName == "AbsentBase1") {
			AbsentBase1Action ();
		}
		if (GimmicName == "AbsentBase2") {
			AbsentBase2Action ();
		}
		
		if (GimmicName == "Item1") {
			TenkeyBtnSSObj.renderer.enabled = false;
		}
		if (GimmicName == "Item2") {
			TenkeyOkBtnSSObj.renderer.enabled = false;
		}
		
		if (GimmicName == "Btn1") {
			BtnChange (1);
        }
		if (GimmicName == "Btn2") {
			BtnChange (2);
        }
		if (GimmicName == "Btn3") {
			BtnChange (3);
        }
		if (GimmicName == "Btn4") {
			BtnChange (4);
        }
		
		if (GimmicName == "OkBtn") {
			StartCoroutine (BtnCheck ());
		}
		
		if (GimmicName == "3_Box_close") {
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st_o_tenkey_tap");
		}
		
		if (GimmicName == "Door") {
			DoorOpen ();
		}
	}

	/*ボタンが数字を切り替えた時
	 */
	void BtnChange (int Num)
	{
		// Example: a dial showing 9 becomes 10, wraps to 0 and displays the "st23_0" sprite.
		TenkeyCnt [Num - 1]++;
        Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");
		
		if (TenkeyCnt [Num - 1] == 10) {
			TenkeyCnt [Num - 1] = 0;
		}
		
		TenkeyFontSprite [Num - 1].SetSprite ("st23_" + TenkeyCnt [Num - 1]);
	}

	/*ボタンをおし決定した数字が正解か判定
	 */
	IEnumerator BtnCheck ()
	{
		// Dial values are not changed on either result, so after a failure the player adjusts the
		// dials from where they were.
		if (TenkeyCnt [0] == 6 && TenkeyCnt [1] == 0 && TenkeyCnt [2] == 5 && TenkeyCnt [3] == 9) {
			
			// The loop bound is TenkeyCnt.Length (4), so TenkeyBtnObj needs at least four entries.
			for (int i = 0; i < TenkeyCnt.Length; i++) {
				TenkeyBtnObj [i].collider.enabled = false;
			}
			TenkeyOkBtnObj.collider.enabled = false;
			
			CM.CharaSerifuChange ("st_o_tenkey_clear");
			TenkeyLampSprite.SetSprite ("tenkey_clear");
			
			// The box stops responding to taps, swaps to its opened sprite and reveals Item3Obj.
			BoxSprite.collider.enabled = false;
			BoxSprite.SetSprite ("3_box_open");

			Item3Obj.SetActive(true);

            Singleton<SoundManager>.Instance.PlaySE("正解");

		} else {

            Singleton<SoundManager>.Instance.PlaySE("不正解");

			for (int i = 0; i < TenkeyCnt.Length; i++) {
				// The dials and the OK button are locked during the one-second failure display.
				TenkeyBtnObj [i].collider.enabled = false;
			}
			TenkeyOkBtnObj.collider.enabled = false;
			CM.CharaSerifuChange ("st_o_tenkey_notclear");
			TenkeyLampSprite.SetSprite ("tenkey_notclear");
			
			// Dials and OK are re-enabled after one second, and the lamp returns to off.
			yield return new WaitForSeconds (1);
			
			for (int i = 0; i < TenkeyCnt.Length; i++) {
				TenkeyBtnObj [i].collider.enabled = true;
			}
			
			TenkeyOkBtnObj.collider.enabled = true;
			TenkeyLampSprite.SetSprite ("tenkey_off");

		}

		

	}

	/*Base1にボタンアイテムを入れた時の動き
	 */
	void AbsentBase1Action ()
	{
		// Works only with the dial-button item armed; it is consumed, the empty-slot object is
		// deactivated and the installed button is shown.
		if (BtnUseFlg) {
			BtnUseFlg = false;
			
			IM.UseItemViewDisable ("st20_tamatebako_tenkey_btn");
			
			BtnAbsentObj.SetActive (false);
			BtnObj.renderer.enabled = true;

			BtnSetFlg [0] = true;
			
			BtnSetCheck ();
		}
	}

	/*Base2にOKボタンアイテムを入れた時の動き
	 */
	void AbsentBase2Action ()
	{
		// Same as the dial base, but for the OK button item and BtnSetFlg[1].
		if (OkBtnUseFlg) {
			OkBtnUseFlg = false;
			
			IM.UseItemViewDisable ("tenkey_ok");
			
			OkBtnAbsentObj.SetActive (false);
			OkBtnObj.renderer.enabled = true;

			BtnSetFlg [1] = true;
			
			BtnSetCheck ();
		}
	}

	/*上記2つの動きして、ボタン、OKボタンが設置されているかチェック
	 */
	void BtnSetCheck ()
	{
		// Order does not matter: whichever base is filled second unlocks the keypad.
		if (BtnSetFlg [0] && BtnSetFlg [1]) {
			for (int i = 0; i < TenkeyCnt.Length; i++) {
				TenkeyBtnObj [i].collider.enabled = true;
			}
			TenkeyOkBtnObj.collider.enabled = true;
		}
	}

	/*扉を開ける
	 */
	void DoorOpen ()
	{
		// The door opens only with the key armed, sending Flg then DoorMove, after which the key
		// is consumed.
		if (KeyUseFlg) {
			
			DoorObj.SendMessage ("Flg", true);
			DoorObj.SendMessage ("DoorMove");
			
			KeyUseFlg = false;
			IM.UseItemViewDisable ("st1_key");
		}
	}

	/*鍵、ボタン、OKボタンを再度アイテム欄に配置した時、アクションが起きないようにするために、
	 * それらのアイテムを使用した時についたフラグをfalseにします
	 */
	public void ItemUseFlgOff (string SpriteName)
	{
		// Disarms whichever of the three items is handed back so later taps do not use it.
		if (SpriteName == "st1_key") {
			KeyUseFlg = false;
		}
		if (SpriteName == "st20_tamatebako_tenkey_btn") {
			BtnUseFlg = false;
		}
		if (SpriteName == "tenkey_ok") {
			OkBtnUseFlg = false;
		}
	}

}
