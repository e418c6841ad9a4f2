/*
 * Exercises single scripts in loaded scenes: push registration and a startup log, the stage
 * strip's paging limits, the title's looping effects, the party's follow walk and delayed scene
 * loads. Timings rest on Host.Wait and Host.Step moving the engine's clock.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

public class SmallScriptTests : Play {

	[Fact]
	public void TitleRegistersForPushAndLogsTheFlags () {
		Start ("Title");
		ANDROIDPushNotificationObject push = Get<ANDROIDPushNotificationObject> ("ANDROIDPushNotificationObject");
		Assert.Equal ("jp.dorlero.urashima", push.Package);
		// The stub's Debug.Log prefixes "log ", so this finds the title's startup log line.
		Assert.Contains ("log aaaaaaaaaaUnnkoFlg, DoorTapFlg", Host.Log);
	}

	[Fact]
	public void StageStripPagesWithinFourPages () {
		Start ("StageSelect");
		for (int i = 0; i < 5; i++) {
			Send ("SelectViewBtnMaster", "NextView", null);
			Host.Wait (0.3f);
		}
		// The strip moves 640 a press and stops after four: 4 × -640 gives -2560, so the fifth
		// press changes nothing and SelectNext is hidden.
		Assert.Equal (-2560f, Obj ("StageStrip").transform.localPosition.x, 3);
		Assert.False (Shown ("SelectNext"));
		Assert.True (Shown ("SelectPrev"));
		Send ("SelectViewBtnMaster", "PrevView", null);
		Host.Wait (0.3f);
		Assert.Equal (-1920f, Obj ("StageStrip").transform.localPosition.x, 3);
		Assert.True (Shown ("SelectNext"));
		for (int i = 0; i < 4; i++) {
			Send ("SelectViewBtnMaster", "PrevView", null);
			Host.Wait (0.3f);
		}
		Assert.Equal (0f, Obj ("StageStrip").transform.localPosition.x, 3);
		Assert.False (Shown ("SelectPrev"));
		Send ("SelectViewBtnMaster", "SelectStageBtn", 3);
		Assert.Equal ("st3", Host.Scene);
	}

	[Fact]
	public void TitleEffectsPingPongBetweenTheirEnds () {
		// Load skips Start's two settling frames, so the samples cover the first 60 frames.
		Host.Load ("Title");
		float y = At ("TitleMan2").y;
		List<float> turn = new List<float> (), bob = new List<float> (), scale = new List<float> ();
		// Sixty frames are enough for each effect to reach both ends, and sixty half-degree steps
		// give Gradiant's 30.
		for (int i = 0; i < 60; i++) {
			Host.Step (1);
			float z = Obj ("TitleMan1").transform.rotation.eulerAngles.z;
			// eulerAngles wraps into 0..360, so 359 becomes -1 and a swing of ±1 degree can be
			// compared.
			turn.Add (z > 180f ? z - 360f : z);
			bob.Add (At ("TitleMan2").y - y);
			scale.Add (Obj ("TitleMan3").transform.localScale.x);
		}
		Assert.Equal (1f, turn.Max (), 3);
		Assert.Equal (-1f, turn.Min (), 3);
		Assert.Equal (10f, bob.Max (), 3);
		Assert.Equal (0f, bob.Min (), 3);
		Assert.Equal (0.8f, scale.Min (), 3);
		Assert.Equal (1f, scale.Max (), 3);
		// Gradiant turns half a degree a frame; DestroyMyself is gone after 0.2 s.
		Assert.Equal (30f, Obj ("Gradiant").transform.rotation.eulerAngles.z, 3);
		Assert.Null (Get<DestroyMyself> ("TitleEfect"));
	}

	[Fact]
	public void PartyWalksAfterTheLeaderOneByOne () {
		Start ("Title");
		Send ("PartyMove", "CharacterMove", null);
		Host.Wait (0.1f);
		// At 0.1 s the leader has arrived while Party2 still waits at -200; by 0.6 s all three
		// stand at 0.
		Assert.Equal (0f, Obj ("Party1").transform.localPosition.x, 3);
		Assert.Equal (-200f, Obj ("Party2").transform.localPosition.x, 3);
		Host.Wait (0.5f);
		Assert.True (new[] { "Party1", "Party2", "Party3" }.All (name => Obj (name).transform.localPosition.x == 0f));
	}

	[Fact]
	public void StartAndTitleButtonsLoadAfterTheirWait () {
		Start ("Title");
		int loads = Host.Log.Count (line => line == "scene Title");
		Send ("Btn_title", "StartTitle", null);
		Host.Wait (0.9f);
		// The title reloads between 0.9 and 1.1 s after the message; the reload is counted by its
		// log lines because the scene name does not change.
		Assert.Equal (loads, Host.Log.Count (line => line == "scene Title"));
		Host.Wait (0.2f);
		Assert.Equal (loads + 1, Host.Log.Count (line => line == "scene Title"));
		Send ("StartBtn", "StartGame", null);
		Host.Wait (0.9f);
		Assert.Equal ("Title", Host.Scene);
		Host.Wait (0.2f);
		Assert.Equal ("st1", Host.Scene);
	}
}
