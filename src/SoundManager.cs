using UnityEngine;

/// <summary>
/// Plays the music (BGM) and the sound effects (SE) of every screen. It lives in the start scene
/// and survives scene loads; its sources follow the volume settings.
/// </summary>
public class SoundManager : MonoBehaviour {
	protected static SoundManager instance;

	public static SoundManager Instance {
		get {
			if(instance == null) {
				instance = (SoundManager)FindObjectOfType(typeof(SoundManager));
				if(instance == null) {
					Debug.LogError("SoundManager Instance Error");
				}
			}
			return instance;
		}
	}

	public SoundVolume volume = new SoundVolume();
	public AudioClip[] BGM;
	public AudioClip[] SE;
	AudioSource bgmSource;
	AudioSource seSource;

	void Awake() {
		DontDestroyOnLoad(gameObject);
		bgmSource = gameObject.AddComponent<AudioSource>();
		bgmSource.loop = true;
		seSource = gameObject.AddComponent<AudioSource>();
	}

	void Update() {
		bgmSource.mute = volume.Mute;
		seSource.mute = volume.Mute;
		bgmSource.volume = volume.BGM;
		seSource.volume = volume.SE;
	}

	public void PlayBGM(int index) {
		// The same track keeps playing; another one replaces it.
		if(bgmSource.clip == BGM[index]) {
			return;
		}
		bgmSource.Stop();
		bgmSource.clip = BGM[index];
		bgmSource.Play();
	}

	public void PlaySE(int index) {
		seSource.PlayOneShot(SE[index]);
	}
}
