/*
 * Runs a stage whose door is locked by a ten-key keypad. Tapped object names arrive at
 * GimmicAction, which routes digit keys to BtnOnMouseDown, the OK key to the Check coroutine and
 * the clear key to Clear. These three share NumberCnt, NumberCheckCnt and the digit objects
 * spawned into Number. Check sets ClearFlg on the right code, and DoorAction reads that flag to
 * either open the keypad screen or send the door its open messages. Start and TalkChange play the
 * opening dialogue, and the mermaid toggle gates the sea creatures' lines.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt17 : MonoBehaviour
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
    /// Set once the right code is entered. DoorAction opens the door only after that.
    /// </summary>
    bool ClearFlg = false;

    /// <summary>
    /// Prefabs for digits 0 to 9, indexed by key number.
    /// </summary>
    public GameObject[] NumberClone = new GameObject[10];

    /// <summary>
    /// Digit objects shown in the input field, in typing order.
    /// </summary>
    public GameObject[] Number = new GameObject[10];

    /// <summary>
    /// Typed key numbers in order. The seven slots match the seven-digit limit in BtnOnMouseDown.
    /// </summary>
    int[] NumberCheckCnt = new int[7];

    public tk2dSprite[] NumBtnSprite = new tk2dSprite[10];


    /// <summary>
    /// Starts at 1 because Start shows st17_start_1.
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
        CM.CharaSerifuChange("st17_start_1");
        CM.UrashimaFaceChange("urasima_komaru");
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
            StartCoroutine(Check());
        }

        if (GimmicName == "ClearBtn")
        {
            Clear();
        }

        if (GimmicName == "Ankou")
        {
            AnkouTalk();
        }
        if (GimmicName == "Octpus1")
        {
            Octpus1Talk();
        }
        if (GimmicName == "Octpus2")
        {
            Octpus2Talk();
        }
    }

    /// <summary>
    /// Speaks only while the mermaid flag is on. Octpus2Talk and AnkouTalk follow the same rule,
    /// each with its own line.
    /// </summary>
    void Octpus1Talk()
    {
        if (MermaidUseFlg == true)
        {
            CM.CharaFaceOn();
            CM.SerifuBgRight();
            CM.CharaSerifuChange("st17_octopus_right_tap");
        }
    }

    void Octpus2Talk()
    {
        if (MermaidUseFlg == true)
        {
            CM.CharaFaceOn();
            CM.SerifuBgRight();
            CM.CharaSerifuChange("st17_octopus_left_tap");
        }
    }




    void AnkouTalk()
    {
        if (MermaidUseFlg == true)
        {
            CM.CharaFaceOn();
            CM.SerifuBgRight();
            CM.CharaSerifuChange("st17_ankou_tap");
        }
    }


    /// <summary>
    /// Accepts a digit while NumberCnt is at most 6, so up to seven digits. The new digit appears
    /// at x 110 and every earlier one moves 30 left, keeping the newest on the right: after 9, 3, 6
    /// they sit at x 50, 80 and 110.
    /// </summary>
    void BtnOnMouseDown(int KeyNumber)
    {
        if (NumberCnt <= 6)
        {
            NumberCnt++;
            Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");
            NumberCheckCnt[NumberCnt - 1] = KeyNumber;
            Number[NumberCnt - 1] = (GameObject)Instantiate(NumberClone[KeyNumber]);
            Number[NumberCnt - 1].transform.parent = NumBerInputSprite.transform;
            Number[NumberCnt - 1].transform.localPosition = new Vector3(110, 0, -1);
            for (int a = 0; a < NumberCnt - 1; a++)
            {
                Number[a].transform.localPosition = new Vector3(Number[a].transform.localPosition.x - 30, Number[a].transform.localPosition.y, Number[a].transform.localPosition.z);
            }
        }
    }


    /// <summary>
    /// Deletes the newest digit, zeroes its slot and moves the rest 30 right, undoing the shift
    /// made by BtnOnMouseDown.
    /// </summary>
    void Clear()
    {
        if (NumberCnt > 0)
        {
            Destroy(Number[NumberCnt - 1]);
            NumberCheckCnt[NumberCnt - 1] = 0;
            for (int a = 0; a < NumberCnt - 1; a++)
            {
                Number[a].transform.localPosition = new Vector3(Number[a].transform.localPosition.x + 30, Number[a].transform.localPosition.y, Number[a].transform.localPosition.z);
            }
            NumberCnt--;
        }
        // With no digits left, this also handles slot 0, and it runs as well when Clear is pressed
        // on an empty field.
        if (NumberCnt == 0)
        {
            Destroy(Number[NumberCnt]);
            NumberCheckCnt[NumberCnt] = 0;
        }
    }



    IEnumerator Check()
    {
        // The count must be exactly 3, so longer entries such as 9, 3, 6, 1 fail even though their
        // first three digits match.
        if (NumberCheckCnt[0] == 9 && NumberCheckCnt[1] == 3 && NumberCheckCnt[2] == 6 && NumberCnt == 3)
        {

            // On success every key stays disabled, so the entry cannot change afterwards.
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
            // lamp shows failure. The keypad is then restored for a new try.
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
        // Before the code is solved, a door tap opens the keypad screen with a hint. After it is
        // solved, the door gets the flag and then the move message.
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
        // The first tap shows st17_start_2. At 3 the dialogue ends, and the close button appears.
        TalkCnt++;
        Singleton<SoundManager>.Instance.PlaySE("セリフ切り替えの音");
        if (TalkCnt == 2)
        {
            CM.CharaSerifuChange("st17_start_" + TalkCnt);
            CM.MermaidFaceChange("mermaid_komaru");
            CM.SerifuBgRight();
        }
        if (TalkCnt == 3)
        {
            CM.CharaSerifuChange("st17_start_" + TalkCnt);
            CM.SerifuBgLeft();
            CM.UrashimaFaceChange("urasima_normal");
            CM.SerifuTapBtnOff();
            UpscreenCloseBtnObj.SetActive(true);
        }
    }


    public void ItemUseFlgOff(string SpriteName)
    {

    }
}
