/*
 * Checks behaviour shared by the stages, mostly on stage one. It covers room navigation with the
 * arrows, opening and closing close-ups and the ad banners they swap, the menu, and the sliding
 * furniture. It also covers item pickup into the three slots with a single selection highlight,
 * and the clear flow that saves progress, posts to the server and loads the next scene. The retry
 * test counts scene-load lines in Host.Log, because the scene name is the same before and after a
 * reload.
 */
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

public class StageTests : Play {

	[Fact]
	public void ArrowsStepThroughTheSixRoomsBothWays () {
		PlayStage (1, 2);
		string[] names = { "room_suisoumae", "room_ima", "room_enkai_iriguti", "room_enkai_kyakuseki", "room_enkai_butai", "room_tobira" };
		// Each right tap gives the next room name and puts Bg(i + 2) at the origin, wrapping after
		// Bg6: i = 0 centres Bg2, i = 4 centres Bg6 and i = 5 wraps to Bg1.
		for (int i = 0; i < 6; i++) {
			Tap ("BtnRight");
			Assert.Equal (names [i], SpriteOf ("StageName"));
			Assert.Equal (Vector3.zero, At ("Bg" + ((i + 1) % 6 + 1)));
		}
		// One left tap from Bg1 wraps back to the fifth room's name and to Bg6, and moves Bg1 off
		// the origin.
		Tap ("BtnLeft");
		Assert.Equal ("room_enkai_butai", SpriteOf ("StageName"));
		Assert.Equal (Vector3.zero, At ("Bg6"));
		Assert.NotEqual (Vector3.zero, At ("Bg1"));
	}

	[Fact]
	public void CloseUpOpensAloneAndClosesBack () {
		PlayStage (1, 2);
		Vector3 octopus = At ("St1_Octpus");
		Tap ("St1_Octpus");
		// The tapped object moves to the origin while its close-up is open, and both arrows hide.
		Assert.Equal (Vector3.zero, At ("St1_Octpus"));
		Assert.False (Shown ("BtnLeft") || Shown ("BtnRight"));
		// No other close-up opens while one shows.
		Host.Send ("BtnManager", "UpScreen", "SerifuUp");
		Assert.Equal ("St1_Octpus", Get<BtnManager> ("BtnManager").UpScreenNameString);
		// An open close-up shows Banner2 in place of Banner; closing it brings Banner back.
		AdManager ads = Get<AdManager> ("Ad");
		Assert.Contains ("Banner2", ads.Showing);
		Assert.DoesNotContain ("Banner", ads.Showing);
		Tap ("UpscreenCloseBtn");
		// Closing returns the octopus exactly to the position it had before the tap.
		Assert.Equal (octopus, At ("St1_Octpus"));
		Assert.True (Shown ("BtnLeft") && Shown ("BtnRight"));
		Assert.Contains ("Banner", ads.Showing);
		Assert.False (Shown ("UpscreenCloseBtn"));
	}

	[Fact]
	public void MenuAndTheStageFurnitureToggle () {
		PlayStage (1, 2);
		Tap ("BtnMenu");
		Assert.True (Shown ("Menu") && Shown ("btn_close"));
		Tap ("btn_close");
		Assert.False (Shown ("Menu") || Shown ("btn_close"));

		float shelf = At ("3_Shelf_doorRight").x;
		Tap ("3_Shelf_doorRight");
		// A second tap during the slide is refused; after 0.6 seconds the shelf door is 150
		// further right, and the next tap slides it back.
		Assert.False (Host.Tap ("3_Shelf_doorRight"));
		Host.Wait (0.6f);
		Assert.Equal (shelf + 150f, At ("3_Shelf_doorRight").x, 3);
		Tap ("3_Shelf_doorRight");
		Host.Wait (0.6f);
		Assert.Equal (shelf, At ("3_Shelf_doorRight").x, 3);

		float[] doors = { At ("4_Dansa_doorLeft_Right").x, At ("4_Dansa_doorRight_Left").x, At ("5_DoorLeft_Right").x, At ("5_DoorRight_Left").x };
		Taps ("4_Dansa_doorLeft_Right", "4_Dansa_doorRight_Left", "5_DoorLeft_Right", "5_DoorRight_Left");
		Host.Wait (0.6f);
		// The two step doors move 200 left, and the two inner doors move 150 in opposite
		// directions.
		Assert.Equal (doors [0] - 200f, At ("4_Dansa_doorLeft_Right").x, 3);
		Assert.Equal (doors [1] - 200f, At ("4_Dansa_doorRight_Left").x, 3);
		Assert.Equal (doors [2] - 150f, At ("5_DoorLeft_Right").x, 3);
		Assert.Equal (doors [3] + 150f, At ("5_DoorRight_Left").x, 3);

		// The hanging scroll toggles between its closed and open sprites, and the closed state
		// also hides the writing's renderer.
		Tap ("3_Kakejiku");
		Assert.Equal ("3_kakejiku_close", SpriteOf ("3_Kakejiku"));
		Assert.False (Get<Renderer> ("3_Kakejiku_moji").enabled);
		Tap ("3_Kakejiku");
		Assert.Equal ("3_kakejiku_open", SpriteOf ("3_Kakejiku"));
	}

	[Fact]
	public void ItemsFillTheFirstFreeSlotAndOneSlotIsLitAtATime () {
		PlayStage (1, 2);
		Tap ("Item2");
		Assert.False (Shown ("Item2"));
		Assert.Equal ("st1_fish_dishes", SpriteOf ("UseItem1"));
		// The picked sprite is scaled horizontally to 86/128 = 0.671875 in the slot.
		Assert.Equal (86f / 128f, Get<tk2dSprite> ("UseItem1").scale.x, 4);
		// The first slot's sprite name is saved in PlayerPrefs under the key "0".
		Assert.Equal ("st1_fish_dishes", PlayerPrefs.GetString ("0"));
		Taps ("St1_Octpus", "MermaidBtn", "OctpusUp");
		Assert.Equal ("item_box_mermaid_on", SpriteOf ("MermaidBtn"));
		Assert.Equal ("st1_octopus_tap_1", SpriteOf ("Serifu"));
		// Tapping a filled slot toggles its box highlight on and then off.
		Tap ("UseItem1");
		Assert.Equal ("item_box_on", SpriteOf ("UseItemBox1"));
		Tap ("UseItem1");
		Assert.Equal ("item_box_off", SpriteOf ("UseItemBox1"));
		Taps ("UseItem1", "OctpusUp", "Item1");
		// The fish is spent: its slot is free again, and the key took it.
		Assert.Equal ("item_box_off", SpriteOf ("UseItemBox1"));
		Assert.Equal ("st1_key", SpriteOf ("UseItem1"));
		// After the fish is spent and the key fills slot 1, nothing is saved under the key "1".
		Assert.False (PlayerPrefs.HasKey ("1"));

		// Two more items fill slots 2 and 3; a fourth finds no slot.
		foreach (int n in new[] { 7, 8, 9 }) {
			ExtraItem (n);
		}
		Taps ("Item7", "Item8", "Item9");
		Assert.Equal ("extra_7", SpriteOf ("UseItem2"));
		Assert.Equal ("extra_8", SpriteOf ("UseItem3"));
		Assert.DoesNotContain (new[] { "UseItem1", "UseItem2", "UseItem3" }, s => SpriteOf (s) == "extra_9");
		// Selecting slot 3 right after slot 2 moves the highlight, so only box 3 is on.
		Taps ("UseItem2", "UseItem3");
		Assert.Equal ("item_box_off", SpriteOf ("UseItemBox2"));
		Assert.Equal ("item_box_on", SpriteOf ("UseItemBox3"));
	}

	/// <summary>
	/// Creates a scene object named Item&lt;n&gt; with a collider and a tk2dSprite set to
	/// extra_&lt;n&gt;, so the later taps can pick it up like a stage item.
	/// </summary>
	static void ExtraItem (int n) {
		GameObject item = new GameObject ("Item" + n);
		item.AddComponent<Collider> ();
		item.AddComponent<tk2dSprite> ().SetSprite ("extra_" + n);
	}

	[Fact]
	public void StageOneClearsThroughTheDoorAndMovesOn () {
		Start ("Title");
		PlayStage (1, 2);
		Host.Wait (2f);
		// Starting from Title puts the how-to-play controls on screen, and the first two taps go
		// to them before play begins.
		Taps ("HowToPlayRight", "PlayClose", "Item2", "St1_Octpus", "MermaidBtn", "UseItem1", "OctpusUp");
		Assert.Equal ("st1_octopus_tap_2", SpriteOf ("Serifu"));
		// The door without the key does nothing.
		Taps ("Item1", "UpscreenCloseBtn", "Door");
		// ClearObj refuses taps without the key, and also for 0.6 seconds after the keyed door
		// tap.
		Assert.False (Host.Tap ("ClearObj"));
		Taps ("UseItem1", "Door");
		Assert.False (Host.Tap ("ClearObj"));
		Host.Wait (0.6f);
		Tap ("ClearObj");
		// Clearing stores StageNo1 = 1, posts clearstage "1" to clear_update.php, shows the Joint
		// panel and shows the BigBanner ad.
		Assert.Equal (1, PlayerPrefs.GetInt ("StageNo1"));
		Assert.Equal ("1", GameServer.PostsTo ("clear_update.php").Last () ["clearstage"]);
		Assert.True (Shown ("Joint"));
		Assert.Contains ("BigBanner", Get<AdManager> ("Ad").Showing);
		Tap ("btn_next");
		Host.Wait (1f);
		Assert.Equal ("st2", Host.Scene);
	}

	[Fact]
	public void RetryFadesIntoTheSameStage () {
		Start ("st1");
		// Loads are counted from the log because the scene name is st1 both before and after;
		// exactly one more load line must appear.
		int loads = Host.Log.Count (line => line == "scene st1");
		// Joint is switched on directly, so btn_retry can be reached without clearing the stage.
		Host.Find ("Joint").SetActive (true);
		Tap ("btn_retry");
		Host.Wait (1f);
		Assert.Equal ("st1", Host.Scene);
		Assert.Equal (loads + 1, Host.Log.Count (line => line == "scene st1"));
	}
}
