/*
 * Drifts a distance marker along +z at car speed plus 5 units per second and hides it 1 s after it
 * comes on screen. While paused, it rechecks every 0.1 s. ResetSidDistance hides it at once and
 * stops the pending check.
 */
using UnityEngine;

public class SideDistanceDisplay : MonoBehaviour {

	public static SideDistanceDisplay instance;
	Transform _transScore;
	void Start()
	{
		_transScore = transform;
	}
	// Use this for initialization
	void Awake () 
	{
		instance = this;
	}

	void Update()
	{
		if (!UIScript._isPause)
		{
			_transScore.position += new Vector3(0, 0, Time.deltaTime * (CarMove.carSpeed + 5));
		}
	}
	void OnBecameVisible()
	{
		InvokeRepeating ("SideDistanceDiactivate", 1, 0.1f);
	}
	void SideDistanceDiactivate()
	{
		if (!UIScript._isPause)
		{
			gameObject.SetActive (false);
			CancelInvoke ("SideDistanceDiactivate");
		}
	}

	public void ResetSidDistance()
	{
		_transScore.gameObject.SetActive (false);
		CancelInvoke ("SideDistanceDiactivate");
	}
}
