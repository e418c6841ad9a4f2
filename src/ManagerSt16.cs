/*
 * Runs one puzzle stage's scene logic. Tapped objects arrive as names at GimmicAction, and chosen
 * inventory items arrive at UseItem, which flips a per-item flag. Each tap handler acts only while
 * its item's flag is set, then clears the flag and the item's view in ItemManager once the item is
 * spent. Start shows the opening dialogue, and TalkChange advances it one line per tap until the
 * close button appears. The box is a six-press code lock on two buttons, checked press by press in
 * a coroutine, and GoAlpha0 fades the dirt sprite out when the cloth is used.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt16 : MonoBehaviour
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

    //使用中のフラグ
    bool KeyUseFlg = false;

    //戸棚のアニメ
    public GameObject Item1Obj;

    //戸棚のフラグ
    bool ShelfOpenFlg = false;


    /// <summary>
    /// Sprite that YogoreAction fades out once the cloth item is used on it.
    /// </summary>
    public tk2dSprite YogoreSprite;

    //使用中のフラグ
    bool ZoukinUseFlg = false;

    //箱内部
    public GameObject Item2Obj;

    //箱蓋
    public tk2dSprite Box3Sprite;

    //箱のボタン
    public tk2dSprite[] BoxBtnSprite;

    //箱ランプ
    public tk2dSprite BoxLampSprite;


    //ボタン回数
    int[] BoxBtnCnt = new int[6];

    //ボタン回数
    int BoxCntUp = 0;


    //むー
    public GameObject Item3Obj;
    //魔法の手使用フラグ
    bool MagicHandUseFlg = false;



    /// <summary>
    /// Number of the dialogue line on screen. It starts at 1 because Start already shows
    /// st16_start_1, and TalkChange increments it before choosing the next line.
    /// </summary>
    int TalkCnt = 1;





    /// <summary>
    /// Opens the dialogue screen with both characters and shows the first opening line, which
    /// TalkChange continues from.
    /// </summary>
    void Start()
    {
        BM.UpScreen("SerifuUp");
        CM.CharaFaceOn();
        CM.UrashimaBodyOn();
        CM.MermaidBodyOn();
        CM.SerifuTapBtnOn();
        CM.SerifuBgLeft();
        CM.CharaSerifuChange("st16_start_1");
        CM.UrashimaFaceChange("urasima_normal");
        CM.MermaidFaceChange("mermaid_komaru");
    }





    /// <summary>
    /// Each call with a given item name flips that item's flag, so choosing the same item twice
    /// deselects it. Names other than these three change nothing.
    /// </summary>
    void UseItem(string SpriteName)
    {
        if (SpriteName == "st1_key")
        {
            if (KeyUseFlg == false)
            {
                KeyUseFlg = true;
            }
            else if (KeyUseFlg == true)
            {
                KeyUseFlg = false;
            }
        }

        if (SpriteName == "st16_zoukin")
        {
            if (ZoukinUseFlg == false)
            {
                ZoukinUseFlg = true;
            }
            else if (ZoukinUseFlg == true)
            {
                ZoukinUseFlg = false;
            }
        }


        if (SpriteName == "st16_magic_hand")
        {
            if (MagicHandUseFlg == false)
            {
                MagicHandUseFlg = true;
                // The Item3 object takes taps only while the magic hand is selected, so
                // MagicHandAction can only run with the hand in use.
                Item3Obj.collider.enabled = true;
            }
            else if (MagicHandUseFlg == true)
            {
                MagicHandUseFlg = false;
                Item3Obj.collider.enabled = false;
            }
        }
    }




    /// <summary>
    /// Dispatches a tapped object's name. The names are distinct, so at most one branch runs per
    /// call, and unknown names do nothing.
    /// </summary>
    void GimmicAction(string GimmicName)
    {
        if (GimmicName == "btn_serifutap")
        {
            TalkChange();
        }
        if (GimmicName == "MermaidBtn")
        {
            // Each tap on the mermaid's button flips this flag.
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
            DoorOpen();
        }
        if (GimmicName == "3_Shelf_doorRight")
        {
            ShelfAction();
        }
        if (GimmicName == "Yogore")
        {
            YogoreAction();
        }

        if (GimmicName == "Item3")
        {
            MagicHandAction();
        }
        if (GimmicName == "Btn1")
        {
            // Each press runs its own coroutine, so a wrong entry can wait half a second without
            // blocking the caller.
            StartCoroutine(BoxBtnAction(1));
        }
        if (GimmicName == "Btn2")
        {
            StartCoroutine(BoxBtnAction(2));
        }
        // Tapping the closed box shows the keypad hint line.
        if (GimmicName == "3_Box_close")
        {
            CM.CharaFaceOn();
            CM.SerifuBgRight();
            CM.CharaSerifuChange("st_tenkey_tap");
        }
    }


    /// <summary>
    /// Records one press of button Num and checks it against the code 1, 2, 1, 1, 2, 1 at its
    /// position. BoxCntUp is the position after this press, and BoxBtnCnt keeps the pressed numbers
    /// in order. Only the newest entry is compared, since earlier ones already passed. For example,
    /// pressing 1 then 1 gives BoxCntUp 2 and BoxBtnCnt[1] = 1, which is not 2, so the attempt
    /// resets.
    /// </summary>
    IEnumerator BoxBtnAction(int Num)
    {
        BoxCntUp++;
        Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");
        // The index stays inside the six slots while presses come only through enabled colliders:
        // a wrong press resets the count to 0, and a full correct entry turns every button off.
        BoxBtnCnt[BoxCntUp - 1] = Num;

        // Position 1 expects button 1. The blocks below repeat the same check for positions 2 to
        // 6, with the expected number written in each condition.
        if (BoxCntUp == 1)
        {
            if(BoxBtnCnt[BoxCntUp - 1] != 1){
                //ボタン回数初期化
                for (int a = 0; a < BoxBtnCnt.Length; a++)
                {
                    BoxBtnCnt[a] = 0;
                }
                //ボタン連打禁止
                for (int a = 0; a < BoxBtnSprite.Length; a++)
                {
                    // Every button is disabled during the half-second lamp, so no new press can
                    // start a fresh attempt before the reset finishes.
                    BoxBtnSprite[a].collider.enabled = false;
                }
                //不正解
                BoxLampSprite.SetSprite("tenkey_notclear");
                // The count is reset before the wait. Because of that, the later position checks
                // and the success check in this same call cannot match, since none of them tests
                // for 0.
                BoxCntUp = 0;
                yield return new WaitForSeconds(0.5f);
                BoxLampSprite.SetSprite("tenkey_off");
                CM.CharaSerifuChange("st_tenkey_notclear");
                for (int a = 0; a < BoxBtnSprite.Length; a++)
                {
                    BoxBtnSprite[a].collider.enabled = true;
                }
            }
        }
        if (BoxCntUp == 2)
        {
            if (BoxBtnCnt[BoxCntUp - 1] != 2)
            {
                //ボタン回数初期化
                for (int a = 0; a < BoxBtnCnt.Length; a++)
                {
                    BoxBtnCnt[a] = 0;
                }
                //ボタン連打禁止
                for (int a = 0; a < BoxBtnSprite.Length; a++)
                {
                    BoxBtnSprite[a].collider.enabled = false;
                }
                //不正解
                BoxLampSprite.SetSprite("tenkey_notclear");
                BoxCntUp = 0;
                yield return new WaitForSeconds(0.5f);
                BoxLampSprite.SetSprite("tenkey_off");
                CM.CharaSerifuChange("st_tenkey_notclear");
                for (int a = 0; a < BoxBtnSprite.Length; a++)
                {
                    BoxBtnSprite[a].collider.enabled = true;
                }
            }
        }
        if (BoxCntUp == 3)
        {
            if (BoxBtnCnt[BoxCntUp - 1] != 1)
            {
                //ボタン回数初期化
                for (int a = 0; a < BoxBtnCnt.Length; a++)
                {
                    BoxBtnCnt[a] = 0;
                }
                //ボタン連打禁止
                for (int a = 0; a < BoxBtnSprite.Length; a++)
                {
                    BoxBtnSprite[a].collider.enabled = false;
                }
                //不正解
                BoxLampSprite.SetSprite("tenkey_notclear");
                BoxCntUp = 0;
                yield return new WaitForSeconds(0.5f);
                BoxLampSprite.SetSprite("tenkey_off");
                CM.CharaSerifuChange("st_tenkey_notclear");
                for (int a = 0; a < BoxBtnSprite.Length; a++)
                {
                    BoxBtnSprite[a].collider.enabled = true;
                }
            }
        }
        if (BoxCntUp == 4)
        {
            if (BoxBtnCnt[BoxCntUp - 1] != 1)
            {
                //ボタン回数初期化
                for (int a = 0; a < BoxBtnCnt.Length; a++)
                {
                    BoxBtnCnt[a] = 0;
                }
                //ボタン連打禁止
                for (int a = 0; a < BoxBtnSprite.Length; a++)
                {
                    BoxBtnSprite[a].collider.enabled = false;
                }
                //不正解
                BoxLampSprite.SetSprite("tenkey_notclear");
                BoxCntUp = 0;
                yield return new WaitForSeconds(0.5f);
                BoxLampSprite.SetSprite("tenkey_off");
                CM.CharaSerifuChange("st_tenkey_notclear");
                for (int a = 0; a < BoxBtnSprite.Length; a++)
                {
                    BoxBtnSprite[a].collider.enabled = true;
                }
            }
        }
        if (BoxCntUp == 5)
        {
            if (BoxBtnCnt[BoxCntUp - 1] != 2)
            {
                //ボタン回数初期化
                for (int a = 0; a < BoxBtnCnt.Length; a++)
                {
                    BoxBtnCnt[a] = 0;
                }
                //ボタン連打禁止
                for (int a = 0; a < BoxBtnSprite.Length; a++)
                {
                    BoxBtnSprite[a].collider.enabled = false;
                }
                //不正解
                BoxLampSprite.SetSprite("tenkey_notclear");
                BoxCntUp = 0;
                yield return new WaitForSeconds(0.5f);
                BoxLampSprite.SetSprite("tenkey_off");
                CM.CharaSerifuChange("st_tenkey_notclear");
                for (int a = 0; a < BoxBtnSprite.Length; a++)
                {
                    BoxBtnSprite[a].collider.enabled = true;
                }
            }
        }

        if (BoxCntUp == 6)
        {
            if (BoxBtnCnt[BoxCntUp - 1] != 1)
            {
                //ボタン回数初期化
                for (int a = 0; a < BoxBtnCnt.Length; a++)
                {
                    BoxBtnCnt[a] = 0;
                }
                //ボタン連打禁止
                for (int a = 0; a < BoxBtnSprite.Length; a++)
                {
                    BoxBtnSprite[a].collider.enabled = false;
                }
                //不正解
                BoxLampSprite.SetSprite("tenkey_notclear");
                BoxCntUp = 0;
                yield return new WaitForSeconds(0.5f);
                BoxLampSprite.SetSprite("tenkey_off");
                CM.CharaSerifuChange("st_tenkey_notclear");
                for (int a = 0; a < BoxBtnSprite.Length; a++)
                {
                    BoxBtnSprite[a].collider.enabled = true;
                }
            }
        }
        //正解
        if (BoxCntUp == 6 && BoxBtnCnt[0] == 1 && BoxBtnCnt[1] == 2 && BoxBtnCnt[2] == 1 && BoxBtnCnt[3] == 1 && BoxBtnCnt[4] == 2 && BoxBtnCnt[5] == 1)
        {
            // Reached only when all six stored presses match, as after presses 1, 2, 1, 1, 2, 1.
            // The buttons are switched off, the inner item is shown, and the lid is drawn open
            // with its collider disabled.
            Singleton<SoundManager>.Instance.PlaySE("正解");
            for (int a = 0; a < BoxBtnSprite.Length; a++)
            {
                BoxBtnSprite[a].collider.enabled = false;
            }
            Item2Obj.SetActive(true);
            Box3Sprite.SetSprite("st16_box_open");
            Box3Sprite.collider.enabled = false;
            BoxLampSprite.SetSprite("tenkey_clear");
            CM.CharaSerifuChange("st_tenkey_clear");
        }
    }


    /// <summary>
    /// Spends the magic hand when the Item3 object is tapped by removing its selection view and
    /// clearing its flag.
    /// </summary>
    void MagicHandAction()
    {
        IM.UseItemViewDisable("st16_magic_hand");
        MagicHandUseFlg = false;
    }


    /// <summary>
    /// With the cloth selected, fades the dirt sprite out over about two seconds. The cloth is
    /// spent at once, without waiting for the fade to finish. Without the cloth, the tap does
    /// nothing.
    /// </summary>
    void YogoreAction()
    {
        if (ZoukinUseFlg == true)
        {
            StartCoroutine(GoAlpha0(YogoreSprite, 1.0f, () =>
            {

            }));
            IM.UseItemViewDisable("st16_zoukin");
            ZoukinUseFlg = false;
        }

    }

    /// <summary>
    /// Each tap toggles the shelf state, and Item1Obj can be tapped only while the shelf counts as
    /// open.
    /// </summary>
    void ShelfAction()
    {
        if (ShelfOpenFlg == false)
        {
            Item1Obj.collider.enabled = true;
            ShelfOpenFlg = true;
        }
        else if (ShelfOpenFlg == true)
        {
            Item1Obj.collider.enabled = false;
            ShelfOpenFlg = false;
        }

    }


    //ドアを開く
    void DoorOpen()
    {
        // The door reacts only while the key is selected. It receives the flag before the move
        // message, and then the key is spent.
        if (KeyUseFlg == true)
        {
            DoorObj.SendMessage("Flg", true);
            DoorObj.SendMessage("DoorMove");
            KeyUseFlg = false;
            IM.UseItemViewDisable("st1_key");
        }
    }

    //セリフ進行
    void TalkChange()
    {
        TalkCnt++;
        Singleton<SoundManager>.Instance.PlaySE("セリフ切り替えの音");
        if (TalkCnt == 2)
        {
            CM.CharaSerifuChange("st16_start_" + TalkCnt);
            CM.SerifuBgRight();
        }
        if (TalkCnt == 3)
        {
            CM.CharaSerifuChange("st16_start_" + TalkCnt);
            CM.SerifuBgLeft();
            CM.UrashimaFaceChange("urasima_smile");
        }
        if (TalkCnt == 4)
        {
            CM.CharaSerifuChange("st16_start_" + TalkCnt);
        }
        if (TalkCnt == 5)
        {
            CM.CharaSerifuChange("st16_start_" + TalkCnt);
            CM.SerifuBgRight();
            CM.MermaidFaceChange("mermaid_smile");
            // On the last line the tap button is removed and the close button is shown, which ends
            // the opening dialogue.
            CM.SerifuTapBtnOff();
            UpscreenCloseBtnObj.SetActive(true);
        }
    }


    /// <summary>
    /// Clears, rather than toggles, the flag of the named item. Other names change nothing.
    /// </summary>
    public void ItemUseFlgOff(string SpriteName)
    {
        if (SpriteName == "st1_key")
        {
            KeyUseFlg = false;
        }
        if (SpriteName == "st16_zoukin")
        {
            ZoukinUseFlg = false;
        }
        if (SpriteName == "st16_magic_hand")
        {
            MagicHandUseFlg = false;
        }
    }




    /// <sammary>
    /// アニメーション
    /// </summary>
    //tk2dSpriteを0に
    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, System.Action cb)
    {
        // Time advances at half speed, so a fade with sec 1.0 takes about two seconds. Alpha is
        // sec minus elapsed time, so it starts at sec and falls toward 0.
        float aTime = 0;
        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);
            // Yields once per frame. The callback runs only after the loop ends, and a null
            // callback is skipped.
            yield return 0;
        }
        if (cb != null)
        {
            cb();
        }
        yield return 0;
    }

    //tk2dSpriteを255に
    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, System.Action cb)
    {
        // Uses the same half-speed timing as GoAlpha0. Alpha is elapsed time over sec, rising from
        // 0 toward 1, so sec 1.0 reaches full opacity after about two seconds.
        float aTime = 0;
        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
            yield return 0;
        }
        if (cb != null)
        {
            cb();
        }
        yield return 0;
    }
}
