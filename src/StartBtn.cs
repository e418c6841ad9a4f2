using UnityEngine;
using System.Collections;

public class StartBtn : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The one-second wait runs only when started with StartCoroutine.
	/// </summary>
	IEnumerator StartGame()
	{
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel("st1");
	}
}
