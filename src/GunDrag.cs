/*
 * Slides the gun sideways to follow the mouse while dragged, pinning y at -4.5 and pulling x back
 * inside -6 to 6 each frame.
 */
using UnityEngine;

public class GunDrag : MonoBehaviour {
	float x;
	Vector3 mousePos;
	Vector3 convertedMousePos;
	
	// Update is called once per frame
	void Update () {
		mousePos = Input.mousePosition; // Ziskani pozice mysi
		convertedMousePos = Camera.main.ScreenToWorldPoint(mousePos);
		if(transform.position.x > 6f)
			 transform.position = new Vector2(6f, -4.5f);
		if(transform.position.x < -6f)
			transform.position = new Vector2(-6f, -4.5f);
	}
	
	void OnMouseDrag() {
			
			transform.position = new Vector2(convertedMousePos.x, -4.5f);
	}
}
