/*
 * Loads the scene named Game when this button is clicked.
 */
using UnityEngine;

public class PlayGameButton : MonoBehaviour {

	void OnClick() {
		Application.LoadLevel("Game");
	}
}
