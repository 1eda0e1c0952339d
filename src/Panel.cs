using UnityEngine;

/// <summary>
/// The plant panel (PlantA): eaten by plant eaters, and blown about (Fart true) while a fart lasts.
/// </summary>
public class Panel : MonoBehaviour {

    Animator anim;
	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
	}

    public void Eating()
    {
        anim.SetTrigger("Eat");
    }

    public void Farting()
    {
        anim.SetBool("Fart", true);
    }

    public void Fartend()
    {
        anim.SetBool("Fart", false);
    }
}
