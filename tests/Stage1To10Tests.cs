/*
 * Plays stages two through ten from start to clear, one test per stage, using taps, shakes, swipes
 * and keypad entries on the Host. Most keypad stages go through KeypadStage with a first entry and
 * then the code the test is named for. They then close the close-up and tap the door. The other
 * stages check the sprites, renderers and animations that each step should change. Every test ends
 * with ClearStage for its own number.
 */
using UnityEngine;
using UnityHost;
using Xunit;

public class Stage1To10Tests : Play {

	[Fact]
	public void Stage2ShakesTheBottleOpen () {
		PlayStage (2, 1);
		// The shake count carries over between calls in the same room: ten shakes in the first
		// room and nine after moving do nothing, while two more (eleven in that room) break the
		// bottle.
		Shake (10);
		Assert.False (Shown ("BinBroken"));
		Taps ("BtnRight", "BtnRight");
		Shake (9);
		Assert.False (Shown ("BinBroken"));
		Shake (2);
		Assert.True (Shown ("BinBroken") && !Shown ("Bin"));
		Taps ("Item1", "BtnLeft", "BtnLeft", "Door");
		Assert.False (Host.Tap ("ClearObj"));
		Taps ("UseItem1", "Door");
		ClearStage (2);
	}

	[Fact]
	public void Stage3CombBreaksTheLanterns () {
		PlayStage (3, 3);
		Taps ("Item2", "St3_Turtle", "LanternUp");
		// The lantern animates before the comb is used; once it is used, 1.1 seconds bring the
		// turtle's getting-up sprite, and a further second hides the lantern and starts Turtle1's
		// animation.
		Assert.True (Get<tk2dSpriteAnimator> ("Lantern1").Playing);
		Taps ("MermaidBtn", "TurtleUp");
		Assert.Equal ("st3_turtle_tap", SpriteOf ("Serifu"));
		Taps ("UseItem1", "LanternUp");
		Host.Wait (1.1f);
		Assert.Equal ("st3_turtle_getup", SpriteOf ("Turtle2"));
		Host.Wait (1f);
		Assert.False (Get<Renderer> ("Lantern1").enabled);
		Assert.True (Get<Animation> ("Turtle1").isPlaying);
		Taps ("Item1", "UpscreenCloseBtn", "UseItem1", "Door");
		ClearStage (3);
	}

	[Fact]
	public void Stage4ShelfBoxAndFishBoard () {
		PlayStage (4, 2);
		// Item1 refuses taps at first and becomes tappable only after the shelf door is opened and
		// 0.6 seconds pass.
		Assert.False (Host.Tap ("Item1"));
		Tap ("FishItaban");
		Assert.Equal ("st4_fish_itaban_tap", SpriteOf ("Serifu"));
		Taps ("UpscreenCloseBtn", "3_Shelf_doorRight");
		Host.Wait (0.6f);
		Taps ("Item1", "3_Box_close");
		// Tapping the box with no slot selected leaves Item2 hidden; it opens only when slot 1 is
		// selected first.
		Assert.False (Shown ("Item2"));
		Taps ("UseItem1", "3_Box_close");
		Assert.Equal ("3_box_open", SpriteOf ("3_Box_close"));
		Taps ("Item2", "UseItem1", "FishItaban");
		Assert.True (Get<Renderer> ("YellowFish").enabled);
		Tap ("Item3");
		Assert.Equal ("PictureSS", Get<BtnManager> ("BtnManager").UpScreenNameString);
		Assert.Equal ("st_memo", SpriteOf ("Serifu"));
		Taps ("UpscreenCloseBtn", "UseItem1", "Door");
		ClearStage (4);
	}

	[Fact]
	public void Stage5Keypad3591 () {
		KeypadStage (5, 4, "1234", "3591");
		Taps ("UpscreenCloseBtn", "Door");
		ClearStage (5);
	}

	[Fact]
	public void Stage6Keypad1032 () {
		KeypadStage (6, 3, "0000", "1032");
		Taps ("UpscreenCloseBtn", "Door");
		ClearStage (6);
	}

	[Fact]
	public void Stage7Keypad1001WithTheFishSwimming () {
		KeypadStage (7, 3, "1111", "1001");
		// This only confirms that Fish1 is no longer at x = 1000 by the time the keypad is done.
		Assert.NotEqual (1000f, At ("Fish1").x);
		Taps ("UpscreenCloseBtn", "Door");
		ClearStage (7);
	}

	[Fact]
	public void Stage8Keypad1801956AfterTheMemo () {
		PlayStage (8, 4);
		Tap ("MemoSS");
		Assert.Equal ("MemoSS", Get<BtnManager> ("BtnManager").UpScreenNameString);
		Tap ("UpscreenCloseBtn");
		Tap ("Door");
		// A six-digit entry is rejected with the red lamp; after the 1.1-second lockout the
		// seven-digit code is accepted.
		Enter ("180195");
		Assert.Equal ("tenkey_notclear", SpriteOf ("TenkeyLamp"));
		Host.Wait (1.1f);
		Enter ("1801956");
		Taps ("UpscreenCloseBtn", "Door");
		ClearStage (8);
	}

	[Fact]
	public void Stage9KeypadThenSwipeTheDoorsOpen () {
		KeypadStage (9, 2, "332", "323");
		// Right after the keypad clears, the door still refuses taps; the scene is ready for the
		// swipes only after 2.1 seconds.
		Assert.False (Host.Tap ("Door"));
		Host.Wait (2.1f);
		Tap ("UpscreenCloseBtn");
		Host.Swipe ("SwipeLeft", 100f);
		// A rightward swipe on SwipeLeft leaves its collider active, so the leftward swipe that
		// follows still reaches it; the stage then clears by swipes alone, without a door tap.
		Assert.True (Get<Collider> ("SwipeLeft").enabled);
		Host.Swipe ("SwipeLeft", -100f);
		Host.Swipe ("SwipeRight", 100f);
		ClearStage (9);
	}

	[Fact]
	public void Stage10Keypad653 () {
		KeypadStage (10, 4, "6530", "653");
		Taps ("UpscreenCloseBtn", "Door");
		ClearStage (10);
	}
}
