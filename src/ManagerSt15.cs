/*
 * Runs a stage where four sliding doors must be swiped open in the order 1, 2, 3, 4, and a key
 * turned while the device is tilted unlocks the exit. Update reads the first touch: a touch that
 * begins on a door records its screen x, and a release on a door passes the start-minus-end
 * distance to DoorAction(int, float). That method slides the door aside and then calls DoorChek,
 * which accepts or resets the sequence. Update also makes the key hole's collider follow the
 * accelerometer until the key is used. GimmicAction routes taps to the dialogue, the key hole and
 * the exit door.
 */
using UnityEngine;

public class ManagerSt15 : MonoBehaviour
{
	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;
	public tk2dSprite TenkeyLampSprite;
	public GameObject[] FakeDoorObj;
	/// <summary>
	/// Screen x where the current touch began, one slot per door; every slot is reset to NaN when a
	/// touch begins.
	/// </summary>
	private float[] TouchPos = new float[4];
	private float[] EndPos = new float[4];
	/// <summary>
	/// Start x minus end x for each door; a positive value means the finger moved left, a negative
	/// one that it moved right.
	/// </summary>
	private float[] Pos = new float[4];
	private int TalkCnt = 1;
	private bool MermaidUseFlg;
	public GameObject DoorObj;
	public GameObject UpscreenCloseBtnObj;
	public GameObject TenkeyHoleObj;
	public GameObject Item1Obj;
	/// <summary>
	/// Door numbers in the order they were opened; DoorCnt is how many have been opened since the
	/// last reset.
	/// </summary>
	private int[] DoorCheckCnt = new int[4];
	int DoorCnt = 0;
	bool KeyUseFlg;
	bool ClearFlg;
	/// <summary>
	/// Set when the key turns. It stops Update from changing the key hole collider, so the hole
	/// stays disabled.
	/// </summary>
	bool RotationFlg;


	void Start ()
	{
		BM.UpScreen ("SerifuUp");
		CM.CharaFaceOn ();
		CM.UrashimaBodyOn ();
		CM.MermaidBodyOn ();
		CM.SerifuTapBtnOn ();
		CM.SerifuBgRight ();
		CM.CharaSerifuChange ("st15_start_1");
		CM.UrashimaFaceChange ("urasima_normal");
		CM.MermaidFaceChange ("mermaid_komaru");
	}

	void Update ()
	{
		// Only the first touch is read, and a release that does not land on Door1 to Door4 is
		// ignored.
		if (Input.touchCount != 0) {
			//１回目に指触った時
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				// A door this touch does not begin on has no start (NaN compares false in
				// DoorAction), so a swipe that only ends there moves nothing.
				for (int i = 0; i < TouchPos.Length; i++) {
					TouchPos [i] = float.NaN;
				}
				Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {
					if (hit.transform.name == "Door1" ) {
						TouchPos [0] = Input.GetTouch (0).position.x;
					}

					if (hit.transform.name == "Door2" ) {
						TouchPos [1] = Input.GetTouch (0).position.x;
					}

					if (hit.transform.name == "Door3" ) {
						TouchPos [2] = Input.GetTouch (0).position.x;
					}

					if (hit.transform.name == "Door4" ) {
						TouchPos [3] = Input.GetTouch (0).position.x;
					}
				}
			}



			//指を滑らせてる最中はなにもしない

			//指を離した瞬間
			if (Input.GetTouch (0).phase == TouchPhase.Ended) {
				// The door is chosen by where the finger lifts, while the start comes from that
				// same door's TouchPos slot.
				Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {
					if (hit.transform.name == "Door1") {
						EndPos [0] = Input.GetTouch (0).position.x;
						Pos [0] = TouchPos [0] - EndPos [0];
						DoorAction (1, Pos [0]);
                    }

					if (hit.transform.name == "Door2" ) {
						EndPos [1] = Input.GetTouch (0).position.x;
						Pos [1] = TouchPos [1] - EndPos [1];
						DoorAction (2, Pos [1]);
                    }

					if (hit.transform.name == "Door3") {
						EndPos [2] = Input.GetTouch (0).position.x;
						Pos [2] = TouchPos [2] - EndPos [2];
						DoorAction (3, Pos [2]);
					}

					if (hit.transform.name == "Door4" ) {
						EndPos [3] = Input.GetTouch (0).position.x;
						Pos [3] = TouchPos [3] - EndPos [3];
						DoorAction (4, Pos [3]);
					}
				}
			}
		}
		// While the keypad screen is up, the key hole can be tapped only while the accelerometer's
		// y reading is above 0.8, so the device must be held tilted. Below that, the collider is
		// switched off again every frame.
		if (BM.UpScreenNameString == "TenkeySS"&&!RotationFlg ) {
			float Rotation = Input.acceleration.y;

			if (Rotation > 0.8f) {
				TenkeyHoleObj.GetComponent<Collider> ().enabled = true;
			} else {
				TenkeyHoleObj.GetComponent<Collider>().enabled = false;
			}
		}
	}


	/// <summary>
	/// Each door opens only when swiped a set way by more than one pixel. Doors 1 and 4 need a
	/// rightward swipe (MovePos below -1) and slide 170 right; doors 2 and 3 need a leftward swipe
	/// (above 1) and slide 170 left. Example: a touch on Door2 from x 400 to x 300 gives 100, which
	/// opens it.
	/// </summary>
	void DoorAction (int Num,float MovePos)
	{
		if (Num == 1 && MovePos < -1) {
			DoorCnt++;
			Singleton<SoundManager>.Instance.PlaySE ("ドアが開く音");
			DoorCheckCnt [DoorCnt - 1] = Num;
			// All door colliders stay off during the 0.5-second slide, so no second door can start
			// opening mid-slide.
			for (int i = 0; i < FakeDoorObj.Length; i++) {
				FakeDoorObj [i].collider.enabled = false;
			}

			// When the slide finishes, the door is moved back by 170 to its starting spot before
			// it is hidden, so reactivating it in DoorChek shows it closed.
			Go.to (FakeDoorObj [0].transform, 0.5f, new GoTweenConfig ().localPosition (new Vector3 (FakeDoorObj [0].transform.localPosition.x + 170, FakeDoorObj [0].transform.localPosition.y, FakeDoorObj [0].transform.localPosition.z)).onComplete (delegate(AbstractGoTween c) {
				for(int i=0;i<FakeDoorObj.Length;i++){
					FakeDoorObj [i].collider.enabled = true;
				}
				FakeDoorObj [0].transform.localPosition= new Vector3 (FakeDoorObj [0].transform.localPosition.x - 170, FakeDoorObj [0].transform.localPosition.y, FakeDoorObj [0].transform.localPosition.z);
				FakeDoorObj [0].SetActive (false);
				DoorChek ();
			}));
		}
		if (Num == 2 && MovePos > 1) {
			DoorCnt++;
			Singleton<SoundManager>.Instance.PlaySE ("ドアが開く音");
			DoorCheckCnt [DoorCnt - 1] = Num;
			for (int i = 0; i < FakeDoorObj.Length; i++) {
				FakeDoorObj [i].collider.enabled = false;
			}

			Go.to (FakeDoorObj [1].transform, 0.5f, new GoTweenConfig ().localPosition (new Vector3 (FakeDoorObj [1].transform.localPosition.x - 170, FakeDoorObj [1].transform.localPosition.y, FakeDoorObj [1].transform.localPosition.z)).onComplete (delegate(AbstractGoTween c) {
				for(int i=0;i<FakeDoorObj.Length;i++){
					FakeDoorObj [i].collider.enabled = true;
				}
				FakeDoorObj [1].transform.localPosition= new Vector3 (FakeDoorObj [1].transform.localPosition.x + 170, FakeDoorObj [1].transform.localPosition.y, FakeDoorObj [1].transform.localPosition.z);
				FakeDoorObj [1].SetActive (false);
				DoorChek ();
			}));
		}
		if (Num == 3 && MovePos > 1) {
			DoorCnt++;
			Singleton<SoundManager>.Instance.PlaySE ("ドアが開く音");
			DoorCheckCnt [DoorCnt - 1] = Num;
			FakeDoorObj [2].collider.enabled = false;
			for (int i = 0; i < FakeDoorObj.Length; i++) {
				FakeDoorObj [i].collider.enabled = false;
			}
			Go.to (FakeDoorObj [2].transform, 0.5f, new GoTweenConfig ().localPosition (new Vector3 (FakeDoorObj [2].transform.localPosition.x - 170, FakeDoorObj [2].transform.localPosition.y, FakeDoorObj [2].transform.localPosition.z)).onComplete (delegate(AbstractGoTween c) {
				for(int i=0;i<FakeDoorObj.Length;i++){
					FakeDoorObj [i].collider.enabled = true;
				}
				FakeDoorObj [2].transform.localPosition= new Vector3 (FakeDoorObj [2].transform.localPosition.x + 170, FakeDoorObj [2].transform.localPosition.y, FakeDoorObj [2].transform.localPosition.z);
				FakeDoorObj [2].SetActive (false);
				DoorChek ();
			}));
		}
		if (Num == 4 && MovePos < -1) {
			DoorCnt++;
			Singleton<SoundManager>.Instance.PlaySE ("ドアが開く音");
			DoorCheckCnt [DoorCnt - 1] = Num;
			FakeDoorObj [3].collider.enabled = false;
			for (int i = 0; i < FakeDoorObj.Length; i++) {
				FakeDoorObj [i].collider.enabled = false;
			}

			Go.to (FakeDoorObj [3].transform, 0.5f, new GoTweenConfig ().localPosition (new Vector3 (FakeDoorObj [3].transform.localPosition.x + 170, FakeDoorObj [3].transform.localPosition.y, FakeDoorObj [3].transform.localPosition.z)).onComplete (delegate(AbstractGoTween c) {
				for(int i=0;i<FakeDoorObj.Length;i++){
					FakeDoorObj [i].collider.enabled = true;
				}
				FakeDoorObj [3].transform.localPosition= new Vector3 (FakeDoorObj [3].transform.localPosition.x - 170, FakeDoorObj [3].transform.localPosition.y, FakeDoorObj [3].transform.localPosition.z);
				FakeDoorObj [3].SetActive (false);
				DoorChek ();
			}));
		}
	}

	/// <summary>
	/// Checks only the newest entry: the nth door opened must be door n, otherwise the count and
	/// the record reset and the doors reappear closed. Example: opening door 2 first gives DoorCnt
	/// 1 with DoorCheckCnt[0] equal to 2, so everything resets.
	/// </summary>
	void DoorChek ()
	{
		if (DoorCnt == 1 && DoorCheckCnt [0] != 1) {
			DoorCnt = 0;
			for (int i = 0; i < FakeDoorObj.Length; i++) {
				FakeDoorObj [i].SetActive (true);
				FakeDoorObj [i].GetComponent<Collider> ().enabled = true;
				DoorCheckCnt [i]=0;
			}
		}
		if (DoorCnt == 2 && DoorCheckCnt [1] != 2) {
			DoorCnt = 0;
			for (int i = 0; i < FakeDoorObj.Length; i++) {
				FakeDoorObj [i].SetActive (true);
				FakeDoorObj [i].GetComponent<Collider> ().enabled = true;
				DoorCheckCnt[i]=0;
			}
		}
		if (DoorCnt == 3 && DoorCheckCnt [2] != 3) {
			DoorCnt = 0;
			for (int i = 0; i < FakeDoorObj.Length; i++) {
				FakeDoorObj [i].SetActive (true);
				FakeDoorObj [i].GetComponent<Collider> ().enabled = true;
				DoorCheckCnt[i]=0;
			}
		}

		// This branch restores colliders and renderers instead of reactivating the objects.
		if (DoorCnt == 4 && DoorCheckCnt [3] != 4) {
			DoorCnt = 0;
			for (int i = 0; i < FakeDoorObj.Length; i++) {
				FakeDoorObj [i].collider.enabled = true;
				FakeDoorObj [i].renderer.enabled = true;
				DoorCheckCnt[i]=0;
			}
		}

		// Success needs all four doors in order; it then enables the exit door's collider and
		// shows Item1Obj.
		if (DoorCheckCnt [0] == 1 && DoorCheckCnt [1] == 2 && DoorCheckCnt [2] == 3 && DoorCheckCnt [3] == 4 &&DoorCnt == 4) {
			Singleton<SoundManager>.Instance.PlaySE ("正解");
			DoorObj.collider.enabled = true;
			Item1Obj.SetActive (true);
		}
	}

	/// <summary>
	/// Selecting st1_key again deselects it; KeyHoleAction consumes the flag.
	/// </summary>
	private void UseItem (string SpriteName)
	{
		if (SpriteName == "st1_key") {
			if (!KeyUseFlg) {
				KeyUseFlg = true;
			} else if (KeyUseFlg) {
				KeyUseFlg = false;
			}
		}
	}

	/// <summary>
	/// The parameterless DoorAction called here handles taps on the exit door, while the
	/// two-argument overload handles swipes.
	/// </summary>
	private void GimmicAction (string GimmicName)
	{
		if (GimmicName == "btn_serifutap") {
			TalkChange ();
		} //セリフ送り
		if (GimmicName == "MermaidBtn") {
			if (!MermaidUseFlg) {
				MermaidUseFlg = true;
			} else if (MermaidUseFlg) {
				MermaidUseFlg = false;
			}
		}//オブジェクト設定
		if (GimmicName == "Door") {
            DoorAction();
		}
		if (GimmicName == "TenkeyKeyHole") {
			KeyHoleAction ();
		}

	}

	/// <summary>
	/// Acts only with the key selected: it marks the stage cleared, stops tilt tracking, disables
	/// the hole and removes the key from the used-item view.
	/// </summary>
	void KeyHoleAction()
	{
		if (KeyUseFlg) {
			RotationFlg = true;
			KeyUseFlg = false;
			ClearFlg = true;
			TenkeyHoleObj.GetComponent<Collider> ().enabled=false;
			TenkeyLampSprite.SetSprite ("tenkey_clear");
			CM.CharaSerifuChange ("st_tenkey_clear");
			IM.UseItemViewDisable ("st1_key");
		}
	}

   /// <summary>
   /// Before the key is turned, tapping the exit shows the keypad screen. Afterwards it messages
   /// the door object to set its flag and move.
   /// </summary>
   void DoorAction()
   {
		if (!ClearFlg) {
			BM.UpScreen ("TenkeySS");	
			CM.CharaFaceOn ();
			CM.SerifuBgRight ();
			CM.CharaSerifuChange ("st_tenkey_tap");
		} else if (ClearFlg) {
			DoorObj.SendMessage ("Flg", true);
			DoorObj.SendMessage ("DoorMove");
		}
   }


	/// <summary>
	/// Advances the opening dialogue from st15_start_2 to st15_start_4. The last step hides the tap
	/// button and shows the close button.
	/// </summary>
	void TalkChange ()
	{
		TalkCnt++;
		Singleton<SoundManager>.Instance.PlaySE ("セリフ切り替えの音");
		if (TalkCnt == 2) {
			CM.CharaSerifuChange ("st15_start_" + TalkCnt);
			CM.SerifuBgLeft ();
			CM.UrashimaFaceChange ("urasima_komaru");
		}
		if (TalkCnt == 3) {
			CM.CharaSerifuChange ("st15_start_" + TalkCnt);
			CM.SerifuBgRight ();
			CM.UrashimaFaceChange ("urasima_komaru");
		}
		if (TalkCnt == 4) {
			CM.CharaSerifuChange ("st15_start_" + TalkCnt);
			CM.SerifuBgLeft ();
			CM.UrashimaFaceChange ("urasima_smile");
			CM.SerifuTapBtnOff ();
			UpscreenCloseBtnObj.SetActive (true);
		}
	}


	/// <summary>
	/// Clears the key selection whatever its state, unlike the toggle in UseItem.
	/// </summary>
	public void ItemUseFlgOff (string SpriteName)
	{
		if (SpriteName == "st1_key") {
			KeyUseFlg = false;

		}
	}
}
