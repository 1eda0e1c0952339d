/*
 * Drives the dinosaur's Animator through the integer parameter "Ani", plays sound clips and gates
 * user input. Action methods call Go_Ani, which sets Ani, plays a clip, locks input through
 * ButtonOff and schedules TouchOk after the clip time. TouchOk calls ButtonOn, which re-enables
 * touch 0.2 s later through TouchOn. The one-clip methods add sounds and effects, including camera
 * effects on Target. Mic, AR, exit board and dinosaur picker methods set the CK flags that this
 * gating reads.
 */
using UnityEngine;

public class Dino : MonoBehaviour {

    Animator anim;

    public AudioClip TapS;
    public AudioClip Burps;
    public AudioClip Roars;
    public AudioClip Bites;
    public AudioClip Chew;
    public AudioClip see;
    public AudioClip Step;
    public AudioClip Farts;
    public AudioClip LookBite;
    public AudioClip PlantS;
    public AudioClip Spits;
    public AudioClip Sees;
    public AudioClip Growls;
    public AudioClip BodyS;
    public AudioClip LegS;
    public AudioClip TailS;
    public AudioClip SadS;
    public AudioClip DieS;
    public AudioClip ShotS;
    public AudioClip AttackS;
    public AudioClip SwingS;

    GameObject Target;

    GameObject MeatO;
    GameObject PlantO;
    GameObject GDino;
    GameObject FartO;
    GameObject BurpO;
    GameObject Plant;
    GameObject ButterO;

    GameObject GRoot;
    GameObject GTerrain;

    Animator PButton;
    Animator MicA;
    Animator ARA;
    Animator CamA;

    /// <summary>
    /// True while a locked animation runs and input is off.
    /// </summary>
    bool CK_Ani;

    /// <summary>
    /// Read by Touching and by the touch reactions; false means taps are ignored.
    /// </summary>
    bool CK_Touch;

    /// <summary>
    /// True while the exit board is open; it keeps TouchOk from re-enabling the buttons.
    /// </summary>
    bool CK_Exit;
    bool CK_AR;
    bool CK_Mic;
    bool CK_Board;
    bool CK_Dino;
    void Start()
    {
        // A value of -1 equals SleepTimeout.NeverSleep, which keeps the screen on.
        Screen.sleepTimeout = -1;

        anim = GetComponent<Animator>();
        Target = GameObject.Find("Target");
        MeatO = GameObject.Find("Meat");
        PlantO = GameObject.Find("Plant");
        // The Fart and Burp components used for effects are looked up on these bone objects.
        FartO = GameObject.Find("Bip Pelvis");
        BurpO = GameObject.Find("Bip Head");
        Plant = GameObject.Find("PlantA");
        ButterO = GameObject.Find("Butter");
        GRoot = GameObject.Find("Root");
        GTerrain = GameObject.Find("Terrain");

        // The four panels are set to Ani 1 while input is locked and to 0 when it is ready again.
        PButton = GameObject.Find("P_Button").GetComponent<Animator>();
        MicA = GameObject.Find("P_Mic").GetComponent<Animator>();
        ARA = GameObject.Find("P_AR").GetComponent<Animator>();
        CamA = GameObject.Find("P_Cam").GetComponent<Animator>();

        CK_Touch = true;
        CK_Ani = false;
        CK_Exit = false;


    }


    /// <summary>
    /// Lock time depends on species. A name matching no branch plays nothing and leaves input as it
    /// was.
    /// </summary>
    public void Eat()
    {
        if (DinoTex.DinoName == "Rex" || DinoTex.DinoName == "Spino")
        { Go_Ani(1, TapS, 6.53f); }
        else if (DinoTex.DinoName == "Tricera" || DinoTex.DinoName == "Stego" || DinoTex.DinoName == "Brachio")
        { Go_Ani(1, TapS, 6.00f); }
        else if (DinoTex.DinoName == "Parasaur")
        { Go_Ani(1, TapS, 5.00f); }              
    }

    public void Spit()
    {
        if (DinoTex.DinoName == "Rex" || DinoTex.DinoName == "Spino")
        {
                Go_Ani(2, TapS, 6.00f);
        }
        else if (DinoTex.DinoName == "Tricera" || DinoTex.DinoName == "Stego" || DinoTex.DinoName == "Brachio" || DinoTex.DinoName == "Parasaur")

        {
                Go_Ani(2, TapS, 7f);
        }
    }

    public void Fart()
    {
            // This uses a fixed 4 s for every species.
            Go_Ani(3, TapS, 4);
        
    }
    public void Butter()
    {
            Go_Ani(4, TapS, 6.34f);
       
    }
    public void Roar()
    {
        if (DinoTex.DinoName == "Rex" || DinoTex.DinoName == "Spino")
        { Go_Ani(5, TapS, 4.00f); }
        else if (DinoTex.DinoName == "Tricera")
        { Go_Ani(5, TapS, 2.2f); }
        else if (DinoTex.DinoName == "Stego")
        { Go_Ani(5, TapS, 3.00f); }
        else if (DinoTex.DinoName == "Brachio")
        { Go_Ani(5, TapS, 3.00f); }
        else if (DinoTex.DinoName == "Parasaur")
        { Go_Ani(5, TapS, 2.67f); }          


    }

    public void Wander()
    {
            Go_Ani(6, TapS, 7.00f);
    }

    public void Run()
    {
            Go_Ani(7, TapS, 9.00f);
    }
    public void Death()
    {
            Go_Ani(8, TapS, 5.00f);
    }

    /// <summary>
    /// The touch reactions only run while CK_Touch is true, so they cannot start during another
    /// locked animation.
    /// </summary>
    public void Heading()
    {
        
        if (CK_Touch)
        {
           
            Go_Ani(41, Growls, 2.00f);
        }

    }

    public void Boding()
    {
      
        if (CK_Touch)
        {
            Go_Ani(42, BodyS, 2.00f);
        }

    }

    public void LegLeft()
    {

        if (CK_Touch)
        {
            Go_Ani(43, LegS, 1.34f);
        }

    }

    public void LegRight()
    {

        if (CK_Touch)
        {
            Go_Ani(44, LegS,1.34f);
        }

    }
    public void Tailing()
    {
        if (CK_Touch)
        {

            Go_Ani(45, TailS, 2.0f);
        }

    }

    /// <summary>
    /// This sets the Animator value directly, without locking input or scheduling a return.
    /// </summary>
    public void HearIn()
    {

        anim.SetInteger("Ani", 50);



    }

    public void HearOut()
    {

        anim.SetInteger("Ani", 51);



    }
    public void TalkOut()
    {
        

        AniOn();
    }
    /// <summary>
    /// Example: Tricera's Roar passes 2.2, so TouchOk runs at 2.35 s. Meanwhile ButtonOff's AniOn
    /// resets Ani to 0 after 0.2 s, so Animator transitions only see the new value briefly.
    /// </summary>
    void Go_Ani(int Anim , AudioClip AClip, float sec)
    { anim.SetInteger("Ani", Anim);
      GetComponent<AudioSource>().PlayOneShot(AClip);
        ButtonOff();
      Invoke("TouchOk", sec + 0.15f);
    }

    

    /// <summary>
    /// Cases 1 to 4 share one pattern. Random.Range(0, 3) gives 0, 1 or 2, so a 1-in-3 chance picks
    /// the 1x animation with a 3.15 s lock, and otherwise the 2x animation with a 2.15 s lock.
    /// </summary>
    public void Look(int l)
    {


        ButtonOff();

        switch (l)
        {
            case 1:

                if (Random.Range(0, 3) == 0)
                {
                    anim.SetInteger("Ani", 11);
                    GetComponent<AudioSource>().PlayOneShot(see);
                    Invoke("TouchOk", 3.15f);
                    break;

                }
                else
                {
                    anim.SetInteger("Ani", 21);

                    GetComponent<AudioSource>().PlayOneShot(LookBite);
                    Invoke("TouchOk", 2.15f);
                    break;
                }
            case 2:
                if (Random.Range(0, 3) == 0)
                {
                    anim.SetInteger("Ani", 12);
                    GetComponent<AudioSource>().PlayOneShot(see);
                    Invoke("TouchOk", 3.15f);
                    break;

                }
                else
                {
                    anim.SetInteger("Ani", 22);

                    GetComponent<AudioSource>().PlayOneShot(LookBite);
                    Invoke("TouchOk", 2.15f);
                    break;
                }
            case 3:
                if (Random.Range(0, 3) == 0)
                {
                    anim.SetInteger("Ani", 13);
                    GetComponent<AudioSource>().PlayOneShot(see);
                    Invoke("TouchOk", 3.15f);
                    break;

                }
                else
                {
                    anim.SetInteger("Ani", 23);

                    GetComponent<AudioSource>().PlayOneShot(LookBite);
                    Invoke("TouchOk", 2.15f);
                    break;
                }
            case 4:
                if (Random.Range(0, 3) == 0)
                {
                    anim.SetInteger("Ani", 14);
                    GetComponent<AudioSource>().PlayOneShot(see);
                    Invoke("TouchOk", 3.15f);
                    break;

                }
                else
                {
                    anim.SetInteger("Ani", 24);

                    GetComponent<AudioSource>().PlayOneShot(LookBite);
                    Invoke("TouchOk", 2.15f);
                    break;
                }
            default:
                break;

        }

    }

    public void Burping()
    {

        GetComponent<AudioSource>().PlayOneShot(Burps);
        // The sound plays first, then Target applies its burp camera effect.
        Target.GetComponent<Target>().CamBurp();
    }

    public void EF_Burping()
    {
        BurpO.GetComponent<Burp>().FX_Burp();
    }


    public void Roaring()
    {

        GetComponent<AudioSource>().PlayOneShot(Roars);
        Target.GetComponent<Target>().CamBurp();

    }

    public void Attacking()
    {

        GetComponent<AudioSource>().PlayOneShot(AttackS);
    }

    public void Swing()
    {

        GetComponent<AudioSource>().PlayOneShot(SwingS);
    }




    public void Biting()
    {

        GetComponent<AudioSource>().PlayOneShot(Bites);



    }

    public void PlantLook()
    {

        GetComponent<AudioSource>().PlayOneShot(PlantS);



    }


    public void Chewing()
    {

        GetComponent<AudioSource>().PlayOneShot(Chew);



    }

    public void Footing()
    {

        GetComponent<AudioSource>().PlayOneShot(Step);

        Target.GetComponent<Target>().CamFoot();

    }

    public void Spiting()
    {

        GetComponent<AudioSource>().PlayOneShot(Spits);



    }

    public void Dying()
    {

        GetComponent<AudioSource>().PlayOneShot(DieS);



    }

    public void Looking()
    {

        GetComponent<AudioSource>().PlayOneShot(Sees);



    }

    public void Sading()
    {

        GetComponent<AudioSource>().PlayOneShot(SadS);



    }

    public void Farting()
    {

        FartO.GetComponent<Fart>().FX_Fart();
        GetComponent<AudioSource>().PlayOneShot(Farts);
        Target.GetComponent<Target>().CamFart();
        // Outside AR mode the plant panel also reacts.
        if (CK_AR == false)
        {
            Plant.GetComponent<Panel>().Farting();
        }



    }

    public void FartEnd()
    {

        

        if (CK_AR == false)
        {
            Plant.GetComponent<Panel>().Fartend();
        }




    }

    /// <summary>
    /// Carnivores eat from the Meat object, and herbivores eat from the panel on PlantA.
    /// </summary>
    public void MEat()
    {

        if (DinoTex.DinoName == "Rex" || DinoTex.DinoName == "Spino")
        {
            MeatO.GetComponent<Meat>().Eating();
        }
        else if (DinoTex.DinoName == "Tricera" || DinoTex.DinoName == "Stego" || DinoTex.DinoName == "Brachio" || DinoTex.DinoName == "Parasaur")
        {
            Plant.GetComponent<Panel>().Eating();

        }


    }

    /// <summary>
    /// The spit target is the opposite food: carnivores spit at Plant, herbivores at Meat.
    /// </summary>
    public void MSpit()
    {

        if (DinoTex.DinoName == "Rex" || DinoTex.DinoName == "Spino")
        {
            PlantO.GetComponent<Plant>().Eating();
        }
        else if (DinoTex.DinoName == "Tricera" || DinoTex.DinoName == "Stego" || DinoTex.DinoName == "Brachio" || DinoTex.DinoName == "Parasaur")
        {
            MeatO.GetComponent<Meat>().Eating();

        }


    }

    public void MFly()
    {

        ButterO.GetComponent<Butter>().Fly();


    }

    public void FootC()
    {
        Target.GetComponent<Target>().CamFoot();


    }



    /// <summary>
    /// While the exit board is open the buttons stay off, but CK_Ani is cleared either way.
    /// </summary>
    public void TouchOk()
    {
        if (CK_Exit == false)
        {
            ButtonOn();
        }


        CK_Ani = false;
    }
    /// <summary>
    /// The panels change at once, but touch comes back 0.2 s later through TouchOn.
    /// </summary>
    void ButtonOn()
    {
        Invoke("TouchOn", 0.2f);
        PButton.SetInteger("Ani", 0);
        MicA.SetInteger("Ani", 0);
        ARA.SetInteger("Ani", 0);
        CamA.SetInteger("Ani", 0);
       


    }

    /// <summary>
    /// CamA is left as it is. Input is locked at once, Target gets ClickStart, and Ani returns to 0
    /// after 0.2 s.
    /// </summary>
    void ButtonOff()
    {
       
        CK_Touch = false;
        CK_Ani = true;
        PButton.SetInteger("Ani", 1);
        MicA.SetInteger("Ani", 1);
        ARA.SetInteger("Ani", 1);
        ClickOff();

        Invoke("AniOn", 0.2f);

    }


    /// <summary>
    /// Unlocks input and tells Target to end the click and allow touches again.
    /// </summary>
    void TouchOn()
    {
        CK_Touch = true;
        CK_Ani = false;
        Target.GetComponent<Target>().Touch(false);
        ClickOn();
        Ntouch(true);
        

    }

    public void AniOn()
    {

        anim.SetInteger("Ani", 0);

    }

    public bool Touching()
    { return CK_Touch; }
    public bool Exiting()
    {  return CK_Exit; }
    public bool Boading()
    { return CK_Board; }

    public bool Aning()
    { return CK_Ani; }

    public void Idle()
    {
        anim.SetTrigger("Go_Idle");



    }

    /// <summary>
    /// Touch is turned off with no restore scheduled, so only MicOFF brings it back. MicA and CamA
    /// are left as they are, and the terrain ambience stops while the mic listens.
    /// </summary>
    public void MicOn()
    {

        CK_Touch = false;
        CK_Ani = false;
        ClickOff();
        CK_Mic = true;
     
        PButton.SetInteger("Ani", 1);
    
        ARA.SetInteger("Ani", 1);
        GRoot.GetComponent<MicControl>().MicOn();

        GTerrain.GetComponent<AudioSource>().Stop();


    }

    public void MicOFF()
    {

        CK_Touch = true;
        CK_Ani = false;
        CK_Mic = false;
        ClickOff();
        // ClickOff followed by ClickOn 0.1 s later gives Target a short click pulse. AROn, AROff
        // and ScreenShot use the same pattern.
        Invoke("ClickOn", 0.1f);
        AniOn();

        PButton.SetInteger("Ani", 0);

        ARA.SetInteger("Ani", 0);
        CamA.SetInteger("Ani", 0);
        GRoot.GetComponent<MicControl>().MicOff();

        GTerrain.GetComponent<AudioSource>().Play();
        

    }



    /// <summary>
    /// Panels are hidden only when the board opens while idle. CamA is set only on the first call,
    /// before CK_Exit becomes true.
    /// </summary>
    public void ExitOn()
    {
        if (CK_Exit == false && CK_Ani == false)
        {
            if (GameObject.Find("P_Payment"))
            {
                GameObject.Find("P_Payment").SetActive(false);
            }
            CK_Touch = false;
            PButton.SetInteger("Ani", 1);
            MicA.SetInteger("Ani", 1);
            ARA.SetInteger("Ani", 1);
            Ntouch(false);
            
        }

        if (CK_Exit == false)
        { CamA.SetInteger("Ani", 1); }
        CK_Board = true;
        CK_Exit = true;
        // An open dinosaur picker is closed first so the exit and picker panels are never shown
        // together; CK_Exit is already set, so DinoOff leaves touch off.
        if (CK_Dino == true)
        {
            DinoOff();
            GameObject.Find("Root").GetComponent<Root>().changeDinoExit();
        }
    }

    /// <summary>
    /// The string "TouchOK" names the private TouchOK below, not TouchOk, so after 0.2 s CK_Touch
    /// and the buttons come back. In mic mode only CamA and MicA are restored.
    /// </summary>
    public void ExitOff()
    {
        if (CK_Mic == false)
        {

            if (CK_Ani == false)
            {
                Invoke("TouchOK", 0.2f);
            }
        }
        else
        {
            CamA.SetInteger("Ani", 0);
            MicA.SetInteger("Ani", 0);
        }
        ClickOff();
        Ntouch(true);

        CK_Exit = false;
        CK_Board = false;
    }

    public void AROn()
    {
       
        
        CK_AR = true;
        
        ClickOff();
        Invoke("ClickOn", 0.1f);
        GetComponent<AudioSource>().PlayOneShot(TapS);


    }

    public void AROff()
    {
        
        CK_AR = false;

      
        ClickOff();
        Invoke("ClickOn", 0.1f);
        GetComponent<AudioSource>().PlayOneShot(TapS);

    }
    public void ScreenShot()
    {
       

        ClickOff();
        Invoke("ClickOn", 0.1f);
        GetComponent<AudioSource>().PlayOneShot(ShotS);

    }

    /// <summary>
    /// Unlike TouchOk, this sets CK_Touch at once and leaves CK_Ani unchanged.
    /// </summary>
    void TouchOK()
    {

        CK_Touch = true;
        ButtonOn();
    }

    void ClickOff()
    {
        Target.GetComponent<Target>().ClickStart();
    }

    void ClickOn()
    {
        Target.GetComponent<Target>().ClickEnd();
    }
    void Ntouch(bool ntc)
    {
        Target.GetComponent<Target>().NTouch(ntc);


    }

    public void ChangeDino()
    {
        GetComponent<AudioSource>().PlayOneShot(TapS);

    }
    /// <summary>
    /// Opening the picker turns touch off. DinoOff restores it through TouchOn 0.1 s later, unless
    /// the exit board is open.
    /// </summary>
    public void DinoOn()
    {

        GetComponent<AudioSource>().PlayOneShot(TapS);
        CK_Dino = true;
        CK_Touch = false;


    }

    public void DinoOff()
    {

        CK_Dino = false;
        if (CK_Exit == false)
        {
            Invoke("TouchOn", 0.1f);
        }


    }
}
