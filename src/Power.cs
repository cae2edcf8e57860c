/*
 * Drives a spinning pickup. While the magnet is on, it pulls toward the player car. It returns
 * itself to CreateList's free PowerList when it leaves the screen or the car touches it.
 * ResetPower sends every in-use pickup back at once.
 */
using UnityEngine;

public class Power : MonoBehaviour {

	public static Power instance;
	public Transform car;
	public CreateList powerManage;
	Transform _transPower;
	/// <summary>
	/// Static magnet range in world units, shared by all pickups.
	/// </summary>
	public static int dist = 15;
	// Use this for initialization
	void Awake () 
	{
		instance = this;
	}

	void Start()
	{
		car = CarMove.CarMoveInstance.car;
		_transPower = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!UIScript._isPause)
		{
			_transPower.Rotate(0, 10, 0);
			if(Car._isMangnetActivate)
			{
				if(Vector3.Distance(_transPower.position, car.transform.position) < dist)
				{
					// Steps 1 unit per frame, not per second, so the pull speed follows the frame
					// rate.
					_transPower.position = Vector3.MoveTowards(_transPower.position, car.transform.position, 1);
				}
			}
		}
	}
	void OnBecameInvisible()
	{
		// The Contains check keeps a pickup from being added twice when it both hits the car and
		// goes off screen.
		if(!powerManage.PowerList.Contains(gameObject))
		{
			powerManage.PowerList.Add(gameObject);
			powerManage.UsePowerList.Remove(gameObject);
			gameObject.SetActive(false);
		}	
	}
    
	void OnBecameVisible()
	{
		car = CarMove.CarMoveInstance.car;
	}

	void OnTriggerEnter(Collider cldr)
	{
		if (cldr.gameObject.CompareTag ("playerCar")) 
		{
			if(!powerManage.PowerList.Contains(gameObject))
			{
				powerManage.PowerList.Add(gameObject);
				powerManage.UsePowerList.Remove(gameObject);
				gameObject.SetActive(false);
			}
		}
	}
	public void ResetPower()
	{
		// Reads the count first and always takes index 0, because each pass moves that entry back
		// to the free pool.
		for (int i=powerManage.UsePowerList.Count, j = 0; j<i; j++)
		{
			powerManage.UsePowerList[0].SetActive(false);
			powerManage.PowerList.Add(powerManage.UsePowerList[0]);
			powerManage.UsePowerList.RemoveAt(0);
		}
	}
}
