/*
 * Plays stages twenty-one through thirty to their clear, many of them through dial boxes driven by
 * DialBox. DialBox presses OK too early, waits out the red-lamp lockout, taps each dial its set
 * number of times and then expects the tenkey_clear lamp. Keypad doors go through DoorKeypad with
 * a first entry and the code the test names; stage twenty-seven derives its code from the current
 * year. Where a target should not respond yet, Host.Tap returning false is asserted. Stage thirty
 * ends by following btn_next into the ExtraResult scene.
 */
using System;
using UnityEngine;
using UnityHost;
using Xunit;

public class Stage21To30Tests : Play {

	/// <summary>
	/// Dials set by taps, then OK: a wrong setting first lights the lamp red and locks the dials for
	/// a second.
	/// </summary>
	static void DialBox (string ok, string lamp, params object[] tapsAndTimes) {
		// OK is pressed before any dial moves, so this assertion holds only when the starting
		// setting is wrong.
		Tap (ok);
		Assert.Equal ("tenkey_notclear", SpriteOf (lamp));
		Host.Wait (1.1f);
		// tapsAndTimes alternates a target name and a boxed int count, so ("Btn1", 6, "Btn3", 5)
		// taps Btn1 six times and then Btn3 five times; an odd length throws on the missing count,
		// and a count that is not an int fails the cast.
		for (int i = 0; i < tapsAndTimes.Length; i += 2) Repeat ((string)tapsAndTimes [i], (int)tapsAndTimes [i + 1]);
		Tap (ok);
		Assert.Equal ("tenkey_clear", SpriteOf (lamp));
	}

	[Fact]
	public void Stage21CandlesShadowAndThreeButtons () {
		PlayStage (21, 0);
		Taps ("Item1", "UseItem1", "6_LantanLeft");
		// Using the candle on the left lantern keeps it in slot 1 with a new sprite, but the
		// shadow still refuses taps until the step door is opened.
		Assert.Equal ("st21_candle_2", SpriteOf ("UseItem1"));
		Assert.False (Host.Tap ("Shadow"));
		Taps ("4_Dansa_doorLeft_Right", "UseItem1", "Shadow");
		// The shadow's change needs 2.1 seconds before Rat1 is drawn.
		Host.Wait (2.1f);
		Assert.True (Get<Renderer> ("Rat1").enabled);
		Tap ("Door");
		// The order 1, 2, 3 is rejected; after the 1.1-second lockout the order 1, 3, 2 is
		// accepted.
		Taps ("Btn1", "Btn2", "Btn3", "OkBtn");
		Assert.Equal ("tenkey_notclear", SpriteOf ("TenkeyLamp"));
		Host.Wait (1.1f);
		Taps ("Btn1", "Btn3", "Btn2", "OkBtn");
		Assert.Equal ("st_o_tenkey_clear", SpriteOf ("Serifu"));
		Taps ("UpscreenCloseBtn", "Door");
		ClearStage (21);
	}

	[Fact]
	public void Stage22Keypad4379WithTheScroll () {
		PlayStage (22, 0);
		Taps ("Item1", "UseItem1", "MakimonoUp");
		Host.Wait (2.1f);
		// The scroll fades in over about two seconds; alpha may overshoot 1 by up to 0.05.
		Assert.InRange (Alpha ("Makimono"), 1f, 1.05f);
		DoorKeypad (22, "1234", "4379");
		Taps ("UpscreenCloseBtn", "Door");
		ClearStage (22);
	}

	[Fact]
	public void Stage23ButtonsPlacedThenTheBoxDials () {
		PlayStage (23, 0);
		Taps ("Item1", "Item2", "3_Box_close");
		// Btn1 refuses taps until the pieces from slots 1 and 2 are placed on both absent bases.
		Assert.False (Host.Tap ("Btn1"));
		Taps ("UseItem1", "AbsentBase1", "UseItem2", "AbsentBase2");
		Assert.True (Get<Renderer> ("PlacedBtn").enabled && Get<Renderer> ("PlacedOkBtn").enabled);
		// Btn1 takes six taps, Btn3 five and Btn4 nine; Btn2 keeps its starting value.
		DialBox ("OkBtn", "BtnLamp", "Btn1", 6, "Btn3", 5, "Btn4", 9);
		Assert.Equal ("3_box_open", SpriteOf ("3_Box_close"));
		Taps ("Item3", "UpscreenCloseBtn", "Door");
		Assert.False (Host.Tap ("ClearObj"));
		Taps ("UseItem1", "Door");
		ClearStage (23);
	}

	[Fact]
	public void Stage24BoxButtonsThenTiltInTheThirdRoom () {
		PlayStage (24, 0);
		Taps ("3_Box_close", "Btn1");
		// Btn1 alone is a wrong entry; after the 0.6-second lockout the accepted run is two Btn2,
		// four Btn1 and three Btn2.
		Assert.Equal ("tenkey_notclear", SpriteOf ("BoxLamp"));
		Host.Wait (0.6f);
		Taps ("Btn2", "Btn2", "Btn1", "Btn1", "Btn1", "Btn1", "Btn2", "Btn2", "Btn2");
		Assert.Equal ("tenkey_clear", SpriteOf ("BoxLamp"));
		Assert.True (Shown ("MemoSS"));
		Tap ("UpscreenCloseBtn");
		// With the tilt applied and one frame stepped, Item1 is still hidden; moving two rooms
		// right while the tilt is held breaks the bottle, and the tilt is reset before the item is
		// collected.
		Host.Tilt (0f, 1f, 0f);
		Host.Step (1);
		Assert.False (Shown ("Item1"));
		Taps ("BtnRight", "BtnRight");
		Host.Tilt (0f, 0f, 0f);
		Assert.True (Shown ("BinBroken") && !Shown ("Bin"));
		Taps ("Item1", "BtnLeft", "BtnLeft", "UseItem1", "Door");
		ClearStage (24);
	}

	[Fact]
	public void Stage25OneMatchLightsBothLanterns () {
		PlayStage (25, 0);
		Assert.False (Host.Tap ("Item1"));
		Tap ("4_Dansa_doorLeft_Right");
		Host.Wait (0.6f);
		Taps ("Item1", "1_LantanLeft", "HoleLeft");
		// The left hole stays closed unless slot 1 is selected; opening it also closes the
		// close-up, which leaves UpScreenNameString empty.
		Assert.False (Shown ("LantanOpenLeft"));
		Taps ("UseItem1", "HoleLeft");
		Assert.True (Shown ("LantanOpenLeft"));
		Assert.Equal ("", Get<BtnManager> ("BtnManager").UpScreenNameString);
		// The right lantern and hole are tapped without selecting slot 1 again, and Item2 then
		// supplies what opens the door.
		Taps ("1_LantanRight", "HoleRight", "Item2", "UseItem2", "Door");
		ClearStage (25);
	}

	[Fact]
	public void Stage26MemoScrollTurtleAndBoxDials () {
		PlayStage (26, 0);
		Tap ("5_DoorRight_Left");
		Host.Wait (0.6f);
		Taps ("Item1", "3_Shelf_doorRight", "Makimono");
		Assert.Equal ("st_o_memo", SpriteOf ("Serifu"));
		Taps ("UseItem1", "MakimonoUp");
		Assert.True (Get<Renderer> ("MemoUp").enabled);
		Taps ("UpscreenCloseBtn", "TurtleUp");
		Assert.Equal ("st26_turtle_tap", SpriteOf ("Serifu"));
		Tap ("3_Box_close");
		DialBox ("OkBtn", "BtnLamp", "Btn1", 1, "Btn2", 3, "Btn3", 4, "Btn5", 2);
		Taps ("Item2", "UpscreenCloseBtn", "UseItem1", "Door");
		ClearStage (26);
	}

	[Fact]
	public void Stage27KeypadOfTheYearLessNine () {
		PlayStage (27, 0);
		Taps ("Item1", "UseItem1", "3_Box_close", "Makimono");
		Assert.Equal ("st_o_memo", SpriteOf ("Serifu"));
		// For a current year Y the entry is the decimal string of Y - 9, so the expected code
		// moves with the clock.
		DoorKeypad (27, "1234", (DateTime.Now.Year - 9).ToString ());
		Taps ("UpscreenCloseBtn", "Door");
		ClearStage (27);
	}

	[Fact]
	public void Stage28ScrollDialsPolaroidThenKeypad3584 () {
		PlayStage (28, 0);
		// The hanging scroll refuses taps until its own dial box, reached through KakejikuTenkey,
		// is solved.
		Assert.False (Host.Tap ("3_Kakejiku"));
		Tap ("KakejikuTenkey");
		// Kakejiku dials 2 to 5 get 1, 4, 3 and 2 taps; dial 1 keeps its starting value.
		DialBox ("KakejikuOkBtn", "KakejikuBtnLamp", "KakejikuBtn2", 1, "KakejikuBtn3", 4, "KakejikuBtn4", 3, "KakejikuBtn5", 2);
		Taps ("UpscreenCloseBtn", "3_Kakejiku", "Item1", "UseItem1", "Kabin", "Photo");
		Assert.Equal ("st_o_memo", SpriteOf ("Serifu"));
		DoorKeypad (28, "1234", "3584");
		Taps ("UpscreenCloseBtn", "Door");
		ClearStage (28);
	}

	[Fact]
	public void Stage29BoxDialsJewelThenKeypad5417 () {
		PlayStage (29, 0);
		Tap ("4_Dansa_doorLeft_Right");
		Host.Wait (0.6f);
		Taps ("Memo1", "Box");
		DialBox ("BoxOkBtn", "BoxBtnLamp", "BoxBtn2", 3, "BoxBtn3", 2, "BoxBtn4", 1);
		Tap ("Jewel");
		Assert.Equal ("st_o_memo", SpriteOf ("Serifu"));
		Tap ("UpscreenCloseBtn");
		DoorKeypad (29, "1234", "5417");
		Taps ("UpscreenCloseBtn", "Door");
		ClearStage (29);
	}

	[Fact]
	public void Stage30StarsDynamiteAndTheRockThenExtraResult () {
		PlayStage (30, 0);
		Tap ("3_Box_close");
		// Box dial 1 takes nine taps, and dials 2 to 4 take one tap each.
		DialBox ("BoxOkBtn", "BoxBtnLamp", "BoxBtn1", 9, "BoxBtn2", 1, "BoxBtn3", 1, "BoxBtn4", 1);
		Taps ("Item3", "UpscreenCloseBtn", "Item1", "Item2", "Dynamite");
		// The first placement of the three stars is rejected. After the 1.1-second lockout, slot 1
		// again shows st30_star_pink and the OK button refuses taps. The stars are then placed
		// once more, and this time the entry is accepted and the close-up closes.
		Taps ("UseItem1", "Star1", "UseItem2", "Star2", "UseItem3", "Star3", "DynamiteOkBtn");
		Assert.Equal ("tenkey_notclear", SpriteOf ("DynamiteLamp"));
		Host.Wait (1.1f);
		Assert.Equal ("st30_star_pink", SpriteOf ("UseItem1"));
		Assert.False (Host.Tap ("DynamiteOkBtn"));
		Taps ("UseItem1", "Star1", "UseItem2", "Star2", "UseItem3", "Star3", "DynamiteOkBtn");
		Assert.Equal ("", Get<BtnManager> ("BtnManager").UpScreenNameString);
		Tap ("Switch");
		// The switch needs 3.2 seconds before RockBreak is drawn.
		Host.Wait (3.2f);
		Assert.True (Get<Renderer> ("RockBreak").enabled);
		Tap ("Door");
		ClearStage (30);
		Tap ("btn_next");
		Host.Wait (1f);
		Assert.Equal ("ExtraResult", Host.Scene);
	}
}
