/*
 * Spins a pickup 10 degrees per frame. While the magnet is active and the player car is within
 * dist (15), it moves the pickup 1 unit per frame toward that car. The pickup goes back to
 * eCarPowerManage's CoinList when it leaves the screen or touches the player; the Contains check
 * stops a double add.
 */
using UnityEngine;

public class EnemyCarPower : MonoBehaviour {

	Transform car;
	public CreateList eCarPowerManage;
	int dist = 15;
	Transform _transCarPower;

	// Use this for initialization
	void Start () {
		car=CarMove.CarMoveInstance.car;
		_transCarPower=transform;
	}
	
	// Update is called once per frame
	void Update () {

		if (!UIScript._isPause) {

			_transCarPower.Rotate(0f, 10f, 0f);
			if (Car._isMangnetActivate && Vector3.Distance(_transCarPower.position, car.transform.position) < dist)
			{
				_transCarPower.position = Vector3.MoveTowards(_transCarPower.position, car.transform.position, 1f);
			}
		}
	}

	void OnBecameInvisible()
	{		
		if( !eCarPowerManage.CoinList.Contains(this.gameObject) )
		{
			eCarPowerManage.CoinList.Add(this.gameObject);
			eCarPowerManage.UseCoinList.Remove(this.gameObject);
			gameObject.SetActive(false);
		}
		
	}
	void OnBecameVisible()
	{
		// Re-reads CarMove's car so the magnet follows whichever transform CarMove holds now.
		car=CarMove.CarMoveInstance.car;
		
	}
	void OnTriggerEnter(Collider cldr) {
		if (cldr.gameObject.CompareTag("playerCar")){
			
			if( !eCarPowerManage.CoinList.Contains(this.gameObject) )
			{
				eCarPowerManage.CoinList.Add(this.gameObject);
				eCarPowerManage.UseCoinList.Remove(this.gameObject);
				gameObject.SetActive(false);
			}
			
		}
		
		
		
	}
}
