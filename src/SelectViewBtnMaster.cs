/*
 * Pages a stage strip sideways and loads a chosen stage scene. StageChangeCnt tracks the page from
 * 0 to 4. NextView and PrevView each tween Stage 640 units left or right over 0.2 seconds and
 * update the arrows in Direction, hiding the previous arrow (index 0) on the first page and the
 * next arrow (index 1) on the last.
 */
using UnityEngine;

public class SelectViewBtnMaster : MonoBehaviour {

	public GameObject SelectView;
	public GameObject Stage;
	
	public int StageChangeCnt = 0;

	public GameObject[] Direction = new GameObject[2];
	
	public int SelectStageNum;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Scene names take the form "st&lt;number&gt;", so stage 3 loads "st3".
	/// </summary>
	private void SelectStageBtn(int stagenum){
		Application.LoadLevel("st" + stagenum);
	}
	
	
	/// <summary>
	/// NextView
	/// </summary>
	private void NextView()
	{
		if(StageChangeCnt < 4){
			
			Direction[0].SetActive(true);
			Direction[1].SetActive(true);
			
			StageChangeCnt++;
			
			Go.to( Stage.transform, 0.2f, new GoTweenConfig()
                   		.localPosition(new Vector3( Stage.transform.localPosition.x - 640.0f,Stage.transform.localPosition.y, Stage.transform.localPosition.z ), false )
                   		.onComplete(c =>{
				} )
                       );
			
		}
		
		// The check comes after the increment, so the step from 3 to 4 hides the next arrow in the
		// same call.
		if(StageChangeCnt == 4){
			
			Direction[1].SetActive(false);
			
			
		}
		
	
	}
	
	
	/// <summary>
	/// PrevView
	/// </summary>
	private void PrevView()
	{
		
		if(StageChangeCnt > 0){
			
			Direction[0].SetActive(true);
			Direction[1].SetActive(true);
			
			StageChangeCnt--;
			
			Go.to( Stage.transform, 0.2f, new GoTweenConfig()
                   		.localPosition(new Vector3( Stage.transform.localPosition.x + 640.0f,Stage.transform.localPosition.y, Stage.transform.localPosition.z ), false )
                   		.onComplete(c =>{
				} )
                       );
		}
		// The check comes after the decrement, so returning from page 1 to 0 hides the previous
		// arrow in the same call.
		if(StageChangeCnt == 0){
			
			Direction[0].SetActive(false);
		}
		
	}
}
