/*
 * Runs stage one's scripted logic. Start opens the intro dialogue and schedules the how-to-play
 * panel, and GimmicAction dispatches on gimmick name strings to the dialogue, cursor, door and
 * octopus handlers. Item selections are kept as toggled flags for the key, the fish dish and the
 * mermaid, which the handlers read and clear. The door opens only while the key is selected. The
 * octopus yields Item1Obj only when it is tapped with the mermaid selected and the fish dish in
 * use. Cursor hint animations follow the mermaid selection until the octopus puzzle is solved.
 */
using UnityEngine;

public class ManagerSt1 : MonoBehaviour {

	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;
	public GameObject DoorObj;
	public GameObject UpscreenCloseBtnObj;

    /// <summary>
    /// Flipped by each MermaidBtn tap; the octopus responds only while this is true.
    /// </summary>
    private bool MermaidUseFlg;

	/// <summary>
	/// KeyUseFlg and FishUseFlg record whether that item is currently selected. UseItem toggles
	/// them, and DoorOpen or OctpusTalk clears them when the item is spent.
	/// </summary>
	private bool KeyUseFlg;
    private bool FishUseFlg;


	public GameObject OctpusUpObj;

	public GameObject Item1Obj;

	/// <summary>
	/// Starts at 1 because Start already shows line st1_start_1, so TalkChange increments before
	/// choosing the next line.
	/// </summary>
	private int TalkCnt = 1;

    public tk2dSprite HowtoPlaySprite;
    public GameObject HowtoPlayCloseBtnObj;
    public GameObject[] HowtoPlayDirBtnObj;

    public Animation[] CursorAnime;

    /// <summary>
    /// Becomes true once the octopus gets the fish. After that, nothing here turns the cursor hints
    /// or the mermaid collider back on.
    /// </summary>
    private bool CursorFlg;

    public GameObject MermaidBtn;

	void Start () {

        // The how-to-play panel appears two seconds after the scene starts, on top of the intro
        // dialogue set up below.
        Invoke("Howtoplay", 2f);

		BM.UpScreen ("SerifuUp");

		CM.CharaFaceOn ();

		CM.UrashimaBodyOn ();

		CM.MermaidBodyOn ();

		CM.SerifuTapBtnOn ();

		CM.CharaSerifuChange ("st1_start_1");

		CM.UrashimaFaceChange ("urasima_normal");

		CM.MermaidFaceChange ("mermaid_normal");

	}
	/// <summary>
	/// Selecting the same item a second time deselects it, because each matching name flips its
	/// flag; other names are ignored.
	/// </summary>
	private void UseItem(string SpriteName){

		if (SpriteName == "st1_key") {

			if (KeyUseFlg == false) {

				KeyUseFlg = true;

			} else if (KeyUseFlg == true) {

				KeyUseFlg = false;

			}
		}

		if (SpriteName == "st1_fish_dishes") {

			if(FishUseFlg == false){

				FishUseFlg = true;

			} else if(FishUseFlg == true){

				FishUseFlg = false;

			}

		}


	}




	private void GimmicAction(string GimmicName){

		//現在のセリフが進む
		if (GimmicName == "btn_serifutap") {

			TalkChange ();

		}

        // Each tap toggles the mermaid selection. While the octopus up-screen is open and the
        // puzzle is unsolved, the hint swaps: CursorAnime[0] means not selected and CursorAnime[1]
        // means selected.
        if(GimmicName == "MermaidBtn") {

            if(MermaidUseFlg == false) {

                MermaidUseFlg = true;

                if (CursorFlg == false && BM.UpScreenNameString == "St1_Octpus") {

                    CursorAnime[0].gameObject.SetActive(false);
                    CursorAnime[1].gameObject.SetActive(true);

                }


            } else if (MermaidUseFlg == true) {

                MermaidUseFlg = false;

                if (CursorFlg == false && BM.UpScreenNameString == "St1_Octpus") {

                    CursorAnime[0].gameObject.SetActive(true);
                    CursorAnime[1].gameObject.SetActive(false);

                }


            }

        }

		if(GimmicName == "St1_Octpus"){

			OctpusSerifuAction();

            CursorOn();

		}

        // Without the mermaid selected, tapping the octopus does nothing.
        if (GimmicName == "OctpusUp" && MermaidUseFlg == true) {

            OctpusTalk();

        }

        if (GimmicName == "Door") {

            DoorOpen();

        }

        if (GimmicName == "PlayClose") {

            Singleton<SoundManager>.Instance.PlaySE("タイトル・リザルトでのボタン");

            HowtoPlaySprite.gameObject.SetActive(false);
        }

        // Only page 2 shows the close button, so the panel can be closed only after paging right.
        // Each page shows the arrow that leads to the other page.
        if (GimmicName == "HowToPlayRight") {

            HowtoPlaySprite.SetSprite("play_game_2");
            HowtoPlayCloseBtnObj.SetActive(true);
            HowtoPlayDirBtnObj[0].SetActive(true);
            HowtoPlayDirBtnObj[1].SetActive(false);
            
        }

        if (GimmicName == "HowToPlayLeft") {

            HowtoPlaySprite.SetSprite("play_game_1");
            HowtoPlayCloseBtnObj.SetActive(false);
            HowtoPlayDirBtnObj[0].SetActive(false);
            HowtoPlayDirBtnObj[1].SetActive(true);

        }

        if(GimmicName == "St1_Octpus") {

            CursorOn();
        }

        // Leaving the up-screen hides both hints; CursorOn shows the matching one again the next
        // time St1_Octpus is tapped.
        if (GimmicName == "UpscreenCloseBtn") {

            CursorAnime[0].gameObject.SetActive(false);
            CursorAnime[1].gameObject.SetActive(false);

        }

	}

    /// <summary>
    /// Until CursorFlg is set, enables the mermaid button's collider and shows the hint that
    /// matches the current mermaid selection.
    /// </summary>
    private void CursorOn() {

        if (CursorFlg == false) {

            MermaidBtn.collider.enabled = true;

        }

        if (CursorFlg == false && MermaidUseFlg == false) {

            CursorAnime[0].gameObject.SetActive(true);
            CursorAnime[1].gameObject.SetActive(false);

        } else if (CursorFlg == false && MermaidUseFlg == true) {

            CursorAnime[0].gameObject.SetActive(false);
            CursorAnime[1].gameObject.SetActive(true);

        }
    }

    private void Howtoplay() {

        HowtoPlaySprite.gameObject.SetActive(true);

    }

	/// <summary>
	/// Without the key selected, a door tap does nothing. With it, the door gets Flg then DoorMove,
	/// and the key selection is consumed and its item view disabled.
	/// </summary>
	private void DoorOpen() {

        if (KeyUseFlg == true) {

            DoorObj.SendMessage("Flg", true);
            DoorObj.SendMessage("DoorMove");

            KeyUseFlg = false;
            IM.UseItemViewDisable("st1_key");
            
        }

	}

    /// <summary>
    /// Without the fish, the first octopus line is shown. With the fish, the puzzle is solved:
    /// hints stop, the fish is consumed, the octopus collider goes off so the reward cannot repeat,
    /// and Item1Obj appears.
    /// </summary>
    private void OctpusTalk() {

        if (FishUseFlg == false) {

            CursorAnime[1].gameObject.SetActive(false);

            CM.CharaFaceOn();

            CM.CharaSerifuChange("st1_octopus_tap_1");

        } else if (FishUseFlg == true) {

            CursorAnime[1].gameObject.SetActive(false);

            CursorFlg = true;

            FishUseFlg = false;

            Singleton<SoundManager>.Instance.PlaySE("clear");

            IM.UseItemViewDisable("st1_fish_dishes");

            CM.CharaFaceOn();

            CM.CharaSerifuChange("st1_octopus_tap_2");

            OctpusUpObj.collider.enabled = false;

            Item1Obj.SetActive(true);

        }

    }

	private void OctpusSerifuAction(){

		CM.CharaFaceOff();

	}

	/// <summary>
	/// Each tap advances one line, and TalkCnt 2 and 3 show st1_start_2 and st1_start_3. At 3 the
	/// tap button is removed and the up-screen close button appears, ending the intro.
	/// </summary>
	private void TalkChange(){

		TalkCnt++;

		Singleton<SoundManager>.Instance.PlaySE ("セリフ切り替えの音");

		if (TalkCnt == 2) {

			CM.CharaSerifuChange ("st1_start_"+TalkCnt);

			CM.SerifuBgRight ();

			CM.MermaidFaceChange ("mermaid_smile");

		} 

		if (TalkCnt == 3) {

			CM.CharaSerifuChange ("st1_start_"+TalkCnt);

			CM.SerifuBgRight ();

			CM.UrashimaFaceChange ("urasima_smile");

			CM.SerifuTapBtnOff ();

			UpscreenCloseBtnObj.SetActive (true);

		}



	}

    /// <summary>
    /// Public counterpart to UseItem that only clears the flag for the named item and never sets
    /// it.
    /// </summary>
    public void ItemUseFlgOff(string SpriteName) {

        if (SpriteName == "st1_key") {

            KeyUseFlg = false;

        }
        if (SpriteName == "st1_fish_dishes") {

            FishUseFlg = false;

        }

    }
}
