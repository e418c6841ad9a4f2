/*
 * Runs one stage's scene with a ten-key keypad that takes a seven-digit code, and a memo screen.
 * Start shows the opening dialogue, and GimmicAction takes a gimmick name and sends it to dialogue
 * paging, a digit key, enter, clear, the memo or the door. Digits build up in NumberCheckCnt and
 * Number until Check compares them with a fixed sequence. A correct entry sets ClearFlg and locks
 * the keypad, and DoorAction then sends the door its open messages instead of showing the keypad.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt8 : MonoBehaviour
{
    public BtnManager BM;
    public UiManager UM;
    public ItemManager IM;
    public CharacterManager CM;
    public GameObject DoorObj;
    public GameObject UpscreenCloseBtnObj;

    private bool MermaidUseFlg = false;

    /// <summary>
    /// Digit prefabs indexed 0 to 9, one for each key.
    /// </summary>
    public GameObject[] NumberClone = new GameObject[10];
    /// <summary>
    /// Holds up to seven live digits, because BtnOnMouseDown stops at seven.
    /// </summary>
    public GameObject[] Number = new GameObject[10];
    /// <summary>
    /// Number of digits entered, from 0 to 7; it also marks the next free slot.
    /// </summary>
    public int NumberCnt = 0;
    public tk2dSprite ClearBtnSprite, EnterBtnSprite, NumBerInputSprite, TenkeyLampSprite;
    /// <summary>
    /// Seven slots, one for each code digit; cleared slots go back to 0, and Check compares that 0
    /// like a real key.
    /// </summary>
    private int[] NumberCheckCnt = new int[7];
    /// <summary>
    /// Check switches the collider of all ten elements, so each one must be set.
    /// </summary>
    public tk2dSprite[] NumBtnSprite = new tk2dSprite[10];

    /// <summary>
    /// Set only by a correct Check; it decides which branch DoorAction takes.
    /// </summary>
    private bool ClearFlg = false;

    private int TalkCnt = 1;

    void Start()
    {
        BM.UpScreen("SerifuUp");
        CM.CharaFaceOn();
        CM.UrashimaBodyOn();
        CM.MermaidBodyOn();
        CM.SerifuTapBtnOn();
        CM.SerifuBgRight();
        CM.CharaSerifuChange("st8_start_1");
        CM.UrashimaFaceChange("urasima_normal");
        CM.MermaidFaceChange("mermaid_komaru");

    }

    void UseItem(string SpriteName)
    {

    }

    /// <summary>
    /// Each name is tested in its own if, so an unknown name does nothing; MermaidBtn only flips
    /// MermaidUseFlg.
    /// </summary>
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

        if(GimmicName == "MemoSS")
        {
            MemoUpAction();
        }
    }

    /// <summary>
    /// Calls BackBtnOnMouseDown with "Memo" before it switches the upper screen to the memo and
    /// shows the memo line.
    /// </summary>
    void MemoUpAction()
    {
        BM.BackBtnOnMouseDown("Memo");
        BM.UpScreen("MemoSS");
        CM.CharaFaceOn();
        CM.SerifuBgRight();
        CM.CharaSerifuChange("st_memo");
    }

    /// <summary>
    /// Appends a key while fewer than seven digits are in. The new digit goes to x=110 and each
    /// earlier one slides 30 left, so after seven keys the first digit sits at 110 - 6 × 30 = -70.
    /// </summary>
    void BtnOnMouseDown(int KeyNumber)
    {
        if (NumberCnt <= 6)
        {
            NumberCnt++;
            Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");
            // NumberCnt was just incremented, so NumberCnt - 1 is this key's slot.
            NumberCheckCnt[NumberCnt - 1] = KeyNumber;
            Number[NumberCnt - 1] = (GameObject)Instantiate(NumberClone[KeyNumber]);
            Number[NumberCnt - 1].transform.parent = NumBerInputSprite.transform;
            Number[NumberCnt - 1].transform.localPosition = new Vector3(110f, 0, -1);

            for (int i = 0; i < NumberCnt - 1; i++)
            {
                Number[i].transform.localPosition = new Vector3
                (
                Number[i].transform.localPosition.x - 30f,
                Number[i].transform.localPosition.y,
                Number[i].transform.localPosition.z
                );


            }
        }
    }

    /// <summary>
    /// Backspace: destroys the last digit, zeroes its slot and slides the rest 30 right, which
    /// undoes the 30-unit shift applied on entry.
    /// </summary>
    void Clear()
    {
        if (NumberCnt > 0)
        {
            Destroy(Number[NumberCnt - 1]);
            NumberCheckCnt[NumberCnt - 1] = 0;
            for (int i = 0; i < NumberCnt - 1; i++)
            {
                Number[i].transform.localPosition = new Vector3
                (
                Number[i].transform.localPosition.x + 30f,
                Number[i].transform.localPosition.y,
                Number[i].transform.localPosition.z
                );

            }

            NumberCnt--;
        }

        // Reached both after a removal that empties the entry and on a press with nothing entered;
        // either way it targets slot 0.
        if (NumberCnt == 0)
        {
            Destroy(Number[NumberCnt]);
            NumberCheckCnt[NumberCnt] = 0;
        }
    }

    /// <summary>
    /// Passes only with exactly seven digits reading 1, 8, 0, 1, 9, 5, 6. A pass locks every key
    /// for good, shows the clear line and lamp, and sets ClearFlg. A fail wipes the entry, shows
    /// the fail lamp, and after one second unlocks the keys and turns the lamp off.
    /// </summary>
    IEnumerator Check()
    {
        if (NumberCheckCnt[0] == 1 && NumberCheckCnt[1] == 8 && NumberCheckCnt[2] == 0 && NumberCheckCnt[3] == 1 && NumberCheckCnt[4] == 9 && NumberCheckCnt[5] == 5 && NumberCheckCnt[6] == 6 && NumberCnt == 7)
        {

            for (int i = 0; i < NumBtnSprite.Length; i++)
            {
                NumBtnSprite[i].collider.enabled = false;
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

            Singleton<SoundManager>.Instance.PlaySE("不正解");
            for (int i = 0; i < NumBtnSprite.Length; i++)
            {
                NumBtnSprite[i].collider.enabled = false;
            }
            for (int i = 0; i < NumberCheckCnt.Length; i++)
            {
                NumberCheckCnt[i] = 0;
            }
            // Runs before NumberCnt is zeroed, because the old count bounds this loop.
            for (int i = 0; i < NumberCnt; i++)
            {
                Destroy(Number[i]);
            }
            NumberCnt = 0;
            ClearBtnSprite.collider.enabled = false;
            EnterBtnSprite.collider.enabled = false;
            CM.CharaSerifuChange("st_tenkey_notclear");
            TenkeyLampSprite.SetSprite("tenkey_notclear");

            yield return new WaitForSeconds(1.0f);

            for (int i = 0; i < NumBtnSprite.Length; i++)
            {
                NumBtnSprite[i].collider.enabled = true;
            }
            ClearBtnSprite.collider.enabled = true;
            EnterBtnSprite.collider.enabled = true;
            TenkeyLampSprite.SetSprite("tenkey_off");
        }
    }


    /// <summary>
    /// Before the keypad is cleared, this opens the keypad screen with a prompt. Afterwards it
    /// sends the door Flg true and then DoorMove, in that order.
    /// </summary>
    void DoorAction()
    {
        if (ClearFlg == false)
        {
            BM.UpScreen("TenkeySS");
            CM.CharaFaceOn();
            CM.SerifuBgRight();
            CM.CharaSerifuChange("st_tenkey_tap");
        }
        else if (ClearFlg == true)
        {
            DoorObj.SendMessage("Flg", true);
            DoorObj.SendMessage("DoorMove");
        }
    }

    /// <summary>
    /// Five lines here instead of four. Each tap sets the next line and bubble side, and at 5 the
    /// tap button goes off and the close button comes on. Counts above 5 only play the sound.
    /// </summary>
    void TalkChange()
    {
        TalkCnt++;
        Singleton<SoundManager>.Instance.PlaySE("セリフ切り替えの音");
        if (TalkCnt == 2)
        {
            CM.CharaSerifuChange("st8_start_" + TalkCnt);
            CM.SerifuBgLeft();
            CM.UrashimaFaceChange("urasima_komaru");
        }

        if (TalkCnt == 3)
        {
            CM.CharaSerifuChange("st8_start_" + TalkCnt);
            CM.SerifuBgRight();
        }

        if (TalkCnt == 4)
        {
            CM.CharaSerifuChange("st8_start_" + TalkCnt);
            CM.SerifuBgLeft();
            CM.MermaidFaceChange("mermaid_normal");
        }

        if (TalkCnt == 5)
        {
            CM.CharaSerifuChange("st8_start_" + TalkCnt);
            CM.SerifuBgRight();
            CM.UrashimaFaceChange("urasima_surprise");
            CM.SerifuTapBtnOff();
            UpscreenCloseBtnObj.SetActive(true);
        }
    }

    public void ItemUseFlgOff(string SpriteName)
    {

    }

}
