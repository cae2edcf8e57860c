/*
 * While the game is unpaused, the magnet is active and this object is closer than Power.dist,
 * pulls it 1 unit per frame toward the object tagged playerCar, which is found once in Start.
 */
using UnityEngine;

public class ManageCoin1 : MonoBehaviour {
	
	
	public CreateList coinManage1;
	
	GameObject car;
	
	
	
	// Use this for initialization
	void Start () {
		
		car=GameObject.FindGameObjectWithTag("playerCar");
		
	}
	
	// Update is called once per frame
	void Update () {

		if (!UIScript._isPause) {
			if (Car._isMangnetActivate && Vector3.Distance (transform.position, car.transform.position) < Power.dist) {
			
				transform.position = Vector3.MoveTowards (transform.position, car.transform.position, 1f);
			
			}
		}
	}
	
	void OnBecameInvisible()
	{

	}
}
