// Stand-ins for the ad services: no ad is fetched or shown. Each keeps what it was told to show.
using System.Collections.Generic;
using UnityEngine;

// The "Ad" object's manager: which ads are showing.
public class AdManager : MonoBehaviour
{
	public readonly HashSet<string> Showing = new HashSet<string>();

	void Show(string ad, bool on) { if (on) Showing.Add(ad); else Showing.Remove(ad); }
	public void AdShowBanner() { Show("Banner", true); }
	public void AdHideBanner() { Show("Banner", false); }
	public void AdShowBanner2() { Show("Banner2", true); }
	public void AdHideBanner2() { Show("Banner2", false); }
	public void AdShowIcon() { Show("Icon", true); }
	public void AdHideIcon() { Show("Icon", false); }
	public void AdShowIcon2() { Show("Icon2", true); }
	public void AdHideIcon2() { Show("Icon2", false); }
	public void AdShowBigBanner() { Show("BigBanner", true); }
	public void AdHideBigBanner() { Show("BigBanner", false); }
	public void SceanMove() { }
}

public class AdEscapeWall : MonoBehaviour
{
	public bool Visible;
	public void VisibilityOff() { Visible = false; }
	public void escape_wall_on() { Visible = true; }
}

public class AdEscapeIcon : MonoBehaviour { }

public class Rectangle : MonoBehaviour
{
	public void CollOn() { }
	public void CollOff() { }
}

// The ad-view script on the banner, icon and ad-window objects, reached by SendMessage.
public class AdWebView : MonoBehaviour
{
	public bool Displayed, Visible;
	void DispStart() { Displayed = Visible = true; }
	void AdcpcDisp() { Displayed = Visible = true; }
	void AdViewDisp() { Displayed = Visible = true; Engine.Say("ad view " + name); }
	void VisibilityOn() { Visible = true; }
	void VisibilityOff() { Visible = false; }
}
