using UnityEngine;

/// <summary>
/// Switches the butterfly animator between flying (Ani 1) and idle (Ani 0).
/// </summary>
public class Butter : MonoBehaviour {

    Animator anim;
	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Fly()
    {
        anim.SetInteger("Ani", 1);
    }

    public void Idle()
    {
        anim.SetInteger("Ani", 0);
    }
}
