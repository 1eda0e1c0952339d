/*
 * On click, plays the attached audio and quits the application 0.2 seconds later via Invoke.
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
BT_Exit
:
MonoBehaviour
{
	void
	Start
	(
	)
	{
		
	}
	
	void
	Update
	(
	)
	{
		
	}
	
	void
	OnClick
	(
	)
	{
		audio
		.
		Play
		(
		)
		;
		Invoke
		(
		"Exit"
		,
		0.2f
		)
		;
	}
	
	void
	Exit
	(
	)
	{
		Application
		.
		Quit
		(
		)
		;
	}
	
	
}
