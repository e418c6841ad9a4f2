// Stand-in for Unity 4's engine (UnityEngine): touches, the accelerometer and the physics raycast.
// The host (UnityHost.Host) says where the finger is aimed; no geometry is computed.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static int touchCount { get { return Engine.touches.Length; } }
		public static Touch GetTouch(int index) { return Engine.touches[index]; }
		public static Touch[] touches { get { return (Touch[])Engine.touches.Clone(); } }
		public static Vector3 acceleration { get; internal set; }
	}

	public static class Physics
	{
		// Hits the object the first finger is aimed at, while it is active and its collider enabled.
		internal static bool Hits(GameObject target)
		{
			return target != null && target.activeInHierarchy && target.collider != null && target.collider.enabled;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			if (!Hits(Engine.aimed)) return false;
			hitInfo.transform = Engine.aimed.transform;
			return true;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, Mathf.Infinity);
		}
	}
}
