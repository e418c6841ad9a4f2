/*
 * Runs one stage's scene with a two-key keypad and four fish that swim back and forth without end.
 * Start shows the opening dialogue and starts each fish loop. GimmicAction takes a gimmick name
 * and sends it to dialogue paging, the keypad keys, enter, clear or the door. Entered digits build
 * up in NumberCheckCnt and Number until Check compares them with a fixed sequence. A correct entry
 * sets ClearFlg and locks the keypad, and DoorAction reads that flag to decide whether a door tap
 * shows the keypad or sends the door its open messages.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt7 : MonoBehaviour
{
    public BtnManager BM;
    public UiManager UM;
    public ItemManager IM;
    public CharacterManager CM;
    public GameObject DoorObj;
    public GameObject UpscreenCloseBtnObj;

    private bool MermaidUseFlg = false;

    /// <summary>
    /// Prefabs indexed by key number; only indexes 0 and 1 are reachable, because GimmicAction only
    /// sends keys 0 and 1.
    /// </summary>
    public GameObject[] NumberClone = new GameObject[4];
    public GameObject[] Number = new GameObject[4];
    /// <summary>
    /// Number of digits entered, from 0 to 4; it also marks the next free slot in Number and
    /// NumberCheckCnt.
    /// </summary>
    public int NumberCnt = 0;
    public tk2dSprite ClearBtnSprite, EnterBtnSprite, NumBerInputSprite, TenkeyLampSprite;
    /// <summary>
    /// Key numbers entered, one per slot; cleared slots go back to 0, which Check reads like a real
    /// 0 key.
    /// </summary>
    private int[] NumberCheckCnt = new int[4];
    /// <summary>
    /// Sized for the two keys; Check switches the collider of every element, so each element must
    /// be set.
    /// </summary>
    public tk2dSprite[] NumBtnSprite = new tk2dSprite[2];

    /// <summary>
    /// Start drives indexes 0 to 3, so four sprites must be assigned.
    /// </summary>
    public tk2dSprite[] FishSprite;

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
        CM.SerifuBgLeft();
        CM.CharaSerifuChange("st7_start_1");
        CM.UrashimaFaceChange("urasima_komaru");
        CM.MermaidFaceChange("mermaid_normal");
        // Each call starts a tween chain that restarts itself, so these four calls run for the
        // whole life of the scene.
        Fish1Action();
        Fish2Action();
        Fish3Action();
        Fish4Action();

    }

    void UseItem(string SpriteName)
    {

    }

    /// <summary>
    /// Each name is tested in its own if; an unknown name does nothing, and MermaidBtn only flips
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


        if (GimmicName == "OkBtn")
        {
            // Started as a coroutine so that a wrong entry can pause one second before the keys
            // unlock.
            StartCoroutine(Check());
        }

        if (GimmicName == "ClearBtn")
        {
            Clear();
        }
    }

    /// <summary>
    /// Tweens fish 0 to x=300 over 4 seconds, keeping y and z. On completion it snaps the fish to
    /// x=-300 and calls itself again, so the fish crosses left to right forever.
    /// </summary>
    void Fish1Action()
    {
        Go.to(FishSprite[0].transform, 4.0f, new GoTweenConfig().localPosition(new Vector3(300, FishSprite[0].transform.localPosition.y, FishSprite[0].transform.localPosition.z)).onComplete(c =>
        {
            FishSprite[0].transform.localPosition = new Vector3(-300, FishSprite[0].transform.localPosition.y, FishSprite[0].transform.localPosition.z);
            Fish1Action();
        }));
    }

    /// <summary>
    /// Same loop as Fish1Action but leftwards: to x=-300 over 5 seconds, then a snap back to 300.
    /// </summary>
    void Fish2Action()
    {
        Go.to(FishSprite[1].transform, 5.0f, new GoTweenConfig().localPosition(new Vector3(-300, FishSprite[1].transform.localPosition.y, FishSprite[1].transform.localPosition.z)).onComplete(c =>
        {
            FishSprite[1].transform.localPosition = new Vector3(300, FishSprite[1].transform.localPosition.y, FishSprite[1].transform.localPosition.z);
            Fish2Action();
        }));
    }

    /// <summary>
    /// Leftward loop like Fish2Action, but slower: 6 seconds for each crossing.
    /// </summary>
    void Fish3Action()
    {
        Go.to(FishSprite[2].transform, 6.0f, new GoTweenConfig().localPosition(new Vector3(-300, FishSprite[2].transform.localPosition.y, FishSprite[2].transform.localPosition.z)).onComplete(c =>
        {
            FishSprite[2].transform.localPosition = new Vector3(300, FishSprite[2].transform.localPosition.y, FishSprite[2].transform.localPosition.z);
            Fish3Action();
        }));
    }

    /// <summary>
    /// Rightward loop like Fish1Action, but faster: 3.5 seconds for each crossing.
    /// </summary>
    void Fish4Action()
    {
        Go.to(FishSprite[3].transform, 3.5f, new GoTweenConfig().localPosition(new Vector3(300, FishSprite[3].transform.localPosition.y, FishSprite[3].transform.localPosition.z)).onComplete(c =>
        {
            FishSprite[3].transform.localPosition = new Vector3(-300, FishSprite[3].transform.localPosition.y, FishSprite[3].transform.localPosition.z);
            Fish4Action();
        }));
    }

    /// <summary>
    /// Appends a key while fewer than four digits are in. The new digit goes to x=100 and each
    /// earlier one slides 65 left, giving -95, -30, 35 and 100 after four keys.
    /// </summary>
    void BtnOnMouseDown(int KeyNumber)
    {
        if (NumberCnt <= 3)
        {
            NumberCnt++;
            Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");
            // NumberCnt was just incremented, so NumberCnt - 1 is this key's slot.
            NumberCheckCnt[NumberCnt - 1] = KeyNumber;
            Number[NumberCnt - 1] = (GameObject)Instantiate(NumberClone[KeyNumber]);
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
    /// Backspace: destroys the last digit, zeroes its slot and slides the others 65 right, which
    /// undoes the shift in BtnOnMouseDown.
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

        // Reached both after a removal that empties the entry and on a press with nothing entered;
        // either way it targets slot 0.
        if (NumberCnt == 0)
        {
            Destroy(Number[NumberCnt]);
            NumberCheckCnt[NumberCnt] = 0;
        }
    }

    /// <summary>
    /// Passes only with exactly four digits reading 1, 0, 0, 1. A pass locks all keys for good,
    /// shows the clear line and lamp, sets ClearFlg and plays the success sound. A fail plays the
    /// failure sound, wipes digits and count, then after one second unlocks the keys and turns the
    /// lamp off.
    /// </summary>
    IEnumerator Check()
    {
        if (NumberCheckCnt[0] == 1 && NumberCheckCnt[1] == 0 && NumberCheckCnt[2] == 0 && NumberCheckCnt[3] == 1 && NumberCnt == 4)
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
            // Must run before NumberCnt is zeroed, because the old count bounds this loop.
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
    /// Before the keypad is cleared, this shows the keypad screen with a prompt. Afterwards it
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
    /// Each tap moves one line forward; at 4 the tap button goes off and the close button comes on.
    /// Later counts match no branch and only play the sound.
    /// </summary>
    void TalkChange()
    {
        TalkCnt++;
        Singleton<SoundManager>.Instance.PlaySE("セリフ切り替えの音");
        if (TalkCnt == 2)
        {
            CM.CharaSerifuChange("st7_start_" + TalkCnt);
            CM.MermaidFaceChange("mermaid_komaru");
            CM.SerifuBgRight();
        }

        if (TalkCnt == 3)
        {
            CM.CharaSerifuChange("st7_start_" + TalkCnt);
        }

        if (TalkCnt == 4)
        {
            CM.CharaSerifuChange("st7_start_" + TalkCnt);
            CM.SerifuBgLeft();
            CM.SerifuTapBtnOff();
            UpscreenCloseBtnObj.SetActive(true);
        }
    }

    public void ItemUseFlgOff(string SpriteName)
    {

    }

}
