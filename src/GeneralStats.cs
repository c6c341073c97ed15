/*
 * Holds a score in a component whose game object survives scene loads.
 */
using UnityEngine;

public class GeneralStats : MonoBehaviour {

	
	private int score;
	
	public int Score {
		get {
			return score;
		}
		set {
			score = value;
		}
	}

	void Awake(){
		DontDestroyOnLoad(transform.gameObject);
	}
}
