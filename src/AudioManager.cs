using UnityEngine;

/// <summary>
/// Plays the button, complete and fail clips through this object's AudioSource. Each scene holds
/// one, and Awake makes it the instance the other scripts call.
/// </summary>
public class AudioManager : MonoBehaviour {

	public static AudioManager __Instance;

	public AudioClip buttonClick;
	public AudioClip gameComplete;
	public AudioClip gameFail;
	AudioSource source;

	void Awake () {
		__Instance = this;
		source = GetComponent<AudioSource>();
	}

	public void AM_OnButtonClick () {
		source.PlayOneShot (buttonClick);
	}

	public void AM_OnGameComplete () {
		source.PlayOneShot (gameComplete);
	}

	public void AM_OnGameFail () {
		source.PlayOneShot (gameFail);
	}
}
