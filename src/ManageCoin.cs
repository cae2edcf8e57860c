/*
 * Spins a pooled coin. While the magnet is active, it pulls the coin 1 unit per frame toward the
 * player car held by CarMove. The coin goes back to coinManage's CoinList and is hidden when it
 * leaves the screen or the player touches it. The Contains check keeps one coin from being added
 * twice when both happen.
 */
using UnityEngine;

public class ManageCoin : MonoBehaviour {

	public static ManageCoin Instance;
	public CreateList coinManage;
	public Transform car;
	Transform _transCoin;


	// Use this for initialization
	void Awake()
	{
		Instance=this;
	}
	void Start () {

		car=CarMove.CarMoveInstance.car;
		_transCoin=transform;
	}
	
	// Update is called once per frame
	void Update () {


		if (!UIScript._isPause) {

			// Turns 10 degrees per frame, so the spin speed follows the frame rate.
			_transCoin.Rotate(0f, 10f, 0f);
			if (Car._isMangnetActivate) {
				// Only coins within 15 units on both axes, on either side, are pulled.
				if (Mathf.Abs (_transCoin.position.x - car.position.x) < 15f) {
					if (Mathf.Abs (_transCoin.position.z - car.position.z) < 15f) {
						_transCoin.position = Vector3.MoveTowards (_transCoin.position, car.transform.position, 1f);
					}			
				}
			}
		}
	}

	void OnBecameInvisible()
	{		
		if( !coinManage.CoinList.Contains(this.gameObject) )
		{
			coinManage.CoinList.Add(this.gameObject);
			coinManage.UseCoinList.Remove(this.gameObject);
			gameObject.SetActive(false);
		}
		
	}
	void OnBecameVisible()
	{
		car=CarMove.CarMoveInstance.car;
		
	}

	void OnTriggerEnter(Collider cldr) {
		if (cldr.gameObject.CompareTag("playerCar"))
		{
			
			if( !coinManage.CoinList.Contains(this.gameObject) )
			{
				coinManage.CoinList.Add(this.gameObject);
				coinManage.UseCoinList.Remove(this.gameObject);
				gameObject.SetActive(false);
			}
		}
		
		
	}


	public void ResetCoin()
	{
		// Hides each used coin. Indexing by i works because nothing here changes the list.
		int num=coinManage.UseCoinList.Count;
		for(int i=0;i<num;i++)
		{
			coinManage.UseCoinList[i].SetActive(false);
						
					
		}   
		
		
	}
}
