using UnityEngine;

public class FogMovementScript : MonoBehaviour {
	public float exitPositon;
	public float enterPosition;
	public float yPosition;
	// Update is called once per frame
	void Update () {
		if(transform.position.x > exitPositon)
			transform.position = new Vector2(enterPosition, yPosition);
	}
}
