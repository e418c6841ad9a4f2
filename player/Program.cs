/*
 * Runs the game from standard input with no screen: Main resets the host with a tick-count seed,
 * sends its echo to the console, registers every scene, loads Title and waits a second before
 * reading commands. Each line goes to Run, which splits it on spaces and maps the first word to
 * one Host call. A missing argument or an unreadable number prints the help, and the loop goes on.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityHost;

/// <summary>
/// Starts the game at Title and plays it from typed commands, one a line, read from standard input.
/// It prints what the game does as it goes.
/// </summary>
public static class Program {

	public const string Help = "commands: tap NAME | swipe NAME DX | pinch SPREAD | tilt X Y Z | send NAME MESSAGE [ARG] | wait SECONDS | load SCENE | quit";

	public static int Main () {
		Host.Reset (Environment.TickCount);
		Host.Echo = line => Console.WriteLine (line);
		Scenes.Register ();
		Host.Load ("Title");
		Host.Wait (1f);
		Console.WriteLine (Help);
		string typed;
		// ReadLine gives null at the end of input, which ends the loop just as quit does.
		while ((typed = Console.In.ReadLine ()) != null) {
			if (!Run (typed)) break;
		}
		return 0;
	}

	/// <summary>
	/// Runs one command; false on quit.
	/// </summary>
	public static bool Run (string line) {
		string[] word = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return true;
		try {
			switch (word [0]) {
			case "tap":
				if (!Host.Tap (word [1])) Console.WriteLine ("nothing to tap at " + word [1]);
				break;
			case "swipe":
				Host.Swipe (word [1], Number (word [2]));
				break;
			case "pinch":
				Host.Pinch (Number (word [1]));
				break;
			case "tilt":
				Host.Tilt (Number (word [1]), Number (word [2]), Number (word [3]));
				break;
			case "send":
				Host.Send (word [1], word [2], word.Length > 3 ? Value (word [3]) : null);
				Host.Step (1);
				break;
			case "wait":
				Host.Wait (Number (word [1]));
				break;
			case "load":
				Host.Load (word [1]);
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine (Help);
				break;
			}
		} catch (IndexOutOfRangeException) {
			Console.WriteLine (Help);
		} catch (FormatException) {
			Console.WriteLine (Help);
		}
		return true;
	}

	static float Number (string word) {
		// The invariant culture makes "0.5" parse on every locale; "0,5" throws FormatException,
		// which Run catches.
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	static object Value (string word) {
		int i;
		// An argument such as "3" is sent as an int; anything else, "1.5" included, is sent as the
		// string.
		if (int.TryParse (word, out i)) return i;
		return word;
	}
}
