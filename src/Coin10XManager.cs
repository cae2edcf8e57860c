/*
 * Spins a pickup 15 degrees per frame and hides it when no camera sees it or when it touches the
 * player car.
 */
using UnityEngine;

public class Coin10XManager : MonoBehaviour {

	public static Coin10XManager instance;

	private Transform _transCoinX10;

	void Start () {
		instance = this;
		_transCoinX10 = transform;
	}
	
	void Update () {

		_transCoinX10.Rotate (0, 15, 0);

	}

	void OnBecameInvisible()
	{
		gameObject.SetActive(false);
	}

	void OnTriggerEnter(Collider cldr)
	{
		if (cldr.gameObject.CompareTag("playerCar"))
		{
			gameObject.SetActive(false);
		}
	}
}
