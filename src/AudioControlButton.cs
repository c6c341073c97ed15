/*
 * Toggles this object's AudioSource between silent and volume 0.3 on each click, and swaps the
 * button sprite to match.
 */
using UnityEngine;

public class AudioControlButton : MonoBehaviour {

	bool musicPlaying = true;

	void OnClick() {
		if (musicPlaying == true) {
			GetComponent<AudioSource>().volume = 0;
			musicPlaying = false;
			GetComponent<UIButton>().normalSprite = "AudioOff";
		}
		else {
			GetComponent<AudioSource>().volume = 0.3f;
			musicPlaying = true;
			GetComponent<UIButton>().normalSprite = "AudioOn";
		}
	}
}
