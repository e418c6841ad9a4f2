using UnityEngine;

/// <summary>
/// The tool area: BarManager sends AdAreaGet with the banner's top edge, and the area sits on it.
/// </summary>
public class Toolarea : MonoBehaviour {

	private void AdAreaGet (float BannerTop) {
		transform.position = new Vector3 (transform.position.x, BannerTop, transform.position.z);
	}
}
