namespace AnimationOrTween
{
/// <summary>
/// How to play the animation by default.
/// </summary>

public enum Direction
{
	Reverse = -1,
	Toggle = 0,
	Forward = 1,
}

/// <summary>
/// What to do when the UIButtonActivate script gets enabled in the scene.
/// </summary>

public enum EnableCondition
{
	/// <summary>
	/// Game object will be enabled, triggered, and possibly disabled based on the value of 'Disable Condition'.
	/// </summary>

	EnableThenPlay = 1,

	DoNothing = 0,
}

/// <summary>
/// What to do when the animation is done and the target object gets disabled.
/// </summary>

public enum DisableCondition
{
	/// <summary>
	/// Will prevent the target object from being disabled once the animation completes.
	/// </summary>

	DoNotDisable = 0,

	/// <summary>
	/// Animation will be set to 'forward' and disable the target object when complete.
	/// </summary>

	DisableAfterForward = 1,

	/// <summary>
	/// Animation will be set to 'reverse' and disable the target object when complete.
	/// </summary>

	DisableAfterReverse = -1,
}

/// <summary>
/// Various common causes of animation.
/// </summary>

public enum Trigger
{
	OnClick,
	OnHover,
	OnPress,
	OnHoverTrue,
	OnHoverFalse,
	OnPressTrue,
	OnPressFalse,
	OnActivate,
	OnActivateTrue,
	OnActivateFalse,
	OnDoubleClick,
	OnSelect,
	OnSelectTrue,
	OnSelectFalse,
}
}
