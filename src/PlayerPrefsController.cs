/*
 * Keeps the on/off state of background music and of sound effects, loading both from PlayerPrefs
 * on wake and writing each one back as it flips. It plays the background clip on a looping source
 * of its own while music is on, so bgMusic must be set before the object wakes.
 * EffectMusicController reads soundEffectState through Instance.
 */
using UnityEngine;

/// <summary>
/// Keeps the background music and sound effect states in PlayerPrefs, both on at the first run.
/// </summary>
public class PlayerPrefsController : MonoBehaviour {
	public static PlayerPrefsController Instance;
	public AudioClip bgMusic;
	public AudioState bgMusicState;
	public AudioState soundEffectState;
	private AudioSource bgSource;

	void Awake () {
		Instance = this;
		bgMusicState = Load("bgMusic");
		soundEffectState = Load("soundEffect");
		bgSource = gameObject.AddComponent<AudioSource>();
		bgSource.clip = bgMusic;
		bgSource.loop = true;
		if(bgMusicState == AudioState.turnOn){
			bgSource.Play();
		}
	}

	AudioState Load (string key) {
		// A stored int is cast straight to AudioState.
		return PlayerPrefs.HasKey(key) ? (AudioState)PlayerPrefs.GetInt(key) : AudioState.turnOn;
	}

	AudioState Flip (string key, AudioState state) {
		state = state == AudioState.turnOn ? AudioState.turnOff : AudioState.turnOn;
		PlayerPrefs.SetInt(key,(int)state);
		return state;
	}

	public void ChangeBgMusicState () {
		bgMusicState = Flip("bgMusic", bgMusicState);
		if(bgMusicState == AudioState.turnOn){
			bgSource.Play();
		}else {
			bgSource.Stop();
		}
	}

	public void ChangeSoundEffectState () {
		soundEffectState = Flip("soundEffect", soundEffectState);
	}
}
