/*
 * Shows the dinosaur named by the static DinoTex.DinoName, fills the action labels from
 * DinoTex.GetText and handles the scene's buttons. CK_Touch is the shared input gate: TouchOff
 * clears it, sets the P_Button and P_AR animators to Ani 1 and tells DinoC, while TouchOn reverses
 * all three. Most buttons do nothing while it is false. GoMain also waits for CK_AR, which is set
 * half a second after Start.
 */
using UnityEngine;

public class RootC : MonoBehaviour
{
	public AudioClip CamS;
	
	public GameObject Rex;
	public GameObject Tricera;
	public GameObject Spino;
	public GameObject Stego;
	public GameObject Brachio;
	public GameObject Parasaur;
	
	private GameObject GDino;
	private GameObject GUICam;
	
	private GameObject BT_Shadow;
	private GameObject GShadow;
	private bool CK_SHD = true;
	private bool CK_Touch = true;
	private bool CK_AR;
	
	private Animator PButton;
	private Animator PAR;
	
	private GameObject DT;
	private float STCount;
	
	void Start()
	{
		// All six are hidden and only the match is shown. The Dino tag lookup below depends on
		// this, since only active objects are found.
		Rex.SetActive(false);
		Tricera.SetActive(false);
		Spino.SetActive(false);
		Stego.SetActive(false);
		Brachio.SetActive(false);
		Parasaur.SetActive(false);
		switch (DinoTex.DinoName)
		{
		case "Rex":
			Rex.SetActive(true);
			break;
		
		case "Tricera":
			Tricera.SetActive(true);
			break;
			
		case "Spino":
			Spino.SetActive(true);
			break;
			
		case "Stego":
			Stego.SetActive(true);
			break;
			
		case "Brachio":
			Brachio.SetActive(true);
			break;
			
		case "Parasaur":
			Parasaur.SetActive(true);
			break;
		}
		
		
		GDino = GameObject.FindGameObjectWithTag ("Dino");
		
		GUICam = GameObject.Find("UICam");
	
		GShadow = GameObject.Find("Shadow");
		BT_Shadow = GameObject.Find("BT_Shadow");
    
		PButton = GameObject.Find("P_Button").GetComponent<Animator>();
		PAR = GameObject.Find("P_AR").GetComponent<Animator>();
		
		// DinoTex is the object kept across loads, and its GetText supplies the label strings.
		DT = GameObject.Find ("DinoTex");
		
		GameObject.Find ("L_Idle").GetComponent<UILabel>().text = DT.GetComponent<DinoTex>().GetText("Idle");
		GameObject.Find ("L_Walk").GetComponent<UILabel>().text = DT.GetComponent<DinoTex>().GetText("Walk");
		GameObject.Find ("L_Run").GetComponent<UILabel>().text = DT.GetComponent<DinoTex>().GetText("Run");
		GameObject.Find ("L_Roar").GetComponent<UILabel>().text = DT.GetComponent<DinoTex>().GetText("Roar");
		GameObject.Find ("L_Bite").GetComponent<UILabel>().text = DT.GetComponent<DinoTex>().GetText("Bite");
		GameObject.Find ("L_Fart").GetComponent<UILabel>().text = DT.GetComponent<DinoTex>().GetText("Fart");
		
		Invoke ("ARok",0.5f);
	}

	public void GoMain()
	{
		if (CK_AR && CK_Touch){
			// Turns the device camera off first if WebTexture exists. Clearing CK_AR and input
			// schedules the load only once.
			if(GameObject.Find("WebTexture")){
				GameObject.Find("WebTexture").GetComponent<DeviceCam>().CamOff();
			}
			Invoke("GMain",0.2f);
			TouchOff();
			CK_AR = false;
		}
	}
	
	void GMain()
	{
		Application.LoadLevel("Main");
	}
	
	void ARok()
	{
		CK_AR = true;
	}
	
	void Play_Cam()
	{
		if (CK_Touch){
			// Hides the UI layers for the screenshot and restores layer 8 (mask 256) after one
			// second.
			GUICam.camera.cullingMask = 0;
			Invoke("CamOn",1f);
			StartCoroutine( ScreenshotManager.Save("Dino", "DinoPaint3D", false) );
			audio.PlayOneShot(CamS);
		}
	}
	
	public void ExitOn()
	{
		// Hides the payment panel if it is active and disables input; ExitOff re-enables it.
		if (GameObject.Find("P_Payment"))
		GameObject.Find("P_Payment").SetActive(false);
		if (CK_Touch){
			TouchOff();
		}
	}
	
	public void ExitOff()
	{
		TouchOn();
	}
	
	void CamOn()
	{
		GUICam.camera.cullingMask = 256;
	}
	
	void GoShadow()
	{
		if (CK_Touch){
			// Toggles the shadow. The label shows the next action, so it reads ON while the shadow
			// is hidden.
			if (CK_SHD == true)
			{
				CK_SHD = false;
				GShadow.SetActive(false);
				BT_Shadow.GetComponentInChildren<UILabel>().text = "ON";
			}else{
				CK_SHD = true;
				GShadow.SetActive(true);
				BT_Shadow.GetComponentInChildren<UILabel>().text = "OFF";
			}
		}
	}

	public void TouchOn()
	{
		CK_Touch = true;
		PButton.SetInteger("Ani",0);
		PAR.SetInteger("Ani",0);
		GDino.GetComponent<DinoC>().TouchOn();
	}
	public void TouchOff()
	{
		CK_Touch = false;
		PButton.SetInteger("Ani",1);
		PAR.SetInteger("Ani",1);
		GDino.GetComponent<DinoC>().TouchOff();
	}
	public bool TouchIs()
	{
		return CK_Touch;
	}
}
