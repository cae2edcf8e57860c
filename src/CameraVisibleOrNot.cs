/*
 * Keeps the collider enabled only while some camera renders this object.
 */
using UnityEngine;

public class CameraVisibleOrNot : MonoBehaviour {
 private GameObject gm;
	// Use this for initialization
	void Start () {
	}
	
	void OnBecameVisible () {
		GetComponent<Collider> ().enabled = true;
	}
	void OnBecameInvisible () {
		GetComponent<Collider> ().enabled = false;
	}
		
}
