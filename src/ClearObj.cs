/*
 * On a click, plays the clear sound, hides the ad icons and shows the big banner, has StageManager
 * save and log, then starts the ad scene move and shows Joint.
 */
using UnityEngine;

public class ClearObj : MonoBehaviour {
	private GameObject JointObj;
	private GameObject NewFadein;
	private GameObject StageManager;
	private int StageNum;
	//Ad
	private AdManager AM;
	private Rectangle AdRectangle;
	private AdEscapeIcon AEI;
	private GameObject EWallObj;
	private int ewallmode;
	private int ewallrate;
	private int Cleardisp;

	void Awake () {
		// Parses everything after the first two characters of the scene name, so "st12" gives 12;
		// a non-numeric remainder throws FormatException.
		StageNum = int.Parse(Application.loadedLevelName.Substring (2));
		NewFadein = GameObject.Find ("NewFadeinAnime");
		StageManager = GameObject.Find ("StageManager");
		AM = GameObject.Find ("Ad").GetComponent<AdManager> ();
		JointObj = GameObject.Find ("Joint");
	}

	// Use this for initialization
	void Start () {
	
	}

	//場面遷移
	//ここから
	void OnMouseDown(){
		Singleton<SoundManager>.Instance.PlaySE ("clear");
		AM.AdHideIcon ();
		AM.AdHideIcon2();
		AM.AdShowBigBanner ();
		StageManager.SendMessage ("StageSave");
		StageManager.SendMessage ("logToServer");
		AM.SceanMove ();
		JointObj.SetActive (true);
	}

}
