/*
 * Handles touch input and screen state for one stage scene. Each frame, Update raycasts a newly
 * begun first touch and dispatches on the hit object's name. Arrow taps cycle through six
 * backgrounds by swapping positions via the shared state in Constans.Stage. Gimmick taps open a
 * close-up view that the close button reverses. Door, shelf and Kakejiku objects toggle by
 * tweening or by switching sprites, and three item frames track their selection in ItemPush. Every
 * handler relies on the scene objects and start positions that Awake caches.
 */
using UnityEngine;
using System.Collections;

public class BtnManager : MonoBehaviour
{
	public string subject;
	public GameObject ReviewPopUpObj;
	/// <summary>
	/// Frame sprites for the three use-item boxes. Their current sprite name, "item_box_on" or
	/// "item_box_off", is read back as selection state by the item methods.
	/// </summary>
	public tk2dSprite[] ItemUseFocus = new tk2dSprite[3];
	public tk2dSprite[] UseItemSprite = new tk2dSprite[3];
	public string email = "None";
	/// <summary>
	/// Holds the index of the background now at the centre. StageMove uses it directly as an index
	/// into StageSet, so every stage state must lie in 0..5.
	/// </summary>
	public int StagetState; 		// 本家でいうところのstage_state
	/// <summary>
	/// Name of the gimmick shown in close-up. An empty string means no close-up is open, and
	/// UpScreen only acts in that case.
	/// </summary>
	public string UpScreenNameString; 	// 本家でいうところのup_screen_state

	private GameObject Manager;
	private GameObject ItemManager;
	private GameObject Door;
	/// <summary>
	/// Backgrounds Bg1..Bg6, looked up by name in Awake and indexed by stage state.
	/// </summary>
	private GameObject[] StageSet = new GameObject[6];
	private GameObject[] Btn = new GameObject[2];

	private string StorURL;
	private int ReviewDispNum;

	/// <summary>
	/// Indexed 0..2, while item frame numbers passed to the item methods are 1..3.
	/// </summary>
	private bool[] ItemPush = new bool[3] ;	//各アイテムが選択されているかを保存する配列 true=on false=off

	/// <summary>
	/// Values 1 to 3 route to SingleItemSelect; any other value routes to MultipleItemSelect.
	/// </summary>
	private int ItemSelectMode;
	private tk2dSprite[] UiBtnSprite = new tk2dSprite[7];
	private tk2dSprite BgNameSprite;
	/// <summary>
	/// World position of Bg1 at load, treated as the centre slot that the current background
	/// occupies.
	/// </summary>
	private Vector3 TempCenterPos;
	private bool ScaleUp;

	private bool NumberInput;
	private bool GoBtnPush;
	private bool slide_on_flag;
	private ItemManager IM;
	private GameObject UpscreenCloseBtn;

	/// <summary>
	/// Remembers which gimmick UpScreen moved, so the close-button tap can put that same object
	/// back.
	/// </summary>
	private string BackBtnStr;
	private CharacterManager CM;

	// ここからステージギミック
	private GameObject stage_gimmic;
	/// <summary>
	/// Children of the "Gimmic" object. A tap whose hit name equals one of these opens it in
	/// close-up.
	/// </summary>
	private GameObject[] stage_gimmic_obj;
	private Vector3[] StagePos;
	private Vector3 KeyLockPos;
	/// <summary>
	/// Each gimmick's world position as recorded in Awake, restored by BackBtnOnMouseDown.
	/// </summary>
	private Vector3[] gimmic_pos;
	private int child_num;

	//5面関連
	private int StageNum ;
	private AdManager AM ;
	private tk2dSprite StageNumSprite;
	private tk2dSprite StageNameSprite;
	private tk2dSprite DoorSprite;
	private tk2dSprite MermaidBtnSprite;
	private bool MermaidUseFlg;
	private tk2dSprite ShelfDoor3Sprite;
	private bool Shelf3Flg;
	private tk2dSprite KakejikuSprite;
	private tk2dSprite KakejikuMojiSprite;
	private bool KakejikuFlg;
	private tk2dSprite[] Door5Sprite = new tk2dSprite[2];
	private bool[] Door5Flg = new bool[2];
	private tk2dSprite[] DansaDoorSprite = new tk2dSprite[2];
	private bool[] DansaDoorFlg = new bool[2];

	//menu
	private GameObject Menu;
	private tk2dSprite[] MenuBgSprite = new tk2dSprite[2];
	private GameObject MenuBtn;
	private GameObject MenuCloseBtn;
	private GameObject BtnClose;

	private GameObject JointObj;

	private GameObject AdEscapeIconObj;
	private GameObject AdIconFrameObj;
	private GameObject AdEscapeWallObj;

	private void Awake()
	{
		AM = GameObject.Find("Ad").GetComponent<AdManager>();

		// Parses everything after the first two characters of the scene name, so a scene named
		// "xx5" gives 5. A non-numeric remainder makes int.Parse throw here.
		StageNum = int.Parse(Application.loadedLevelName.Substring(2)) ;

		Manager = GameObject.Find("Manager");
		
		ItemManager = GameObject.Find("ItemManager");
		IM = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		
		Door = GameObject.Find("Door");

		CM = GameObject.Find("CharacterManager").GetComponent<CharacterManager>();
		

		//スライドさせる6ステージ分のゲームオブジェクトを取得
		for(int i = 0; i < StageSet.Length; i++){
			// GameObject.Find only returns active objects, so Bg1..Bg6 must be active when the
			// scene loads.
			StageSet[i] = GameObject.Find("Bg" + (i + 1));
		}

		// ここからステージギミック
		stage_gimmic = GameObject.Find("Gimmic");
		UpscreenCloseBtn = GameObject.Find("UpscreenCloseBtn");
		MenuCloseBtn = GameObject.Find("btn_close");
		Btn[0] = GameObject.Find("BtnLeft");
		Btn[1] = GameObject.Find("BtnRight");

		// The arrays are sized from the child count read here, so gimmicks added at runtime are
		// never matched.
		child_num = stage_gimmic.transform.childCount;
		stage_gimmic_obj = new GameObject[child_num];
		gimmic_pos = new Vector3[child_num];

		for(int i = 0; i < child_num; i++){
			stage_gimmic_obj[i] = stage_gimmic.transform.GetChild(i).gameObject;
			gimmic_pos[i] = stage_gimmic_obj[i].transform.position;
		}

		StagePos = new Vector3[StageSet.Length];
		for(int i = 0; i < StageSet.Length; i++){
			StagePos[i] = StageSet[i].transform.localPosition;
		}

		//ステージの中心位置をセットしておく
		TempCenterPos = StageSet[0].transform.position;
		// Starts in single-selection mode.
		ItemSelectMode = 1;

		//ここでステージ状態を決める
		Constans.Stage.SetStageState(Constans.Stage.Bg1);
		// Reads the state back rather than using Bg1 directly, so StagetState matches whatever
		// Constans.Stage stores.
		StagetState = Constans.Stage.GetStageState();
		
		for(int i = 0; i < ItemUseFocus.Length; i++){
			ItemUseFocus[i]  = GameObject.Find("UseItemBox" + (i + 1)).GetComponent<tk2dSprite>() ;
			UseItemSprite[i] = GameObject.Find("UseItem" + (i + 1)).GetComponent<tk2dSprite>() ;
		}
		
		Menu = GameObject.Find("Menu");
		MenuBtn = GameObject.Find("BtnMenu");
		BtnClose = GameObject.Find("btn_close");
		StageNameSprite = GameObject.Find("StageName").GetComponent<tk2dSprite>();
		StageNumSprite = GameObject.Find("MenuStNum").GetComponent<tk2dSprite>();
		StageNumSprite.SetSprite("n_" + StageNum);
		MermaidBtnSprite = GameObject.Find("MermaidBtn").GetComponent<tk2dSprite>();
		ShelfDoor3Sprite = GameObject.Find("3_Shelf_doorRight").GetComponent<tk2dSprite>();
		KakejikuSprite = GameObject.Find("3_Kakejiku").GetComponent<tk2dSprite>();
		KakejikuMojiSprite = GameObject.Find("3_Kakejiku_moji").GetComponent<tk2dSprite>();
		Door5Sprite[0] = GameObject.Find("5_DoorLeft_Right").GetComponent<tk2dSprite>();
		Door5Sprite[1] = GameObject.Find("5_DoorRight_Left").GetComponent<tk2dSprite>();
		DansaDoorSprite[0] = GameObject.Find("4_Dansa_doorLeft_Right").GetComponent<tk2dSprite>();
		DansaDoorSprite[1] = GameObject.Find("4_Dansa_doorRight_Left").GetComponent<tk2dSprite>();
	
	}

	private void Start()
	{
		// Hiding these objects is deferred past Awake and Start. GameObject.Find skips inactive
		// objects, so they stay findable during start-up.
		Invoke("ActiveFalse", 0.001f);	//遠回しなActiveFalseだよ
	}
	private void Update()
	{
		if( Input.touchCount != 0 )
		{
			// Only the first touch is used, and only in the frame it begins, so holding a finger
			// down does not repeat the action.
			if( Input.GetTouch(0).phase == TouchPhase.Began ) 
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit;
				if( Physics.Raycast(ray , out hit , Mathf.Infinity) ) 
				{
					// Duplicate gimmick names call UpScreen more than once, but only the first
					// call takes effect because it sets UpScreenNameString.
					for(int i = 0; i < child_num; i++){
						
						if(hit.transform.name == stage_gimmic_obj[i].name){
							UpScreen(hit.transform.name);
						}
					}

					// A name such as "Item12" yields ID 12, which is sent to ItemManager. Any hit
					// name starting with "Item" and at least five characters long reaches
					// int.Parse, which throws if the rest is not an integer.
					if(hit.transform.name.Length >= 5){
						if(hit.transform.name.Substring(0,4) == "Item"){
							int ItemID = int.Parse(hit.transform.name.Substring(4));
							ItemManager.SendMessage("ItemGet", ItemID);
						}
					}

					if(hit.transform.name == "BtnLeft")
					{
						LeftMove();
					}

					if(hit.transform.name == "BtnRight")
					{
						RightMove();
					}

					if(hit.transform.name == "BtnMenu"){
						MenuOn();
					}

					if(hit.transform.name == "btn_close"){
						MenuOff();
					}
						// The collider is disabled before closing so that no second tap can fire
						// while BackBtnOnMouseDown deactivates the button. UpScreen re-enables it.
						if(hit.transform.name == "UpscreenCloseBtn")
						{
							UpscreenCloseBtn.collider.enabled = false;
							BackBtnOnMouseDown(BackBtnStr);
						}
						if(hit.transform.name == "MermaidBtn")
						{
							MermaidBtnChange();
						}
						if(hit.transform.name == "5_DoorRight_Left")
						{
							DoorLeft5Action();
						}
						if(hit.transform.name == "5_DoorLeft_Right")
						{
							DoorRight5Action();
						}
						if(hit.transform.name == "4_Dansa_doorLeft_Right")
						{
							DansaDoorRightAction();
						}
						if(hit.transform.name == "4_Dansa_doorRight_Left")
						{
							DansaDoorLeftAction();
						}
						if(hit.transform.name == "3_Kakejiku")
						{
							KakejikuAction();
						}
						if(hit.transform.name == "3_Shelf_doorRight")
						{
							ShelfDoor3Action();
						}
						// Runs for every hit, including arrows and doors, after the specific
						// handlers above. Manager receives every tapped name.
						Manager.SendMessage("GimmicAction", hit.transform.name);

				}
			}
		}
	}

	/// <summary>
	/// Toggles the mermaid button sprite and MermaidUseFlg between on and off.
	/// </summary>
	private void MermaidBtnChange()
	{
		if(!MermaidUseFlg){
			SoundManager.Instance.PlaySE("アイテムボックス選択");
			MermaidBtnSprite.SetSprite("item_box_mermaid_on");
			MermaidUseFlg = true;
		}
		else if(MermaidUseFlg){
			SoundManager.Instance.PlaySE("アイテムボックス解除");
			MermaidBtnSprite.SetSprite("item_box_mermaid_off");
			MermaidUseFlg = false;
		}
	}

	/// <summary>
	/// Handles "5_DoorLeft_Right" (Door5Sprite[0]). When closed it slides 150 units left over 0.5
	/// s; when open it slides back 150 right. The collider stays off during the tween, so taps
	/// cannot start a second tween. The flag flips only in onComplete. The offset is taken from the
	/// current position, so from x=300 the door goes to 150 and then returns to 300.
	/// </summary>
	private void DoorRight5Action()
	{
		if(Door5Flg[0] == false)
		{
			SoundManager.Instance.PlaySE("ドアが開く音");
			Door5Sprite[0].collider.enabled = false;
			Go.to( Door5Sprite[0].transform  , 0.5f, new GoTweenConfig().localPosition(new Vector3(Door5Sprite[0].transform.localPosition.x - 150, 
																						Door5Sprite[0].transform.localPosition.y, 
																						Door5Sprite[0].transform.localPosition.z)).onComplete( (c) => {
		        Door5Sprite[0].collider.enabled = true;
				Door5Flg[0] = true;
		    }) );
		}
		else if(Door5Flg[0] == true)
		{
			SoundManager.Instance.PlaySE("ドアが開く音");
			Door5Sprite[0].collider.enabled = false;
			Go.to( Door5Sprite[0].transform  , 0.5f, new GoTweenConfig().localPosition(new Vector3(Door5Sprite[0].transform.localPosition.x + 150, 
																						Door5Sprite[0].transform.localPosition.y, 
																						Door5Sprite[0].transform.localPosition.z)).onComplete( (c) => {
		        Door5Sprite[0].collider.enabled = true;
				Door5Flg[0] = false;
		    }) );
		}
	}
	/// <summary>
	/// Mirror of DoorRight5Action for "5_DoorRight_Left" (Door5Sprite[1]): it opens by sliding 150
	/// units right and closes by sliding left.
	/// </summary>
	private void DoorLeft5Action()
	{
		if(Door5Flg[1] == false)
		{
			SoundManager.Instance.PlaySE("ドアが開く音");
			Door5Sprite[1].collider.enabled = false;
			Go.to( Door5Sprite[1].transform  , 0.5f, new GoTweenConfig().localPosition(new Vector3(Door5Sprite[1].transform.localPosition.x + 150, 
																						Door5Sprite[1].transform.localPosition.y, 
																						Door5Sprite[1].transform.localPosition.z)).onComplete( (c) => {
		        Door5Sprite[1].collider.enabled = true;
				Door5Flg[1] = true;
		    }) );
		}
		else if(Door5Flg[1] == true)
		{
			SoundManager.Instance.PlaySE("ドアが開く音");
			Door5Sprite[1].collider.enabled = false;
			Go.to( Door5Sprite[1].transform  , 0.5f, new GoTweenConfig().localPosition(new Vector3(Door5Sprite[1].transform.localPosition.x - 150, 
																						Door5Sprite[1].transform.localPosition.y, 
																						Door5Sprite[1].transform.localPosition.z)).onComplete( (c) => {
		        Door5Sprite[1].collider.enabled = true;
				Door5Flg[1] = false;
		    }) );
		}
	}

	/// <summary>
	/// Same pattern as the stage-5 doors, but it moves 200 units and opens leftward.
	/// </summary>
	private void DansaDoorRightAction()
	{
		if(DansaDoorFlg[0] == false)
		{
			SoundManager.Instance.PlaySE("ドアが開く音");
			DansaDoorSprite[0].collider.enabled = false;
			Go.to( DansaDoorSprite[0].transform  , 0.5f, new GoTweenConfig().localPosition(new Vector3(DansaDoorSprite[0].transform.localPosition.x - 200, 
																						DansaDoorSprite[0].transform.localPosition.y, 
																						DansaDoorSprite[0].transform.localPosition.z)).onComplete( (c) => {
		        DansaDoorSprite[0].collider.enabled = true;
				DansaDoorFlg[0] = true;
		    }) );
		}
		else if(DansaDoorFlg[0] == true)
		{
			SoundManager.Instance.PlaySE("ドアが開く音");
			DansaDoorSprite[0].collider.enabled = false;
			Go.to( DansaDoorSprite[0].transform  , 0.5f, new GoTweenConfig().localPosition(new Vector3(DansaDoorSprite[0].transform.localPosition.x + 200, 
																						DansaDoorSprite[0].transform.localPosition.y, 
																						DansaDoorSprite[0].transform.localPosition.z)).onComplete( (c) => {
		        DansaDoorSprite[0].collider.enabled = true;
				DansaDoorFlg[0] = false;
		    }) );
		}
	}
	/// <summary>
	/// Also opens leftward by 200 units, in the same direction as DansaDoorRightAction and unlike
	/// the mirrored stage-5 pair.
	/// </summary>
	private void DansaDoorLeftAction()
	{
		if(DansaDoorFlg[1] == false)
		{
			SoundManager.Instance.PlaySE("ドアが開く音");
			DansaDoorSprite[1].collider.enabled = false;
			Go.to( DansaDoorSprite[1].transform  , 0.5f, new GoTweenConfig().localPosition(new Vector3(DansaDoorSprite[1].transform.localPosition.x - 200, 
																						DansaDoorSprite[1].transform.localPosition.y, 
																						DansaDoorSprite[1].transform.localPosition.z)).onComplete( (c) => {
		        DansaDoorSprite[1].collider.enabled = true;
				DansaDoorFlg[1] = true;
		    }) );
		}
		else if(DansaDoorFlg[1] == true)
		{
			SoundManager.Instance.PlaySE("ドアが開く音");
			DansaDoorSprite[1].collider.enabled = false;
			Go.to( DansaDoorSprite[1].transform  , 0.5f, new GoTweenConfig().localPosition(new Vector3(DansaDoorSprite[1].transform.localPosition.x + 200, 
																						DansaDoorSprite[1].transform.localPosition.y, 
																						DansaDoorSprite[1].transform.localPosition.z)).onComplete( (c) => {
		        DansaDoorSprite[1].collider.enabled = true;
				DansaDoorFlg[1] = false;
		    }) );
		}
	}

	/// <summary>
	/// Switches immediately with no tween or collider guard. Closing hides the moji sprite's
	/// renderer and opening shows it again.
	/// </summary>
	private void KakejikuAction()
	{
		if(!KakejikuFlg)
		{
			KakejikuMojiSprite.renderer.enabled = false;
			KakejikuSprite.SetSprite("3_kakejiku_close");
			KakejikuFlg = true;
		}
		else if(KakejikuFlg)
		{
			KakejikuMojiSprite.renderer.enabled = true;
			KakejikuSprite.SetSprite("3_kakejiku_open");
			KakejikuFlg = false;
		}
	}

	/// <summary>
	/// Opens by sliding 150 units right and closes by sliding back, using the same collider guard
	/// and completion-time flag flip as the doors.
	/// </summary>
	private void ShelfDoor3Action()
	{
		if(!Shelf3Flg)
		{
			SoundManager.Instance.PlaySE("ドアが開く音");
			ShelfDoor3Sprite.collider.enabled = false;
			Go.to( ShelfDoor3Sprite.transform  , 0.5f, new GoTweenConfig().localPosition(new Vector3(ShelfDoor3Sprite.transform.localPosition.x + 150, 
																						ShelfDoor3Sprite.transform.localPosition.y, 
																						ShelfDoor3Sprite.transform.localPosition.z)).onComplete( (c) => {
		        ShelfDoor3Sprite.collider.enabled = true;
				Shelf3Flg = true;
		    }) );
		}
		else if(Shelf3Flg)
		{
			SoundManager.Instance.PlaySE("ドアが開く音");
			ShelfDoor3Sprite.collider.enabled = false;
			Go.to( ShelfDoor3Sprite.transform  , 0.5f, new GoTweenConfig().localPosition(new Vector3(ShelfDoor3Sprite.transform.localPosition.x - 150, 
																						ShelfDoor3Sprite.transform.localPosition.y, 
																						ShelfDoor3Sprite.transform.localPosition.z)).onComplete( (c) => {
		        ShelfDoor3Sprite.collider.enabled = true;
				Shelf3Flg = false;
		    }) );
		}
	}

	/// <summary>
	/// Coroutine that fades alpha from sec toward 0. aTime grows by half the frame delta, so a full
	/// fade takes about 2×sec seconds; with sec=1, alpha is about 0.5 after one second. The
	/// callback runs once the loop ends.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, System.Action cb){
		var aTime = 0f;
		while (aTime < sec){
			aTime += Time.deltaTime / 2;
			sprite.color = new Color(
				sprite.color.r, 
				sprite.color.g, 
				sprite.color.b, 
				sec -aTime);
			yield return 0;
			}
		if(cb != null) cb();

		yield return 0;
	}
	
	/// <summary>
	/// Fades in with alpha = aTime/sec. With sec=1, alpha is about 0.5 after one second, and the
	/// fade finishes after about two seconds before the callback runs.
	/// </summary>
	public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, System.Action cb){
		var aTime = 0f;
		while (aTime < sec){
			aTime += Time.deltaTime / 2;
			sprite.color = new Color(
				sprite.color.r,
				sprite.color.g,
				sprite.color.b,
				aTime / sec);
			yield return 0;
			}
		if(cb != null) cb();

		yield return 0;
	}
	
	private void ScaleUpStat(bool stat)
	{
		return ;
	}

	private void RightMove()
	{
		 // The sound plays even when ScaleUp blocks the move.
		 SoundManager.Instance.PlaySE("arrow画面切り替えボタン");
        
		 if(ScaleUp == false)
		 {
			   // The previous state is read before it changes, so StageMove knows which background
			   // leaves the centre.
			   int prevstage = Constans.Stage.GetStageState() ;

			   // Steps forward Bg1→Bg2→…→Bg6 and wraps back to Bg1, updating the room-name sprite
			   // to match.
			   if( StagetState == Constans.Stage.Bg1 )
			   {
					Constans.Stage.SetStageState(Constans.Stage.Bg2) ;		
			   		StageNameSprite.SetSprite("room_suisoumae");
			   }
			   else if( StagetState == Constans.Stage.Bg2 )
			   {
					Constans.Stage.SetStageState(Constans.Stage.Bg3) ;
			   		StageNameSprite.SetSprite("room_ima");	
			   }
			   else if( StagetState == Constans.Stage.Bg3 )
			   {
					Constans.Stage.SetStageState(Constans.Stage.Bg4) ;
			   		StageNameSprite.SetSprite("room_enkai_iriguti");
			   }
			   else if( StagetState == Constans.Stage.Bg4 )
			   {
					Constans.Stage.SetStageState(Constans.Stage.Bg5) ;
			   		StageNameSprite.SetSprite("room_enkai_kyakuseki");
			   }
			   else if( StagetState == Constans.Stage.Bg5 )
			   {
					Constans.Stage.SetStageState(Constans.Stage.Bg6) ;
			   		StageNameSprite.SetSprite("room_enkai_butai");
			   }
			   else if( StagetState == Constans.Stage.Bg6 )
			   {
					Constans.Stage.SetStageState(Constans.Stage.Bg1) ;
			   		StageNameSprite.SetSprite("room_tobira");
			   }
			   
               StagetState = Constans.Stage.GetStageState();

			   StageMove(prevstage) ;
		 }
	}
        
    private void LeftMove()
    {
		 SoundManager.Instance.PlaySE("arrow画面切り替えボタン");
        
		 if(ScaleUp == false)
		 {
			   int prevstage = Constans.Stage.GetStageState() ;

			   // Steps backward through the same cycle, Bg1→Bg6→Bg5…→Bg1.
			   if( StagetState == Constans.Stage.Bg1 )
			   {
					Constans.Stage.SetStageState(Constans.Stage.Bg6) ;		
			   		StageNameSprite.SetSprite("room_enkai_butai");
			   }
			   else if( StagetState == Constans.Stage.Bg6 )
			   {
					Constans.Stage.SetStageState(Constans.Stage.Bg5) ;
			   		StageNameSprite.SetSprite("room_enkai_kyakuseki");	
			   }
			   else if( StagetState == Constans.Stage.Bg5 )
			   {
					Constans.Stage.SetStageState(Constans.Stage.Bg4) ;
			   		StageNameSprite.SetSprite("room_enkai_iriguti");
			   }
			   else if( StagetState == Constans.Stage.Bg4 )
			   {
					Constans.Stage.SetStageState(Constans.Stage.Bg3) ;
			   		StageNameSprite.SetSprite("room_ima");
			   }
			   else if( StagetState == Constans.Stage.Bg3 )
			   {
					Constans.Stage.SetStageState(Constans.Stage.Bg2) ;
			   		StageNameSprite.SetSprite("room_suisoumae");
			   }
			   else if( StagetState == Constans.Stage.Bg2 )
			   {
					Constans.Stage.SetStageState(Constans.Stage.Bg1) ;
			   		StageNameSprite.SetSprite("room_tobira");
			   }
			   	
			   StagetState = Constans.Stage.GetStageState();

			   StageMove(prevstage) ;
		 }
	}
        
    /// <summary>
    /// The two backgrounds trade places. For example, with Bg1 centred and Bg2 at P, a right move
    /// puts Bg1 at P and Bg2 at TempCenterPos. The outgoing background must be moved first, because
    /// the second line overwrites the incoming one's position.
    /// </summary>
    private void StageMove(int prevstage)
    {
		 if(slide_on_flag == false){
				 
			   StageSet[prevstage].transform.localPosition = StageSet[StagetState].transform.localPosition ;
			   StageSet[StagetState].transform.localPosition = TempCenterPos ;
		 
		 }
	}

	private void SelectMode(int SelectMode)
	{
		ItemSelectMode = SelectMode ;
	}	
	
	private void UseItemFrame(int ItemFrame)
	{
		// Modes 1, 2 and 3 all behave identically.
		switch(ItemSelectMode)
		{
			case 1 :
				SingleItemSelect(ItemFrame);
				break;
			case 2 :
				SingleItemSelect(ItemFrame);
				break;
			case 3 :
				SingleItemSelect(ItemFrame);
				break;
			default:
				MultipleItemSelect(ItemFrame);
				break;
		}
	}

	private void MultipleItemSelect(int ItemFrame)
	{
		return;
	}

	/// <summary>
	/// ItemFrame is 1-based. Example: with frame 2 selected, tapping frame 3 clears frame 2, tells
	/// Manager via ItemUseFlgOff with frame 2's item sprite name, and then selects frame 3.
	/// </summary>
	private void SingleItemSelect(int ItemFrame)
	{
		if(ItemPush[ItemFrame - 1] == false)
		{
			SoundManager.Instance.PlaySE("アイテムボックス選択");

			for(int i = 0;i < 3;i++)
			{
				if(ItemUseFocus[i].GetCurrentSpriteDef().name == "item_box_on" && i != ItemFrame - 1)
				{
					ItemUseFocus[i].SetSprite("item_box_off");
					ItemPush[i] = false ;
					Manager.SendMessage("ItemUseFlgOff",UseItemSprite[i].GetCurrentSpriteDef().name);
				}
			}
			
			ItemUseFocus[ItemFrame - 1].SetSprite("item_box_on");
			ItemPush[ItemFrame - 1] = true;
		}
		else if(ItemPush[0] == true || ItemPush[1] == true || ItemPush[2] == true)
		{
			SoundManager.Instance.PlaySE("アイテムボックス解除");
			ItemUseFocus[ItemFrame - 1].SetSprite("item_box_off");
			ItemPush[ItemFrame - 1] = false ;

			// Clears the flag of every unselected frame that shows an item.
			for(int i = 0;i < ItemUseFocus.Length;i++)
			{
				if(ItemUseFocus[i].GetCurrentSpriteDef().name == "item_box_off" && UseItemSprite[i].renderer.enabled == true)
				{
					ItemPush[i] = false ;
				}
			}
		}
	}

	/// <summary>
	/// Deselects the frame if it is on and disables its item collider. The loop then re-enables the
	/// collider of every unselected frame with a visible item. As a result, the disable only lasts
	/// if that frame's item renderer is hidden.
	/// </summary>
	void FrameChange(int ItemFrame)
	{
		if(ItemUseFocus[ItemFrame - 1].GetCurrentSpriteDef().name == "item_box_on")
		{
			ItemUseFocus[ItemFrame - 1].SetSprite("item_box_off");
			ItemPush[ItemFrame - 1] = false ;
			UseItemSprite[ItemFrame - 1].collider.enabled = false ;
		}
		for(int i = 0; i < ItemUseFocus.Length; i++)
		{
			if(ItemUseFocus[i].GetCurrentSpriteDef().name == "item_box_off" && UseItemSprite[i].renderer.enabled == true)
			{
				UseItemSprite[i].collider.enabled = true;
				ItemPush[i] = false;
			}
		}

	}

	/// <summary>
	/// While any frame is selected and shows an item, the colliders of all unselected frames with
	/// visible items are disabled, leaving only the selected item tappable.
	/// </summary>
	void ItemGetCheck()
	{
		for(int i = 0; i < ItemUseFocus.Length; i++){

			if(ItemUseFocus[i].GetCurrentSpriteDef().name == "item_box_on" && UseItemSprite[i].renderer.enabled == true){
			
				for(int j = 0; j < ItemUseFocus.Length; j++){
	
					if(ItemUseFocus[j].GetCurrentSpriteDef().name == "item_box_off" && UseItemSprite[j].renderer.enabled == true){
		
						UseItemSprite[j].collider.enabled = false ;
		
		 	 		}
		
				}
			
			}
		
		}

	}
	
	/// <summary>
	/// Opens a close-up only when none is open. It swaps the banner ads, shows the close button,
	/// hides the arrows and the stage name, and moves the matching gimmick to Bg1's x and y while
	/// keeping its own z.
	/// </summary>
	public void UpScreen(string UpScreenName)
	{
		if(UpScreenNameString == string.Empty)
		{
			SoundManager.Instance.PlaySE("アイテムアップ");
			
			AM.AdShowBanner2();
			AM.AdHideBanner();
			
			UpscreenCloseBtn.SetActive(true);
			UpscreenCloseBtn.collider.enabled = true ;
			
			
			UpScreenNameString = UpScreenName;
			// Stored separately so the close-button tap in Update can pass it back to
			// BackBtnOnMouseDown.
			BackBtnStr = UpScreenName;
			
			Btn[0].SetActive(false);
			Btn[1].SetActive(false);
			
			ScaleUpStat(false);
			StageNameSprite.renderer.enabled = false ;
			
			for(int i = 0; i < stage_gimmic_obj.Length; i++){
			
				if(UpScreenName == stage_gimmic_obj[i].name){
				
					stage_gimmic_obj[i].transform.position = new Vector3(StagePos[0].x, StagePos[0].y, gimmic_pos[i].z);
					break;
				
				}
			
			}
		}
	}
	
	/// <summary>
	/// Reverses UpScreen. Clearing UpScreenNameString allows the next close-up. The arrows are
	/// reactivated with their colliders enabled, and the named gimmick returns to the position
	/// recorded in Awake.
	/// </summary>
	public void BackBtnOnMouseDown(string BackBtnName)
	{
		SoundManager.Instance.PlaySE("閉じる（TAP）ボタン");
		
		AM.AdShowBanner();
		AM.AdHideBanner2();
		UpScreenNameString = string.Empty ;
		
		// Calls CharaFaceOff on CharacterManager every time a close-up is closed.
		CM.CharaFaceOff();

		
		Btn[0].collider.enabled = false ;
		Btn[1].collider.enabled = false ;
		ScaleUpStat(true);
		
		UpscreenCloseBtn.SetActive(false);
		
		Btn[0].SetActive(true);
		Btn[1].SetActive(true);
		
		Btn[0].collider.enabled = true ;
		Btn[1].collider.enabled = true ;
		
		StageNameSprite.renderer.enabled = true ;
		
		for(int i = 0; i < stage_gimmic_obj.Length; i++){
		
			if(BackBtnName == stage_gimmic_obj[i].name){
				stage_gimmic_obj[i].transform.position = gimmic_pos[i];
				break;
			}
		
		}
	}

	/// <summary>
	/// Shows the menu and its close button and swaps the icon ads. MenuOff reverses each step.
	/// </summary>
	private void MenuOn()
	{
		AM.AdShowIcon();
		AM.AdHideIcon2();
		Menu.SetActive(true);
		SoundManager.Instance.PlaySE("メニューボタン音");
		BtnClose.SetActive(true);
	}
	private void MenuOff()
	{
		AM.AdHideIcon();
		AM.AdShowIcon2();
		Menu.SetActive(false);
		SoundManager.Instance.PlaySE("メニューボタン音");
		BtnClose.SetActive(false);
	}
	/// <summary>
	/// Called once via Invoke from Start, leaving the menu, its close button and the close-up
	/// button hidden until their handlers activate them.
	/// </summary>
	private void ActiveFalse()
	{
		Menu.SetActive(false);
		UpscreenCloseBtn.SetActive(false);
		BtnClose.SetActive(false);
	}

}
