/*
 * Keeps the object upright while facing the main camera, and hides it when it lies behind the
 * camera.
 */
using UnityEngine;

public class BillboardLaub : MonoBehaviour {

	private Transform mainCamTransform;
	private Transform cachedTransform;

	void Start ()
	{
		mainCamTransform = Camera.main.transform;
		cachedTransform = transform;
	}

	void Update ()
	{
		Vector3 objPoint = mainCamTransform.InverseTransformPoint(cachedTransform.position);

		if (objPoint.z >= 0f)
		{
			Vector3 rot = mainCamTransform.position - cachedTransform.position; 
			// The look target keeps the object's own height, so only yaw changes.
			rot.x = rot.z = 0;
			
			cachedTransform.LookAt(mainCamTransform.position - rot);

			this.renderer.enabled = true;
		}
		else
		{
			this.renderer.enabled = false;
		}
	}
}
