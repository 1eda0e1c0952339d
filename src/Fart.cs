/*
 * Spawns an effect prefab under this object, with position and rotation chosen by
 * DinoTex.DinoName. It also passes mouse presses on this object to Target and to the object tagged
 * "Dino".
 */
using UnityEngine;

public class Fart : MonoBehaviour {

	public GameObject prefab;
	GameObject EF_Fart;
	GameObject Target;
	GameObject GDino;
	
	// Use this for initialization
	void Start () {
		Target = GameObject.Find("Target");
	}

	/// <summary>
	/// Kept as fields, so a name matching no case reuses the previous call's values.
	/// </summary>
	Vector3 posit;
	Quaternion rotation;
	
	public void FX_Fart()
	{
		EF_Fart = (GameObject)Instantiate(prefab);
		EF_Fart.transform.parent = gameObject.transform;

		switch(DinoTex.DinoName)
		{
			case "Rex":
				posit = new Vector3(1.8f, -2, 0);
				rotation = Quaternion.Euler(-8, 90, 180);
			break;
			case "Tricera":
				posit = new Vector3(1.8f, -2, 0);
				rotation = Quaternion.Euler(15, 90, 180);
			break;
			case "Spino":
				posit = new Vector3(1.6f, -3, 0);
				rotation = Quaternion.Euler(-8, 90, 180);
			break;
			case "Stego":
				posit = new Vector3(1.8f, -2, 0);
				rotation = Quaternion.Euler(0, 90, 180);
			break;
			case "Brachio":
				posit = new Vector3(1.8f, -2, 0);
				rotation = Quaternion.Euler(10, 90, 180);
			break;
			case "Parasaur":
				posit = new Vector3(1.8f, -2, 0);
				rotation = Quaternion.Euler(0, 90, 180);
			break;
		}
		EF_Fart.transform.localPosition = posit;
		EF_Fart.transform.localRotation = rotation;
	}
	
	void OnMouseDown()
	{
		Target.GetComponent<Target>().ClickStart();
	}
	
	/// <summary>
	/// Boding runs only if Target reports no drag and the Dino reports touching, so dragging across
	/// the model does not count as a tap.
	/// </summary>
	void OnMouseUp()
	{
		GDino = GameObject.FindGameObjectWithTag("Dino");
		if(Target.GetComponent<Target>().Draged()== false)
		{
			if(GDino.GetComponent<Dino>().Touching() == true)
			{
				GDino.GetComponent<Dino>().Boding();
			}
		}
	}
}
