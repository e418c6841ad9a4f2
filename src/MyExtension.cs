using UnityEngine;

/// <summary>
/// Shows or hides the object of a component.
/// </summary>
public static class MyExtension {

	public static void SetActive (Component obj, bool active) {
		obj.gameObject.SetActive (active);
	}
}
