/*
 * Reloads the scene named Game when this button is clicked.
 */
using UnityEngine;

public class PlayAgainButton : MonoBehaviour {
	void OnClick() {
		Application.LoadLevel("Game");
	}
}
