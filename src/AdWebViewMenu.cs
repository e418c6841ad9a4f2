/*
 * Shows a stage hint page in a web view and slides this object's close button between its starting
 * spot and the screen's top-right corner. HintShow records both positions, then starts HintView,
 * which reports the hint use to the server, loads the hint URL for the stage and sets the view's
 * top margin. SetVisibilityOn and SetVisibilityOff move the button and show or hide the view, so
 * they rely on HintView having created it first.
 */
using UnityEngine;
using System.Collections;

public class AdWebViewMenu : MonoBehaviour {
	string UrlMenu;
	WebViewObject webViewObjectMenu;


	Vector3 BasePos;
	Vector3 BtnPos;
	
	public void HintShow(int StNo)
	{
		BasePos = this.transform.position;
		// The top-right screen corner in world space is where SetVisibilityOn places the button.
		BtnPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		
		// The coroutine runs up to its first yield at once, so the web view exists by the time
		// HintShow returns.
		StartCoroutine("HintView",StNo);
	}

	public IEnumerator HintView(int StageNo){
		
		tk2dSprite HintCloseBtnSprite = GetComponent<tk2dSprite>();
		
		StartCoroutine (logToServer ());
		
		UrlMenu  = "http://game-server.example/urashima/hint_android.php?os=1&aid=10112" + "&stage=" + StageNo;
		
		//Menu
	    webViewObjectMenu = (new GameObject("webViewObjectMenu")).AddComponent<WebViewObject>();
	    webViewObjectMenu.Init((msg) => {
			Debug.Log(string.Format("CallFromJS[{0}]", msg));
		});
	    webViewObjectMenu.LoadURLWithData(UrlMenu);
	
		// The top margin is the close-button sprite's untrimmed height in screen pixels, below the top
		// edge where SetVisibilityOn puts it, truncated to int.
		webViewObjectMenu.SetMargins(0, (int)(Screen.height - Camera.main.WorldToScreenPoint(new Vector3(BtnPos.x, BtnPos.y - HintCloseBtnSprite.GetUntrimmedBounds().size.y, 0)).y), 0, 0);
		
		yield return 0;
	}
	
	public void SetVisibilityOn()
	{
		this.transform.position = new Vector3(BtnPos.x, BtnPos.y, this.transform.position.z);	
		webViewObjectMenu.SetVisibility(true);
	}
	
	public void SetVisibilityOff()
	{
		this.transform.position = new Vector3(BasePos.x, BasePos.y, this.transform.position.z);	
		webViewObjectMenu.SetVisibility(false);
	}
	
	private IEnumerator logToServer(){
		
		WWWForm form = new WWWForm();
				form.AddField("myHash", PlayerPrefs.GetInt("myHash"));
				form.AddField("os",PlayerPrefs.GetInt("os"));
		WWW www = new WWW( "http://game-server.example/urashima/hint_update.php", form);
				yield return www;
	}
}
