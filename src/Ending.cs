/*
 * Plays the ending music and steps through four ending images, one step per tap on the object
 * named "NextBtn". Each of the first three taps cross-fades the current image into the next and
 * hides the button for 1.5 seconds. The fourth tap stops the music and loads the "Result" scene.
 */
using UnityEngine;
using System.Collections;

public class Ending : MonoBehaviour {
	public tk2dSprite[] EndingSprite;
	public GameObject NextBtn;

	int BtnCnt = 0;
	// Use this for initialization
	void Start () {
		Singleton<SoundManager>.Instance.PlayBGM("エンディングBGM",true);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0){//タップしたら
			if(Input.GetTouch(0).phase == TouchPhase.Began){//タップ開始
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit))//タップ状態の時
				{
					if(hit.transform.name == "NextBtn")
					{
						StartCoroutine(this.OpeningAction());
					}
				}
			}
		}
	}
	
	IEnumerator OpeningAction(){
		// BtnCnt starts at 0, so the first tap gives 1 and fades EndingSprite[0] into
		// EndingSprite[1]. EndingSprite needs at least four entries.
		BtnCnt++;
		if(BtnCnt == 1){
			// Hiding the button takes it out of the raycast, so taps during the fade cannot start
			// another step.
			NextBtn.SetActive(false);
			StartCoroutine(this.GoAlpha0(EndingSprite[0],1f,  ()=>{
			}));
			StartCoroutine(this.GoAlpha255(EndingSprite[1],1f,  ()=>{
			}));
			yield return new WaitForSeconds (1.5f);
			NextBtn.SetActive(true);
		}
		if(BtnCnt == 2){
			NextBtn.SetActive(false);
			StartCoroutine(this.GoAlpha0(EndingSprite[1],1f,  ()=>{
			}));
			StartCoroutine(this.GoAlpha255(EndingSprite[2],1f,  ()=>{
			}));
			yield return new WaitForSeconds (1.5f);
			NextBtn.SetActive(true);
		}
		if(BtnCnt == 3){
			NextBtn.SetActive(false);
			StartCoroutine(this.GoAlpha0(EndingSprite[2],1f,  ()=>{
			}));
			StartCoroutine(this.GoAlpha255(EndingSprite[3],1f,  ()=>{
			}));
			yield return new WaitForSeconds (1.5f);
			NextBtn.SetActive(true);
		}
		if(BtnCnt == 4){
			Singleton<SoundManager>.Instance.StopBGM();
			Application.LoadLevel("Result");
		}
	}
	
	/// <summary>
	/// aTime grows by half the frame time, so with sec = 1 the alpha falls from 1 to 0 over about 2
	/// seconds. The last frame can set it a little below 0.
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
	/// Alpha rises as aTime/sec. It uses the same half-speed clock, so sec = 1 also takes about 2
	/// seconds.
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
