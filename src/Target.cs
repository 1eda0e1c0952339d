using UnityEngine;

/// <summary>
/// Orbit-and-zoom camera rig. Drag rotates the rig, a pinch zooms, and a tap in a screen quadrant
/// makes the dinosaur look that way.
/// </summary>
public class Target : MonoBehaviour {
	
	private float x;
	private float y;
	private float ox;
	private float oy;	
	private float cx;
	private float cy;
	private Quaternion OP;
	private Quaternion OPx;
	private bool CK_Touch;
	private bool TwoTouch;
	private bool CK_Drag;
	private bool CK_Click;
	
	private Camera MCam;
	private int Rot;
	private GameObject CamX;
	
	private GameObject GDino;
	private GameObject Board;
	private UILabel L_Exit;
	
	private Animator anim;
	
	private float Runing;
	
	private bool CK_Slider;
	private bool CK_NTouch = true;
	
	public float perspectiveZoomSpeed = 0.1f;        // The rate of change of the field of view in perspective mode.
	public float orthoZoomSpeed = 0.1f;        // The rate of change of the orthographic size in orthographic mode.
	
	void Start() {
		anim = GetComponent<Animator>();
		GDino = GameObject.FindGameObjectWithTag ("Dino");
		Board = GameObject.Find("BD_Exit");
		CamX = GameObject.Find("TargetX");
		L_Exit = GameObject.Find("L_Exit").GetComponent<UILabel>();
		MCam = Camera.main;
		
		if (Application.platform == RuntimePlatform.Android) {
			perspectiveZoomSpeed = 0.25f;
			orthoZoomSpeed = 0.25f;
		}
		
		Rot = 2;
		Runing = 0f;
		TurnCam();
		NGUITools.SetActive(Board,false);
	}
	
	void TurnCam () {
		// The field of view shrinks as the screen widens. For example, 16:9 gives 1.78 × 22.72 =
		// 40, so the FOV is 30. 9:16 gives 12, so the FOV is 58.
		MCam.fieldOfView = 70 - (int)((float)Screen.width/Screen.height*22.72f);
	}
	
	void Update() {
		if(Input.GetKey("up")) {
			GoMenu();
		}
		
		// Rot records the last orientation, so TurnCam runs once per rotation rather than every
		// frame. A square screen triggers neither branch.
		if (Screen.height > Screen.width && Rot != 1){
			Rot = 1;
			TurnCam();
		}
		if (Screen.height < Screen.width && Rot != 0) {
			Rot = 0;
			TurnCam();
		}
		
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu)) {
				GoMenu();
				return;
			}
		}
		
		// CK_NTouch is false while a slider is being dragged, so camera input pauses until the
		// mouse is released.
		if (CK_NTouch){
	  		if (Input.touchCount == 2) {
		        // Store both touches.
		        Touch touchZero = Input.GetTouch(0);
		        Touch touchOne = Input.GetTouch(1);
		        
		        // Find the position in the previous frame of each touch.
		        Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
		        Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
		        
		        // Find the magnitude of the vector (the distance) between the touches in each frame.
		        float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
		        float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
		        
		        // Find the difference in the distances between each frame.
		        float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
		        
		        // If the camera is orthographic...
		        if (MCam.isOrthoGraphic) {
		            // ... change the orthographic size based on the change in distance between the touches.
		            MCam.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
		            
		            // Make sure the orthographic size never drops below 0.1.
		            MCam.orthographicSize = Mathf.Max(MCam.orthographicSize, 0.1f);
		        } else {
		            // Otherwise change the field of view based on the change in distance between the touches.
		            MCam.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
		            
		            // Clamp the field of view to make sure it's between 10 and 80.
		            MCam.fieldOfView = Mathf.Clamp(MCam.fieldOfView, 10f, 80f);
		        }
		        // TwoTouch stays set until every finger has lifted, so the fingers left after a
		        // pinch do not start a rotate.
		        TwoTouch = true;
		        CK_Drag = true;
		    }
		    else
		    {
				if (!CK_Touch && !TwoTouch){
					if(Input.GetMouseButtonDown (0))
					{
						// x is scaled by 1/10 and y by 1/5. ox and oy keep the press position in
						// these scaled units.
						x = Input.mousePosition.x/ 10;
						ox = x;
						y = Input.mousePosition.y/5;
						oy = y;
						OP = transform.localRotation;
						OPx = CamX.transform.rotation;
						CK_Drag = false;
					}
					
					if(Input.GetMouseButton (0))
					{
						// cx and cy carry the rotation left by earlier drags, so each drag
						// continues from where the last one ended.
						x = ox - Input.mousePosition.x / 10 + cx;
						y = oy - Input.mousePosition.y/5 + cy;
						// The pitch stays within -70 to 170 degrees.
						y = Mathf.Clamp (y, -70f, 170f);
						// The rig only moves while the press is held. An unchanged yaw and pitch
						// mean the press is still a tap.
						if(OP != transform.localRotation || OPx != CamX.transform.rotation){
							CK_Drag = true;
							CK_Click = false;
						}else{
							CK_Drag = false;
						}
	            	}
	            	
					if(Input.GetMouseButtonUp (0))
					{
						if (!CK_Drag && GDino.GetComponent<Dino>().Touching() && !CK_Click)
						{
							// ox is the screen x divided by 10, so Screen.width/20 is the screen's
							// middle. For example, at a width of 1080 the split is 54.
							// oy/height/10 splits the screen top from bottom in the same way.
							if(ox <= Screen.width/20 && oy >= Screen.height/10)
							{
								GDino.GetComponent<Dino>().Look(1);
							}
							else if(ox <= Screen.width/20	&& oy < Screen.height/10)
							{
								GDino.GetComponent<Dino>().Look(2);
							}
							else if(ox > Screen.width/20	&& oy >= Screen.height/10)
							{
								GDino.GetComponent<Dino>().Look(3);
							}
							else if(ox > Screen.width/20	&& oy < Screen.height/10)
							{
								GDino.GetComponent<Dino>().Look(4);
							}
						}
						else{
							ClickEnd();
						}
						cx = x;
						cy = y;
	           		}
				}
				if (!TwoTouch){
					// Runing is added to the yaw; nothing changes it from 0.
					transform.rotation = Quaternion.Euler (0,-x+Runing,0);
					
					CamX.transform.rotation = Quaternion.Euler (y,0,0);
				}
			}
           	
		    if (TwoTouch && Input.touchCount == 0)
		        TwoTouch = false;
		}
		if (CK_Slider && Input.GetMouseButtonUp(0)){
			CK_NTouch = true;
			CK_Slider = false;
		}
	}
	
	void GoMenu()
	{
		// The exit prompt is chosen by system language, with English for any other language.
		string MsgString = Application.systemLanguage.ToString();
		if (MsgString == "Korean"){
			MsgString = "어플을 종료 하시겠습니까 ?";
		}else if (MsgString == "Japanese"){
			MsgString = "終了しますか ？";
		}else if (MsgString == "Chinese"){
			MsgString = "您确定要退出吗 ？";
		}else{
			MsgString = "Are you want to exit ?";
		}
		L_Exit.text = MsgString;
		GDino.GetComponent<Dino>().ExitOn();
		NGUITools.SetActive(Board,true);
	}
	
	public void Touch(bool Check)
	{
		CK_Touch= Check;
	}
	
	private float ClampAngle(float angle) {
            if (angle < -360)
                angle += 360;
            if (angle > 360)
                angle -= 360;
            return angle; 
	}
	
	/// <summary>
	/// Called when a slider is pressed. Camera input stays off until the next mouse-up in Update.
	/// </summary>
	public void ClickS()
	{
		if (!CK_Slider){
			CK_NTouch = false;
			CK_Slider = true;
		}
	}
	
	public void ClickStart()
	{
		CK_Click = true;
	}
	
	public void ClickEnd()
	{
		CK_Click = false;
	}
	public bool Draged()
	{
		return CK_Drag;
	}
	
	public void CamFoot()
	{
		anim.SetTrigger("Ani");
	}
	public void CamBurp()
	{
		anim.SetTrigger("CBurp");
	}
	public void CamFart()
	{
		anim.SetTrigger("CFart");
	}
	public void CamImpact()
	{
		anim.SetTrigger("CImpact");
	}
	
	public void NTouch(bool tc)
	{
		CK_NTouch = tc;
	}
	
	public void ChangeDino(){
		GDino = GameObject.FindGameObjectWithTag ("Dino");
	}
}
