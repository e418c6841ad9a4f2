// Stand-in for 2D Toolkit (tk2d), a renderer: sprites over one collection that gives each sprite name
// an id, the sprite animator and the tk2d camera's zoom. Nothing is drawn; every sprite is a blank
// placeholder of 128 units square; a sprite's change is said, as the screen would show it.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSprite : MonoBehaviour
{
	static readonly List<string> collection = new List<string> { "blank" };

	int id;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public int spriteId { get { return id; } set { id = value; } }

	// A name not yet in the collection is added to it: every sprite the game names is there.
	public void SetSprite(string spriteName)
	{
		id = collection.IndexOf(spriteName);
		if (id < 0) { collection.Add(spriteName); id = collection.Count - 1; }
		if (!Engine.building) Engine.Say("sprite " + name + " = " + spriteName);
	}

	public tk2dSpriteDefinition GetCurrentSpriteDef() { return new tk2dSpriteDefinition { name = collection[id] }; }

	public Bounds GetUntrimmedBounds() { return new Bounds(Vector3.zero, new Vector3(128f * scale.x, 128f * scale.y, 0f)); }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public bool Playing;
	public void Play() { Playing = true; }
	public void Stop() { Playing = false; }
}

public class tk2dCamera : MonoBehaviour
{
	public float ZoomFactor = 1.0f;
}
