/*
 * Keeps this object only when the species picked for it in the Inspector matches DinoTex.DinoName,
 * and destroys it in Start otherwise. A scene can therefore hold one such object per species, and
 * only the matching ones survive.
 */
using UnityEngine;

public class DPose : MonoBehaviour {

    public Dinosaur dino;

    /// <summary>
    /// Member names equal the DinoName strings compared in Start. A new species needs both a member
    /// here and a case there.
    /// </summary>
    public enum Dinosaur
    {

        Rex,
        Tricera,
        Spino,
        Stego,
        Brachio,
        Parasaur
    };

	// Use this for initialization
	void Start () {
	// If DinoName is none of the six strings, every DPose is destroyed.
	switch(dino)
        {
            case Dinosaur.Rex:
                if (DinoTex.DinoName != "Rex")
                {
                    Destroy(gameObject);
                }

            break;
        case Dinosaur.Tricera:
                if (DinoTex.DinoName != "Tricera")
                {
                    Destroy(gameObject);
                }

            break;
            case Dinosaur.Spino:
                if (DinoTex.DinoName != "Spino")
                {
                    Destroy(gameObject);
                }

            break;
            case Dinosaur.Stego:
                if (DinoTex.DinoName != "Stego")
                {
                    Destroy(gameObject);
                }

            break;
            case Dinosaur.Brachio:
                if (DinoTex.DinoName != "Brachio")
                {
                    Destroy(gameObject);
                }

            break;
            case Dinosaur.Parasaur:
                if (DinoTex.DinoName != "Parasaur")
                {
                    Destroy(gameObject);
                }

            break;


        }
	
	}
	

}
