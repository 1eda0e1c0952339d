/*
 * Cancel button: plays its sound, calls ClickStart on the object named Target, sends ExitOff to
 * the Dino-tagged object, and hides Board 0.25 s later.
 */
using
UnityEngine
;
using
System
.
Collections
;

public
class
BT_Cancel
:
MonoBehaviour
{
	
	public
	GameObject
	Board
	;
	
	void
	OnClick
	(
	)
	{
		Play_Cancel
		(
		)
		;
	}
	
	void
	Play_Cancel
	(
	)
	{
		audio
		.
		Play
		(
		)
		;
		GameObject
		.
		Find
		(
		"Target"
		)
		.
		GetComponent
		<
		Target
		>
		(
		)
		.
		ClickStart
		(
		)
		;
		GameObject
		.
		FindGameObjectWithTag
		(
		"Dino"
		)
		.
		GetComponent
		<
		Dino
		>
		(
		)
		.
		SendMessage
		(
		"ExitOff"
		)
		;
		Invoke
		(
		"Cancel"
		,
		0.25f
		)
		;
	}
	
	void
	Cancel
	(
	)
	{
		NGUITools
		.
		SetActive
		(
		Board
		,
		false
		)
		;
	}
	
	/// <summary>
	/// Lets other scripts run the same cancel sequence without a click.
	/// </summary>
	public
	void
	ExitCancel
	(
	)
	{
		Play_Cancel
		(
		)
		;
	}
	
	
	
}
