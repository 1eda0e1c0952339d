/*
 * Drives the scene's button handlers and the active dinosaur. Start looks up UI, lights and
 * effects, restores the dinosaur named in the static DinoTex.DinoName and hands the result to
 * Target. Most handlers first ask the Dino component on the current Dino-tagged object whether
 * Touching() is true, then forward the action. GDino is looked up again whenever the active
 * dinosaur changes, because FindGameObjectWithTag only returns active objects. Timed steps such as
 * the death sequence, store fades, mic debounce and panel closing run through Invoke and
 * InvokeRepeating on this behaviour.
 */
using UnityEngine;

public class Root : MonoBehaviour
{
	public GameObject Rex;
	public GameObject Tricera;
	public GameObject Spino;
	public GameObject Stego;
	public GameObject Brachio;
	public GameObject Parasaur;
	
	private GameObject GDino;
	private GameObject GWebTex;
	private GameObject GTarget;
	private GameObject GLand;
	
	private GameObject[] GLeaf;
	
	private GameObject GO_Payment;
	private UILabel L_Mic;
	
	private Animator anim;
	/// <summary>
	/// Debounce flag: Play_Mic clears it and MicEn sets it again 0.5 s later, so Mic ignores
	/// presses in between.
	/// </summary>
	private bool MicOn = true;
	/// <summary>
	/// True while mic mode is on. Only Play_Mic toggles it, and it widens what Mic and GoStore
	/// accept.
	/// </summary>
	private bool CK_Mic;
	/// <summary>
	/// Set by ARok 0.5 s after Start and cleared by GoCam, so the scene load can be scheduled only
	/// once.
	/// </summary>
	private bool CK_AR;
	
	private Animator Ball;
	private Animator Lig;
	private Animator Ligb;
	
	private AudioClip BombS;
	private AudioClip AmbS;
	private GameObject EF_Ball;
	private GameObject EF_Ground;
	/// <summary>
	/// Index into Impact's three effect positions; Play_Death resets it to 0.
	/// </summary>
	private int DeathCount;
	
	/// <summary>
	/// Current store panel alpha during the fade steps.
	/// </summary>
	private float STCount;
	
	/// <summary>
	/// Index 0 to 5 of the selected dinosaur, in the order Rex, Tricera, Spino, Stego, Brachio,
	/// Parasaur. It also picks the BT_Dino sprite.
	/// </summary>
	private int dinoCount;
	private UISprite BT_Dino;
	private GameObject BD_Dino;
	
	private GameObject DT;
	private Animator DinoAnim;
	
	private GameObject GO_UICam;
	
	
	void Start()
	{
		GDino = GameObject.FindGameObjectWithTag ("Dino");
		// The manager prefab is created once and kept across scene loads; a later load finds it by
		// name and skips creation.
		if (!GameObject.Find ("OpenIABEventManager")) {
			DontDestroyOnLoad ((GameObject)Instantiate (Resources.Load<GameObject> ("OpenIABEventManager")));
		}
			
		BT_Dino = GameObject.Find ("BT_Dino").GetComponent<UISprite>();
		BD_Dino = GameObject.Find ("BD_Dino");
		DinoAnim = GameObject.Find("BT_DinoG").GetComponent<Animator>();
		// Find only returns active objects, so the panel is looked up before it is hidden.
		// changeDinoExit relies on that same rule to tell whether the panel is open.
		BD_Dino.SetActive(false);
			
		GLand = GameObject.Find("Land");
		GLeaf = GameObject.FindGameObjectsWithTag("Leaf");
		
		GO_Payment = GameObject.Find("P_Payment");
		// The store panel starts transparent and inactive; StoreOn fades it in.
		GO_Payment.GetComponent<UIPanel>().alpha = 0f;
		GO_Payment.SetActive(false);
		
		L_Mic = GameObject.Find ("L_MIC").GetComponent<UILabel>();
		
		anim = GetComponent<Animator>();
		
		if(PlayerPrefs.GetString("First") == "First")
		{
		}
		else
		{
			PlayerPrefs.SetString("First","First");
		}
		
		// Only the instance on the object named BT_AR looks up and hides the WebTexture object.
		if(gameObject.name == "BT_AR"){
			GWebTex = GameObject.Find("WebTexture");
			GWebTex.SetActive(false);
		}
		
		Ball = GameObject.Find("Ball").GetComponent<Animator>();
		Lig = GameObject.Find("LightMain").GetComponent<Animator>();
		Ligb = GameObject.Find("LightSub").GetComponent<Animator>();
		BombS = Resources.Load<AudioClip>("S_Bomb");
		AmbS = Resources.Load<AudioClip>("S_BombAB");
		EF_Ball = Resources.Load<GameObject>("FX_Bomb");
		EF_Ground = Resources.Load<GameObject>("FX_Ground");
		GO_UICam = GameObject.Find("UICam");
		
		GTarget = GameObject.Find("Target");
		// Arms CK_AR after half a second; until then GoCam does nothing.
		Invoke("ARok",0.5f);
		
		// On the first load no DinoTex object exists yet, so one is created and kept across loads,
		// and dinoCount stays 0. Later loads restore the dinosaur stored in the static
		// DinoTex.DinoName, e.g. "Stego" gives dinoCount 3 and sprite "D3".
		if(!GameObject.FindGameObjectWithTag("DinoTex")){
			GameObject go = (GameObject)Instantiate (Resources.Load<GameObject>("DinoTex"));
			go.name ="DinoTex";
			DontDestroyOnLoad (go);
		}else{
			Tricera.SetActive(false);
			Rex.SetActive(false);
			
			switch (DinoTex.DinoName)
			{
			case "Rex":
				dinoCount = 0;
				Rex.SetActive(true);
				Rex.name ="Rex";
				DinoTex.DinoName = "Rex";
				break;
			
			case "Tricera":
				dinoCount = 1;
				Tricera.SetActive(true);
				Tricera.name ="Tricera";
				DinoTex.DinoName = "Tricera";
				break;
				
			case "Spino":
				dinoCount = 2;
				Spino.SetActive(true);
				Spino.name ="Spino";
				DinoTex.DinoName = "Spino";
				break;
				
			case "Stego":
				dinoCount = 3;
				Stego.SetActive(true);
				Stego.name ="Stego";
				DinoTex.DinoName = "Stego";
				break;
				
			case "Brachio":
				dinoCount = 4;
				Brachio.SetActive(true);
				Brachio.name ="Brachio";
				DinoTex.DinoName = "Brachio";
				break;
				
			case "Parasaur":
				dinoCount = 5;
				Parasaur.SetActive(true);
				Parasaur.name ="Parasaur";
				DinoTex.DinoName = "Parasaur";
				break;
			}
		}
		
		DT = GameObject.Find ("DinoTex");
			
		BT_Dino.spriteName = "D"+dinoCount.ToString();
		
		// Looked up again because the active dinosaur may have changed above; Target then
		// refreshes its own reference.
		GDino = GameObject.FindGameObjectWithTag ("Dino");
		GTarget.GetComponent<Target>().ChangeDino();
	}
	
	void Eat()
	{
		// Each action handler below forwards to Dino only while its Touching() returns true.
		if (GDino.GetComponent<Dino>().Touching())
		GDino.GetComponent<Dino>().Eat();
	}
	
	void Plant()
	{
		if (GDino.GetComponent<Dino>().Touching())
		GDino.GetComponent<Dino>().Spit();
	}
	
	void Fart()
	{
		if (GDino.GetComponent<Dino>().Touching())
		GDino.GetComponent<Dino>().Fart();
	}
	
	void Butter()
	{
		if (GDino.GetComponent<Dino>().Touching())
		GDino.GetComponent<Dino>().Butter();
	}
	
	void Roar()
	{
		if (GDino.GetComponent<Dino>().Touching())
		GDino.GetComponent<Dino>().Roar();
	}
	
	void Wander()
	{
		// Also drives this object's Wand animator state, which WandOff resets later.
		if (GDino.GetComponent<Dino>().Touching()){
			GDino.GetComponent<Dino>().Wander();
			Wandering();
		}
	}
	
	void Run()
	{
		if (GDino.GetComponent<Dino>().Touching()){
			GDino.GetComponent<Dino>().Run();
			Runing();
		}
	}
	
	void Death()
	{
		if (GDino.GetComponent<Dino>().Touching())
		Play_Death ();
	}
	
	public void GoCam()
	{
		// Clearing CK_AR stops a second tap within the 0.2 s delay from scheduling another load.
		if (GDino.GetComponent<Dino>().Touching() && CK_AR){
			GTarget.GetComponent<Target>().ClickStart();
			Invoke("goCamMenu",0.2f);
			CK_AR = false;
		}
	}
	
	void goCamMenu()
	{
		Application.LoadLevel("Cam");
	}
	
	public void Draw()
	{
		if (GDino.GetComponent<Dino>().Touching()){
			GTarget.GetComponent<Target>().ClickStart();
			// Not gated by CK_AR, so repeated taps each schedule goDraw.
			Invoke("goDraw",0.1f);
		}
	}
	
	void goDraw()
	{
		Application.LoadLevelAsync("Drawing");
	}
	
	void ARok()
	{
		CK_AR = true;
	}
	
	void Cam()
	{
		// Takes the shot whenever Boading() returns false; CK_Mic does not change the outcome.
		if (!GDino.GetComponent<Dino>().Boading() ||
			(!GDino.GetComponent<Dino>().Boading() && CK_Mic ) )
		Play_Cam ();
	}
	
	void Mic()
	{
		// In mic mode the toggle also works while Touching() is false, as long as Exiting() is
		// false, so mic mode can still be switched off.
		if (MicOn == true){
			if (GDino.GetComponent<Dino>().Touching())
			Play_Mic ();
			else if (CK_Mic && !GDino.GetComponent<Dino>().Exiting())
			Play_Mic ();
		}
	}
	
	void Play_Death()
	{
		GDino.GetComponent<Dino>().Death();
		// Tints every Leaf-tagged object red for the sequence; Death_End restores white.
		for ( int i= 0; i < GLeaf.Length; i++)
		GLeaf[i].renderer.material.color = new Color(0.8f, 0.4f, 0.4f);
		Ball.SetTrigger("Fall");
		Lig.SetTrigger("Fire");
		Ligb.SetTrigger("Fire");
		// Index -1 removes the land's lightmap during the blast; Death_End sets index 0 back.
		GLand.renderer.lightmapIndex = -1;
		Invoke("Death_End",4.9f);
		
		// Three impacts at 0.45, 1.6 and 2.8 s walk DeathCount through 0, 1 and 2. Resetting it
		// after these calls still works because Invoke only fires later.
		Invoke("Impact",0.45f);
		Invoke("Impact",1.6f);
		Invoke("Impact",2.8f);
		audio.PlayOneShot(AmbS);
		DeathCount = 0;
	}
	
	void Death_End()
	{
		GLand.renderer.lightmapIndex = 0;
		for ( int i= 0; i < GLeaf.Length; i++)
		GLeaf[i].renderer.material.color = new Color(1.0f, 1.0f, 1.0f);
	}
	
	void Play_Mic()
	{
		// Turning mic mode on mutes this object's audio and labels the button OFF, the action the
		// next press takes. Turning it off reverses both.
		if (CK_Mic == true){
			CK_Mic = false;
			GDino.GetComponent<Dino>().MicOFF();
			L_Mic.text = "ON";
			audio.mute = false;
		}else{
			CK_Mic = true;
			GDino.GetComponent<Dino>().MicOn();
			L_Mic.text = "OFF";
			audio.mute = true;
		}
		// Blocks Mic for 0.5 s so one press can't toggle twice.
		MicOn = false;
		Invoke("MicEn",0.5f);
	}
	
	void MicEn()
	{
		MicOn = true;
	}
	
	void Play_Cam()
	{
		// Mask 0 hides the UI camera's output for the shot. CamOn restores layer 8 only (256 = 1
		// << 8) one second later.
		GO_UICam.camera.cullingMask = 0;
		GDino.GetComponent<Dino>().ScreenShot();
		Invoke("CamOn",1f);
		StartCoroutine( ScreenshotManager.Save("Dino", "DinoPaint3D", false) );
	}
	
	void CamOn()
	{
		GO_UICam.camera.cullingMask = 256;
	}
	
	void Impact()
	{
		GTarget.GetComponent<Target>().CamImpact();
		audio.PlayOneShot(BombS);
		// Each call uses the next fixed position, with the ball effect placed below the ground
		// effect. A fourth call would only shake the camera and play the sound.
		switch (DeathCount)
		{
		case 0:
			Instantiate(EF_Ground,new Vector3(-5.5f, 0.1f, 0.4f),Quaternion.identity);
			Instantiate(EF_Ball,new Vector3(-5.5f, -2f, 0.4f),Quaternion.identity);
				break;
		case 1:
			Instantiate(EF_Ground,new Vector3(8f, 0.1f, 27f),Quaternion.identity);
			Instantiate(EF_Ball,new Vector3(8f, -1f, 27f),Quaternion.identity);
				break;
		case 2:
			Instantiate(EF_Ground,new Vector3(-3.5f, 0.1f, 14f),Quaternion.identity);
			Instantiate(EF_Ball,new Vector3(-3.5f, -2f, 14f),Quaternion.identity);
				break;
		default:
				break;
		}
		DeathCount++;
	}
	
	public void Wandering()
	{
		// Wand 1 walks and WandOff returns the Dino to idle after 6.9 s; Runing uses Wand 2 and
		// 8.9 s. A pending WandOff is not cancelled, so a run started during a walk ends at the
		// earlier timer.
		anim.SetInteger("Wand",1);
		Invoke("WandOff",6.9f);
	}
	
	public void Runing()
	{
		anim.SetInteger("Wand",2);
		Invoke("WandOff",8.9f);
	}
	
	public void WandOff()
	{
		GDino.GetComponent<Dino>().Idle();
		anim.SetInteger("Wand",0);
	}
	
	void DinoStore(){
		// Closes the dinosaur panel and opens the store in one step.
		GDino.GetComponent<Dino>().DinoOff();
		changeDinoExit();
		GTarget.GetComponent<Target>().ClickStart();
		StoreOn ();
	}
	
	void GoStore()
	{
		// Opens when Touching() is true, or in mic mode while Boading() is false.
		if (GDino.GetComponent<Dino>().Touching() ||
			(!GDino.GetComponent<Dino>().Boading() && CK_Mic ) ){
			GTarget.GetComponent<Target>().ClickStart();
			StoreOn ();
		}
	}
	
	void StoreOn() {
		GO_Payment.SetActive(true);
		STCount = 0f;
		GO_Payment.GetComponent<UIPanel>().alpha = 0f;
		// Alpha climbs by 0.4 every 0.1 s through 0.4, 0.8 and 1.2, and OpenStore stops itself on
		// the third tick.
		InvokeRepeating("OpenStore",0.1f,0.1f);
	}
	
	void OpenStore(){
		STCount += 0.4f;
		GO_Payment.GetComponent<UIPanel>().alpha = STCount;
		if(STCount >= 1f){
			CancelInvoke("OpenStore");
		}
	}
	
	void ExitStore(){
		STCount = 1f;
		GTarget.GetComponent<Target>().ClickStart();
		// Starting at 1, HideStore steps by 0.5 to 0.5 and then 0, where it deactivates the panel
		// and cancels the repeat.
		InvokeRepeating("HideStore",0.1f,0.1f);
	}

	void HideStore(){
		STCount -= 0.5f;
		GO_Payment.GetComponent<UIPanel>().alpha = STCount;
		if(STCount <= 0f){
			// Forces the alpha to exactly 0 in case STCount went below it.
			GO_Payment.GetComponent<UIPanel>().alpha = 0f;
			GO_Payment.SetActive(false);
			CancelInvoke("HideStore");
		}
	}
	public void Paid()
	{
		// Removes every Lock-tagged object once the stored Paid flag is set. Only active locks are
		// found, which is why changeDinoOn activates BD_Dino first.
		if (PlayerPrefs.GetString("Paid") == "Paid" && GameObject.FindGameObjectWithTag ("Lock")) {
			GameObject[] all = GameObject.FindGameObjectsWithTag("Lock");
			for (int i = 0; i < all.Length; i++){
				Destroy(all[i]);
			}
		}
	}
		
	/// <summary>
	/// Dino00 to Dino06 only set the index and call DinoChange.
	/// </summary>
	void Dino00()
	{
		dinoCount = 0;
		DinoChange();
	}
	void Dino01()
	{
		dinoCount = 1;
		DinoChange();
	}
	void Dino02()
	{
		dinoCount = 2;
		DinoChange();
	}
	void Dino03()
	{
		dinoCount = 3;
		DinoChange();
	}
	void Dino04()
	{
		dinoCount = 4;
		DinoChange();
	}
	void Dino05()
	{
		dinoCount = 5;
		DinoChange();
	}
	void Dino06()
	{
		dinoCount = 6;
		DinoChange();
	}
	
	void changeDinoOn(){
		if (GDino.GetComponent<Dino>().Touching()){
			GTarget.GetComponent<Target>().ClickStart();
			GDino.GetComponent<Dino>().DinoOn();
			// Activated before Paid and the label lookups, since Find only sees active objects.
			BD_Dino.SetActive(true);
			Paid();
			
			// Label texts come from DinoTex.GetText, keyed by each label's name.
			GameObject.Find("L_Tyranno").GetComponent<UILabel>().text = DT.GetComponent<DinoTex>().GetText("L_Tyranno");
			GameObject.Find("L_Tricera").GetComponent<UILabel>().text = DT.GetComponent<DinoTex>().GetText("L_Tricera");
			GameObject.Find("L_Stego").GetComponent<UILabel>().text = DT.GetComponent<DinoTex>().GetText("L_Stego");
			GameObject.Find("L_Spino").GetComponent<UILabel>().text = DT.GetComponent<DinoTex>().GetText("L_Spino");
			GameObject.Find("L_Brachio").GetComponent<UILabel>().text = DT.GetComponent<DinoTex>().GetText("L_Brachio");
			GameObject.Find("L_Parasaur").GetComponent<UILabel>().text = DT.GetComponent<DinoTex>().GetText("L_Parasaur");
			
			DinoAnim.SetBool("On",true);
		}
	}
	
	void changeDinoBack(){
		GTarget.GetComponent<Target>().ClickStart();
		GDino.GetComponent<Dino>().DinoOff();
		changeDinoExit();
	}
	
	void changeDinoOff()
	{
		BD_Dino.SetActive(false);
	}
	
	public void changeDinoExit()
	{
		// Plays the closing animation only if BD_Dino is active; it is deactivated 0.2 s later
		// either way.
		if(GameObject.Find("BD_Dino")){
			DinoAnim.SetBool("On",false);
		}
		Invoke ("changeDinoOff",0.2f);
	}
	
	void DinoChange()
	{
		GTarget.GetComponent<Target>().ClickStart();
		BT_Dino.spriteName = "D"+dinoCount.ToString();
		
		// All six are hidden first so only the selected one stays active when GDino is looked up
		// by tag.
		Tricera.SetActive(false);
		Rex.SetActive(false);
		Spino.SetActive(false);
		Stego.SetActive(false);
		Brachio.SetActive(false);
		Parasaur.SetActive(false);
		switch (dinoCount)
		{
		case 0:
			Rex.SetActive(true);
			Rex.name ="Rex";
			// The static DinoTex.DinoName carries the choice to other scenes and to the next
			// Start.
			DinoTex.DinoName = "Rex";
			break;
		
		case 1:
			Tricera.SetActive(true);
			Tricera.name ="Tricera";
			DinoTex.DinoName = "Tricera";
			break;
			
		case 2:
			Spino.SetActive(true);
			Spino.name ="Spino";
			DinoTex.DinoName = "Spino";
			break;
			
		case 3:
			Stego.SetActive(true);
			Stego.name ="Stego";
			DinoTex.DinoName = "Stego";
			break;
			
		case 4:
			Brachio.SetActive(true);
			Brachio.name ="Brachio";
			DinoTex.DinoName = "Brachio";
			break;
			
		case 5:
			Parasaur.SetActive(true);
			Parasaur.name ="Parasaur";
			DinoTex.DinoName = "Parasaur";
			break;
		}
		
		// Re-found after the switch. Dino and Target then refresh their own references, and the
		// panel closes.
		GDino = GameObject.FindGameObjectWithTag ("Dino");
		GDino.GetComponent<Dino>().ChangeDino();
		GTarget.GetComponent<Target>().ChangeDino();
		GDino.GetComponent<Dino>().DinoOff();
		changeDinoExit();
	}
}
