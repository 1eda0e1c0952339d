using UnityEngine;

/// <summary>
/// The plant prop: plays its eaten animation when a meat eater spits it.
/// </summary>
public class Plant : MonoBehaviour {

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
