/*
 * Like GoAction, but sends ActionName to the object tagged "Dino", looked up at the moment of
 * sending.
 */
using UnityEngine;

public class GoAni : MonoBehaviour {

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
		 GameObject.FindGameObjectWithTag("Dino").SendMessage(ActionName);
	}
}
