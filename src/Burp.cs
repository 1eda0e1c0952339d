/*
 * Spawns a burp effect prefab as a child of this object and places and tilts it per species,
 * chosen by DinoTex.DinoName. It also passes mouse clicks on this object to the scene's Target
 * component. A press starts a click there. A release makes the object tagged "Dino" play its head
 * reaction, but only if Target reports no drag and that Dino currently accepts touch.
 */
using UnityEngine;




public class Burp : MonoBehaviour {

    public GameObject prefab;

    GameObject EF_Burp;

    GameObject GDino;

    GameObject Target;

    Vector3 posit;
	Quaternion rotation;

    void Start()
    {
        Target = GameObject.Find("Target");
      

       
    }

    void Update()
    {



    }

    public void FX_Burp()
    {

        // Each call makes a new instance, and the field keeps only the latest one.
        EF_Burp = (GameObject)Instantiate(prefab);
        EF_Burp.transform.parent = gameObject.transform;

		// A DinoName matching none of the six cases leaves posit and rotation at whatever they
		// held before, which start as the field defaults.
		switch(DinoTex.DinoName)
		{
		case "Rex" :
			posit = new Vector3(-1.0f,1.0f,0.0f);
        	rotation = Quaternion.Euler(0.0f,0.0f,18.0f);
			break;
		case "Tricera" :
			posit = new Vector3(-4.3f,1.0f,0.0f);
        	rotation = Quaternion.Euler(0.0f,0.0f,75.0f);
			break;
		case "Spino" :
			posit = new Vector3(-1.2f,1.2f,0.0f);
        	rotation = Quaternion.Euler(0.0f,0.0f,23.0f);
			break;
		case "Stego" :
			posit = new Vector3(-1.6f,0.7f,0.0f);
        	rotation = Quaternion.Euler(0.0f,0.0f,85.0f);
			break;
		case "Brachio" :
			posit = new Vector3(-1.6f,0.7f,0.0f);
        	rotation = Quaternion.Euler(0.0f,0.0f,85.0f);
			break;
		case "Parasaur" :
			posit = new Vector3(-0.9f,2.2f,0.0f);
        	rotation = Quaternion.Euler(0.0f,0.0f,18.0f);
			break;
		}
 
        // Local values are relative to this object, because the effect was parented to it just
        // above.
        EF_Burp.transform.localPosition = posit;
        EF_Burp.transform.localRotation = rotation;

    }

    void OnMouseDown()
    {
        Target.GetComponent<Target>().ClickStart();
    }

    void OnMouseUp()
    {

        GDino = GameObject.FindGameObjectWithTag("Dino");
        // Heading itself checks CK_Touch again, so a release during a locked animation does
        // nothing.
        if (Target.GetComponent<Target>().Draged() == false && GDino.GetComponent<Dino>().Touching())
        {
            GDino.GetComponent<Dino>().Heading();

        }

    }



}
