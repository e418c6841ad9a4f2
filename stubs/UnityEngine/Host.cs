// The host's side of the engine stand-in (not a Unity API): what Unity's player does around the
// scripts. The player and the tests register scene builders, load a scene, step frames of a fixed
// time, aim taps, swipes, two-finger touches and tilts, and read the log, kept exceptions and opened
// addresses.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityHost
{
	public static class Host
	{
		public static readonly List<string> Log = new List<string>();
		public static readonly HashSet<string> Installed = new HashSet<string>();
		public static Action<string> Echo = line => { };

		public static IList<Exception> Kept { get { return Engine.kept; } }
		public static IList<string> Opened { get { return Application.opened; } }

		// A fresh engine: no objects, no saved values, the clock at 0, the given random seed.
		public static void Reset(int seed)
		{
			Engine.Reset();
			Engine.scenes.Clear();
			Log.Clear();
			Installed.Clear();
			UnityEngine.Random.source = new System.Random(seed);
			Engine.say = line => { Log.Add(line); Echo(line); };
			GameServer.Start();
		}

		public static void Register(string scene, Action build) { Engine.scenes[scene] = build; }

		// Building a scene: its objects get Awake when the builder is done, as a loaded scene's do.
		public static void Load(string scene) { Engine.Load(scene); }

		public static void Step(int frames)
		{
			for (int i = 0; i < frames; i++) Engine.Frame();
		}

		public static void Wait(float seconds)
		{
			Step((int)Math.Ceiling(seconds / Time.deltaTime - 0.001));
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Where(o => o.name == name).OrderBy(o => Physics.Hits(o) ? 0 : 1).FirstOrDefault();
		}

		static Touch Finger(Vector2 at, TouchPhase phase)
		{
			return new Touch { position = at, phase = phase };
		}

		static Vector2 ScreenPoint(GameObject target)
		{
			Vector3 p = Camera.main.WorldToScreenPoint(target == null ? Vector3.zero : target.transform.position);
			return new Vector2(p.x, p.y);
		}

		// A finger down on the named object (a Began frame, with OnMouseDown to its scripts as
		// Unity's touch-to-mouse does), then up (an Ended frame). False when nothing is hit.
		public static bool Tap(string name)
		{
			GameObject target = Find(name);
			Vector2 at = ScreenPoint(target);
			bool hit = Physics.Hits(target);
			Engine.aimed = target;
			Engine.mouseDown = true;
			Engine.touches = new[] { Finger(at, TouchPhase.Began) };
			Engine.Frame();
			Engine.touches = new[] { Finger(at, TouchPhase.Ended) };
			Engine.Frame();
			Engine.touches = new Touch[0];
			Engine.aimed = null;
			return hit;
		}

		// A finger down on the object, moved dx along x over five frames, then up.
		public static void Swipe(string name, float dx)
		{
			GameObject target = Find(name);
			Vector2 at = ScreenPoint(target);
			Engine.aimed = target;
			Engine.touches = new[] { Finger(at, TouchPhase.Began) };
			Engine.Frame();
			for (int i = 0; i < 5; i++)
			{
				at = new Vector2(at.x + dx / 5f, at.y);
				Engine.touches = new[] { Finger(at, TouchPhase.Moved) };
				Engine.Frame();
			}
			Engine.touches = new[] { Finger(at, TouchPhase.Ended) };
			Engine.Frame();
			Engine.touches = new Touch[0];
			Engine.aimed = null;
		}

		// One finger down, then a second beside it; both move, so that their distance changes by
		// spread (more than zero spreads them, less pinches them) over five frames; then both up.
		public static void Pinch(float spread)
		{
			Vector2 first = new Vector2(320f, 480f);
			Engine.touches = new[] { Finger(first, TouchPhase.Began) };
			Engine.Frame();
			float start = spread > 0 ? 100f : 100f - spread;
			for (int i = 0; i <= 5; i++)
			{
				Vector2 moved = new Vector2(first.x - spread * i / 10f, first.y);
				Vector2 second = new Vector2(first.x + start + spread * i / 10f, first.y);
				Engine.touches = new[] { Finger(moved, i == 0 ? TouchPhase.Stationary : TouchPhase.Moved), Finger(second, i == 0 ? TouchPhase.Began : TouchPhase.Moved) };
				Engine.Frame();
			}
			Engine.touches = new Touch[0];
			Engine.Frame();
		}

		// A message as a scene's button sends it; what the script throws is kept, as in Unity.
		public static void Send(string name, string message, object value)
		{
			GameObject target = Find(name);
			if (target == null) { Debug.LogError("no object " + name); return; }
			try
			{
				if (value == null) target.SendMessage(message);
				else target.SendMessage(message, value);
			}
			catch (Exception e) { Engine.Keep(e); }
		}

		public static void Tilt(float x, float y, float z) { Input.acceleration = new Vector3(x, y, z); }

		public static string Scene { get { return Application.loadedLevelName; } }
	}
}
