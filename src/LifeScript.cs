/*
 * Tracks life out of 100 and mirrors it as a 0..1 fraction on the attached UIProgressBar; at zero
 * or below it saves the final score, marks the tutorial done and loads the GameOver scene.
 */
using UnityEngine;

public class LifeScript : MonoBehaviour {

	public float life = 100;
	float convertedLife;
	public GameObject scoreLabel;


	public void TakeDamage (float inflictedDamage){
		life -= inflictedDamage;
		convertedLife = life/100;
		GetComponent<UIProgressBar>().value = convertedLife ; 
		if (life <= 0f) {
			scoreLabel.GetComponent<BasicScore>().FinalScore();
			PlayerPrefs.SetString("DoneTutorial","true");
			Application.LoadLevel("GameOver");
		}
	}

	public void HealDamage (float healedDamage){
		life += healedDamage;
		if (life > 100)
			life = 100;

		convertedLife = life/100;
		GetComponent<UIProgressBar>().value = convertedLife ; 
	}
}
