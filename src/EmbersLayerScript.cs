/*
 * Draws the particle system on the MenuBackground sorting layer at order 4.
 */
using UnityEngine;

public class EmbersLayerScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		particleSystem.renderer.sortingLayerName = "MenuBackground";
		particleSystem.renderer.sortingOrder = 4;
	}
}
