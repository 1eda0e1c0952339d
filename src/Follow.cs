using UnityEngine;

/// <summary>
/// Camera that orbits behind targetY while looking at targetX, damping yaw, pitch and height each
/// frame.
/// </summary>
public class Follow : MonoBehaviour {

	// The target we are following
	public GameObject targetX;
	public GameObject targetY;
	// The distance in the x-z plane to the target
	public float distance = 26.0f;
	// the height we want the camera to be above the target
	public float height = 2.5f;
	public float heightDamping = 3.0f;
	public float rotationDamping = 3.0f;



	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void LateUpdate () {
		// Early out if we don't have a target
		if (!targetX) return;
		
		// Calculate the current rotation angles
		var wantedRotationAngle = targetY.transform.eulerAngles.y;
		var wantedHeight = targetY.transform.position.y + height;
		
		var currentRotationAngleY = transform.eulerAngles.y;
		// The raw quaternion x component times ten is used as a pitch target and added to the
		// height.
		var currentRotationAngleX = targetX.transform.rotation.x * 10;
		
		var currentRotationAngle = transform.eulerAngles.x;
		var currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngleY = Mathf.LerpAngle (currentRotationAngleY, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, currentRotationAngleX, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight + currentRotationAngleX, heightDamping * Time.deltaTime);

		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (currentRotationAngle, currentRotationAngleY, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = targetY.transform.position;
		// Moves back along the damped rotation by distance, then height is overwritten below.
		transform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		
		
		// Always look at the target
		transform.LookAt(targetX.transform);
	}
	
	public void CamUP()
	{
		// Viewport offsets move in steps of 0.1 and stop near plus or minus 0.5.
		if(camera.rect.y<0.5f)
			camera.rect = new Rect(camera.rect.x, camera.rect.y+0.1f, 1, 1);
	}
	
	public void CamDN()
	{
		if(camera.rect.y>-0.5f)
			camera.rect = new Rect(camera.rect.x, camera.rect.y-0.1f, 1, 1);
	}
		
	public void CamLD()
	{
		if(camera.rect.x>-0.5f)
			camera.rect = new Rect(camera.rect.x-0.1f, camera.rect.y, 1, 1);
	}
	
	public void CamRD()
	{
		if(camera.rect.x<0.5f)
			camera.rect = new Rect(camera.rect.x+0.1f, camera.rect.y, 1, 1);
	}
	
	public void CamReset()
	{
		camera.rect = new Rect(0,0, 1, 1);
	}
}
