/*
 * Holds the game's clips and plays them through the static sound handles: a random click from the
 * array, the background music, or the capture sound.
 */
using UnityEngine;
using AlmeVik;

public class SoundController : MonoBehaviour {
	public static SoundController instance;

	public AudioClip[] sfxButtonClick;
	public AudioClip BGMusic;
	public AudioClip sfxCaptureImageSound;

	private int counter;

	private void Awake () {
		instance = this;
	}

	public void PlaySFXButtonClick() {
		// The int upper bound is exclusive, keeping the index within the array.
		counter = Random.Range(0, sfxButtonClick.Length);
		SoundEffectHandle.instance.PlayOneShot(sfxButtonClick[counter]);
	}

	public void PlayBGMusic() {
		BackgroundSoundHandle.instance.Play(BGMusic, true);
	}

	public void PlaySFXCaptureImageSound () {
		SoundEffectHandle.instance.PlayOneShot(sfxCaptureImageSound);
	}
}
