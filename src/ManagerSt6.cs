/*
 * Runs one stage's scene. Start shows the opening dialogue, and GimmicAction takes a gimmick name
 * and sends it to dialogue paging, a four-key keypad, the keypad's enter and clear keys, or the
 * door. Key presses append digits to NumberCheckCnt and spawn digit objects into Number, Clear
 * removes the last one, and the Check coroutine compares the entry with a fixed sequence. A
 * correct entry sets ClearFlg and locks the keypad, and DoorAction reads that flag to choose
 * between showing the keypad screen and telling the door to open.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt6 : MonoBehaviour
{
    public BtnManager BM;
    public UiManager UM;
    public ItemManager IM;
    public CharacterManager CM;
    public GameObject DoorObj;
    public GameObject UpscreenCloseBtnObj;

    private bool MermaidUseFlg = false;

    /// <summary>
    /// Prefabs indexed by key number; BtnOnMouseDown clones the one that matches the pressed key.
    /// </summary>
    public GameObject[] NumberClone = new GameObject[4];
    /// <summary>
    /// Digit objects for the current entry, in input order; only the slots below NumberCnt hold
    /// digits of the current entry.
    /// </summary>
    public GameObject[] Number = new GameObject[4];
    /// <summary>
    /// Number of digits entered so far, from 0 to 4; it also marks the next free slot in Number and
    /// NumberCheckCnt.
    /// </summary>
    public int NumberCnt = 0;
    public tk2dSprite ClearBtnSprite, EnterBtnSprite, NumBerInputSprite,TenkeyLampSprite;
    /// <summary>
    /// Key numbers entered, one per slot; cleared slots go back to 0, and Check compares that 0
    /// like any other digit.
    /// </summary>
    private int[] NumberCheckCnt = new int[4];
    public tk2dSprite[] NumBtnSprite = new tk2dSprite[4];

    /// <summary>
    /// Set only by a correct Check, and never reset here; it switches DoorAction from showing the
    /// keypad to opening the door.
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
        CM.SerifuBgLeft();
        CM.CharaSerifuChange("st6_start_1");
        CM.UrashimaFaceChange("urasima_komaru");
        CM.MermaidFaceChange("mermaid_normal");

    }

    void UseItem(string SpriteName)
    {

    }

    /// <summary>
    /// Each name is tested in its own if, so a name that matches none does nothing; MermaidBtn only
    /// flips MermaidUseFlg.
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

        if(GimmicName == "Door")
        {
            DoorAction();
        }

        if(GimmicName == "Btn0")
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

        if(GimmicName == "OkBtn")
        {
            // Started as a coroutine because a wrong entry waits one second before the keys come
            // back.
            StartCoroutine(Check());
        }

        if(GimmicName == "ClearBtn")
        {
            Clear();
        }
    }

    /// <summary>
    /// Appends a key only while fewer than four digits are in; otherwise the press is ignored. The
    /// new digit goes to x=100 and every earlier digit slides 65 left, so four keys end at -95,
    /// -30, 35 and 100 and read left to right in input order.
    /// </summary>
    void BtnOnMouseDown(int KeyNumber)
    {
        if(NumberCnt <= 3)
        {
            NumberCnt++;
            Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");
            // NumberCnt was just incremented, so NumberCnt - 1 is this key's slot.
            NumberCheckCnt[NumberCnt - 1] = KeyNumber;
            Number[NumberCnt - 1] = (GameObject)Instantiate(NumberClone[KeyNumber]);
            // Parenting to the input display makes the localPosition below relative to that
            // display.
            Number[NumberCnt - 1].transform.parent = NumBerInputSprite.transform;
            Number[NumberCnt - 1].transform.localPosition = new Vector3(100f, 0, -1);

            for (int i = 0; i < NumberCnt - 1; i++)
            {
                Number[i].transform.localPosition = new Vector3
                (
                Number[i].transform.localPosition.x - 65f,
                Number[i].transform.localPosition.y,
                Number[i].transform.localPosition.z
                );

                
            }
        }
    }

    /// <summary>
    /// Backspace: destroys the last digit, zeroes its slot and slides the rest 65 right, which
    /// undoes BtnOnMouseDown's shift. With two digits at 35 and 100, the first moves back to 100.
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
                Number[i].transform.localPosition.x + 65f,
                Number[i].transform.localPosition.y,
                Number[i].transform.localPosition.z
                );

            }

            NumberCnt--;
        }

        // Reached after a removal that empties the entry and also on a press with no digits; both
        // times it targets slot 0.
        if (NumberCnt == 0)
        {  
            Destroy(Number[NumberCnt]);
            NumberCheckCnt[NumberCnt] = 0;
        }
    }

    /// <summary>
    /// Passes only with exactly four digits reading 1, 0, 3, 2. A pass locks every key for good,
    /// shows the clear line and lamp, and sets ClearFlg. A fail wipes the entry, shows the fail
    /// lamp, then after one second unlocks the keys and turns the lamp off.
    /// </summary>
    IEnumerator Check()
    {
        if (NumberCheckCnt[0] == 1 && NumberCheckCnt[1] == 0 && NumberCheckCnt[2] == 3 && NumberCheckCnt[3] == 2 && NumberCnt == 4)
        {
            Singleton<SoundManager>.Instance.PlaySE("正解");
            for (int i = 0; i < NumBtnSprite.Length; i++)
            {
                NumBtnSprite[i].collider.enabled = false;
            }
            ClearBtnSprite.collider.enabled = false;
            EnterBtnSprite.collider.enabled = false;
            CM.CharaSerifuChange("st_tenkey_clear");
            TenkeyLampSprite.SetSprite("tenkey_clear");
            ClearFlg = true;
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
            // Runs before NumberCnt is reset, because the loop bound is the old count.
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
    /// Before the keypad is cleared, this opens the keypad screen with a prompt line. Afterwards it
    /// sends the door Flg true and then DoorMove, in that order.
    /// </summary>
    void DoorAction()
    {
        if(ClearFlg == false)
        {
            BM.UpScreen("TenkeySS");
            CM.CharaFaceOn();
            CM.SerifuBgRight();
            CM.CharaSerifuChange("st_tenkey_tap");
        }
        else if(ClearFlg == true)
        {
            DoorObj.SendMessage("Flg", true);
            DoorObj.SendMessage("DoorMove");
        }
    }

    void TalkChange()
    {
        TalkCnt++;
        Singleton<SoundManager>.Instance.PlaySE("セリフ切り替えの音");
        if (TalkCnt == 2)
        {
            CM.CharaSerifuChange("st6_start_" + TalkCnt);
            CM.SerifuBgRight();
        }

        if(TalkCnt == 3)
        {
            CM.CharaSerifuChange("st6_start_" + TalkCnt);
            CM.SerifuBgLeft();
            CM.UrashimaFaceChange("urasima_normal");
        }

        if (TalkCnt == 4)
        {
            CM.CharaSerifuChange("st6_start_" + TalkCnt);
            CM.SerifuBgRight();
            CM.SerifuTapBtnOff();
            UpscreenCloseBtnObj.SetActive(true);
        }
    }

    public void ItemUseFlgOff(string SpriteName)
    {

    }

}
