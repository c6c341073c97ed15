/*
 * Reads the keyboard each frame to fire the selected ammo through the barrel's ShootScript and to
 * change which ammo is selected. Space fires the HE, AP or EMP shot named in setAmmo. It then
 * blocks further shots until the GunCooldown coroutine clears the flag after globalCooldown
 * seconds. Q, W and E store a new ammo name and move the marker to that row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AltShootScript : MonoBehaviour {
	public GameObject ammoMarker;
	public GameObject barrel;
	public AudioSource gunSound;
	public AudioSource switchSound;
	public float globalCooldown = 0.1f;
	bool gunCoolingDown;
	/// <summary>
	/// Only "HE", "AP" and "EMP" match a case in Update. Any other string passed to SetAmmo makes
	/// space start the cooldown and play the sound without firing.
	/// </summary>
	string setAmmo = "HE";
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown("space") && !gunCoolingDown) {
			switch (setAmmo)
			{
			case "HE":
				barrel.GetComponent<ShootScript>().HEPressed();
				break;
			case "AP":
				barrel.GetComponent<ShootScript>().APPressed();
				break;
			case "EMP":
				barrel.GetComponent<ShootScript>().EMPPressed();
				break;
			}
			// The flag is set before the coroutine starts, so further space presses are ignored
			// until GunCooldown resets it.
			gunCoolingDown = true;
			StartCoroutine(GunCooldown(globalCooldown));
			gunSound.Play();
		}
		if (Input.GetKeyDown("q")) {
			ammoMarker.transform.localPosition = new Vector2(-360f, 40f);
			SetAmmo("HE");
			switchSound.Play();
		}
		if (Input.GetKeyDown("w")) {
			ammoMarker.transform.localPosition = new Vector2(-360f, -33f);
			SetAmmo("AP");
			switchSound.Play();
		}
		if (Input.GetKeyDown("e")) {
			ammoMarker.transform.localPosition = new Vector2(-360f, -110f);
			SetAmmo("EMP");
			switchSound.Play();
		}
	}
	public void SetAmmo(string ammoRecieved)
	{
		setAmmo = ammoRecieved;
	}
	
	IEnumerator GunCooldown(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		gunCoolingDown = false;
	}
}
