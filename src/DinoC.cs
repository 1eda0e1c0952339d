/*
 * Plays legacy Animation clips on a dinosaur model with a play/pause toggle. PCount records the
 * current clip: 0 Idle, 1 Walk, 2 Run, 3 Roar, 4 Bite, 5 Fart. Each action method ignores a repeat
 * of the current clip and any call while Root's RootC disallows touch. Otherwise it plays the clip
 * and calls Reset, which returns to the playing state and clears fart effects. Pause sets every
 * AnimationState speed to 0 or 1 and swaps the BT_Play sprite. FX_Fart spawns a puff under Pelvis,
 * and EF_Farting is a continuous emitter used while paused on Fart.
 */
using UnityEngine;

public class DinoC : MonoBehaviour {

    GameObject GRoot;
    GameObject GO_Play;

    /// <summary>
    /// True while playing; BT_PA is shown while playing and BT_PL while paused.
    /// </summary>
    bool CK_Play = true;

    public GameObject Head;
    public GameObject Pelvis;
    public GameObject EF_Farting;

    GameObject EF_Fart;

    /// <summary>
    /// The default of 0 means Idle, so the first Idle call does nothing.
    /// </summary>
    int PCount;

    public AudioClip FootS;
    public AudioClip AttackS;
    public AudioClip SwingS;
    public AudioClip RoarS;
    public AudioClip BiteS;
    public AudioClip FartS;
	// Use this for initialization
	void Start () {
        GRoot = GameObject.Find("Root");
        GO_Play = GameObject.Find("BT_Play");
	}

    public void Pause()
    {

        // Toggling is ignored while RootC disallows touch, and that includes TouchOn's call.
        if (GRoot.GetComponent<RootC>().TouchIs())
        {

            if (CK_Play)
            {
                CK_Play = false;
                GO_Play.GetComponentInChildren<UISprite>().spriteName = "BT_PL";


                foreach (AnimationState _state in GetComponent<Animation>())
                {

                    _state.speed = 0.0f;

                    // PCount is never set to 8 or 9 in this class, so these seeks do not run.
                    if (PCount == 8)
                    {
                        _state.time = 3.0f;
                    }
                    if (PCount == 9)
                    {
                        _state.time = 2.0f;
                    }

                }

                // Pausing during Fart cancels pending puffs, removes the current one and switches
                // to the continuous emitter instead.
                if (PCount == 5)
                {


                    if (IsInvoking("FX_Fart"))
                    {
                        CancelInvoke("FX_Fart");
                    }


                    Destroy(EF_Fart);

                    EF_Farting.GetComponent<ParticleEmitter>().emit = true;




                }




            }


            else
            {
                CK_Play = true;
                GO_Play.GetComponentInChildren<UISprite>().spriteName = "BT_PA";
                foreach (AnimationState _state in GetComponent<Animation>())
                {

                    _state.speed = 1.0f;

                }

                // Resuming Fart rewinds the clip and stops the emitter, so the clip plays again
                // from its start.
                if (PCount == 5)
                {
                    GetComponent<Animation>().Rewind();

                    if (IsInvoking("FX_Fart"))
                    {
                        CancelInvoke("FX_Fart");
                    }
                    EF_Farting.GetComponent<ParticleEmitter>().emit = false;
                    
                 }

            }
        }
    }

    public void TouchOn()
    {

        if (!CK_Play)
        {
            Pause();
        }

    }

    /// <summary>
    /// Pauses without checking RootC and without the Fart handling that Pause does.
    /// </summary>
    public void TouchOff()
    {

        if (CK_Play)
        {
            CK_Play = false;
            GO_Play.GetComponentInChildren<UISprite>().spriteName = "BT_PL";

            foreach (AnimationState _state in GetComponent<Animation>())
            {

                _state.speed = 0.0f;

            }

        }

    }

    public void Idle()
    {

      
        if (PCount != 0)
            {
                if (GRoot.GetComponent<RootC>().TouchIs())
                {
                    PCount = 0;
                    GetComponent<Animation>().Play("Idle");
                    Reset();

                }
            }

    
        

    }

    public void Walk()
    {


        
            // Example: Walk while already walking does nothing; from Idle it sets PCount to 1 and
            // restarts from a playing state.
            if (PCount != 1)
            {
                if (GRoot.GetComponent<RootC>().TouchIs())
                {
                    PCount = 1;
                    GetComponent<Animation>().Play("Walk");
                    Reset();
                }
            }

       

    }

    public void Run()
    {

           if (PCount != 2)
            {
                if (GRoot.GetComponent<RootC>().TouchIs())
                {
                    PCount = 2;

                    GetComponent<Animation>().Play("Run");
                    Reset();
                }
            }
        

    }

    public void Roar()
    {


       
            if (PCount != 3)
            {
                if (GRoot.GetComponent<RootC>().TouchIs())
                {
                    PCount = 3;

                    GetComponent<Animation>().Play("Roar");
                    Reset();
                }
            }
    

    }

    public void Bite()
    {
           
           if (PCount != 4)
            {
                if (GRoot.GetComponent<RootC>().TouchIs())
                {
                    PCount = 4;

                    GetComponent<Animation>().Play("Bite");
                    Reset();
                }
            }
    

    }

    public void Fart()
    {


        
            if (PCount != 5)
            {
                if (GRoot.GetComponent<RootC>().TouchIs())
                {
                    PCount = 5;

                    GetComponent<Animation>().Play("Fart");
                    Reset();
                }
            }
     



    }

    /// <summary>
    /// This only spawns while Fart is current; otherwise it cancels any pending FX_Fart invokes.
    /// Each call makes a new instance and keeps only the latest in EF_Fart.
    /// </summary>
    public void FX_Fart()
    {

        if (PCount == 5)
        {

            // The prefab is loaded from a Resources folder by name each time.
            EF_Fart = (GameObject)Instantiate(Resources.Load<GameObject>("FX_Fart"));
            EF_Fart.transform.parent = Pelvis.transform;

            if (DinoTex.DinoName == "Rex")
            {

                EF_Fart.transform.localPosition = new Vector3(1.8f, -1.77f, 0.0f);
                EF_Fart.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -156.0f);

            }
            else if (DinoTex.DinoName == "Tricera")
            {

                EF_Fart.transform.localPosition = new Vector3(2.23f, -1.56f, 0.0f);
                EF_Fart.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 180.0f);

            }

            else if (DinoTex.DinoName == "Spino")
            {

                EF_Fart.transform.localPosition = new Vector3(1.8f, -2.00f, 0.0f);
                EF_Fart.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 180.0f);

            }
            else if (DinoTex.DinoName == "Stego")
            {

                EF_Fart.transform.localPosition = new Vector3(1.8f, -2.00f, 0.0f);
                EF_Fart.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -156.0f);

            }
            else if (DinoTex.DinoName == "Brachio")
            {

                EF_Fart.transform.localPosition = new Vector3(1.8f, -2.00f, 0.0f);
                EF_Fart.transform.localRotation = Quaternion.Euler(10.0f, 0.0f, -156.0f);

            }

            else if (DinoTex.DinoName == "Parasaur")
            {

                EF_Fart.transform.localPosition = new Vector3(1.8f, -2.00f, 0.0f);
                EF_Fart.transform.localRotation = Quaternion.Euler(0.0f, 90.0f, 180.0f);

            }




        }
        else
        {
            CancelInvoke("FX_Fart");
        }



    }

    /// <summary>
    /// Returns to the playing state with speed 1 and the BT_PA sprite, rewinds, cancels pending
    /// puffs, removes the last puff and stops the emitter. Each action method calls this right
    /// after Play.
    /// </summary>
    void Reset()
    {

        CK_Play = true;
        GO_Play.GetComponentInChildren<UISprite>().spriteName = "BT_PA";
        foreach (AnimationState _state in GetComponent<Animation>())
        {

            _state.speed = 1.0f;


        }
        GetComponent<Animation>().Rewind();
        
        if (IsInvoking("FX_Fart"))
        {
            CancelInvoke("FX_Fart");
        }

        Destroy(EF_Fart);
        EF_Farting.GetComponent<ParticleEmitter>().emit = false;


    }
    
    /// <summary>
    /// Each S___ method plays one clip on this object's AudioSource.
    /// </summary>
    public void S___Foot()
    {
        GetComponent<AudioSource>().PlayOneShot(FootS);

    }

    public void S___Roar()
    {
        GetComponent<AudioSource>().PlayOneShot(RoarS);

    }

    public void S___Attack()
    {
        GetComponent<AudioSource>().PlayOneShot(AttackS);

    }

    public void S___Swing()
    {
        GetComponent<AudioSource>().PlayOneShot(SwingS);

    }

    public void S___Bite()
    {
        GetComponent<AudioSource>().PlayOneShot(BiteS);

    }

    public void S___Fart()
    {
        GetComponent<AudioSource>().PlayOneShot(FartS);

    }

  
}
