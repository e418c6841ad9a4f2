/*
 * Runs a stage whose door opens after a four-digit code on a seven-key keypad with keys 0 to 6.
 * GimmicAction routes key taps to BtnOnMouseDown, OK to the Check coroutine and the clear key to
 * Clear. These three share NumberCnt, NumberCheckCnt and the digit objects in Number. Check sets
 * ClearFlg on success, and DoorAction uses it to choose between showing the keypad and opening the
 * door. Start and TalkChange play the opening dialogue, and the two memo objects show the same
 * hint line.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt18 : MonoBehaviour
{

    public BtnManager BM;

    public UiManager UM;

    public ItemManager IM;

    public CharacterManager CM;

    //ドア
    public GameObject DoorObj;

    //アップ画面閉じるボタン
    public GameObject UpscreenCloseBtnObj;

    //人魚のフラグ
    bool MermaidUseFlg = false;



    /// <summary>
    /// Count of digits currently typed, which is also the index of the next free slot in
    /// NumberCheckCnt and Number.
    /// </summary>
    public int NumberCnt;

    public tk2dSprite ClearBtnSprite;
    public tk2dSprite EnterBtnSprite;

    public tk2dSprite NumBerInputSprite;

    public tk2dSprite TenkeyLampSprite;

    /// <summary>
    /// Set by Check on the right code, and read by DoorAction to open the door.
    /// </summary>
    bool ClearFlg = false;

    public GameObject[] NumberClone = new GameObject[7];

    public GameObject[] Number = new GameObject[7];

    /// <summary>
    /// Four slots hold the typed keys, matching the four-digit limit in BtnOnMouseDown.
    /// </summary>
    int[] NumberCheckCnt = new int[4];

    public tk2dSprite[] NumBtnSprite = new tk2dSprite[7];



    /// <summary>
    /// Starts at 1 because Start shows st18_start_1.
    /// </summary>
    int TalkCnt = 1;


    void Start()
    {
        BM.UpScreen("SerifuUp");
        CM.CharaFaceOn();
        CM.UrashimaBodyOn();
        CM.MermaidBodyOn();
        CM.SerifuTapBtnOn();
        CM.SerifuBgLeft();
        CM.CharaSerifuChange("st18_start_1");
        CM.UrashimaFaceChange("urasima_normal");
        CM.MermaidFaceChange("mermaid_normal");
    }


    void UseItem(string SpriteName)
    {

    }



    void GimmicAction(string GimmicName)
    {
        if (GimmicName == "btn_serifutap")
        {
            TalkChange();
        }
        if (GimmicName == "MermaidBtn")
        {
            if (MermaidUseFlg == false)
            {
                MermaidUseFlg = true;
            }
            else if (MermaidUseFlg == true)
            {
                MermaidUseFlg = false;
            }
        }
        if (GimmicName == "Door")
        {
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

        if (GimmicName == "OkBtn")
        {
            StartCoroutine(Check());
        }

        if (GimmicName == "ClearBtn")
        {
            Clear();
        }


        // Both memo objects show the same st_memo line.
        if (GimmicName == "Memo1SS")
        {
            CM.CharaFaceOn();
            CM.SerifuBgRight();
            CM.CharaSerifuChange("st_memo");
        }
        if (GimmicName == "Memo2SS")
        {
            CM.CharaFaceOn();
            CM.SerifuBgRight();
            CM.CharaSerifuChange("st_memo");
        }
    }




    /// <summary>
    /// Accepts a key while NumberCnt is at most 3, so up to four digits. Digits step 50 apart here:
    /// after 4, 3, 5, 1 they sit at x -40, 10, 60 and 110.
    /// </summary>
    void BtnOnMouseDown(int KeyNumber)
    {
        if (NumberCnt <= 3)
        {
            NumberCnt++;
            Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");
            NumberCheckCnt[NumberCnt - 1] = KeyNumber;
            Number[NumberCnt - 1] = (GameObject)Instantiate(NumberClone[KeyNumber]);
            Number[NumberCnt - 1].transform.parent = NumBerInputSprite.transform;
            Number[NumberCnt - 1].transform.localPosition = new Vector3(110, 0, -1);
            for (int a = 0; a < NumberCnt - 1; a++)
            {
                Number[a].transform.localPosition = new Vector3(Number[a].transform.localPosition.x - 50, Number[a].transform.localPosition.y, Number[a].transform.localPosition.z);
            }
        }
    }


    /// <summary>
    /// Undoes the last key by destroying its digit, zeroing its slot and moving the others back 50
    /// right.
    /// </summary>
    void Clear()
    {
        if (NumberCnt > 0)
        {
            Destroy(Number[NumberCnt - 1]);
            NumberCheckCnt[NumberCnt - 1] = 0;
            for (int a = 0; a < NumberCnt - 1; a++)
            {
                Number[a].transform.localPosition = new Vector3(Number[a].transform.localPosition.x + 50, Number[a].transform.localPosition.y, Number[a].transform.localPosition.z);
            }
            NumberCnt--;
        }
        // Also reached on an empty field, where slot 0 is the only one touched.
        if (NumberCnt == 0)
        {
            Destroy(Number[NumberCnt]);
            NumberCheckCnt[NumberCnt] = 0;
        }
    }



    IEnumerator Check()
    {
        // Correct only when exactly four digits, 4, 3, 5, 1, are entered in that order.
        if (NumberCheckCnt[0] == 4 && NumberCheckCnt[1] == 3 && NumberCheckCnt[2] == 5 && NumberCheckCnt[3] == 1 && NumberCnt == 4)
        {

            for (int a = 0; a < NumBtnSprite.Length; a++)
            {
                NumBtnSprite[a].collider.enabled = false;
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
            // On a wrong code every key is locked for one second while the entry is wiped and the
            // lamp shows failure. The keys and lamp are then restored.
            Singleton<SoundManager>.Instance.PlaySE("不正解");
            //ボタン連打禁止
            for (int a = 0; a < NumBtnSprite.Length; a++)
            {
                NumBtnSprite[a].collider.enabled = false;
            }
            //入力した数値リセット
            for (int a = 0; a < NumberCheckCnt.Length; a++)
            {
                NumberCheckCnt[a] = 0;
            }
            //入力欄リセット
            for (int a = 0; a < NumberCnt; a++)
            {
                Destroy(Number[a]);
            }
            NumberCnt = 0;
            //不正解
            ClearBtnSprite.collider.enabled = false;
            EnterBtnSprite.collider.enabled = false;
            CM.CharaSerifuChange("st_tenkey_notclear");
            TenkeyLampSprite.SetSprite("tenkey_notclear");
            yield return new WaitForSeconds(1.0f);
            for (int a = 0; a < NumBtnSprite.Length; a++)
            {
                NumBtnSprite[a].collider.enabled = true;
            }
            ClearBtnSprite.collider.enabled = true;
            EnterBtnSprite.collider.enabled = true;
            TenkeyLampSprite.SetSprite("tenkey_off");
        }
    }


    //ドアを開く
    void DoorAction()
    {
        // Until the code is solved, a door tap opens the keypad screen with a hint. Afterwards,
        // the door receives the flag and then the move message.
        if (ClearFlg == false)
        {
            BM.UpScreen("TenkeySS");
            CM.CharaFaceOn();
            CM.SerifuBgRight();
            CM.CharaSerifuChange("st_tenkey_tap");
            return;
        }
        else if (ClearFlg == true)
        {
            DoorObj.SendMessage("Flg", true);
            DoorObj.SendMessage("DoorMove");
        }
    }





    //セリフ進行
    void TalkChange()
    {
        TalkCnt++;
        Singleton<SoundManager>.Instance.PlaySE("セリフ切り替えの音");
        // Lines run from st18_start_2 to st18_start_4. The fourth line ends the dialogue and shows
        // the close button.
        if (TalkCnt == 2)
        {
            CM.CharaSerifuChange("st18_start_" + TalkCnt);
            CM.UrashimaFaceChange("urasima_surprise");
        }
        if (TalkCnt == 3)
        {
            CM.CharaSerifuChange("st18_start_" + TalkCnt);
            CM.SerifuBgRight();
            CM.MermaidFaceChange("mermaid_komaru");
        }
        if (TalkCnt == 4)
        {
            CM.CharaSerifuChange("st18_start_" + TalkCnt);
            CM.SerifuBgLeft();
            CM.UrashimaFaceChange("urasima_komaru");
            CM.SerifuTapBtnOff();
            UpscreenCloseBtnObj.SetActive(true);
        }
    }


    public void ItemUseFlgOff(string SpriteName)
    {

    }
}
