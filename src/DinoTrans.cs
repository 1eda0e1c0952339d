/*
 * Moves and turns the object it sits on in response to pinch, mouse drag and on-screen buttons,
 * and raises an exit prompt. Update handles input only while RootC.TouchIs() is true. A pinch
 * zooms the main camera, a held direction button nudges the offset tx/ty, and a drag outside the
 * rightmost 120 pixels sets the target yaw rx. The transform then eases toward those targets each
 * frame.
 */
using UnityEngine;

public class DinoTrans : MonoBehaviour {
	
	public float perspectiveZoomSpeed = 0.1f;  
	public float orthoZoomSpeed = 0.1f;
	
	private float tx, ty, rx, ry, cx, cy, ox, oy;
	
	private Quaternion OP;

	private bool CK_Touch, CK_Drag;
	
	private Camera MCam;

	private GameObject Board, GRoot;

	private bool CK_Inside;

	private UILabel L_Exit;

	private int CK_Dir;

	// Use this for initialization
	void Start () {

		// GameObject.Find only sees active objects, so BD_Exit is found while active and is hidden
		// at the end of Start.
		Board = GameObject.Find("BD_Exit");

		GRoot = GameObject.Find("Root");

		L_Exit = GameObject.Find("L_Exit").GetComponent<UILabel>();

		MCam = Camera.main;

		if(Application.platform == RuntimePlatform.Android)
		{
			perspectiveZoomSpeed = 0.25f;
			orthoZoomSpeed = 0.25f;
		}

		TurnCam();

		NGUITools.SetActive(Board, false);
	}

	// Update is called once per frame
	void Update ()
	{

		// Unlike the Android keys below, the up arrow does not end the frame early.
		if(Input.GetKey("up"))
		{
			GoMenu();
		}
		
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKey(KeyCode.Menu) || Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Home) )
			{
				GoMenu();
				return;
			}
			
		}

		// 마우스 회전
		
		if(GRoot.GetComponent<RootC>().TouchIs())
		{
			if (Input.touchCount == 2)
			{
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

				// Fingers moving apart make deltaMagnitudeDiff negative, which shrinks the size or
				// field of view and zooms in.
				if (MCam.isOrthoGraphic)
				{
					MCam.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
					MCam.orthographicSize = Mathf.Max(MCam.orthographicSize, 0.1f);	
				}
				else
				{
					MCam.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
					MCam.fieldOfView = Mathf.Clamp(MCam.fieldOfView, 10.0f, 60.0f);
				}
				CK_Drag = true;
			}
			else
			{
				if(CK_Touch)
				{
					switch(CK_Dir)
					{
					case 1:
						// Offset limits widen with field of view: at 30 the vertical range is ±6
						// and at 60 it is ±11; on a 16:9 screen at 60 the horizontal range is ±20.
						if(ty>-6-(MCam.fieldOfView/30-1)*5)
						{
							ty-=0.2f;
						}
						break;
					case 2:
						if(ty<6+(MCam.fieldOfView/30-1)*5)
						{
							ty+=0.2f;
						}
						break;
					case 3:

						if(tx<6*((float)Screen.width/Screen.height/1.3333f)+(MCam.fieldOfView/30-1)*12)
						{
							tx+=0.2f;
						}
						break;
					case 4:

						if(tx>-6*((float)Screen.width/Screen.height/1.3333f)-(MCam.fieldOfView/30-1)*12)
						{
							tx-=0.2f;
						}
						break;
					}
					
					if(Input.GetMouseButtonUp(0))
					{
						CK_Dir = 0;
						CK_Touch = false;
					}
				}
				else
				{
					if(Input.touchCount != 2)
					{
						if(Input.mousePosition.x < Screen.width - 120)
						{
							if(Input.GetMouseButtonDown(0))
							{	
								rx = Input.mousePosition.x/10;
								ox = rx;
								ry = Input.mousePosition.y/5;
								oy = ry;						
								// The yaw is stored minus 180 because the target rotation adds 180
								// back, so a click without movement keeps the current heading.
								// Dragging right by 100 pixels lowers the target by 10 degrees.
								cx = transform.eulerAngles.y - 180;
								cy = gameObject.transform.eulerAngles.x;
								CK_Inside = true;
							}
							if (Input.GetMouseButton(0) && CK_Inside)
							{								
								rx = ClampAngle(ox - Input.mousePosition.x/10 + cx);
								ry = ClampAngle(oy - Input.mousePosition.y/5 + cy);
							}
						}
						else
						{
							CK_Inside = false;

						}
					}
				}
				
				if(Input.GetMouseButtonUp(0))
				{
					if(CK_Touch)
					{
						CK_Touch = false;
					}
					
					if(CK_Inside)
					{
						CK_Inside = false;
					}
				}
			}

			// Only yaw is driven; each frame closes part of the gap to the target rotation and to
			// the negated offset (-tx, -ty).
			Quaternion target = Quaternion.Euler (0,rx-180,0);
			transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime*2);
			
	
			Vector3 vect = new Vector3(-tx, -ty, 0);
			transform.position = Vector3.Lerp (transform.position, vect, Time.deltaTime * 5f);
		}
	}

	void GoMenu()
	{
		string MsgString = Application.systemLanguage.ToString();

		
		if (MsgString == "Korean")
		{
			MsgString ="어플을 종료 하시겠습니까 ?";
		}
		else if (MsgString == "Japanese")
		{
			MsgString ="終了しますか ？";
		}
		else if (MsgString== "Chinese")
		{
			MsgString = "您确定要退出吗 ？";
		}
		else
		{
			MsgString = "Are you want to exit ?";
		}
		
		L_Exit.text = MsgString;

		NGUITools.SetActive(Board, true);
		
		GRoot.GetComponent<RootC>().ExitOn();
	}
	
	public void MenuOff()
	{
		GRoot.GetComponent<RootC>().ExitOff();

		// Invoke finds BoardOff by name, so renaming that method stops the delayed hide.
		Invoke("BoardOff",0.2f);
	}

	void BoardOff()
	{
		NGUITools.SetActive(Board, false);
	}

	float ClampAngle(float angle)
	{
		// Wraps by a single 360 step: 400 becomes 40 and -370 becomes -10, while values from -360
		// to 360 are returned unchanged.
		if (angle <  -360)
			angle += 360;
		if (angle >  360)
			angle -= 360;
		return angle;
	}


	public bool Draged()
	{
		return CK_Drag;
	}

	void TurnCam()
	{
		// The product is truncated to an integer before the subtraction: 4:3 gives 70-30=40 and
		// 16:9 gives 70-40=30.
		MCam.fieldOfView = (70-(int)((float)Screen.width/Screen.height*22.72f));
	}

	public void CamUP()
	{
		if(GRoot.GetComponent<RootC>().TouchIs())
		{

			// Buttons only arm a direction; Update moves the offset while CK_Touch is set, and a
			// mouse release clears it. Directions 1 and 2 lower and raise ty, and 3 and 4 raise
			// and lower tx.
			CK_Touch = true;	CK_Dir = 1;
		}
	}

	public void CamDN()
	{
		if(GRoot.GetComponent<RootC>().TouchIs())
		{

			CK_Touch = true;	CK_Dir = 2;
		}
	}

	public void CamLD()
	{
		if(GRoot.GetComponent<RootC>().TouchIs())
		{

			CK_Touch = true;	CK_Dir = 3;
		}
	}

	public void CamRD()
	{
		if(GRoot.GetComponent<RootC>().TouchIs())
		{

			CK_Touch = true;	CK_Dir = 4;
		}
	}

	public void CamReset()
	{
		if(GRoot.GetComponent<RootC>().TouchIs())
		{
			tx = 0;
			ty = 0;
		}
	}

}
