using UnityEngine;

/// <summary>
/// BGM and SE by the names of their clips in Resources. The BGM plays on its own source; an SE plays
/// once over it.
/// </summary>
public class SoundManager : Singleton<SoundManager> {

	private AudioSource BgmSource;
	private AudioSource SeSource;

	void Awake () {
		BgmSource = gameObject.AddComponent<AudioSource> ();
		SeSource = gameObject.AddComponent<AudioSource> ();
	}

	public void PlayBGM (string BgmName, bool Loop) {
		BgmSource.clip = (AudioClip)Resources.Load (BgmName, typeof(AudioClip));
		BgmSource.loop = Loop;
		BgmSource.Play ();
	}

	public void StopBGM () {
		BgmSource.Stop ();
	}

	public void PlaySE (string SeName) {
		SeSource.PlayOneShot ((AudioClip)Resources.Load (SeName, typeof(AudioClip)));
	}
}
