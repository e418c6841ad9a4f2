/*
 * Runs stage ten: an intro dialogue advanced by taps, then a keypad that must be solved before the
 * door will open. Digit buttons append to NumberCheckCnt and spawn digit sprites under the input
 * field, ClearBtn removes the newest digit, and OkBtn starts the Check coroutine. A correct entry
 * sets ClearFlg and locks the keypad for good. A wrong entry resets the input and locks the keys
 * for one second. DoorAction shows the keypad up-screen until ClearFlg is set, and opens the door
 * after that.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt10 : MonoBehaviour {

	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;

	public GameObject DoorObj;

	public GameObject UpscreenCloseBtnObj;

    /// <summary>
    /// Digit prefabs indexed by digit value; key d clones NumberClone[d].
    /// </summary>
    public GameObject[] NumberClone = new GameObject[10];

    /// <summary>
    /// Spawned digit objects in entry order; slot NumberCnt - 1 holds the newest one.
    /// </summary>
    public GameObject[] Number = new GameObject[10];

    private bool MermaidUseFlg;

    /// <summary>
    /// Entered digits in order, at most seven; slots not in use hold 0.
    /// </summary>
    private int[] NumberCheckCnt = new int[7];
    /// <summary>
    /// Number of digits entered so far. It indexes both arrays above, and a wrong Check resets it
    /// to 0.
    /// </summary>
    public int NumberCnt = 0;

    public tk2dSprite[] NumBtnSprite = new tk2dSprite[10];

    public tk2dSprite ClearBtnSprite;
    public tk2dSprite EnterBtnSprite;

    public tk2dSprite NumBerInputSprite;

    public tk2dSprite TenkeyLampSprite;


    /// <summary>
    /// Set by a correct keypad entry; it switches DoorAction from showing the keypad to opening the
    /// door.
    /// </summary>
    private bool ClearFlg;

	private int TalkCnt = 1;

	void Start () {

		BM.UpScreen ("SerifuUp");

		CM.CharaFaceOn ();

		CM.UrashimaBodyOn ();

		CM.MermaidBodyOn ();

		CM.SerifuTapBtnOn ();

        CM.SerifuBgLeft();

		CM.CharaSerifuChange ("st10_start_1");

		CM.UrashimaFaceChange ("urasima_komaru");

		CM.MermaidFaceChange ("mermaid_komaru");

	}
	private void UseItem(string SpriteName){
	}




	private void GimmicAction(string GimmicName){

		//現在のセリフが進む
		if (GimmicName == "btn_serifutap") {

			TalkChange ();

		}
        if (GimmicName == "MermaidBtn") {

            if (MermaidUseFlg == false) {

                MermaidUseFlg = true;
            } else if (MermaidUseFlg == true) {

                MermaidUseFlg = false;

            }

        }
		if(GimmicName == "Door"){

			DoorAction();

		}

        // Keys Btn0 to Btn9 map directly to digits 0 to 9.
        if (GimmicName == "Btn0") {

            BtnOnMouseDown(0);
        }

        if (GimmicName == "Btn1") {

            BtnOnMouseDown(1);

        }

        if (GimmicName == "Btn2") {

            BtnOnMouseDown(2);

        }

        if (GimmicName == "Btn3") {

            BtnOnMouseDown(3);

        }

        if (GimmicName == "Btn4") {

            BtnOnMouseDown(4);

        }

        if (GimmicName == "Btn5") {

            BtnOnMouseDown(5);

        }

        if (GimmicName == "Btn6") {

            BtnOnMouseDown(6);

        }

        if (GimmicName == "Btn7") {

            BtnOnMouseDown(7);
        }

        if (GimmicName == "Btn8") {

            BtnOnMouseDown(8);

        }

        if (GimmicName == "Btn9") {

            BtnOnMouseDown(9);
        }

        if (GimmicName == "OkBtn") {

            // Check runs as a coroutine because the wrong-entry branch waits one second before
            // unlocking the keys.
            StartCoroutine(Check());

        }

        if (GimmicName == "ClearBtn") {

            Clear();

        }

        if (GimmicName == "MemoSS") {

            CM.CharaFaceOn();

            CM.SerifuBgRight();

            CM.CharaSerifuChange("st_memo");

        }

	}

    //各テンキーの処理
    private void BtnOnMouseDown(int KeyNumber) {

        // Accepts a digit only while fewer than seven are entered; later presses are ignored. The
        // new sprite goes at x = 110 and every earlier one moves 30 left, so the row stays
        // right-aligned. For example, after 6, 5, 3 the sprites sit at 50, 80 and 110.
        if (NumberCnt <= 6) {

            NumberCnt++;

            Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");

            NumberCheckCnt[NumberCnt - 1] = KeyNumber;

            Number[NumberCnt - 1] = (GameObject)Instantiate(NumberClone[KeyNumber]);

            Number[NumberCnt - 1].transform.parent = NumBerInputSprite.transform;

            Number[NumberCnt - 1].transform.localPosition = new Vector3(110, 0 ,- 1);

            for (int i = 0; i < NumberCnt - 1; i++) {

                Number[i].transform.localPosition = new Vector3(Number[i].transform.localPosition.x - 30, Number[i].transform.localPosition.y, Number[i].transform.localPosition.z);
            }
        }
    }

    //消去ボタンを押した時の処理
    private void Clear() {

        // Undoes one BtnOnMouseDown. With three digits at 50, 80 and 110, the one at 110 is
        // destroyed, its slot is zeroed, and the others move 30 right to 80 and 110.
        if (NumberCnt > 0) {

            Destroy(Number[NumberCnt - 1]);

            NumberCheckCnt[NumberCnt - 1] = 0;

            for (int i = 0; i < NumberCnt - 1; i++) {

                Number[i].transform.localPosition = new Vector3(Number[i].transform.localPosition.x + 30, Number[i].transform.localPosition.y, Number[i].transform.localPosition.z);

            }

            NumberCnt--;

        }

        if (NumberCnt == 0) {

            Destroy(Number[NumberCnt]);

            NumberCheckCnt[NumberCnt] = 0;

        }
    }

    //入力したナンバーが正解かをチェックし、処理する
    private IEnumerator Check() {

        // The entry is correct only when exactly three digits were entered and they are 6, 5, 3.
        // The count test rejects longer entries that begin with the same digits.
        if (NumberCheckCnt[0] == 6 && NumberCheckCnt[1] == 5 && NumberCheckCnt[2] == 3 && NumberCnt == 3) {

            // Every key, Clear and Enter are disabled and never re-enabled here, so no later input
            // can change the solved state.
            for (int i = 0; i < NumBtnSprite.Length; i++) {

                NumBtnSprite[i].collider.enabled = false;

            }

            ClearBtnSprite.collider.enabled = false;

            EnterBtnSprite.collider.enabled = false;

            CM.CharaSerifuChange("st_tenkey_clear");

            TenkeyLampSprite.SetSprite("tenkey_clear");

            ClearFlg = true;

            Singleton<SoundManager>.Instance.PlaySE("正解");

        } else {

            // On a wrong entry, all digits are discarded and the count is reset. The keypad stays
            // locked while the fail lamp shows.
            Singleton<SoundManager>.Instance.PlaySE("不正解");

            for (int i = 0; i < NumBtnSprite.Length; i++) {

                NumBtnSprite[i].collider.enabled = false;

            }

            for (int i = 0; i < NumberCheckCnt.Length; i++) {

                NumberCheckCnt[i] = 0;

            }

            for(int i = 0; i < NumberCnt; i++) {

                Destroy(Number[i]);

            }

            NumberCnt = 0;

            ClearBtnSprite.collider.enabled = false;

            EnterBtnSprite.collider.enabled = false;

            CM.CharaSerifuChange("st_tenkey_notclear");

            TenkeyLampSprite.SetSprite("tenkey_notclear");

		    // After one second the keys are re-enabled and the lamp is switched off, ready for a
		    // new attempt.
		    yield return new WaitForSeconds (1.0f);

            for (int i = 0; i < NumBtnSprite.Length; i++) {

                NumBtnSprite[i].collider.enabled = true;

            }

            ClearBtnSprite.collider.enabled = true;

            EnterBtnSprite.collider.enabled = true;

            TenkeyLampSprite.SetSprite("tenkey_off");
        }

    }

	/// <summary>
	/// Until the keypad is solved, a door tap opens the keypad up-screen with a prompt line. After
	/// that, it sends Flg then DoorMove to the door.
	/// </summary>
	private void DoorAction() {

        if (ClearFlg == false) {

            BM.UpScreen("TenkeySS");

            CM.CharaFaceOn();

            CM.SerifuBgRight();

			CM.CharaSerifuChange("st_tenkey_tap");

        } else if (ClearFlg == true) {

            DoorObj.SendMessage("Flg", true);
            DoorObj.SendMessage("DoorMove");

        }

	}

	/// <summary>
	/// TalkCnt values 2 to 5 show st10_start_2 to st10_start_5, moving the speech bubble between
	/// sides and changing faces. At 5 the tap button is removed and the up-screen close button is
	/// shown.
	/// </summary>
	private void TalkChange(){

		TalkCnt++;

		Singleton<SoundManager>.Instance.PlaySE ("セリフ切り替えの音");

		if (TalkCnt == 2) {

			CM.CharaSerifuChange ("st10_start_"+TalkCnt);

			CM.SerifuBgRight ();


		} 
		if (TalkCnt == 3) {

			CM.CharaSerifuChange ("st10_start_"+TalkCnt);

			CM.SerifuBgLeft ();

			CM.UrashimaFaceChange ("urasima_normal");

		} 

		if (TalkCnt == 4) {

			CM.CharaSerifuChange ("st10_start_"+TalkCnt);

			CM.SerifuBgRight ();

			CM.MermaidFaceChange ("mermaid_normal");

		} 

		if (TalkCnt == 5) {

			CM.CharaSerifuChange ("st10_start_"+TalkCnt); 

			CM.SerifuBgLeft ();

			CM.UrashimaFaceChange ("urasima_smile");

			CM.SerifuTapBtnOff ();

			UpscreenCloseBtnObj.SetActive (true);

		}

	}

	public void ItemUseFlgOff(string SpriteName){

	}
}
