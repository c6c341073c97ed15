/*
 * Lets the player act on whatever ammo object sits inside this trigger. A scrap key pushes it
 * left, destroys it and credits scrap to the SpecialBar. Space fires the matching shot and removes
 * the button at once. Presses are collected in Update and latched once per FixedUpdate, so every
 * OnTriggerStay call in one physics step sees the same press.
 */
using UnityEngine;

public class AmmoFireHandler : MonoBehaviour {
	public GameObject barrel;
	public GameObject specialBar;
	bool scrapPressed, firePressed; // pressed since the last physics step
	bool scrapThisStep, fireThisStep; // what every trigger call of this physics step acts on
	
	void Update () {
		// The |= keeps a press made in a frame with no physics step until the next FixedUpdate
		// takes it.
		scrapPressed |= Input.GetKeyDown("left ctrl") || Input.GetKeyDown("right ctrl") || Input.GetKeyDown("down");
		firePressed |= Input.GetKeyDown("space");
	}
	
	void FixedUpdate () {
		scrapThisStep = scrapPressed;
		fireThisStep = firePressed;
		scrapPressed = firePressed = false;
	}
	
	void OnTriggerStay (Collider col) {
		if(scrapThisStep) {
			// Clearing the X freeze lets the push actually move the object before it is destroyed
			// one second later.
			col.rigidbody.constraints &= ~RigidbodyConstraints.FreezePositionX;
			col.rigidbody.AddForce(new Vector2(-300f, 0f));
			Destroy(col.gameObject, 1);
			specialBar.GetComponent<SpecialScript>().RecieveScrap();
		}
		
		if (fireThisStep) {
			// Only these three clone names fire. Any other collider is left alone on a fire press.
			switch(col.gameObject.name) {
			case "APButton(Clone)":
				barrel.GetComponent<ShootScript>().APPressed();
				Destroy(col.gameObject, 0);
				break;
			case "EMPButton(Clone)":
				barrel.GetComponent<ShootScript>().EMPPressed();
				Destroy(col.gameObject, 0);
				break;
			case "HEButton(Clone)":
				barrel.GetComponent<ShootScript>().HEPressed();
				Destroy(col.gameObject, 0);
				break;
			}
			
		}
	}
}
