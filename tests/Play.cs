using System;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh engine with the player's scenes and a fixed random seed; at its end no
/// script exception may have been kept.
/// </summary>
public abstract class Play : IDisposable {

	protected Play () {
		Host.Reset (7);
		Scenes.Register ();
	}

	public void Dispose () {
		Assert.True (Host.Kept.Count == 0, string.Join ("\n", Host.Kept.Select (e => e.ToString ())));
	}

	protected static void Start (string scene) {
		Host.Load (scene);
		Host.Step (2);
	}

	/// <summary>
	/// A stage from its start, its opening lines tapped through and the dialogue close-up closed.
	/// </summary>
	protected static void PlayStage (int number, int lines) {
		Start ("st" + number);
		for (int i = 0; i < lines; i++) Tap ("btn_serifutap");
		if (lines > 0) Tap ("UpscreenCloseBtn");
	}

	/// <summary>
	/// The keys of a code on the keypad, then OkBtn.
	/// </summary>
	protected static void Enter (string code) {
		foreach (char digit in code) Tap ("Btn" + digit);
		Tap ("OkBtn");
	}

	/// <summary>
	/// The door's slide ends, the clear is tapped, and the stage is saved.
	/// </summary>
	protected static void ClearStage (int number) {
		Assert.False (Host.Tap ("ClearObj"));
		Host.Wait (0.6f);
		Tap ("ClearObj");
		Assert.Equal (1, PlayerPrefs.GetInt ("StageNo" + number));
		Assert.True (Shown ("Joint"));
	}

	/// <summary>
	/// Tilts alternately right and left, a frame each, then levels the phone.
	/// </summary>
	protected static void Shake (int times) {
		for (int i = 0; i < times; i++) {
			Host.Tilt (i % 2 == 0 ? 1f : -1f, 0f, 0f);
			Host.Step (1);
		}
		Host.Tilt (0f, 0f, 0f);
	}

	/// <summary>
	/// A keypad stage: the opening lines, then the keypad.
	/// </summary>
	protected static void KeypadStage (int number, int lines, string wrong, string right) {
		PlayStage (number, lines);
		DoorKeypad (number, wrong, right);
	}

	/// <summary>
	/// The door opens the keypad, a wrong code locks the keys for a second, the right one lights the
	/// lamp. Stages 21..30 speak in the mermaid's lines, but for 27.
	/// </summary>
	protected static void DoorKeypad (int number, string wrong, string right) {
		string voice = number > 20 && number != 27 ? "st_o_" : "st_";
		Tap ("Door");
		Assert.Equal ("TenkeySS", Get<BtnManager> ("BtnManager").UpScreenNameString);
		Assert.Equal (voice + "tenkey_tap", SpriteOf ("Serifu"));
		Enter (wrong);
		Assert.Equal ("tenkey_notclear", SpriteOf ("TenkeyLamp"));
		Assert.False (Host.Tap ("Btn1"));
		Host.Wait (1.1f);
		Assert.Equal ("tenkey_off", SpriteOf ("TenkeyLamp"));
		Taps ("Btn" + right [0], "Btn0", "ClearBtn", "ClearBtn");
		Enter (right);
		Assert.Equal ("tenkey_clear", SpriteOf ("TenkeyLamp"));
		Assert.Equal (voice + "tenkey_clear", SpriteOf ("Serifu"));
	}

	/// <summary>
	/// A name tapped again and again.
	/// </summary>
	protected static void Repeat (string name, int times) {
		for (int i = 0; i < times; i++) Tap (name);
	}

	protected static void Taps (params string[] names) {
		foreach (string name in names) Tap (name);
	}

	protected static void Tap (string name) {
		Assert.True (Host.Tap (name), "nothing to tap at " + name);
	}

	/// <summary>
	/// A message as a scene's button sends it, then a frame, as the player does.
	/// </summary>
	protected static void Send (string name, string message, object value) {
		Host.Send (name, message, value);
		Host.Step (1);
	}

	protected static float Alpha (string name) {
		return Get<tk2dSprite> (name).color.a;
	}

	protected static GameObject Obj (string name) {
		return Host.Find (name);
	}

	protected static T Get<T> (string name) where T : Component {
		return Host.Find (name).GetComponent<T> ();
	}

	protected static Vector3 At (string name) {
		return Host.Find (name).transform.position;
	}

	protected static bool Shown (string name) {
		GameObject obj = Host.Find (name);
		return obj != null && obj.activeInHierarchy;
	}

	protected static string SpriteOf (string name) {
		return Get<tk2dSprite> (name).GetCurrentSpriteDef ().name;
	}
}
