/*
 * On click, or on press-down only (not release), depending on trigger, calls the method named
 * ActionName on Target through SendMessage.
 */
using UnityEngine;

public class GoAction : MonoBehaviour {

	public GameObject Target;
	public string ActionName;
	public Trigger trigger;
	public enum Trigger
	{
		OnClick,
		OnPress
	}
	
	// Use this for initialization
	void Start () {
	
	}

	void OnClick()
	{
		if(trigger == Trigger.OnClick)
		{
			Send();
		}
	}
	
	void OnPress(bool isPressed)
	{
		if(isPressed && trigger == Trigger.OnPress)
		{
			Send();
		}
	}
	
	void Send()
	{
		 Target.SendMessage(ActionName);
	}
}
