/*
 * Places the bottom tool bar and the ad views for the current scene according to the stored
 * "adEnable" mode, and relays visibility messages to the ad objects. Start reads the stored tool
 * offset and calls AdGo. AdGo measures the top edge of the "NendAdBanner" sprite and passes it to
 * Toolarea outside the stage select scene, then places the objects. Mode 0 pins the bar to the
 * bottom centre, 1 adds a top ad, 2 rests the bar on the banner and adds a bottom ad, and 3 does
 * both. The other methods forward VisibilityOn and VisibilityOff messages, some by mode and some
 * to every ad object.
 */
using UnityEngine;

public class BarManager : MonoBehaviour {
	public GameObject BottomBar;
	public GameObject AdWebViewIcon;
	public GameObject AdViewTop;
	public GameObject AdViewBottom;
	public GameObject NendAdBanner;
	public GameObject Toolarea;
	public float tool_margin;
	public Vector3 BottomPos;
	public Vector3 AdViewBottomPos;
    public float BottomPos_y;

	private float AdViewTop_pos_z;
	private Vector3 AdViewTop_pos;
	
	void Awake()
	{		
	}
	
	// Use this for initialization
	void Start ()
	{
			// Any inspector value is replaced by the stored one, and an unset key reads as 0.
			tool_margin = PlayerPrefs.GetInt("toolpos", 0);

			AdGo();
	}
	
	void AdGo()
	{
				// The serialized reference is replaced by a lookup by name, so each scene using
				// this needs an object named exactly "NendAdBanner" with a tk2dSprite.
				this.NendAdBanner = GameObject.Find("NendAdBanner");
		
				tk2dSprite NendAdBannerSprite = this.NendAdBanner.GetComponent<tk2dSprite>();
	        	// The banner's top edge in world units is taken from its renderer bounds and
	        	// shared with Toolarea.
	        	BottomPos_y = NendAdBannerSprite.renderer.bounds.max.y;		
				
				if(Application.loadedLevelName != "StageSelect")
				{
				 // This is sent before the switch, so Toolarea gets the banner edge whatever the
				 // ad mode.
				 Toolarea.SendMessage("AdAreaGet", BottomPos_y);
				}
				
				
				Debug.Log("adEnable" + PlayerPrefs.GetInt("adEnable"));
				
	    		// An unset key reads as 0 and takes the store-scene layout; values above 3 leave
	    		// every object where it is and start no ads.
	    		switch (PlayerPrefs.GetInt("adEnable"))
				{
				case 0:
					//ストアシーンの場合
					BottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0 , 0));
					BottomBar.transform.position = new Vector3(	BottomPos.x, 
																BottomPos.y, 
																BottomBar.transform.position.z);
					break;
				case 1:
					AdViewTop_pos_z = AdViewTop.transform.position.z;
					// This is the top centre of the screen in world space; the object's own z is
					// kept so its depth order is unchanged.
					AdViewTop_pos = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width * 0.5f , Screen.height));
					AdViewTop.transform.position = new Vector3(AdViewTop_pos.x, AdViewTop_pos.y, AdViewTop_pos_z);
					
					
					BottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0 , 0));
					BottomBar.transform.position = new Vector3(	BottomPos.x, 
																BottomPos.y, 
																BottomBar.transform.position.z);
					
					AdViewTop.SendMessage("DispStart");
					AdWebViewIcon.SendMessage("AdcpcDisp");
					break;
				case 2:
					//spritebannerの対策
		 			BottomPos = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0 , 0)).x, BottomPos_y, 0);
		 			
					// The bar sits on the banner's top edge (BottomPos_y, in world units), raised by
					// tool_margin.
					BottomBar.transform.position = new Vector3(	BottomPos.x, 
																BottomPos.y + tool_margin, 
																BottomBar.transform.position.z);
	            	
					// The bottom ad sits at the screen's bottom edge, under the banner that the
					// bar rests on.
					AdViewBottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0 , 0));
					AdViewBottom.transform.position = new Vector3(	AdViewBottomPos.x, 
																	AdViewBottomPos.y, 
																	AdViewBottom.transform.position.z);
	            		
					AdViewBottom.SendMessage("DispStart");
					AdWebViewIcon.SendMessage("AdcpcDisp");
					break;
				case 3:
					//spritebannerの対策
					BottomPos = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0, 0)).x, BottomPos_y, 0);
					
					BottomBar.transform.position = new Vector3(	BottomPos.x, 
																BottomPos.y + tool_margin, 
																BottomBar.transform.position.z);
					
					AdViewTop_pos_z = AdViewTop.transform.position.z;
					AdViewTop_pos = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width * 0.5f , Screen.height));
					AdViewTop.transform.position = new Vector3(AdViewTop_pos.x, AdViewTop_pos.y, AdViewTop_pos_z);
				
					AdViewBottomPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0 , 0));
					AdViewBottom.transform.position = new Vector3(	AdViewBottomPos.x, 
																	AdViewBottomPos.y, 
																	AdViewBottom.transform.position.z);
	            		
					AdViewTop.SendMessage("DispStart");
					AdViewBottom.SendMessage("DispStart");
					AdWebViewIcon.SendMessage("AdcpcDisp");
					break;
				default:
					break;
				}
	}
	
	/// <summary>
	/// Unlike AdOff, each mode here also shows the icon; mode 0 and unknown modes do nothing.
	/// </summary>
	void AdOn()
	{
		switch (PlayerPrefs.GetInt("adEnable"))
			{
			case 1:
				AdWebViewIcon.SendMessage("VisibilityOn");
				AdViewTop.SendMessage("VisibilityOn");
				break;
			case 2:
				AdWebViewIcon.SendMessage("VisibilityOn");
				AdViewBottom.SendMessage("VisibilityOn");
				break;
			case 3:
				AdWebViewIcon.SendMessage("VisibilityOn");
				AdViewTop.SendMessage("VisibilityOn");
				AdViewBottom.SendMessage("VisibilityOn");
				break;
			default:
				break;
			}
	}
	
	void AdOff()
	{
		switch (PlayerPrefs.GetInt("adEnable"))
			{
			case 1:
				AdViewTop.SendMessage("VisibilityOff");
				break;
			case 2:
				AdViewBottom.SendMessage("VisibilityOff");
				break;
			case 3:
				AdViewTop.SendMessage("VisibilityOff");
				AdViewBottom.SendMessage("VisibilityOff");
				break;
			default:
				break;
			}
	}

	
	/// <summary>
	/// These ignore the mode and message all three ad objects.
	/// </summary>
	void AdDisplayOn()
	{
		AdViewTop.SendMessage("VisibilityOn");
		AdViewBottom.SendMessage("VisibilityOn");
		AdWebViewIcon.SendMessage("VisibilityOn");
	}

	void AdDisplayOff()
	{
		AdViewTop.SendMessage("VisibilityOff");
		AdViewBottom.SendMessage("VisibilityOff");
		AdWebViewIcon.SendMessage("VisibilityOff");
	}

	void AdWEbViewIconOn()
	{
		AdWebViewIcon.SendMessage("VisibilityOn");
	}

	void AdViewBottomOn()
	{
		AdViewBottom.SendMessage("VisibilityOn");
	}

	void AdViewTopOn()
	{
		AdViewTop.SendMessage("VisibilityOn");
	}

	void AdWEbViewIconOff()
	{
		AdWebViewIcon.SendMessage("VisibilityOff");
	}

	void AdViewBottomOff()
	{
		AdViewBottom.SendMessage("VisibilityOff");
	}

	void AdViewTopOff()
	{
		AdViewTop.SendMessage("VisibilityOff");
	}
	

}
