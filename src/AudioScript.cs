using UnityEngine;

/// <summary>
/// Button click sound: plays the AudioSource on this object; LevelSelect reaches it through
/// instanceOfAudioScript.
/// </summary>
public class AudioScript : MonoBehaviour {
	public static AudioScript instanceOfAudioScript;

	void Awake () {
		instanceOfAudioScript = this;
	}

	public void playButtonClickSound () {
		GetComponent<AudioSource> ().Play ();
	}
}
