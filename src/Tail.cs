/*
 * Handles taps on this object. A press marks a click on Target; a release calls Tailing on the
 * Dino-tagged dinosaur if Target saw no drag and Touching() is true.
 */
using UnityEngine;

public class Tail : MonoBehaviour
{
	private GameObject GDino;
	private GameObject Target;
	
	void Start() {
		GDino = GameObject.Find ("Rex");
		Target = GameObject.Find ("Target");
	}

	void Update() {

	}
	
	void OnMouseDown()
	{
		Target.GetComponent<Target>().ClickStart();
	}
	
	
	void OnMouseUp()
	{
		GDino = GameObject.FindGameObjectWithTag ("Dino");
		if (!Target.GetComponent<Target>().Draged() &&
			GDino.GetComponent<Dino>().Touching())
		{
			GDino.GetComponent<Dino>().Tailing();
		}
	}
	
}
