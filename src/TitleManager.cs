/*
 * Sets up the title screen: it loads XML data, seeds saved values, reports to the server, may show
 * ads or an alert, plays the title music and reacts to taps on the character. With TestMode on,
 * only the music and tap handling run. Start saves a random player hash and defaults, posts the
 * hash, score and os, and opens a route check URL once when "adEnable" holds "adon". boot may then
 * show the ad window.
 */
using UnityEngine;
using System.Collections;

public class TitleManager : MonoBehaviour {
	public GameObject LoadXml;
	public bool alreadyDisplayed = false;
	private InstallCheckPlugin ic;
	private string url;
	public GameObject AdView;
	public GameObject AdWindowBg;
	public bool TestMode;
	public tk2dSpriteAnimator EyesAnime;
	public tk2dSprite EyesSprite;
	public tk2dSprite CharaBaseSprite;

	
	void Awake() {
        if (TestMode){}else{this.LoadXml.SendMessage("LoadingXml");}
	}
	
	void Start () {
		if (TestMode){}
		else{
			StartCoroutine (boot ());
			if(!PlayerPrefs.HasKey("MyScore"))
			{
				PlayerPrefs.SetInt("MyScore",0);
			}
			if (!PlayerPrefs.HasKey("myHash")) {
				// This is a random nine-digit id, kept across launches once saved and read back
				// with GetInt.
				int myHash = Random.Range (111111111, 999999999); 
				PlayerPrefs.SetInt("myHash",myHash);
			}
			if (!PlayerPrefs.HasKey("os")) {
				PlayerPrefs.SetInt("os",1);
			}
			if (PlayerPrefs.HasKey("myHash")) {
				StartCoroutine (logToServer ());
				if(PlayerPrefs.GetString("adEnable")=="adon"){
				StartCoroutine (rootcheck ());
				}
			}
			// Random.Range on ints gives 0 to 99, so 10 of the 100 values show the alert.
			if(Application.loadedLevelName == "Title" && Random.Range(0,100) < 10){				
				NativeAlertObject.ShowAlert("aid=10112");
			}
		}
		
		Singleton<SoundManager>.Instance.PlayBGM("タイトルBGM", true);
	}
	
	void Update () 
	{
		if(Input.touchCount != 0)
		{			
			//タッチの状態 0:Began 1:Moved 2:Stationary 3: Ended、4: Canceled
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit;

				if (Physics.Raycast(ray, out hit, Mathf.Infinity))
				{
					if (hit.transform.name == "CharaBase")
					{
						// The coroutine turns off the character's collider first, so later taps
						// miss it until the collider comes back one second later.
						StartCoroutine(CharaAction());
					}
				}
			}
		}
	}
	
	IEnumerator CharaAction()
	{
		EyesAnime.Stop();
		EyesSprite.SetSprite("snow_eye_1");
		CharaBaseSprite.SetSprite("snow_base_2");
		CharaBaseSprite.collider.enabled = false;
		
		yield return new WaitForSeconds(1.0f);
		
		EyesAnime.Play();
		CharaBaseSprite.SetSprite("snow_base_1");
		CharaBaseSprite.collider.enabled = true;
	}
	
	/// <summary>
	/// Saving the "ic" key makes the route check URL open only once per install.
	/// </summary>
	private IEnumerator rootcheck(){//IE 走行して返す関数
		if (PlayerPrefs.HasKey("ic") && PlayerPrefs.HasKey("myHash")) {
			Debug.Log("__icOK");

				} else {
							Debug.Log("__already");
							PlayerPrefs.SetString("ic","ok");
							Application.OpenURL("http://game-server.example/urashima/routecheck.php?myHash=" + PlayerPrefs.GetInt("myHash"));
						}
		yield break;//抜ける
		}
		
	public IEnumerator boot (){
		yield return new WaitForSeconds(0.3f);//走行して待機して返す関数

		// actadRate is compared with values from 0 to 9, so a rate of 3 takes the ad path about 3
		// times in 10, and 10 or more always does.
		if(Random.Range(0,10) < PlayerPrefs.GetInt("actadRate")){
		InstallCheck ();
				//ActAd出してok
				//何かアプリがインストールされていたら抜ける
			if (!ableDisplay ()) {
			yield return new WaitForSeconds(2.0f);//走行して返す関数
			AdWindowBg.transform.position = new Vector3(12.0f,0.0f,-300.0f);	
			this.AdView.SendMessage ("AdViewDisp");					
				}
		}
	}
		
		/// <summary>
		/// This must run before ableDisplay, which uses the plugin added here.
		/// </summary>
		private void InstallCheck(){
				url = "http://game-server.example/urashima/actad.php?os=" + PlayerPrefs.GetInt("os")
					 + "&version=" + PlayerPrefs.GetString("version");	
				ic = gameObject.AddComponent<InstallCheckPlugin> ();
		}
	
		public bool ableDisplay(){
		Debug.Log("ActAd: =========================================" + PlayerPrefs.GetString("actadPackage","-"));
			//何かアプリがインストールされていたら抜ける
		if(ic.isInstalled(PlayerPrefs.GetString("actadPackage"))){
		Debug.Log("ActAd: already installed : package=" + PlayerPrefs.GetString("actadPackage"));
				return true;
				} else {
							return false;}
	   }
	   
	   
		private IEnumerator logToServer(){
		WWWForm form = new WWWForm();
				form.AddField("myHash", PlayerPrefs.GetInt("myHash"));
				form.AddField("MyScore",PlayerPrefs.GetInt("MyScore"));
				form.AddField("os",PlayerPrefs.GetInt("os"));
		WWW www = new WWW( "http://game-server.example/urashima/clear_update.php", form);
				yield return www;
		}
		private void GoOpening(){
				Application.LoadLevel("st1");
		}
		private void GoStageSelect(){			
				Application.LoadLevel("StageSelect");
		}
}
