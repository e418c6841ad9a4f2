/*
 * Runs a room with three parts: a shake puzzle, a four-cushion puzzle and a key-locked door.
 * Update reads the device accelerometer while the upper screen named SunayamaSS is open, and after
 * ten alternating tilts it fades in the hidden number sprite once. ZabutonAction cycles each
 * cushion through five stacked layers. When the four counters reach 5, 2, 4, 1, it disables the
 * cushions and reveals Item1Obj. UseItem and ItemUseFlgOff set and clear KeyUseFlg, which DoorOpen
 * needs before it opens the door and consumes the key.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt12 : MonoBehaviour {

	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;
	
	public GameObject DoorObj;
	public GameObject UpscreenCloseBtnObj;

	private bool MermaidUseFlg = false;
	/// <summary>
	/// True while the st1_key item is selected; DoorOpen acts only when it is true.
	/// </summary>
	private bool KeyUseFlg = false;
	
	public GameObject Item1Obj;

	/// <summary>
	/// Hidden number revealed by the shake puzzle through GoAlpha255.
	/// </summary>
	public tk2dSprite SunayamaNumSprite;

	/// <summary>
	/// NumFlg stops shake tracking once the number is shown; ShakeFlg records which side the last
	/// counted tilt was on; ShakeCnt counts the counted tilts.
	/// </summary>
	private bool NumFlg = false;
	private bool ShakeFlg = false;
	private int ShakeCnt = 0;

	/// <summary>
	/// ZabutonBaseObj holds the tappable cushions; Z1Obj to Z4Obj each need five layer objects, one
	/// per counter value.
	/// </summary>
	public GameObject[] ZabutonBaseObj;
	public GameObject[] Z1Obj;
	public GameObject[] Z2Obj;
	public GameObject[] Z3Obj;
	public GameObject[] Z4Obj;



	
	//============================================
	//　スタート関数
	//============================================
	private int TalkCnt = 1;

	void Start(){

		BM.UpScreen("SerifuUp");
		CM.CharaFaceOn();
		CM.UrashimaBodyOn();
		CM.MermaidBodyOn();
		CM.SerifuTapBtnOn();
		CM.CharaSerifuChange("st12_start_1");
		CM.UrashimaFaceChange("urasima_normal");
		CM.MermaidFaceChange("mermaid_normal");
	}

	void Update(){
		if(BM.UpScreenNameString == "SunayamaSS" && !NumFlg){
			float sx = Input.acceleration.x;
			
			// A tilt counts only when it passes 0.4 on the side opposite the last counted one.
			// Readings between -0.4 and 0.4 are ignored, and tilting the same way twice adds
			// nothing. Right, left, right and so on reaches 10 after five full back-and-forth
			// shakes.
			if(sx > 0.4f && ShakeFlg == false){
				ShakeCnt++;
				ShakeFlg = true;
			}else if(sx < -0.4f && ShakeFlg == true){
				ShakeCnt++;
				ShakeFlg = false;
			}
			
			// Equality is enough because NumFlg is set in the same frame, which stops all further
			// counting; the fade runs with an empty callback.
			if(ShakeCnt == 10){
				Singleton<SoundManager>.Instance.PlaySE("正解");
				StartCoroutine(GoAlpha255(SunayamaNumSprite,1.0f,()=>{

				}));
				NumFlg = true;
			}

			Debug.Log(sx);
		}
	}
	
	//==============================================
	//　使用するアイテムを選択
	//==============================================
	void UseItem(string SpriteName){
		//================================================
		//　８バージョン
		//================================================
		//　ドアを開けるアイテム
		if(SpriteName == "st1_key"){
			// Each use of the key item flips its selection on or off; other item names are
			// ignored.
			if(!KeyUseFlg)
				KeyUseFlg = true;
			else if(KeyUseFlg)
				KeyUseFlg = false;
		}
	}
	//==============================================
	//　ピックできるギミックを選択
	//==============================================
	void GimmicAction(string GimmicName){
		//　セリフ送りボタン
		if(GimmicName == "btn_serifutap"){
			TalkChange();//　上のボタンを非表示にする
		}
		//　人魚のニセタマテバコをタッチ
		if(GimmicName == "MermaidBtn"){
			if(!MermaidUseFlg)
				MermaidUseFlg = true;
			else if(MermaidUseFlg)
				MermaidUseFlg = false;
		}
		//　ドアをタップ
		if(GimmicName == "Door"){
			DoorOpen();
		}

		// Cushion names map to indices 0 to 3 in ZabutonCnt and in Z1Obj to Z4Obj.
		if(GimmicName == "Zabuton1"){
			ZabutonAction(0);
		}
		if(GimmicName == "Zabuton2"){
			ZabutonAction(1);
		}
		if(GimmicName == "Zabuton3"){
			ZabutonAction(2);
		}
		if(GimmicName == "Zabuton4"){
			ZabutonAction(3);
		}
	}
	/// <summary>
	/// Current layer count per cushion, always 1 to 5. From these starting values, index 0 needs
	/// four taps to reach 5 and index 1 needs four taps to reach 2 (3, 4, 5, 1, 2). Index 2 needs
	/// two taps to reach 4, and index 3 needs two taps to reach 1 (4, 5, 1).
	/// </summary>
	int[] ZabutonCnt = {1,3,2,4};
	void ZabutonAction(int Num){
		if(Num == 0){
			// The count rises and wraps from 6 back to 1. At 1 only the first layer renders and
			// the other four are hidden; at 2 to 5 one more layer is switched on while earlier
			// ones stay on, so the layers stack.
			ZabutonCnt[Num]++;
			Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");
			if(ZabutonCnt[Num] == 6){ZabutonCnt[Num] = 1;}
			if(ZabutonCnt[Num] == 1){Z1Obj[0].renderer.enabled = true;Z1Obj[1].renderer.enabled = false;Z1Obj[2].renderer.enabled = false;Z1Obj[3].renderer.enabled = false;Z1Obj[4].renderer.enabled = false;}
			if(ZabutonCnt[Num] == 2){Z1Obj[1].renderer.enabled = true;}
			if(ZabutonCnt[Num] == 3){Z1Obj[2].renderer.enabled = true;}
			if(ZabutonCnt[Num] == 4){Z1Obj[3].renderer.enabled = true;}
			if(ZabutonCnt[Num] == 5){Z1Obj[4].renderer.enabled = true;}
		}
		if(Num == 1){
			ZabutonCnt[Num]++;
			Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");
			if(ZabutonCnt[Num] == 6){ZabutonCnt[Num] = 1;}
			if(ZabutonCnt[Num] == 1){Z2Obj[0].renderer.enabled = true;Z2Obj[1].renderer.enabled = false;Z2Obj[2].renderer.enabled = false;Z2Obj[3].renderer.enabled = false;Z2Obj[4].renderer.enabled = false;}
			if(ZabutonCnt[Num] == 2){Z2Obj[1].renderer.enabled = true;}
			if(ZabutonCnt[Num] == 3){Z2Obj[2].renderer.enabled = true;}
			if(ZabutonCnt[Num] == 4){Z2Obj[3].renderer.enabled = true;}
			if(ZabutonCnt[Num] == 5){Z2Obj[4].renderer.enabled = true;}
		}
		if(Num == 2){
			ZabutonCnt[Num]++;
			Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");
			if(ZabutonCnt[Num] == 6){ZabutonCnt[Num] = 1;}
			if(ZabutonCnt[Num] == 1){Z3Obj[0].renderer.enabled = true;Z3Obj[1].renderer.enabled = false;Z3Obj[2].renderer.enabled = false;Z3Obj[3].renderer.enabled = false;Z3Obj[4].renderer.enabled = false;}
			if(ZabutonCnt[Num] == 2){Z3Obj[1].renderer.enabled = true;}
			if(ZabutonCnt[Num] == 3){Z3Obj[2].renderer.enabled = true;}
			if(ZabutonCnt[Num] == 4){Z3Obj[3].renderer.enabled = true;}
			if(ZabutonCnt[Num] == 5){Z3Obj[4].renderer.enabled = true;}
		}
		if(Num == 3){
			ZabutonCnt[Num]++;
			Singleton<SoundManager>.Instance.PlaySE("テンキー切り替え");
			if(ZabutonCnt[Num] == 6){ZabutonCnt[Num] = 1;}
			if(ZabutonCnt[Num] == 1){Z4Obj[0].renderer.enabled = true;Z4Obj[1].renderer.enabled = false;Z4Obj[2].renderer.enabled = false;Z4Obj[3].renderer.enabled = false;Z4Obj[4].renderer.enabled = false;}
			if(ZabutonCnt[Num] == 2){Z4Obj[1].renderer.enabled = true;}
			if(ZabutonCnt[Num] == 3){Z4Obj[2].renderer.enabled = true;}
			if(ZabutonCnt[Num] == 4){Z4Obj[3].renderer.enabled = true;}
			if(ZabutonCnt[Num] == 5){Z4Obj[4].renderer.enabled = true;}
		}

		// Checked after every cushion tap; all four counters must match at once.
		if(ZabutonCnt[0] == 5 && ZabutonCnt[1] == 2 && ZabutonCnt[2] == 4 && ZabutonCnt[3] == 1){
			//　あっていたら
			//　スプライトの表示
			Singleton<SoundManager>.Instance.PlaySE("正解");
			for(int i = 0;i < ZabutonBaseObj.Length;i++){
				// The cushion colliders are turned off, the same way the keypad stops presses, and
				// the item object is activated.
				ZabutonBaseObj[i].collider.enabled = false;
			}
			Item1Obj.SetActive(true);
		}
	}
	//=================================================
	//　ドア開閉処理
	//=================================================
	void DoorOpen(){
		// Opening consumes the key: Flg with true is sent before DoorMove, then the selection flag
		// is cleared and the item view disables st1_key.
		if(KeyUseFlg == true){
			DoorObj.SendMessage("Flg",true);
			DoorObj.SendMessage("DoorMove");

			KeyUseFlg = false;
			IM.UseItemViewDisable("st1_key");
		}
	}
	//=================================================
	//　セリフ送り処理
	//=================================================
	void OctpusSerifuAction(){
		CM.CharaFaceOff();
	}


	//=================================================
	//　セリフ送り処理
	//=================================================
	void TalkChange(){	
		// Steps 2 and 3 swap the speech bubble's side; step 4 hides the tap button and shows the
		// close button, and later taps only play the sound.
		TalkCnt++;
		Singleton<SoundManager>.Instance.PlaySE("セリフ切り替えの音");
		//===============================================
		//　戦国バージョン
		//===============================================
		if(TalkCnt == 2){
			CM.CharaSerifuChange("st12_start_" + TalkCnt);
			CM.SerifuBgRight();
		}
		if(TalkCnt == 3){
			CM.CharaSerifuChange("st12_start_" + TalkCnt);
			CM.SerifuBgLeft();
		}
		if(TalkCnt == 4){
			CM.CharaSerifuChange("st12_start_" + TalkCnt);
			CM.SerifuTapBtnOff();
			UpscreenCloseBtnObj.SetActive(true);
		}
	}
	//============================================
	//　アイテム仕様解除
	//============================================
	public void ItemUseFlgOff(string SpriteName){
		//======================================
		//　８バージョン
		//======================================
		if(SpriteName == "st1_key"){
			// Clears the key selection from outside, for the st1_key item only.
			KeyUseFlg = false;
		}
	}
	
    /// 目的のspriteのalpha値を0まで下げて、終わった時にコールバックを呼ぶ
    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec ,System.Action cb )
    {
        // Alpha falls from 1 toward 0 as aTime grows. aTime gains half of each frame's delta, so
        // the fade takes about twice sec, about 2 seconds for sec 1. The callback runs after the
        // loop.
        float aTime = 0f;
        
        while ( aTime < sec )
        {
            aTime += Time.deltaTime/2.0f;
            sprite.color = new Color( sprite.color.r, sprite.color.g,sprite.color.b, 1f - aTime/sec);
            yield return 0;
        }
        
        if( cb!=null ){// コールバックがあれば呼ぶ
            cb();
        }
        yield return 0;
    }
    /// 目的のspriteのalpha値を255まで上げる
    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec ,System.Action cb )
    {
        // Works like GoAlpha0 in reverse: alpha is aTime/sec on Unity's 0 to 1 scale, rising over
        // about twice sec seconds while the colour channels are kept.
        float aTime=0f;
        
        while ( aTime < sec )
        {
            aTime+= Time.deltaTime/2.0f;
            sprite.color=new Color( sprite.color.r, sprite.color.g,sprite.color.b ,aTime/sec);
            yield return 0;
        }
        
        if ( cb!=null ) cb();
        yield return 0;
    }	
}
