/*
 * Shows the frames counted in each roughly one-second real-time window as FPS, and F1 toggles the
 * label.
 */
using UnityEngine;

public class FpsCounter : MonoBehaviour {

	int frame = 0;
	double frameStartTime = 0.0;
	
	float fps = 0.0f;

	bool bShow;
	
	// Use this for initialization
	void Start () {
		frameStartTime = Time.realtimeSinceStartup;
		bShow = true;
	}
	
	// Update is called once per frame
	void Update () {
		++ frame;		
		if (Time.realtimeSinceStartup - frameStartTime > 1.0) {
			// The raw frame count stands as the rate, since each window runs just over one second.
			fps = frame;
			frame = 0;
			frameStartTime = Time.realtimeSinceStartup;
		}
		
		if(Input.GetKeyDown(KeyCode.F1))
		{	
			if(bShow){
				bShow = false;
			}
			else {
				bShow = true;
			}
		}
	}
	
	void OnGUI() {
		if(bShow){
			GUI.Label(new Rect(0.0f, 0.0f, 200.0f, 20.0f), "FPS : " + fps.ToString("f2"));
		}
	}

}
