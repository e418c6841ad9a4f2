using UnityEngine;
using System.Collections;

public class Btn_title : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Waits one second before loading the "Title" scene.
	/// </summary>
	private IEnumerator StartTitle(){
		yield return new WaitForSeconds (1f);
		Application.LoadLevel("Title");
	}
	
}
