/*
 * Plays effects through two sources made on wake: one for one-shots, and one looping source whose
 * clip the two-argument Play swaps and restarts. Each Play reads the effect state from
 * PlayerPrefsController.Instance, which must already be set.
 */
using UnityEngine;

/// <summary>
/// Plays sound effects, once or looping; nothing plays while sound effects are off.
/// </summary>
public class EffectMusicController : MonoBehaviour {
	public static EffectMusicController Instance;
	private AudioSource effect;
	private AudioSource loop;

	void Awake () {
		Instance = this;
		effect = gameObject.AddComponent<AudioSource>();
		loop = gameObject.AddComponent<AudioSource>();
		loop.loop = true;
	}

	bool IsOn () {
		return PlayerPrefsController.Instance.soundEffectState == AudioState.turnOn;
	}

	public void Play (AudioClip clip) {
		if(IsOn()){
			effect.PlayOneShot(clip);
		}
	}

	public void Play (AudioClip clip, string mode) {
		if(IsOn()){
			loop.clip = clip;
			loop.Play();
		}
	}

	public void Stop () {
		effect.Stop();
	}

	public void StopLoop () {
		loop.Stop();
	}
}
