/*
 * Moves the gun left or right at moveSpeed units per second from the A/D or arrow keys, clamps x
 * to -6..6 at y -4.5, and raises the engine pitch to 1.5 while a move key is held.
 */
using UnityEngine;

public class GunMove : MonoBehaviour {
	public float moveSpeed = 1.0f;
	public AudioSource engineSound; 

	// Update is called once per frame
	void Update () {
	// The clamp runs before this frame's move, so an overshoot is pulled back on the next frame.
	if(transform.position.x > 6f)
			 transform.position = new Vector2(6f, -4.5f);
		if(transform.position.x < -6f)
			transform.position = new Vector2(-6f, -4.5f);
         if (Input.GetKey("a") || Input.GetKey("left")) {
				transform.Translate(new Vector2 (-moveSpeed * Time.deltaTime, 0));
				engineSound.pitch = 1.5f;
         }
         if (Input.GetKey("d") || Input.GetKey("right")) {
				transform.Translate(new Vector2 (moveSpeed * Time.deltaTime, 0));
				engineSound.pitch = 1.5f;
		}
		 if (Input.GetKeyUp("a") || Input.GetKeyUp("left")) {
				engineSound.pitch = 1.0f;
			}

		 if (Input.GetKeyUp("d") || Input.GetKeyUp("right")) {
				engineSound.pitch = 1.0f;
			}
	}
	}
