using UnityEngine;

public class RotateX2 : MonoBehaviour {
	
	Transform _transX2;
	// Use this for initialization
	void Start () 
	{
		_transX2 = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// 100 degrees per second about y, scaled by frame time.
		_transX2.Rotate (0, Time.deltaTime * 100, 0);
	}
}
