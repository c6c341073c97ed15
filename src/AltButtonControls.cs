using UnityEngine;

/// <summary>
/// Sets a fixed local position once at start and never moves it again.
/// </summary>
public class AltButtonControls : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// move the object to the screen
		transform.localPosition = new Vector2(-365f, 350f);
	}
}
