// Stand-in for GoKit's tweens: Go.to moves a transform's position, localPosition, rotation (Euler
// angles) or scale, absolute or relative, frame by frame over the time, lands on the target, then
// calls onComplete. Tweens advance with the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AbstractGoTween
{
	public bool isComplete;
}

public class GoTween : AbstractGoTween
{
	internal Transform target;
	internal float duration, elapsed;
	internal bool begun;
	internal GoTweenConfig config;

	// Start values are read at the tween's first frame, as GoKit does.
	internal void Advance()
	{
		if (target == null) { isComplete = true; return; }
		if (!begun)
		{
			begun = true;
			foreach (GoTweenConfig.Property p in config.properties)
			{
				p.start = p.Read(target);
				p.end = p.relative ? p.start + p.value : p.value;
			}
		}
		elapsed += Time.deltaTime;
		float t = duration <= 0 ? 1f : Mathf.Clamp01(elapsed / duration);
		foreach (GoTweenConfig.Property p in config.properties) p.Write(target, Vector3.Lerp(p.start, p.end, t));
		if (t < 1f) return;
		isComplete = true;
		if (config.completed != null) config.completed(this);
	}
}

public class GoTweenConfig
{
	internal class Property
	{
		internal string kind;
		internal Vector3 value, start, end;
		internal bool relative;

		internal Vector3 Read(Transform t)
		{
			switch (kind)
			{
				case "position": return t.position;
				case "localPosition": return t.localPosition;
				case "rotation": return t.rotation.raw;
				default: return t.localScale;
			}
		}
		internal void Write(Transform t, Vector3 v)
		{
			switch (kind)
			{
				case "position": t.position = v; break;
				case "localPosition": t.localPosition = v; break;
				case "rotation": t.rotation = Quaternion.Euler(v.x, v.y, v.z); break;
				default: t.localScale = v; break;
			}
		}
	}

	internal readonly List<Property> properties = new List<Property>();
	internal Action<AbstractGoTween> completed;

	GoTweenConfig Add(string kind, Vector3 value, bool isRelative)
	{
		properties.Add(new Property { kind = kind, value = value, relative = isRelative });
		return this;
	}
	public GoTweenConfig position(Vector3 endValue, bool isRelative = false) { return Add("position", endValue, isRelative); }
	public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false) { return Add("localPosition", endValue, isRelative); }
	public GoTweenConfig rotation(Vector3 endValue, bool isRelative = false) { return Add("rotation", endValue, isRelative); }
	public GoTweenConfig scale(Vector3 endValue, bool isRelative = false) { return Add("scale", endValue, isRelative); }
	public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete) { completed = onComplete; return this; }
}

public static class Go
{
	static readonly List<GoTween> tweens = new List<GoTween>();

	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		if (!Engine.frameHooks.Contains(Update)) { tweens.Clear(); Engine.frameHooks.Add(Update); }
		GoTween tween = new GoTween { target = (Transform)target, duration = duration, config = config };
		tweens.Add(tween);
		return tween;
	}

	static void Update()
	{
		foreach (GoTween tween in tweens.ToArray())
		{
			tween.Advance();
			if (tween.isComplete) tweens.Remove(tween);
		}
	}
}
