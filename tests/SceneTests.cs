/*
 * Drives whole scenes through Host taps and waits and checks where each leads. A false from
 * Host.Tap marks a button that cannot be hit at that moment, such as a locked stage or one behind
 * a fade; sprite names, alphas, Host.Opened, Host.Log and server posts show the outcome.
 */
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

public class SceneTests : Play {

	[Fact]
	public void OpeningStepsThroughTheStoryIntoStageOne () {
		Start ("Title");
		Tap ("btn_start");
		Assert.Equal ("Opening", Host.Scene);
		// Each BtnNext moves one line, so three taps from the first line give the fourth.
		Taps ("BtnNext", "BtnNext", "BtnNext");
		Assert.Equal ("op_serihu_4", SpriteOf ("Serifu"));
		Assert.Equal ("op_bg_utage", SpriteOf ("Bg"));
		Assert.True (Shown ("Otohime"));
		Assert.False (Shown ("Turtle"));
		Taps ("BtnNext", "BtnNext", "BtnNext");
		Assert.Equal ("op_serihu_7", SpriteOf ("Serifu"));
		Tap ("BtnNext");
		Assert.Equal ("st1", Host.Scene);
		// AudioSource.Stop logs only when something is playing, so a last music line of "music
		// stopped" shows the opening's music was playing and ended on leaving.
		Assert.Equal ("music stopped", Host.Log.Last (line => line.StartsWith ("music")));
	}

	[Fact]
	public void StageSelectOpensClearedStagesAndTheExtraRoute () {
		Start ("Title");
		Tap ("btn_select");
		Assert.Equal ("StageSelect", Host.Scene);
		// With no stage saved, stage 2 is locked: the tap misses and the scene stays.
		Assert.False (Host.Tap ("Stage2"));
		Assert.Equal ("StageSelect", Host.Scene);
		Tap ("btn_home");
		Assert.Equal ("Title", Host.Scene);

		// Saving stages 1 to 20 as cleared before reloading the scene lets Stage21 load while
		// Stage22 stays locked.
		for (int i = 1; i <= 20; i++) PlayerPrefs.SetInt ("StageNo" + i, 1);
		Start ("StageSelect");
		Assert.Equal ("select_clear", SpriteOf ("Stage20"));
		Assert.Equal ("select_lock", SpriteOf ("Stage22"));
		Tap ("ArrowRight");
		Assert.True (Shown ("StageNext") && !Shown ("StagePre"));
		Assert.True (Get<Renderer> ("ExtraStageText").enabled);
		// There are only two pages, so a second ArrowRight finds nothing to tap.
		Assert.False (Host.Tap ("ArrowRight"));
		Assert.False (Host.Tap ("Stage22"));
		Tap ("ArrowLeft");
		Assert.True (Shown ("StagePre") && !Shown ("StageNext"));
		Assert.False (Get<Renderer> ("ExtraStageText").enabled);
		Tap ("ArrowRight");
		Tap ("Stage21");
		Assert.Equal ("st21", Host.Scene);
	}

	[Fact]
	public void TitleButtonsShareAndReview () {
		Start ("Title");
		Tap ("btn_twitter");
		// The test steps a frame before reading Host.Opened; the fresh save gives a score of 0 in
		// the shared text.
		Host.Step (1);
		Assert.StartsWith ("https://twitter.com/intent/tweet?&text=I+escaped+with+0+points", Host.Opened.Last ());
		Tap ("btn_line");
		Assert.StartsWith ("http://line.me/R/msg/text/?", Host.Opened.Last ());
		Assert.EndsWith (WWW.EscapeURL ("http://app-host.example/game/line"), Host.Opened.Last ());
		Tap ("QuestionFrame");
		Assert.Equal ("http://www.studio.example/escape", Host.Opened.Last ());
		Tap ("Report");
		Assert.StartsWith ("mailto:support@studio.example?subject=", Host.Opened.Last ());
		Assert.EndsWith ("ver101", Host.Opened.Last ());

		// Reviewing from the popup saves ReviewFin as 1 and sends the player on to the escape
		// wall, which BtnClose then hides.
		Tap ("PopUpReview");
		Assert.Equal (1, PlayerPrefs.GetInt ("ReviewFin"));
		Assert.Equal ("market://details?id=com.example.game", Host.Opened.Last ());
		Assert.False (Shown ("ReviewPopUp"));
		Assert.True (Shown ("Escape_wall") && Get<AdEscapeWall> ("Escape_wall").Visible);
		Tap ("BtnClose");
		Assert.False (Shown ("Escape_wall") || Get<AdEscapeWall> ("Escape_wall").Visible);
		// A later review only opens the store.
		int opened = Host.Opened.Count;
		Tap ("Review");
		Assert.Equal (opened + 1, Host.Opened.Count);
		Assert.False (Shown ("Escape_wall"));
	}

	[Fact]
	public void TitleReviewPopupClosesToTheEscapeWall () {
		Start ("Title");
		// Closing the popup without reviewing also shows the wall but leaves ReviewFin at 0.
		Tap ("Close");
		Assert.False (Shown ("ReviewPopUp"));
		Assert.True (Get<AdEscapeWall> ("Escape_wall").Visible);
		Assert.Equal (0, PlayerPrefs.GetInt ("ReviewFin"));
		Send ("TitleManager", "GoStageSelect", null);
		Assert.Equal ("StageSelect", Host.Scene);
		Start ("Title");
		Send ("TitleManager", "GoOpening", null);
		Assert.Equal ("st1", Host.Scene);
	}

	[Fact]
	public void EndingFadesSlideToSlideIntoResult () {
		Start ("Ending");
		Tap ("NextBtn");
		// While the slide fades, NextBtn cannot be hit.
		Assert.False (Host.Tap ("NextBtn"));
		Host.Wait (1.5f);
		// The ranges allow a small overshoot past 0 and 1: 1.5 s in, Ending2 is most of the way
		// up, and by 2 s it is full.
		Assert.InRange (Alpha ("Ending2"), 0.7f, 0.9f);
		Host.Wait (0.5f);
		Assert.InRange (Alpha ("Ending1"), -0.05f, 0f);
		Assert.InRange (Alpha ("Ending2"), 1f, 1.05f);
		Tap ("NextBtn");
		Host.Wait (2f);
		Tap ("NextBtn");
		Host.Wait (2f);
		Assert.InRange (Alpha ("Ending4"), 1f, 1.05f);
		Tap ("NextBtn");
		Assert.Equal ("Result", Host.Scene);
	}

	[Fact]
	public void ResultTellsTheStoryThenTheExtraRoute () {
		Start ("Result");
		Host.Wait (0.5f);
		// Half a second in, the scene has posted its clear to the server exactly once, as stage
		// 21.
		Assert.Equal ("21", GameServer.PostsTo ("clear_update.php").Single () ["clearstage"]);
		Taps ("BtnNext", "BtnNext", "BtnNext", "BtnNext");
		Assert.Equal ("result_serihu_5", SpriteOf ("Serifu"));
		Assert.Equal ("urasima_komaru", SpriteOf ("UrashimaFace"));
		Tap ("BtnNext");
		Assert.True (Get<Renderer> ("Ryuuguujyou").enabled);
		// The reveal runs on its own for about 6.5 s before the last line, logo and buttons
		// appear.
		Host.Wait (6.5f);
		Assert.Equal ("result_serihu_7", SpriteOf ("Serifu"));
		Assert.InRange (Alpha ("Logo"), 1f, 1.05f);
		Assert.True (new[] { "btn_home", "btn_twitter", "btn_line", "MoreApp", "Review", "btn_extra" }.All (Shown));
		Tap ("btn_extra");
		// The extra route hides its button and the logo before telling its own lines, the last of
		// which leads to stage 21.
		Assert.False (Shown ("btn_extra") || Get<Renderer> ("Logo").enabled);
		Taps ("BtnNext", "BtnNext", "BtnNext", "BtnNext");
		Assert.True (Shown ("Otohime"));
		Host.Wait (2.5f);
		Assert.InRange (Alpha ("ExtraSerifu4"), 1f, 1.05f);
		Tap ("BtnNext");
		Assert.Equal ("st21", Host.Scene);
	}

	[Fact]
	public void ExtraResultTellsItsStory () {
		Start ("ExtraResult");
		Host.Wait (0.5f);
		Assert.Equal ("31", GameServer.PostsTo ("clear_update.php").Single () ["clearstage"]);
		Tap ("BtnNext");
		Assert.True (Shown ("UrashimaBody") && Get<Renderer> ("ExclamationMark").enabled);
		Taps ("BtnNext", "BtnNext", "BtnNext", "BtnNext", "BtnNext");
		Assert.Equal ("extra_result_serihu_7", SpriteOf ("Serifu"));
		Assert.True (Shown ("LastSerifu"));
		Tap ("BtnNext");
		Host.Wait (5f);
		// Five seconds after the last tap the story controls are gone and the end line is fully
		// shown.
		Assert.False (Shown ("BtnNext") || Shown ("LastSerifu"));
		Assert.InRange (Alpha ("EndSerifu2"), 1f, 1.05f);
		Assert.True (new[] { "btn_home", "tweet_btn", "btn_line", "MoreApp", "Review", "btn_select" }.All (Shown));
		Tap ("tweet_btn");
		Host.Step (1);
		Assert.StartsWith ("https://twitter.com/intent/tweet?&text=", Host.Opened.Last ());
	}
}
