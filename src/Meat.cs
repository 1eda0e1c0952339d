using UnityEngine;

/// <summary>
/// The meat prop: plays its eaten animation when a dinosaur eats or spits it.
/// </summary>
public class Meat : MonoBehaviour {

    Animator anim;
	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
	}

    public void Eating()
    {
        anim.SetTrigger("Eat");
    }
}
