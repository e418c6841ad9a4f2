/*
 * Plays stages eleven through twenty to their clear by driving taps, shakes, swipes, tilts and
 * waits through the Host, then checking sprites, alpha and renderer state after the steps that
 * change them. Each test starts its stage with PlayStage or KeypadStage, works the puzzle in a
 * fixed order, and ends with ClearStage for the same number. Stage twenty then follows btn_next
 * into the Ending scene. Host.Wait calls sit wherever the next assertion or tap depends on a timed
 * change.
 */
using UnityEngine;
using UnityHost;
using Xunit;

public class Stage11To20Tests : Play {

	[Fact]
	public void Stage11Keypad3100WithItsMemos () {
		KeypadStage (11, 1, "1234", "3100");
		Taps ("UpscreenCloseBtn", "4_Dansa_doorLeft_Right", "MemoSS1");
		Assert.Equal ("st_memo", SpriteOf ("Serifu"));
		Tap ("Door");
		ClearStage (11);
	}

	[Fact]
	public void Stage12CushionsGiveTheKey () {
		PlayStage (12, 3);
		Tap ("SunayamaSS");
		// Ten shakes and then 2.1 seconds of waiting must leave SunayamaNum faded in; the range
		// lets alpha overshoot 1 by up to 0.05.
		Shake (10);
		Host.Wait (2.1f);
		Assert.InRange (Alpha ("SunayamaNum"), 1f, 1.05f);
		Tap ("UpscreenCloseBtn");
		// Four rounds of alternating the first two cushions, then 3, 3, 4, still leave Item1
		// hidden while Zabuton1_5 is drawn; one more tap on Zabuton4 finishes the sequence, and
		// after it the cushion stops taking taps.
		for (int i = 0; i < 4; i++) Taps ("Zabuton1", "Zabuton2");
		Taps ("Zabuton3", "Zabuton3", "Zabuton4");
		Assert.False (Shown ("Item1"));
		Assert.True (Get<Renderer> ("Zabuton1_5").enabled);
		Tap ("Zabuton4");
		Assert.False (Host.Tap ("Zabuton4"));
		// Tapping the door with the key only picked up leaves ClearObj untappable; slot 1 has to
		// be selected before the door tap for the clear to appear.
		Taps ("Item1", "Door");
		Assert.False (Host.Tap ("ClearObj"));
		Taps ("UseItem1", "Door");
		ClearStage (12);
	}

	[Fact]
	public void Stage13Keypad1936 () {
		KeypadStage (13, 2, "1963", "1936");
		Taps ("UpscreenCloseBtn", "Door");
		ClearStage (13);
	}

	[Fact]
	public void Stage14Keypad317AndItsHintChain () {
		KeypadStage (14, 2, "371", "317");
		Taps ("UpscreenCloseBtn", "3_Box_close");
		Assert.Equal ("3_box_close", SpriteOf ("3_Box_close"));
		Taps ("4_Dansa_doorLeft_Right", "Item1", "UseItem1", "3_Box_close", "Item2", "UseItem1", "PictureUp");
		Assert.True (Get<Renderer> ("MemoUp").enabled);
		Tap ("Door");
		ClearStage (14);
	}

	/// <summary>
	/// Swipes one door by dx and waits 0.6 seconds so the slide is done before the next swipe or
	/// check acts on it.
	/// </summary>
	static void SwipeDoor (string name, float dx) {
		Host.Swipe (name, dx);
		Host.Wait (0.6f);
	}

	[Fact]
	public void Stage15FakeDoorsThenTheKeyholeUpsideDown () {
		PlayStage (15, 3);
		// The door refuses taps until the four side doors are swiped in this order, each one left
		// or right by the sign of dx.
		Assert.False (Host.Tap ("Door"));
		SwipeDoor ("Door2", -100f);
		Assert.True (Shown ("Door2"));
		SwipeDoor ("Door1", 100f);
		SwipeDoor ("Door2", -100f);
		SwipeDoor ("Door3", -100f);
		SwipeDoor ("Door4", 100f);
		Taps ("Item1", "Door", "UseItem1");
		// The keyhole rejects taps while the device is level; tilting to (0, 1, 0) and stepping
		// one frame lets the tilt take effect, and the tilt is reset afterwards so it does not
		// carry into the later steps.
		Assert.False (Host.Tap ("TenkeyKeyHole"));
		Host.Tilt (0f, 1f, 0f);
		Host.Step (1);
		Tap ("TenkeyKeyHole");
		Host.Tilt (0f, 0f, 0f);
		Assert.Equal ("tenkey_clear", SpriteOf ("TenkeyLamp"));
		Taps ("UpscreenCloseBtn", "Door");
		ClearStage (15);
	}

	[Fact]
	public void Stage16ClothBoxAndMagicHand () {
		PlayStage (16, 4);
		Tap ("3_Shelf_doorRight");
		Host.Wait (0.6f);
		Taps ("Item1", "Yogore", "UseItem1", "Yogore");
		Host.Wait (2.1f);
		Assert.InRange (Alpha ("Yogore"), -0.05f, 0f);
		// Pressing Btn2 first is a wrong entry that lights the box lamp red; the 0.6-second wait
		// lets the lockout pass before the accepted sequence 1, 2, 1, 1, 2, 1.
		Taps ("St16_Box", "Btn2");
		Assert.Equal ("tenkey_notclear", SpriteOf ("BoxLamp"));
		Host.Wait (0.6f);
		Taps ("Btn1", "Btn2", "Btn1", "Btn1", "Btn2", "Btn1");
		Assert.Equal ("st16_box_open", SpriteOf ("3_Box_close"));
		Taps ("Item2", "UpscreenCloseBtn");
		// Item3 ignores taps until slot 1's item is selected; using it there disables slot 1's
		// renderer and puts the key sprite into slot 2.
		Assert.False (Host.Tap ("Item3"));
		Taps ("UseItem1", "Item3");
		Assert.Equal ("st1_key", SpriteOf ("UseItem2"));
		Assert.False (Get<Renderer> ("UseItem1").enabled);
		Taps ("UseItem2", "Door");
		ClearStage (16);
	}

	[Fact]
	public void Stage17Keypad936WithTheMermaidsHints () {
		KeypadStage (17, 2, "693", "936");
		Taps ("UpscreenCloseBtn", "Octpus1");
		Assert.Equal ("st_tenkey_clear", SpriteOf ("Serifu"));
		Taps ("MermaidBtn", "Octpus1");
		Assert.Equal ("st17_octopus_right_tap", SpriteOf ("Serifu"));
		Tap ("Door");
		ClearStage (17);
	}

	[Fact]
	public void Stage18SevenKeyKeypad4351 () {
		KeypadStage (18, 3, "4315", "4351");
		Taps ("UpscreenCloseBtn", "Door");
		ClearStage (18);
	}

	[Fact]
	public void Stage19KeypadByButtonIndices4625 () {
		KeypadStage (19, 10, "5736", "4625");
		Taps ("UpscreenCloseBtn", "Door");
		ClearStage (19);
	}

	[Fact]
	public void Stage20DialsOtohimeAndTheOldManThenTheEnding () {
		PlayStage (20, 7);
		Taps ("TamateBakoSS", "OkBtn");
		Assert.Equal ("tenkey_notclear", SpriteOf ("TenkeyLamp"));
		Host.Wait (1.1f);
		// The first OK with the dials untouched is rejected and locks input, hence the 1.1-second
		// wait; the dials are then set by two Btn1 taps, four Btn2 taps and six Btn3 taps before
		// OK.
		Taps ("Btn1", "Btn1", "Btn2", "Btn2", "Btn2", "Btn2");
		for (int i = 0; i < 6; i++) Tap ("Btn3");
		Tap ("OkBtn");
		Assert.Equal ("st20_tamatebako_tenkey_ss", SpriteOf ("UseItem1"));
		Assert.Equal ("st20_tamatebako_get", SpriteOf ("Serifu"));
		Taps ("UpscreenCloseBtn", "BtnRight", "BtnLeft");
		Assert.Equal ("st20_otohime_boy_tap", SpriteOf ("Serifu"));
		Tap ("Otohime");
		// Jijii stays hidden until slot 1's item is used on Otohime; the 8.5-second wait covers
		// the sequence that follows before Jijii can be tapped.
		Assert.False (Shown ("Jijii"));
		Taps ("UseItem1", "Otohime");
		Host.Wait (8.5f);
		Taps ("Jijii", "UpscreenCloseBtn", "Item3", "UseItem1", "Door");
		ClearStage (20);
		Tap ("btn_next");
		Host.Wait (1f);
		Assert.Equal ("Ending", Host.Scene);
	}
}
