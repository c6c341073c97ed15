/*
 * Moves its object over 0.5 seconds to the forward point (xPosF, yPosF) or the back point (xPosB,
 * yPosB), or fades it to alpha 0.
 */
using UnityEngine;

public class SpecialsTweening : MonoBehaviour {
	
	//public variables
		public float xPosF;
		public float yPosF;
		public float xPosB;
		public float yPosB;
	
	public void ForwardTween () {
		
		TweenPosition.Begin(gameObject, 0.5f ,new Vector3(xPosF, yPosF, 0));
	}
	
	public void ReverseTween (){
		TweenPosition.Begin(gameObject, 0.5f ,new Vector3(xPosB, yPosB, 0));
	}
	
	public void ForwardAlpha(){
				TweenAlpha.Begin(gameObject, 0.5f ,0);
	}
}
