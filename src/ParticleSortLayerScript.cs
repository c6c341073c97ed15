/*
 * Puts this object's particle renderer on the foreground sorting layer, order 5, at start.
 */
using UnityEngine;

public class ParticleSortLayerScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		particleSystem.renderer.sortingLayerName = "foreground";
        particleSystem.renderer.sortingOrder = 5;
	}
}
