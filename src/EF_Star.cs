/*
 * Each FX_Star call adds a new prefab copy as a child at local (40,0,0) on layer 8.
 */
using UnityEngine;

public class EF_Star : MonoBehaviour {

	GameObject GStar;
	public GameObject prefab;
	
	public void FX_Star()
	{
		GStar = (GameObject)Instantiate(prefab);
		GStar.transform.parent = this.gameObject.transform;
		GStar.transform.localPosition = new Vector3(40, 0, 0);
		GStar.layer=8;
	}
}
