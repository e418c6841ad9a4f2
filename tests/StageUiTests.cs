/*
 * Exercises the stage UI outside the puzzles: the tweet popup and its text, the hint web page and
 * its ad handling, where the bars and ad views sit in each ad mode, and pinch zoom on the
 * tk2dCamera. The looping tests call Start("st1") for each case, so every case begins from a fresh
 * load with only the PlayerPrefs set before it.
 */
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

public class StageUiTests : Play {

	[Fact]
	public void TweetPopupTweetsTheServerTextAndCloses () {
		Start ("Title");
		PlayerPrefs.SetInt ("MyScore", 40);
		PlayStage (1, 2);
		Tap ("BtnMenu");
		Assert.False (Shown ("TweetpopUp"));
		// Closing the popup blocks a second close tap; 0.3 seconds later the popup is gone and the
		// close button takes taps again.
		Taps ("btn_twitter", "tweet_close_btn");
		Assert.False (Host.Tap ("tweet_close_btn"));
		Host.Wait (0.3f);
		Assert.False (Shown ("TweetpopUp"));
		Assert.True (Get<Collider> ("tweet_close_btn").enabled);
		Tap ("btn_twitter");
		Assert.True (Shown ("TweetpopUp"));
		Tap ("tweet_btn");
		// One step lets the tweet open its link, whose URL-escaped text embeds the MyScore value
		// of 40.
		Host.Step (1);
		Assert.Equal ("https://twitter.com/intent/tweet?&text=" + WWW.EscapeURL ("I escaped with 40 points!"), Host.Opened.Last ());
		Tap ("btn_home");
		Assert.Equal ("Title", Host.Scene);
	}

	[Fact]
	public void HintPageOpensForTheStageAndCloses () {
		Start ("Title");
		PlayStage (1, 2);
		WebViewObject page = Get<WebViewObject> ("webViewObjectMenu");
		Assert.EndsWith ("&stage=1", page.Url);
		// Loading the stage posts to hint_update.php exactly once.
		Assert.Single (GameServer.PostsTo ("hint_update.php"));
		AdManager ads = Get<AdManager> ("Ad");
		ads.AdShowBanner ();
		Vector3 home = At ("HintCloseBtn");
		Tap ("btn_hint");
		Assert.True (page.Visible);
		// Opening the hint page hides every ad.
		Assert.Empty (ads.Showing);
		Tap ("HintCloseBtn");
		Assert.False (page.Visible);
		Assert.Equal (home, At ("HintCloseBtn"));
		// After closing, the close button is back in place but inactive for a second, and then the
		// banner returns.
		Assert.False (Get<Collider> ("HintCloseBtn").enabled);
		Host.Wait (1f);
		Assert.True (Get<Collider> ("HintCloseBtn").enabled);
		Assert.Contains ("Banner", ads.Showing);
		// With ads turned off, closing the hint brings back no banner.
		PlayerPrefs.SetString ("adEnable", "adoff");
		ads.AdHideBanner ();
		Taps ("btn_hint", "HintCloseBtn");
		Host.Wait (1f);
		Assert.DoesNotContain ("Banner", ads.Showing);
	}

	[Fact]
	public void BarsSitByTheAdModeAndTheToolMargin () {
		PlayerPrefs.SetInt ("toolpos", 12);
		// bannerTop = -416 + 64 = -352. With toolpos 12 the bottom bar sits at -352 + 12 = -340 in
		// modes 2 and 3, and at -480 in modes 0 and 1. Toolarea stays at -352 in every mode.
		float bannerTop = -416f + 64f;
		float[] barY = { -480f, -480f, bannerTop + 12f, bannerTop + 12f };
		for (int mode = 0; mode <= 3; mode++) {
			PlayerPrefs.SetInt ("adEnable", mode);
			Start ("st1");
			Assert.Equal (barY [mode], At ("BottomBar").y, 3);
			Assert.Equal (bannerTop, At ("Toolarea").y, 3);
			// Odd modes show the top ad, modes 2 and 3 show the bottom ad, and any non-zero mode
			// shows the icon.
			Assert.Equal (mode == 1 || mode == 3, Get<AdWebView> ("AdViewTop").Displayed);
			Assert.Equal (mode >= 2, Get<AdWebView> ("AdViewBottom").Displayed);
			Assert.Equal (mode > 0, Get<AdWebView> ("AdWebViewIcon").Displayed);
		}
		Assert.Equal (480f, At ("AdViewTop").y, 3);
		Assert.Equal (-480f, At ("AdViewBottom").y, 3);
		// AdOff hides both banner views but leaves the icon visible, and AdOn shows both banner
		// views again.
		Host.Send ("BarManager", "AdOff", null);
		Assert.False (Get<AdWebView> ("AdViewTop").Visible || Get<AdWebView> ("AdViewBottom").Visible);
		Assert.True (Get<AdWebView> ("AdWebViewIcon").Visible);
		Host.Send ("BarManager", "AdOn", null);
		Assert.True (Get<AdWebView> ("AdViewTop").Visible && Get<AdWebView> ("AdViewBottom").Visible);
	}

	[Fact]
	public void PinchZoomsBetweenTheBounds () {
		float[] from = { 1.0f, 0.57f, 0.6f, 1.0f };
		float[] spread = { -60f, -60f, 60f, 60f };
		float[] to = { 0.95f, 0.55f, 0.65f, 1.0f };
		// Each pinch moves the zoom by 0.05 within 0.55 to 1.0: 1.0 - 0.05 = 0.95, 0.57 - 0.05 =
		// 0.52 is held at 0.55, 0.6 + 0.05 = 0.65, and 1.0 + 0.05 stays at 1.0.
		for (int i = 0; i < 4; i++) {
			Start ("st1");
			tk2dCamera camera = Get<tk2dCamera> ("tk2dCamera");
			camera.ZoomFactor = from [i];
			Host.Pinch (spread [i]);
			Assert.Equal (to [i], camera.ZoomFactor, 4);
		}
		// A pinch too small to zoom leaves no baseline for the next, which the moving first finger
		// widens enough to zoom in.
		Start ("st1");
		tk2dCamera zoom = Get<tk2dCamera> ("tk2dCamera");
		zoom.ZoomFactor = 0.6f;
		Host.Pinch (-10f);
		Assert.Equal (0.6f, zoom.ZoomFactor, 4);
		Host.Pinch (20f);
		Assert.Equal (0.65f, zoom.ZoomFactor, 4);
	}
}
