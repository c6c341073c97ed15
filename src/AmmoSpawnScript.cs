/*
 * Spawns a random ammo button prefab at a fixed point at start and again every ammoTimer seconds.
 * A spawn is skipped while maxAmmo or more objects tagged AmmoButton exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AmmoSpawnScript : MonoBehaviour {
	public float ammoTimer = 1f;
	public GameObject[] ammoButtons;
	private GameObject[] existingButtons;
	public int maxAmmo = 8;

	// Use this for initialization
	void Start () {
		SpawnAmmo();
	}
	
	void SpawnAmmo()
	{
		existingButtons = GameObject.FindGameObjectsWithTag("AmmoButton");
		if(existingButtons.Length < maxAmmo)
		{
			int buttonIt = Random.Range(0, ammoButtons.Length);
			Instantiate(ammoButtons[buttonIt], new Vector2(-350, 350), Quaternion.identity);
		}
		// SpawnAmmo and SpawnAmmoTimer call each other, so the timer keeps running even while the
		// cap skips spawns.
		StartCoroutine(SpawnAmmoTimer());
	}
	IEnumerator SpawnAmmoTimer() {
		yield return new WaitForSeconds(ammoTimer);
		SpawnAmmo();
	}
}
