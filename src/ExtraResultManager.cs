/*
 * Shows an extra result scene. On start it plays the ending music and, after 0.3 seconds, posts
 * the saved hash, score and os values with clear stage 31 to a server. Each tap on "BtnNext"
 * advances SerifuCnt and sets the dialogue sprite to "extra_result_serihu_" plus the count. At
 * fixed counts it also changes the characters. Count 8 hides the dialogue, then fades in the logo
 * and two end lines. After that it shows buttons 1 to 6. The fades run as separate coroutines on
 * this component, so the dialogue step keeps its own timing with WaitForSeconds.
 */
using UnityEngine;
using System.Collections;

public class ExtraResultManager : MonoBehaviour {

	public bool alreadyDisplayed = false;
	InstallCheckPlugin ic;
	private string url;
	public tk2dSprite GFBgSprite;


	private bool GFflg = false;	//GF
	public GameObject AdWebViewBottom;
	public GameObject AdWebViewHeadBaner;
	public GameObject ReviewPopUpObj;
	public GameObject EscapeWall;
	
	public tk2dSprite SerifuSprite;
	/// <summary>
	/// Needs at least seven entries. Index 0 is hidden at count 8, and indices 1 to 6 are shown
	/// after the end lines appear.
	/// </summary>
	public GameObject[] BtnObj;

	public GameObject UrashimaBodyObj;
	public GameObject OtohimeBodyObj;
	public tk2dSprite UrashimaFaceSprite;
	public tk2dSprite OtohimeFaceSprite;
	public GameObject ExclamationMarkObj;

	public GameObject FrameObj;
	public GameObject LastSerifuObj;
	public tk2dSprite LogoSprite;
	/// <summary>
	/// Two lines, both faded in together with LogoSprite at count 8.
	/// </summary>
	public tk2dSprite[] EndSerifu;

	/// <summary>
	/// Starts at 1, so the first tap shows "extra_result_serihu_2".
	/// </summary>
	int SerifuCnt = 1;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(this.boot());
		
		Singleton<SoundManager>.Instance.PlayBGM("エンディングBGM",true);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit))
				{
					if(hit.transform.name == "BtnNext")
					{
						StartCoroutine(SerifuChange());
					}
				}
			}
		}
	}

	
	/// <summary>
	/// The sprite name is built before any branch, so every tap sets "extra_result_serihu_" plus
	/// the new count. This includes count 7, where the sprite's renderer is then switched off.
	/// </summary>
	IEnumerator SerifuChange(){
		SerifuCnt++;//セリフが切り替わったら
		Singleton<SoundManager>.Instance.PlaySE("セリフ切り替えの音");
		SerifuSprite.SetSprite("extra_result_serihu_"+SerifuCnt);
		if(SerifuCnt == 2){
			UrashimaBodyObj.SetActive(true);//浦島太郎 Appear
			UrashimaFaceSprite.SetSprite("urasima_normal");
			ExclamationMarkObj.renderer.enabled = true;
			OtohimeFaceSprite.SetSprite("otohime_komaru");
		}
		if(SerifuCnt == 3){
			ExclamationMarkObj.renderer.enabled = false;
			UrashimaFaceSprite.SetSprite("urasima_komaru");
		}
		if(SerifuCnt == 6){
			UrashimaFaceSprite.SetSprite("urasima_smile");
		}
		
		if(SerifuCnt == 7){
			FrameObj.SetActive(false);
			LastSerifuObj.SetActive(true);
			
			// From this step on, the dialogue sprite is hidden by its renderer while LastSerifuObj
			// carries the text.
			SerifuSprite.renderer.enabled = false;
		}
		if(SerifuCnt == 8){
			BtnObj[0].SetActive(false);
			LastSerifuObj.SetActive(false);
			// Lifts the dialogue sprite to y = 250 before it is faded out.
			SerifuSprite.transform.localPosition = new Vector3(SerifuSprite.transform.localPosition.x,250,SerifuSprite.transform.localPosition.z);
			
			yield return new WaitForSeconds (0.5f);
			// Once alpha reaches zero, the callback moves the sprite to (-100, 100) while it is
			// still invisible.
			StartCoroutine(this.GoAlpha0 (SerifuSprite,1f,  ()=>{
				SerifuSprite.transform.localPosition = new Vector3(-100,100,SerifuSprite.transform.localPosition.z);
			}));
			
			yield return new WaitForSeconds (2.0f);
			SerifuSprite.SetSprite("result_serihu_7");
			StartCoroutine(this.GoAlpha255 (LogoSprite,1f,  ()=>{
			}));
			StartCoroutine(this.GoAlpha255 (EndSerifu[0],1f,  ()=>{
			}));
			StartCoroutine(this.GoAlpha255 (EndSerifu[1],1f,  ()=>{
			}));

			yield return new WaitForSeconds (2.0f);
			// Starts at 1, so BtnObj[0], hidden above, stays hidden.
			for(int i=1;i<7;i++){
				BtnObj[i].SetActive(true);
			}

		}
		yield return new WaitForSeconds (1.0f);
		
	}

	/// <summary>
	/// Waits 0.3 seconds, then starts logToServer as its own coroutine, so boot ends without
	/// waiting for the request.
	/// </summary>
	public IEnumerator boot(){
		yield return new WaitForSeconds (0.3f);
		//送信
		StartCoroutine(this.logToServer());
		
		yield return 0;
	}
	
	/// <summary>
	/// Unset PlayerPrefs keys are sent as 0, which is GetInt's default. The clear stage is fixed at
	/// 31. The coroutine waits for the response but never reads it.
	/// </summary>
	private IEnumerator logToServer()
	{
		WWWForm form = new WWWForm();
		form.AddField("myHash", PlayerPrefs.GetInt("myHash"));
		form.AddField("MyScore", PlayerPrefs.GetInt("MyScore"));
		form.AddField("os", PlayerPrefs.GetInt("os"));
		form.AddField("clearstage", 31);
		
		WWW www = new WWW("http://game-server.example/urashima/clear_update.php", form);
		yield return www;
		
	}

	/// <summary>
	/// Same fade as in the other scenes: with sec = 1, alpha falls from 1 to 0 over about 2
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
	/// Rising fade; alpha is aTime/sec, about 2 seconds for sec = 1.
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
