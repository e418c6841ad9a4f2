using UnityEngine;
using System.Collections;

public class ResultManager : MonoBehaviour {
	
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
	/// Needs at least seven entries. Indices 0 to 5 are the end buttons, and index 6 is hidden at
	/// result count 6 and shown by Extra.
	/// </summary>
	public GameObject[] BtnObj;
	public tk2dSprite UrashimaFaceSprite;
	public tk2dSprite OtohimeFaceSprite;
	public tk2dSprite RyuuguujyouSprite;
	
	public GameObject FrameObj;
	public tk2dSprite LogoSprite;
	
	/// <summary>
	/// Starts at 1, so the first result tap shows "result_serihu_2".
	/// </summary>
	int SerifuCnt = 1;
	/// <summary>
	/// Faded in one per tap at extra counts 1 to 4.
	/// </summary>
	public tk2dSprite[] ExtraSerifuSprite = new tk2dSprite[4];
	/// <summary>
	/// False by default, so taps start in the result phase.
	/// </summary>
	bool ExtraFlg ;
	public GameObject OtohimeObj;
	// Use this for initialization
	void Start () {
		StartCoroutine(this.boot());
		
		
		Singleton<SoundManager>.Instance.PlayBGM("タイトルBGM",true);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit))
				{
					if(hit.transform.name == "BtnNext"){
						StartCoroutine(SerifuChange());
					}
					if(hit.transform.name == "btn_extra"){
						Extra();
					}
				}
			}
		}
	}

	/// <summary>
	/// Hides the six end buttons and the RyuuguujyouSprite, logo and dialogue renderers, then shows
	/// BtnObj[6].
	/// </summary>
	void Extra(){
		Singleton<SoundManager>.Instance.PlaySE("タイトル・リザルトでのボタン");
		for(int i = 0;i<6;i++){
			BtnObj[i].SetActive(false);
		}
		BtnObj[6].SetActive(true);
		RyuuguujyouSprite.renderer.enabled = false;
		LogoSprite.renderer.enabled = false;
		SerifuSprite.renderer.enabled = false;
	
	}
	IEnumerator SerifuChange(){
		if(!ExtraFlg){//リザルト
			SerifuCnt++;//セリフが切り替わったら
			Singleton<SoundManager>.Instance.PlaySE("セリフ切り替えの音");
			SerifuSprite.SetSprite("result_serihu_"+SerifuCnt);
			if(SerifuCnt == 3){
				UrashimaFaceSprite.SetSprite("urasima_smile");
			}
			if(SerifuCnt == 4){
				UrashimaFaceSprite.SetSprite("urasima_komaru");
			}
			
			if(SerifuCnt == 6){
				BtnObj[6].SetActive(false);
				FrameObj.SetActive(false);
				RyuuguujyouSprite.renderer.enabled = true;
				
				// Lifts the line to y = 250, holds it for 2 seconds, then fades it out. The fade
				// callback moves it to (-100, 100).
				SerifuSprite.transform.localPosition = new Vector3(SerifuSprite.transform.localPosition.x,250,SerifuSprite.transform.localPosition.z);
				yield return new WaitForSeconds (2.0f);
				StartCoroutine(this.GoAlpha0 (SerifuSprite,1f,  ()=>{
					SerifuSprite.transform.localPosition = new Vector3(-100,100,SerifuSprite.transform.localPosition.z);
				}));
				yield return new WaitForSeconds (2.0f);
				SerifuSprite.SetSprite("result_serihu_7");
				StartCoroutine(this.GoAlpha255 (LogoSprite,1f,  ()=>{
				}));
				StartCoroutine(this.GoAlpha255 (SerifuSprite,1f,  ()=>{
				}));

				yield return new WaitForSeconds (2.0f);
				for(int i=0;i<6;i++){
					BtnObj[i].SetActive(true);
				}
				// Setting the flag and resetting the count to 0 makes the next tap count 1 in the
				// extra phase.
				ExtraFlg = true;
				SerifuCnt = 0;
			}
		}
		else if(ExtraFlg)//エキストラ
		{
			SerifuCnt++;//セリフが切り替わったら
			Singleton<SoundManager>.Instance.PlaySE("セリフ切り替えの音");
			// Extra count 1 also shows OtohimeObj together with the first extra line.
			if(SerifuCnt == 1){
				OtohimeObj.SetActive(true);
				StartCoroutine(this.GoAlpha255 (ExtraSerifuSprite[0],1f,  ()=>{
				}));
			}
			if(SerifuCnt == 2){
				StartCoroutine(this.GoAlpha255 (ExtraSerifuSprite[1],1f,  ()=>{
				}));
			}
			if(SerifuCnt == 3){
				StartCoroutine(this.GoAlpha255 (ExtraSerifuSprite[2],1f,  ()=>{
				}));
			}
			if(SerifuCnt == 4){
				StartCoroutine(this.GoAlpha255 (ExtraSerifuSprite[3],1f,  ()=>{
				}));
			}
			if(SerifuCnt == 5){
				
				Singleton<SoundManager>.Instance.StopBGM();
				Application.LoadLevel("st21");
			}
		}
	}
	
	public IEnumerator boot(){
		yield return new WaitForSeconds (0.3f);
		// Starts the post as its own coroutine, so boot finishes without waiting for the response.
		StartCoroutine(this.logToServer());
		
		yield return 0;
	}
	
	
	/// <summary>
	/// Unset PlayerPrefs keys are sent as 0. The clear stage is fixed at 21, and the response is
	/// awaited but not read.
	/// </summary>
	private IEnumerator logToServer()
	{
		WWWForm form = new WWWForm();
		form.AddField("myHash", PlayerPrefs.GetInt("myHash"));
		form.AddField("MyScore", PlayerPrefs.GetInt("MyScore"));
		form.AddField("os", PlayerPrefs.GetInt("os"));
		form.AddField("clearstage", 21);
		
		WWW www = new WWW("http://game-server.example/urashima/clear_update.php", form);
		yield return www;
	}
	
	/// <summary>
	/// With sec = 1, alpha falls from 1 to 0 over about 2 seconds, because aTime advances at half
	/// the frame time.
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
