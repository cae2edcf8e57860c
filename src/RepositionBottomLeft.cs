/*
 * After 0.1 s, moves the object to the camera's bottom-left viewport corner, 9 units from the
 * camera.
 */
using UnityEngine;

public class RepositionBottomLeft : MonoBehaviour {

	public Camera cam;
	// Use this for initialization
	void Start () 
	{
		Invoke ("Reposition", 0.1f);
	}

	void Reposition()
	{
		transform.position = cam.ViewportToWorldPoint (new Vector3 (0, 0, 9f));
	}
}
