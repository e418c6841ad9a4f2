/*
 * Shared scene UI controller. Awake caches scene objects by name according to which scene is
 * loaded. Update raycasts each finished touch and acts on the name of the object it hits. Helper
 * methods handle scene changes, ad visibility, sharing, hints and review prompts. Any scene not
 * named Title, Result, ExtraResult, StageSelect or Opening is treated as a stage: a stage number
 * is parsed from its name and used for the hint and the stage label. Objects meant to start hidden
 * are found in Awake and switched off by ActiveFalse on a near-zero Invoke.
 */
using UnityEngine;
using System.Collections;
using System;
public class UiManager : MonoBehaviour {
	
	/// <summary>
	/// Parsed only in stage scenes and left at 0 elsewhere; SceneMove reads it to choose the next
	/// fade.
	/// </summary>
	private int StageNo;

	private GameObject TweetPopUp;
	private GameObject TweetCloseBtn;
	private GameObject AdEscapeIcon;
	private AdWebViewMenu HintObj;
	private AdManager AM;
	private Rectangle AdRectangle;

	private GameObject JointObj;
	private tk2dSprite StageNumSprite;
	
	private GameObject HowToPlayObj;

	private GameObject NewFadein;

    private GameObject HintBtnObj;
    private GameObject HintCloseBtnObj;

    public string subject;
    public string email = "None";
    private string StorURL;
    public GameObject ReviewPopUpObj;
    private int ReviewDispNum;
    private GameObject EscapeWall;
    private AdEscapeWall AEW;
    private ResultManager RM;
    private GameObject QuestionWall;



	void Awake(){

		// An object named Ad must exist in every scene, because GameObject.Find returns null
		// otherwise and GetComponent would then throw.
		AM = GameObject.Find ("Ad").GetComponent<AdManager> ();

        ReviewDispNum = PlayerPrefs.GetInt("reviewdisp", 0);
        StorURL = PlayerPrefs.GetString("reviewurl","http://bit.ly/1wecbay");

        email = "support@studio.example";
        subject = "マッチ売り：不具合報告";
        subject = WWW.EscapeURL(subject).Replace("+", "%20");
        subject += "ver" + Constans.APPLI.VERSION;

		switch(Application.loadedLevelName){

			//ETCシーンのオブジェクト設定

			//Titleシーン
			case "Title":

                EscapeWall = GameObject.Find("Escape_wall");
                AEW = GameObject.Find("Escape_wall").GetComponent<AdEscapeWall>();

                if (GameObject.Find("QuestionWall")) {

                    QuestionWall = GameObject.Find("QuestionWall");

                }
				
                // GameObject.Find only sees active objects, so the walls are looked up here while
                // still active and hidden a moment later by ActiveFalse.
                Invoke("ActiveFalse", 0.0001f);
				break;
			//Resultシーン
			case "Result":

                EscapeWall = GameObject.Find("Escape_wall");
                AEW = GameObject.Find("Escape_wall").GetComponent<AdEscapeWall>();

                if (GameObject.Find("QuestionWall")) {

                    QuestionWall = GameObject.Find("QuestionWall");

                }

				Invoke("ActiveFalse",0.0001f);
				break;
			//ExtraResultシーン
			case "ExtraResult":

                EscapeWall = GameObject.Find("Escape_wall");
                AEW = GameObject.Find("Escape_wall").GetComponent<AdEscapeWall>();

                if (GameObject.Find("QuestionWall")) {

                    QuestionWall = GameObject.Find("QuestionWall");

                }

				Invoke("ActiveFalse",0.0001f);
				break;
			//ステージセレクトシーン
			case "StageSelect":

				Invoke("ActiveFalse",0.0001f);
				break;
			//オープニングシーン
			case "Opening":
				break;
			default:
                EscapeWall = GameObject.Find("Escape_wall");
                AEW = GameObject.Find("Escape_wall").GetComponent<AdEscapeWall>();

                // The scene name after its first two characters must be a number; a name like St12
                // gives 12, and int.Parse throws on anything else.
                StageNo = int.Parse(Application.loadedLevelName.Substring(2));
				HintObj = GameObject.Find("HintCloseBtn").GetComponent<AdWebViewMenu>();
				HintObj.HintShow(StageNo);
				
				TweetPopUp = GameObject.Find ("TweetpopUp");
				TweetCloseBtn = GameObject.Find ("tweet_close_btn");
				
				JointObj = GameObject.Find ("Joint");
				StageNumSprite = GameObject.Find ("JointNum").GetComponent<tk2dSprite> ();
				// Shows the stage label sprite for this stage, for example n_12 for stage 12.
				StageNumSprite.SetSprite("n_"+StageNo);
                
				HowToPlayObj = GameObject.Find ("HowToPlay");

                NewFadein = GameObject.Find("NewFadeinAnime");

                HintBtnObj = GameObject.Find("btn_hint");
                HintCloseBtnObj = GameObject.Find("HintCloseBtn");
				
				Invoke("ActiveFalse",0.0001f);
				break;
		}
	}
	void Start(){

		// With ads turned off, the MoreApp object is hidden if the scene has one.
		if(PlayerPrefs.GetString ("adEnable") == "adoff" && GameObject.Find("MoreApp") != null){

			GameObject.Find("MoreApp").SetActive (false);

		}

	}

	void Update(){

		// Only the first touch is examined, and only in its Ended phase; every other phase does
		// nothing.
		if (Input.touchCount == 0) {
			return;
		}
		switch (Input.GetTouch (0).phase) {
			case TouchPhase.Began:
						break;
			case TouchPhase.Moved:
						break;
			case TouchPhase.Stationary:
						break;
			case TouchPhase.Canceled:
						break;
			case TouchPhase.Ended:
						Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
						RaycastHit hit;

						// The name of the first collider hit by a ray from the main camera through
						// the touch point selects the action.
						if(Physics.Raycast(ray,out hit,Mathf.Infinity)){

							switch(hit.transform.name){
			
								case "btn_home":Singleton<SoundManager>.Instance.StopBGM();
                                    Singleton<SoundManager>.Instance.PlaySE("メニューボタン音");
                                    GoHome();
                                    break;

								case "tweet_btn":
                                    Singleton<SoundManager>.Instance.PlaySE("タイトル・リザルトでのボタン");

									StartCoroutine (Tweet ());
									break;

								case "btn_twitter":
                                    Singleton<SoundManager>.Instance.PlaySE("メニューボタン音");

                                    // Title, Result and StageSelect tweet right away. Any other
                                    // scene opens the tweet popup, whose tweet_btn then starts the
                                    // tweet.
                                    if (Application.loadedLevelName == "Title" || Application.loadedLevelName == "Result" || Application.loadedLevelName == "StageSelect"){

										StartCoroutine (Tweet ());

									} else if (Application.loadedLevelName != "Title" && Application.loadedLevelName != "Result" && Application.loadedLevelName != "StageSelect"){

									TweetPopUp.SetActive (true);

									}
									break;

								case "tweet_close_btn":
                                    Singleton<SoundManager>.Instance.PlaySE("メニューボタン音");

                                    // The collider stays off until PopUpClose runs 0.27 s later,
                                    // so taps made while the popup is closing are ignored.
                                    TweetCloseBtn.collider.enabled = false;
                                    Invoke("PopUpClose", 0.27f);
									break;

								case "btn_hint":
                                    Singleton<SoundManager>.Instance.PlaySE("メニューボタン音");

                                    HintView(true);
									// Ads are hidden while the hint view is open and shown again
									// when it closes.
									AdHide("Banner");
									AdHide("BigBanner");
									AdHide("Icon");
									break;

								case "HintCloseBtn":
                                    Singleton<SoundManager>.Instance.PlaySE("メニューボタン音");

                                    HintView(false);
                                    // The close button stays disabled until HintAdShow re-enables
                                    // it 0.95 s later.
                                    HintCloseBtnObj.collider.enabled = false;
                                    StartCoroutine ("HintAdShow");
                                    AdShow("Banner");
									AdShow("Icon");
									break;
								
								case "btn_start":Singleton<SoundManager>.Instance.PlaySE("タイトル・リザルトでのボタン");
                                    Singleton<SoundManager>.Instance.StopBGM();
                                    GoOpening();
                                    break;

								case "btn_next":
									Singleton<SoundManager>.Instance.PlaySE ("タイトル・リザルトでのボタン");
									Singleton<SoundManager>.Instance.StopBGM ();

									SceneMove ("next");
									break;

								case "btn_retry":
									Singleton<SoundManager>.Instance.PlaySE ("タイトル・リザルトでのボタン");
									Singleton<SoundManager>.Instance.StopBGM ();

									SceneMove ("retry");
									break;

								case "btn_select":
									Singleton<SoundManager>.Instance.PlaySE ("タイトル・リザルトでのボタン");
									Singleton<SoundManager>.Instance.StopBGM ();

									SceneMove ("select");
									break;

								case "BtnClose":
                                    Singleton<SoundManager>.Instance.PlaySE("メニューボタン音");

                                    EscapeWall.SetActive(false);
                                    AEW.VisibilityOff();
                                    break;

                                case "btn_line":

                                    Singleton<SoundManager>.Instance.PlaySE("タイトル・リザルトでのボタン");

                                    // Builds a share message around a link read from PlayerPrefs,
                                    // falling back to a built-in default, then URL-escapes it and
                                    // opens it as a share link.
                                    string msg = "『脱出ゲーム おもちゃのちゃちゃちゃ』イラストも可愛くておすすめのアプリ！！→" + PlayerPrefs.GetString("lineurl", "http://bit.ly/TGGN7a");
                                    string url = "http://line.me/R/msg/text/?" + WWW.EscapeURL(msg);
                                    Application.OpenURL(url);
                                    break;

                                case "QuestionFrame":

                                    Singleton<SoundManager>.Instance.PlaySE("タイトル・リザルトでのボタン");
                                    string questionurl = "http://www.studio.example/escape";
                                    Application.OpenURL(questionurl);
                                    break;

                                case "QuestionClose":

                                    Singleton<SoundManager>.Instance.PlaySE("タイトル・リザルトでのボタン");
                                    QuestionWall.SetActive(false);
                                    break;

								default:
				
									break;
				
							}



								// Checked apart from the name switch: any object tagged review is
								// passed to Review by its name, even if a case above also matched.
								if (hit.transform.tag == "review") {

                                Singleton<SoundManager>.Instance.PlaySE("タイトル・リザルトでのボタン");
									Review (hit.transform.name);

								}



					}

						break;
			}
	}


	private void SceneMove(string where){

		// Every scene change except one from Result first notifies the ad manager.
		if (Application.loadedLevelName != "Result") {

			AM.SceanMove ();

		}

		switch (where) {

			case "retry":

				NewFadein.SendMessage ("Fadeout", 1);

				break;

			case "select":

				GoStageSelect ();

				break;
					
			case "next":

				// Stage 20 and stage 30 each pass their own fade argument, and other stages pass
				// 2. From Result, StageNo is 0 and no fade is sent.
				if (StageNo == 20) {

					NewFadein.SendMessage ("Fadeout", 3);

				} else if (StageNo == 30) {

					NewFadein.SendMessage ("Fadeout", 4);


				} else if (Application.loadedLevelName != "Result") {

					NewFadein.SendMessage ("Fadeout", 2);

                }

                break;


				default:

				break;
		}

	}

	private void AdShow(string AdName){

		// Acts only when the adEnable preference is exactly adon; any other or missing value, and
		// any unknown ad name, makes this call a no-op.
		if (PlayerPrefs.GetString ("adEnable") == "adon") {

			switch (AdName) {
		
				case "Banner":

					AM.AdShowBanner ();
		
					break;
		
				case "Icon":

					AM.AdShowIcon ();
		
					break;
		
				case "Rectangle":

					AdRectangle.CollOn ();
		
					break;

				case "BigBanner":

					AM.AdShowBigBanner ();
		
					break;
		
				default:
		
					break;
			}

		}
	}

	/// <summary>
	/// Mirrors AdShow under the same adEnable check.
	/// </summary>
	private void AdHide(string AdName){

		if (PlayerPrefs.GetString ("adEnable") == "adon") {

			switch (AdName) {
		
				case "Banner":

					AM.AdHideBanner ();
		
					break;
		
				case "Icon":

					AM.AdHideIcon ();
		
					break;
		
				case "Rectangle":

					AdRectangle.CollOff ();
		
					break;
				
				case "BigBanner":

					AM.AdHideBigBanner ();
					break;
		
				default:
		
					break;

			}

		}
	}

    /// <summary>
    /// Runs after the hint closes: waits 0.95 s, then unlocks the close button and shows the
    /// banner.
    /// </summary>
    private IEnumerator HintAdShow() {

		yield return new WaitForSeconds (0.95f);

        HintCloseBtnObj.collider.enabled = true;
        AdShow ("Banner");

	}

	/// <summary>
	/// Counterpart of the 0.27 s Invoke in Update: re-enables the close collider and hides the
	/// popup.
	/// </summary>
	private void PopUpClose() {

        TweetCloseBtn.collider.enabled = true;
		TweetPopUp.SetActive (false);

	}
	



	private void GoHome(){

		if (Application.loadedLevelName != "Result") {

			AM.SceanMove ();

		}

		Application.LoadLevel ("Title");

	}

	private void GoStageSelect(){

		Application.LoadLevel ("StageSelect");

	}

	private void GoOpening() {

		AM.SceanMove ();

		Application.LoadLevel ("Opening");

	}

	/// <summary>
	/// Posts com = 1 and the saved MyScore to the server and waits for the reply. It then opens a
	/// tweet intent whose text is the URL-escaped response body.
	/// </summary>
	private IEnumerator Tweet(){

		string getMessageUrl = "http://api.studio.example/urashima/twitter/str_a.php";
		WWWForm form = new WWWForm();
		form.AddField("com", 1);
		form.AddField("point",PlayerPrefs.GetInt("MyScore"));


		WWW www = new WWW(getMessageUrl, form);
		yield return www;

		Debug.Log(www.text);

		string format = "https://twitter.com/intent/tweet?&text={0}";
		var url = string.Format(format,WWW.EscapeURL(www.text));

		Application.OpenURL (url);
	
	}

	private void HintView(bool IconView){

		if (IconView == true) {

			HintObj.SetVisibilityOn ();

		} else if (IconView == false) {

			HintObj.SetVisibilityOff ();
			
		}
	}


    //不必要なオブジェクトを非表示にする
    private void ActiveFalse() {

        // Mirrors Awake's scene switch, so each case hides only objects that Awake cached for that
        // scene; the QuestionWall lookup repeats Awake's test.
        switch (Application.loadedLevelName) {

            case "Title":

                EscapeWall.SetActive(false);

                if (GameObject.Find("QuestionWall")) {

                    QuestionWall.SetActive(false);
                }
                break;

            case "Result":

                EscapeWall.SetActive(false);

                if (GameObject.Find("QuestionWall")) {

                    QuestionWall.SetActive(false);

                }
                break;

            case "ExtraResult":

                EscapeWall.SetActive(false);

                if (GameObject.Find("QuestionWall")) {

                    QuestionWall.SetActive(false);

                }
                break;

            case "StageSelect":

                break;

            default:

                EscapeWall.SetActive(false);

                // JointObj and TweetPopUp are only cached in stage scenes, which is why only default hides them.
                JointObj.SetActive(false);
                TweetPopUp.SetActive(false);

                break;

        }

    }


    //レビューを打診するポップアップを表示して、アプリのレビューページに飛ばす

    private void Review(string menu) {


        // Review and PopUpReview both set ReviewFin to 1 on first use and open the store page on
        // every tap. On its first tap, PopUpReview also hides the popup and brings up the escape
        // wall, which Close does on every tap. Report opens a mail draft to the support address
        // with the escaped subject built in Awake.
        switch (menu) {

            case "PopUpReview":

                if (PlayerPrefs.GetInt("ReviewFin") != 1) {

                    PlayerPrefs.SetInt("ReviewFin", 1);
                    ReviewPopUpObj.SetActive(false);
                    EscapeWall.SetActive(true);
                    AEW.escape_wall_on();
                    Application.OpenURL(StorURL);

                } else if (PlayerPrefs.GetInt("ReviewFin") == 1) {

                    Application.OpenURL(StorURL);

                }

                break;

            case "Review":

                if (PlayerPrefs.GetInt("ReviewFin") != 1) {

                    PlayerPrefs.SetInt("ReviewFin", 1);
                    Application.OpenURL(StorURL);


                } else if (PlayerPrefs.GetInt("ReviewFin") == 1) {

                    Application.OpenURL(StorURL);

                }
                break;

            case "Report":

                Application.OpenURL("mailto:" + email + "?subject=" + subject);
                break;

            case "Close":
                ReviewPopUpObj.SetActive(false);
                EscapeWall.SetActive(true);
                AEW.escape_wall_on();
                break;

            default:
                break;
        }

    }
}
