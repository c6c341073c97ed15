/*
 * Keeps a running score shown on the label and saves it under "Score" when FinalScore is called.
 */
using UnityEngine;

public class BasicScore : MonoBehaviour {
	public int score;
	public void AddScore(int addedPoints) {
		score += addedPoints;
		GetComponent<UILabel>().text = score.ToString();
	}
	public void FinalScore() {
		PlayerPrefs.SetInt("Score", score);
	}
}
