/*
 * Plays the title music and steps through the opening story, one tap at a time on the object named
 * "BtnNext". Each tap plays a line-change sound and advances BtnCnt. For counts 2 to 7 it sets the
 * dialogue sprite to "op_serihu_" plus the count and swaps characters, faces or backgrounds. Count
 * 8 disables the button's collider, stops the music and loads scene "st1".
 */
using UnityEngine;
using System.Collections;

public class Opening : MonoBehaviour {
	
	public GameObject NextBtn;
	public tk2dSprite BgSprite;
	public tk2dSprite SerifuSprite;
	public tk2dSprite UrashimaFaceSprite;
	public GameObject ChildObj;
	public GameObject TurtleObj;
	public GameObject MermaidObj;
	public GameObject OtohimeObj;
	public GameObject BikkuriObj;
	/// <summary>
	/// Starts at 1, so the first tap gives 2 and shows "op_serihu_2".
	/// </summary>
	int BtnCnt = 1;
	
	// Use this for initialization
	void Start () {
		Singleton<SoundManager>.Instance.PlayBGM("タイトルBGM",true);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0){//タップしたら
			if(Input.GetTouch(0).phase == TouchPhase.Began){//タップ開始
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit))//タップ状態の時
				{
					if(hit.transform.name == "BtnNext")
					{
						OpeningAction();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Each count hides the object shown at the count before and reveals the next one. For example,
	/// count 3 hides ChildObj from count 2 and shows TurtleObj.
	/// </summary>
	void OpeningAction(){
		BtnCnt++;
		Singleton<SoundManager>.Instance.PlaySE("セリフ切り替えの音");
		if(BtnCnt == 2){
			UrashimaFaceSprite.SetSprite("urasima_okoru");
			ChildObj.SetActive(true);
			SerifuSprite.SetSprite("op_serihu_"+BtnCnt);
		}
		if(BtnCnt == 3){
			ChildObj.SetActive(false);
			TurtleObj.SetActive(true);
			UrashimaFaceSprite.SetSprite("urasima_normal");
			SerifuSprite.SetSprite("op_serihu_"+BtnCnt);
		}
		if(BtnCnt == 4){
			TurtleObj.SetActive(false);
			OtohimeObj.SetActive(true);
			BgSprite.SetSprite ("op_bg_utage");
			UrashimaFaceSprite.SetSprite ("urasima_surprise");
			SerifuSprite.SetSprite("op_serihu_"+BtnCnt);
		}
		if(BtnCnt == 5){
			OtohimeObj.SetActive(false);
			BikkuriObj.SetActive (true);
			BgSprite.SetSprite ("op_bg_tobira");
			SerifuSprite.SetSprite("op_serihu_"+BtnCnt);	
		}
		if(BtnCnt == 6){
			BikkuriObj.SetActive (false);
			MermaidObj.SetActive (true);
			UrashimaFaceSprite.SetSprite ("urasima_komaru");
			SerifuSprite.SetSprite("op_serihu_"+BtnCnt);	
		}
		if(BtnCnt == 7){
			UrashimaFaceSprite.SetSprite ("urasima_smile");
			SerifuSprite.SetSprite("op_serihu_"+BtnCnt);
		}
		if(BtnCnt == 8){
			// With the collider off, the raycast in Update can no longer hit the button, so no
			// further counts run while the scene loads.
			NextBtn.collider.enabled = false;
			Singleton<SoundManager>.Instance.StopBGM();
			Application.LoadLevel("st1");
		}
		
		

	}
	
	/// <summary>
	/// aTime grows by half the frame time, so with sec = 1 the alpha falls from 1 to 0 over about 2
	/// seconds.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite,float sec,System.Action cb){
		float aTime = 0;
		while(aTime < sec)
		{
			aTime +=  Time.deltaTime/2;
			sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,sec-aTime);
			yield return 0;
		}
		if(cb !=null)
			cb();
		yield return 0;
	}
	
	/// <summary>
	/// Rising fade; alpha is aTime/sec over the same half-speed clock.
	/// </summary>
	public IEnumerator GoAlpha255(tk2dSprite sprite,float sec,System.Action cb){
		float aTime = 0;
		while(aTime < sec)
		{
			aTime +=  Time.deltaTime/2;
			sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b, aTime/sec );
			yield return 0;
		}
		if(cb !=null)
			cb();
		yield return 0;
	}
}
