// Replacement for NGUI's widgets (own code, written from the callers in src/): each keeps what it shows.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public float alpha = 1f;
}

public class UILabel : UIWidget {
	public string text = "";

	public override string ToString () => $"label \"{text}\"";
}

public class UISprite : UIWidget {
	float fill = 1f;

	public float fillAmount {
		get { return fill; }
		set { fill = Math.Clamp(value, 0f, 1f); }
	}

	public override string ToString () => $"sprite fill {fill:0.##} alpha {alpha:0.##}";
}

public class UIProgressBar : UIWidget {
	float current = 1f;

	public float value {
		get { return current; }
		set { current = Math.Clamp(value, 0f, 1f); }
	}

	public override string ToString () => $"bar {current:0.##}";
}

public class UIButton : MonoBehaviour {
	public string normalSprite;

	public override string ToString () => "button " + normalSprite;
}
