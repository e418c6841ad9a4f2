// Stand-in for Unity 4's engine (UnityEngine): the scene graph. Objects, components, the transform
// hierarchy, colliders and renderers, with the members the game's scripts call; the frame loop that
// runs them is in Engine.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's scene graph with plain lists: each new GameObject joins Engine.objects, and
	/// Destroy only queues the object in Engine.destroyQueue, whose Kill cascade runs from
	/// Engine.cs. Unlike Unity, Camera.main makes a camera when there is none, where Unity gives
	/// null, and Behaviour.enabled is a bare flag with no OnEnable or OnDisable calls.
	/// </summary>
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return this == other as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public static implicit operator bool(Object o) { return o != null; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		// The object goes at the end of the frame, or after t seconds; null or destroyed is ignored.
		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			go.transform.root.gameObject.keep = true;
		}

		// A copy with its components and children, named "...(Clone)", at the root of the scene.
		public static Object Instantiate(Object original)
		{
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : (GameObject)original;
			GameObject copy = Engine.Copy(source, null);
			copy.name = source.name + "(Clone)";
			copy.transform.position = source.transform.position;
			Engine.AwakeAll(copy);
			if (component == null) return copy;
			return copy.components[source.components.IndexOf(component)];
		}

		internal virtual void Kill() { destroyed = true; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool keep;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			if (active != value && !Engine.building) Engine.Say((value ? "shown " : "hidden ") + name);
			active = value;
			if (!was && activeInHierarchy) Engine.AwakeAll(this);
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Serialize(c);
			if (activeInHierarchy) Engine.AwakeAll(this);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault(c => !c.destroyed);
		}

		public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true); }

		// Active objects only, as in Unity.
		public static GameObject Find(string name)
		{
			// Matches the exact object name only, unlike Unity, which also accepts a
			// slash-separated path through the hierarchy.
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		internal override void Kill()
		{
			base.Kill();
			foreach (Component c in components.ToArray()) c.Kill();
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill();
			if (transform.parent != null) transform.parent.children.Remove(transform);
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal override void Kill()
		{
			base.Kill();
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class Transform : Component
	{
		Vector3 local;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Vector3 position
		{
			// Adds the parent's world position only; unlike Unity, the parent's rotation and scale
			// neither turn nor stretch the child.
			get { return parentTransform == null ? local : parentTransform.position + local; }
			set { local = parentTransform == null ? value : value - parentTransform.position; }
		}
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		// The world position stays as it was, as Unity's parent setter does.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		internal override void Kill() { destroyed = true; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Renderer : Component
	{
		public bool enabled = true;

		// A blank placeholder of 128 units square, scaled, around the object.
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.localScale;
				return new Bounds(transform.position, new Vector3(128f * s.x, 128f * s.y, 0f));
			}
		}
	}

	// The orthographic camera of a 2D game: one world unit a pixel, the screen's centre at the origin.
	public class Camera : Behaviour
	{
		internal static Camera current;
		public static Camera main
		{
			get
			{
				if (current == null)
				{
					current = new GameObject("Main Camera").AddComponent<Camera>();
					DontDestroyOnLoad(current);
				}
				return current;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// Ignores the camera's own transform, unlike Unity, where moving the camera changes
			// this mapping.
			return new Vector3(position.x - Screen.width * 0.5f, position.y - Screen.height * 0.5f, position.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x + Screen.width * 0.5f, position.y + Screen.height * 0.5f, position.z);
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(position), new Vector3(0, 0, 1));
		}
	}

	public class PropertyAttribute : Attribute { }

	public class Animation : Behaviour
	{
		public bool isPlaying;
		/// <summary>
		/// Only sets the flag, which then stays true; Unity plays the default clip and clears
		/// isPlaying when it ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class AudioClip : Object { }

	// Plays nothing: it says what it plays, and keeps it.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;
		public void Play() { isPlaying = true; Engine.Say("music " + clip.name + (loop ? " (loop)" : "")); }
		public void Stop() { if (isPlaying) Engine.Say("music stopped"); isPlaying = false; }
		public void PlayOneShot(AudioClip sound) { Engine.Say("sound " + sound.name); }
	}

	public static class Resources
	{
		// Every asset is there, as a blank placeholder of the asked type with the asked name.
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
			asset.name = path;
			return asset;
		}
	}
}
