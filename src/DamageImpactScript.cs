using UnityEngine;

public class DamageImpactScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Destroys itself one second after spawning, so spawners don't remove it.
		Destroy(gameObject, 1f);
	}
}
