using UnityEngine;

namespace AnimationOrTween
{
// Direction that the active PlayTween animations will play in
[System.Serializable]
public enum Direction
{
	/// <summary>
	/// The values are the sign of play direction, with zero for toggling.
	/// </summary>
	Reverse		= -1,
	Toggle		=  0,
	Forward		=  1,
}
	
// Trigger types available for animations
[System.Serializable]
public enum Trigger
{
	/// <summary>
	/// Unity stores serialized enums as integers, so inserting or reordering members changes saved
	/// values.
	/// </summary>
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

// What to do when the trigger condition is met
[System.Serializable]
public enum EnableCondition
{
	DoNothing,
	EnableThenPlay,
	IgnoreDisabledState,
}

// What to do when the tween has finished playing
[System.Serializable]
public enum DisableCondition
{
	/// <summary>
	/// These values match Direction: disabling happens after playing in the direction with the same
	/// sign.
	/// </summary>
	DisableAfterReverse		= -1,
	DoNotDisable			=  0,
	DisableAfterForward		=  1,
}
} // namespace
