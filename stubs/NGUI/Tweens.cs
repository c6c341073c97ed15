// Replacement for NGUI's tweens (own code, written from the callers in src/): Begin moves a value from
// where it is to the given one over the given seconds, a step each frame, and ends exactly there.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float duration, elapsed;

	protected abstract void Step (float factor);

	public void Update () {
		if (elapsed >= duration)
			return;
		elapsed += Time.deltaTime;
		if (elapsed > duration - 0.001f)
			elapsed = duration;
		Step(elapsed / duration);
	}

	protected static T Begin<T> (GameObject go, float duration) where T : UITweener, new() {
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.duration = duration;
		tween.elapsed = 0f;
		return tween;
	}
}

public class TweenPosition : UITweener {
	public Vector3 from, to;

	public static TweenPosition Begin (GameObject go, float duration, Vector3 pos) {
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		return tween;
	}

	protected override void Step (float factor) {
		transform.localPosition = from + (to - from) * factor;
	}
}

public class TweenAlpha : UITweener {
	public float from, to;

	public static TweenAlpha Begin (GameObject go, float duration, float alpha) {
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		tween.from = go.GetComponent<UIWidget>().alpha;
		tween.to = alpha;
		return tween;
	}

	protected override void Step (float factor) {
		GetComponent<UIWidget>().alpha = from + (to - from) * factor;
	}
}
