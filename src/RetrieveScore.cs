/*
 * Shows the score saved under the PlayerPrefs key Score on this object's UILabel.
 */
using UnityEngine;

public class RetrieveScore : MonoBehaviour {
	
	int score;
	// Use this for initialization
	void Start () {
		score= PlayerPrefs.GetInt("Score");
		GetComponent<UILabel>().text = "Your score was: " + score.ToString();
	}
}
