using UnityEngine;
using UnityEngine.Audio;
using Assets.Data;

public class UnitySingleton : MonoBehaviour {
	// Timing related, for transitioning.
	[Header("Music")]
	public float CrossFadeDuration;
	public AudioClip[] BackgroundMusic;

	// Related to Mixer Snap, for during water dive and under.
	[Header("Mixer Control")]
	public AudioMixerSnapshot NormalSnapshot, UnderwaterSnapshot;

	static UnitySingleton instance = null;
	BackgroundMusicController bgMusic;
	StorageController storage;

	public static UnitySingleton Instance {
		get { return instance; }
	}

	void Awake() {
		// A later copy destroys itself and returns before adding components, so only the first
		// keeps music and storage.
		if (instance != null && Instance != this) {
			Destroy (this.gameObject);
			return;
		} else {
			instance = this;
		}

		// Any new scripts placed here must be initialized after
		// this singleton class.
		storage = gameObject.AddComponent<StorageController>();
		bgMusic = gameObject.AddComponent<BackgroundMusicController>();
		bgMusic.BackgroundMusic = BackgroundMusic;
		bgMusic.CrossFadeDuration = CrossFadeDuration;

		// Keeps this object, its music and its storage alive across scene loads.
		DontDestroyOnLoad(this.gameObject);
	}
}
