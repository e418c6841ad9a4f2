/*
 * Shows and hides a character display made of one group object, a body and a face sprite for each
 * of two characters, a speech background, a speech text sprite and a tap-wait indicator. Awake
 * looks all of them up by scene object name, then hides the bodies, the tap indicator and the
 * whole group, so nothing appears until another component calls the On methods. The Change methods
 * swap a face or speech sprite by name, but only for names listed in their switch; any other name
 * is logged and the sprite keeps its previous image. The On and Off methods only set active states
 * and can be called in any order.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour {

	//キャラクタ表示に使う必要なもの。

	//キャラクタ全体を表すオブジェクト。
	public GameObject CharacterObj;
	//海人の顔を決めるために必要な要素。体。
	public tk2dSprite UrashimaBodySprite;
	//海人の顔。
	public tk2dSprite UrashimaFaceSprite;
	//オトヒメの顔を決めるために必要な要素。体。
	public tk2dSprite MermaidBodySprite;
	//オトヒメの顔。
	public tk2dSprite MermaidFaceSprite;
	//会話用背景。
	public GameObject SerifujBgObj;
	//会話テキスト。
	public tk2dSprite CharaSerifuSprite;
	//会話。タップ待ち表示（入れ忘れ防止）
	public GameObject SerifuTapBtnObj;

	/// <summary>
	/// Each public field is overwritten here from GameObject.Find, so references set in the
	/// Inspector are replaced. Find only returns active objects, so every named object must be
	/// active in the loaded scene when Awake runs; a missing one leaves null, and the GetComponent
	/// or SetActive call on it throws NullReferenceException. Doing this in Awake means the
	/// references are ready before other components' Start methods call the methods below.
	/// </summary>
	void Awake () {
		/*
		キャラクタ部分を入れる
		*/
		CharacterObj = GameObject.Find ("Character");

		/*
		海人を入れる。
			体、顔と決める。
		*/
		UrashimaBodySprite = GameObject.Find ("Urashima").GetComponent<tk2dSprite> ();
		// Only the two body sprites are deactivated at the end of Awake; the face sprites keep
		// whatever active state the scene gives them.
		UrashimaFaceSprite = GameObject.Find ("UrashimaFace").GetComponent<tk2dSprite> ();
		/*
		オトヒメを入れる。
			体、顔と決める。
		*/
		MermaidBodySprite = GameObject.Find ("Mermaid").GetComponent<tk2dSprite> ();
		MermaidFaceSprite = GameObject.Find ("MermaidFace").GetComponent<tk2dSprite> ();
		/*
		セリフを入れる。
			会話文章、会話の背景、タップ待ち表示と決める。
		*/
		CharaSerifuSprite = GameObject.Find ("Serifu").GetComponent<tk2dSprite> ();
		// The tap indicator and the speech background are kept as GameObjects because they are
		// only toggled or flipped, never given a new sprite.
		SerifuTapBtnObj = GameObject.Find ("btn_serifutap");
		SerifujBgObj = GameObject.Find ("CharacterCommentBg");

		/*
		使わないキャラクタは非表示。
		*/
		UrashimaBodySprite.gameObject.SetActive (false);
		// All lookups come before these SetActive(false) calls, since Find cannot locate an object
		// once it is inactive.
		MermaidBodySprite.gameObject.SetActive (false);
		SerifuTapBtnObj.SetActive (false);
		// The group is hidden last and stays hidden until CharaFaceOn is called.
		CharacterObj.SetActive (false);
	}

	/*
	顔だけとかでのオンオフ切り替え。
	Bodyオン。
	Bodyオフ。
	*/
	public void CharaFaceOn(){
		// Only reactivates the group; a body hidden by Awake or CharaFaceOff stays hidden, so
		// showing a body takes a separate call to UrashimaBodyOn or MermaidBodyOn.
		CharacterObj.SetActive (true);
	}
	/// <summary>
	/// Turning both bodies off as well as the group means the next CharaFaceOn starts with no body
	/// shown, whichever character was displayed before.
	/// </summary>
	public void CharaFaceOff() {
		UrashimaBodySprite.gameObject.SetActive (false);
		MermaidBodySprite.gameObject.SetActive (false);
		CharacterObj.SetActive (false);
	}
	/// <summary>
	/// The tap indicator is toggled on its own and is not touched by CharaFaceOn or CharaFaceOff.
	/// </summary>
	public void SerifuTapBtnOn(){
		SerifuTapBtnObj.SetActive (true);
	}
	public void SerifuTapBtnOff(){
		SerifuTapBtnObj.SetActive (false);
	}
	/// <summary>
	/// Neither body method turns the other body off, so calling both leaves both bodies active at
	/// once.
	/// </summary>
	public void UrashimaBodyOn(){
		UrashimaBodySprite.gameObject.SetActive (true);
	}
	public void MermaidBodyOn(){
		MermaidBodySprite.gameObject.SetActive (true);
	}
	/*
	discription:
		主要部分ここから。
	*/
	
	//会話背景の向きを変える
	public void SerifuBgLeft(){
		// Scale (1,1,1) is the unflipped background; the whole localScale is replaced, so any
		// other scale set on this object is reset to 1.
		SerifujBgObj.transform.localScale  = new Vector3 (1, 1, 1);
	}
	public void SerifuBgRight(){
		// A negative x scale mirrors the background horizontally, and any children of the
		// background are mirrored with it; y and z stay 1.
		SerifujBgObj.transform.localScale  = new Vector3 (-1, 1, 1);
	}
	//海人の顔を変える。
	public void UrashimaFaceChange(string FaceName){
		// Every case passes the same string it matched to SetSprite, so the switch acts only as a
		// list of accepted names. For example, "urasima_smile" changes the face, while
		// "Urasima_smile" falls to default because string switch matching is exact and
		// case-sensitive; null also falls to default. To add a face, add its name as another case
		// label.
		switch(FaceName){
			case "urasima_normal":
				UrashimaFaceSprite.SetSprite (FaceName);
				break;
			case "urasima_smile":
				UrashimaFaceSprite.SetSprite(FaceName);
				break;
			case "urasima_komaru":
				UrashimaFaceSprite.SetSprite(FaceName);
				break;
			case "urasima_surprise":
				UrashimaFaceSprite.SetSprite(FaceName);
				break;
			case "urasima_okoru":
				UrashimaFaceSprite.SetSprite(FaceName);
				break;
			default:
				// Only a log entry is written; no exception is thrown and the caller gets no
				// result, so a rejected name is visible only in the console.
				Debug.Log ("NoSprite:" + FaceName );
				break;
		}
	}
	//オトヒメの表情を変える。
	public void MermaidFaceChange(string FaceName){
		// Uses the same filter as UrashimaFaceChange, but with three accepted names; names such as
		// "mermaid_surprise" or "mermaid_okoru" are not listed and go to the default log.
		switch(FaceName){
			case "mermaid_normal":
				MermaidFaceSprite.SetSprite(FaceName);
				break;
			case "mermaid_smile":
				MermaidFaceSprite.SetSprite(FaceName);
				break;
			case "mermaid_komaru":
				MermaidFaceSprite.SetSprite(FaceName);
				break;
			default:
				Debug.Log ("NoSprite:" + FaceName );
				break;
		}
	}
	/*
	キャラのセリフを変える。
	*/
	public void CharaSerifuChange(string SpriteName){
		// Applies the same filter pattern as the face methods to the speech text sprite. An
		// accepted name such as "st3_start_2" is passed to SetSprite, and any other name is logged
		// while the previously shown line stays on screen. Matching is on the whole string, so
		// "st19_start_1" and "st19_start_10" are separate cases and no prefix matching happens. A
		// name that already appears as a case cannot be added a second time, since duplicate case
		// labels do not compile.
		switch(SpriteName){
		// Each numbered start line for a stage is its own case, so adding a fourth stage 1 line
		// needs its own "st1_start_4" case.
		case "st1_start_1":
			CharaSerifuSprite.SetSprite (SpriteName);
			break;
		case "st1_start_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st1_start_3":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st1_octopus_tap_1":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st1_octopus_tap_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st2_start_1":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st2_start_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		// These names carry no stage number, so the same case accepts them from whichever stage
		// calls.
		case "st_memo":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st_tenkey_clear":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st_tenkey_notclear":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st_tenkey_tap":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st3_turtle_tap":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st3_start_1":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st3_start_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st3_start_3":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st3_start_4":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st4_fish_itaban_tap":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st4_start_1":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st4_start_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st4_start_3":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st5_start_1":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st5_start_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st5_start_3":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st5_start_4":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st5_start_5":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st6_start_1":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st6_start_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st6_start_3":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st6_start_4":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st7_start_1":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st7_start_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st7_start_3":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st7_start_4":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st8_start_1":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st8_start_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st8_start_3":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st8_start_4":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st8_start_5":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st9_start_1":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st9_start_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st9_start_3":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st10_start_1":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st10_start_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st10_start_3":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st10_start_4":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st10_start_5":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st11_start_1":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st11_start_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st12_start_1":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st12_start_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st12_start_3":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st12_start_4":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st13_start_1":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st13_start_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st13_start_3":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st14_curse_box_tap":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st14_koshimino_tap":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st14_start_1":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st14_start_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st14_start_3":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st15_start_1":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st15_start_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st15_start_3":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st15_start_4":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st16_key_tap":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st16_start_1":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st16_start_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st16_start_3":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st16_start_4":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st16_start_5":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st17_start_1":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st17_start_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st17_start_3":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st17_octopus_left_tap":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st17_octopus_right_tap":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st17_ankou_tap":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st18_start_1":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st18_start_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st18_start_3":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st18_start_4":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st19_start_1":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st19_start_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st19_start_3":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st19_start_4":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st19_start_5":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st19_start_6":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st19_start_7":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st19_start_8":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st19_start_9":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st19_start_10":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st19_start_11":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st20_otohime_boy_tap":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st20_start_1":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st20_start_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st20_start_3":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st20_start_4":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st20_start_5":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st20_start_6":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st20_start_7":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st20_start_8":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st20_tamatebako_get":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st20_tamatebako_tenkey_tap":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st20_zizii_tap":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		// Result lines are accepted only as result_serihu_1 to result_serihu_7; an eighth needs a
		// new case.
		case "result_serihu_1":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "result_serihu_2":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "result_serihu_3":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "result_serihu_4":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "result_serihu_5":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "result_serihu_6":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "result_serihu_7":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		// The st_o_ names are distinct strings from the st_ names above, so "st_memo" and
		// "st_o_memo" select different sprites.
		case "st_o_memo":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st_o_tenkey_clear":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st_o_tenkey_notclear":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st_o_tenkey_tap":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		// After st20, only st26 and st28 names appear, so names for any other stage number go to
		// default.
		case "st26_turtle_tap":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st28_fish_leftdown_tap":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st28_fish_leftup_tap":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st28_fish_mannaka_tap":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st28_fish_rightdown_tap":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		case "st28_fish_rightup_tap":
			CharaSerifuSprite.SetSprite(SpriteName);
			break;
		// The full rejected name is written after "NoSprite:", which is how a missing case shows
		// up.
		default:
				Debug.Log ("NoSprite:" + SpriteName );
				break;
		}
	}
}
