/*
 * Unlocks stage buttons from saved clear flags and handles taps on the stage select screen. Start
 * enables and marks each cleared stage, enables the one after it, and lights the first route arrow
 * once stage 20 is cleared. Update acts only when a lone touch ends. A ray from that touch picks a
 * stage button, the home button, or a route arrow, which swaps between StagePreObj and
 * StageNextObj and dims the arrow just used.
 */
using UnityEngine;

public class StageSelect : MonoBehaviour {
	public tk2dSprite[] StageSprite;	
	
	public GameObject StagePreObj;
	public GameObject StageNextObj;
	
	public tk2dSprite[] ArrowSprite;
	
	private int TagetStageNum;
	
	// Use this for initialization
	void Start ()
	{
		// Keys run from "StageNo1" to "StageNo30" while StageSprite is 0-based, so StageSprite
		// needs 30 entries; the check for 29 keeps i+1 in range.
		for (int i = 0; i < 30; i++)
		{			
			if(PlayerPrefs.HasKey("StageNo" + (i+1)) == true)
			{				
				StageSprite[i].collider.enabled = true;
				StageSprite[i].SetSprite("select_clear");
				if (i != 29)
				{
					StageSprite[i+1].collider.enabled = true;
				}
			}
			
		}
		
		//エキストラルートをクリアしているかのフラグ
		if(PlayerPrefs.HasKey("StageNo20") == true)
		{
			ArrowSprite[0].collider.enabled = true;
			ArrowSprite[0].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);		
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		//画面がタッチされているか
		if(Input.touchCount != 0)
		{
			if(Input.touchCount <= 1)
			{
				//１点のみタッチされた場合
				
				//タッチの状態　0:Began 1:Moved 2:Stationary 3:Ended 4:Cancelled
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					
					RaycastHit hit;
					
					//レイキャストによるタッチ処理
					Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
					
					if(Physics.Raycast(ray, out hit, Mathf.Infinity))
					{
						
						//それぞれのステージ選択
						foreach (tk2dSprite obj in StageSprite)
						{
							if (hit.transform == obj.transform)
							{
								Singleton<SoundManager>.Instance.PlaySE("タイトル・リザルトでのボタン");
								
								// The stage number is everything after the first five characters
								// of the hit name, so a name like "Stage12" loads "st12".
								TagetStageNum = int.Parse(hit.transform.name.Substring(5));
								Application.LoadLevel("st" + TagetStageNum);
							}
						}
						
						if(hit.transform.name == "btn_home")
						{
							Application.LoadLevel("Title");
						}
						
						
						//ルート変更ボタン
						if(hit.transform.name == "ArrowRight")
						{
							StagePreObj.SetActive(false);
							StageNextObj.SetActive(true);
							
							ArrowSprite[0].color = new Color(0.3f, 0.3f, 0.3f, 1.0f);
							ArrowSprite[0].collider.enabled = false;
							
							ArrowSprite[1].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
							ArrowSprite[1].collider.enabled = true;
							
							
							ExtraStageTextObj.renderer.enabled = true;
						}
						
						if(hit.transform.name == "ArrowLeft")
						{
							StagePreObj.SetActive(true);
							StageNextObj.SetActive(false);
							
							ArrowSprite[0].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
							ArrowSprite[0].collider.enabled = true;
							
							ArrowSprite[1].color = new Color(0.3f, 0.3f, 0.3f, 1.0f);
							ArrowSprite[1].collider.enabled = false;
							
							ExtraStageTextObj.renderer.enabled = false;
						}
					}
				}
			}
		}
	}
	
	public GameObject ExtraStageTextObj;
}
