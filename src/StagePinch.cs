using UnityEngine;
using System.Collections;

/// <summary>
/// Pinch zoom for the tk2d camera. Spreading two fingers raises ZoomFactor and closing them lowers
/// it, 0.05 per step within 0.55..1.0.
/// </summary>
public class StagePinch : MonoBehaviour {

	// Use this for initialization
	
	//タッチした点の座標を座標を記録する
		 
	public Vector3 TouchPos1 = new Vector3(0,0,0);  //タッチした点の座標を記録する
	public Vector3 TouchPos2 = new Vector3(0,0,0);
	public Vector3 PinchiPos1 = new Vector3(0,0,0);  //タッチした点の座標を記録する
	public Vector3 PinchiPos2 = new Vector3(0,0,0);

	//タッチした点同士の感覚を記録する
	 
	public float TouchDis = 0.0f; //タッチした点同士の感覚を記録する
	public float PinchiDis = 0.0f;//ピンチした時の座標関係を記録する
	
	public tk2dCamera Tk2dCamera;
	
	public bool TouchDisFlg = false;
	public int PinchCnt;
	
	public bool PinchInFlg = false;
	public bool PinchOutFlg = false;
	
	void Start () {
		
	}
	
	void Update()
 	{
 		 
		if(Input.touchCount != 0) //画面のマルチタッチしている本数を処理して本数分タッチしてる洗濯をする
		{
				  
			if(Input.touchCount < 2)
			{
				
				TouchPos1 = Input.GetTouch(0).position;
				
				TouchPos1 = Camera.main.ScreenToWorldPoint(TouchPos1);
				
			}else if(Input.touchCount >= 2)
			{
				
				// The first finger is read here too: it may land in the same frame as the second,
				// or move during the pinch.
				TouchPos1 = Input.GetTouch(0).position;
				TouchPos1 = Camera.main.ScreenToWorldPoint(TouchPos1);
				
				//タッチした２つ目の座標を感知し記録 
				 
				TouchPos2 = Input.GetTouch(1).position;// タッチしているポイントを記録する
				TouchPos2 = Camera.main.ScreenToWorldPoint(TouchPos2);// タッチしているポイントを記録する
				
				//２つ目のタッチを記録した
				
				//ここでタッチ処理終了
				
				// Each new pinch (its second finger just down) takes a fresh baseline.
				if(TouchDisFlg == false || Input.GetTouch(1).phase == TouchPhase.Began){
					
						//タッチされた点同士の距離を求める
					
					TouchDis = Vector3.Distance(TouchPos1,TouchPos2); //二点間の距離を求める
					
					//タッチされた点同士の距離を求める終了
					
					TouchDisFlg = true;
						
				}
				
				//タッチされた点同士の距離を求める２回目
				
				PinchiDis = Vector3.Distance(TouchPos1, TouchPos2);//二点間の距離を求める
				
				// TouchDis is a baseline taken at each pinch's start and cleared by each zoom step;
				// a change of more than 15 world units triggers one step.
				if(TouchDis + 15 < PinchiDis){
					
					PinchInFlg = false;
					
					// Started by name so that StopCoroutine("PinchIn") can stop it.
					StartCoroutine("PinchIn");
				
				}
				
				if(TouchDis - 15 > PinchiDis){
					
					PinchOutFlg = false;
					StartCoroutine("PinchOut");
				
				}
				 
			}
		}
		
	}
 	
 	
 	 
	private IEnumerator PinchOut(){
 		
		if(PinchOutFlg == false){
			
			PinchInFlg = true;
			// Cancels a pending zoom-in so only the latest direction applies.
			StopCoroutine("PinchIn");
			
			yield return new WaitForSeconds(0.0f);
			
			PinchCnt = 5;
			
			Tk2dCamera.ZoomFactor = Tk2dCamera.ZoomFactor - (PinchCnt * 0.01f);
			
			// Example: ZoomFactor 0.58 minus 0.05 gives 0.53, which is clamped to 0.55.
			if(Tk2dCamera.ZoomFactor <= 0.55)
			{
				Tk2dCamera.ZoomFactor = 0.55f;
			}
			
			PinchCnt = 0;
			
			// Clearing the flag makes Update take a fresh baseline from the current finger
			// spacing.
			TouchDisFlg = false;
			
			StopCoroutine("PinchOut");
		}
		
	}
	
	private IEnumerator PinchIn(){
		
		if(PinchInFlg == false){
			
			PinchOutFlg = true;
			
			yield return new WaitForSeconds(0.001f);
			
			PinchCnt = 5;
			
			
			Tk2dCamera.ZoomFactor = Tk2dCamera.ZoomFactor + (PinchCnt * 0.01f);
			
			if(Tk2dCamera.ZoomFactor >= 1.0f)
			{
				Tk2dCamera.ZoomFactor = 1.0f;
			}
			
			PinchCnt = 0;
			
			
			TouchDisFlg = false;
			StopCoroutine("PinchIn");
		}	
	}
}
