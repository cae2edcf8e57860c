/*
 * Runs the garage car picker and the home-screen car model. Awake reads five unlock flags from
 * PlayerPrefs, where 1 means unlocked and a missing key reads as 0. ChangeCarNext and ChangeCarPrv
 * hide the shown car and the buy UI, step CarNO around 0 to 4, let CheckCar_Lock_Unlock_From_Prefs
 * show the lock, buy button and price for a locked car, then show the new car. CarLockUnlock swaps
 * the player car and the home model only when CarNO is unlocked.
 */
using UnityEngine;

public class GarageManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake; other scripts reach the picker through it.
	/// </summary>
	public static GarageManager Instantce;

	public GameObject NoCoinScreen;
	public GameObject[] PlayerCar;
	public GameObject[] PlayerCar_HomeScreen;

	public GameObject carLock;
	public GameObject BuyButton;
	public TextMesh BuyButtonText;


	public GameObject btnNext;
	public GameObject btnPrv;
	/// <summary>
	/// A value of 1 marks the matching car as unlocked; each flag is read once in Awake.
	/// </summary>
	public int carLock1;
	public int carLock2;
	public int carLock3;
	public int carLock4;
	public int carLock5;
	
	GameObject car_homeScreen;
	public int CarNO;
	public int i;

	bool _isActive;

	// Use this for initialization

	void Awake()
	{
		Instantce = this;

		carLock1 = PlayerPrefs.GetInt("Car1Lock");
		carLock2 = PlayerPrefs.GetInt("Car2Lock");
		carLock3 = PlayerPrefs.GetInt("Car3Lock");
		carLock4 = PlayerPrefs.GetInt("Car4Lock");
		carLock5 = PlayerPrefs.GetInt("Car5Lock");
	}
	void Start () {
	
		BuyButton.SetActive(false);
		carLock.SetActive(false);
		car_homeScreen=PlayerCar_HomeScreen[0];
	}
	
	// Update is called once per frame
	void Update () {

		if (_isActive==true)
		{
			// Turns 50 degrees per second about y, independent of frame rate, but only while the
			// garage car is visible; the home model below always spins.
			PlayerCar[CarNO].transform.Rotate(0,Time.deltaTime* 50, 0);

		}
			car_homeScreen.transform.Rotate(0,Time.deltaTime* 50, 0);
	}




	public void ChangeCarNext()
	{
		
		PlayerCar[CarNO].SetActive(false);
		// The buy UI is hidden first so that an unlocked car, which the check below leaves alone,
		// shows none.
		BuyButton.SetActive(false);
		carLock.SetActive(false);
		NoCoinScreen.SetActive(false);
		// Wraps after the fifth car, so PlayerCar needs at least five entries.
		if(CarNO==4)
		{
			CarNO=0;
		}
		else
		{
			CarNO=CarNO+1;
			
		}

		CheckCar_Lock_Unlock_From_Prefs();
		PlayerCar[CarNO].SetActive(true);

		
	}
	
	public void ChangeCarPrv()
	{
		
		
		PlayerCar[CarNO].SetActive(false);
		NoCoinScreen.SetActive(false);
		BuyButton.SetActive(false);
		carLock.SetActive(false);
		// Wraps from the first car back to index 4.
		if(CarNO==0)
		{
			CarNO=4;
		}
		else
		{
			CarNO=CarNO-1;
			
		}

		CheckCar_Lock_Unlock_From_Prefs();
		PlayerCar[CarNO].SetActive(true);
		
	}

	void OnBecameInvisible()
	{
		_isActive=false;

	}
	void OnBecameVisible()
	{
		_isActive=true;
		
	}

	/// <summary>
	/// For a locked car, names the buy button after that car and sets the price text to 1000, 2000,
	/// 3500 or 5000 for cars 2 to 5. Car 1 sets no price text.
	/// </summary>
	public void CheckCar_Lock_Unlock_From_Prefs()
	{

		switch(CarNO)
			{
			case 0:
				
				if(carLock1!=1)
				{
					BuyButton.name = "btnPurchageCar1_GarageScreen";
					BuyButton.SetActive(true);
					carLock.SetActive(true);					
					CarMove.CarMoveInstance.car.gameObject.SetActive(true);
				}
				break;
				
			case 1:
				if(carLock2!=1)
				{					
					BuyButton.name = "btnPurchageCar2_GarageScreen";
					BuyButtonText.text = "1000";
					BuyButton.SetActive(true);
					carLock.SetActive(true);
					CarMove.CarMoveInstance.car.gameObject.SetActive(true);
				}
				
				break;
			case 2:
				if(carLock3!=1)
				{
					BuyButton.name = "btnPurchageCar3_GarageScreen";
					BuyButtonText.text = "2000";
					BuyButton.SetActive(true);
					carLock.SetActive(true);
					CarMove.CarMoveInstance.car.gameObject.SetActive(true);
				}
				
				break;
			case 3:
				if(carLock4!=1)
				{
					BuyButton.name = "btnPurchageCar4_GarageScreen";
					BuyButtonText.text = "3500";
					BuyButton.SetActive(true);
					carLock.SetActive(true);
					CarMove.CarMoveInstance.car.gameObject.SetActive(true);
				}
				
				break;
			case 4:
				if(carLock5!=1)
				{
					BuyButton.name = "btnPurchageCar5_GarageScreen";
					BuyButtonText.text = "5000";
					BuyButton.SetActive(true);
					carLock.SetActive(true);
					CarMove.CarMoveInstance.car.gameObject.SetActive(true);
				}
				
				break;
			}

	}
	public void CarLockUnlock()
	{

		switch(CarNO)
		{
			case 0:				
				if(carLock1==1)
				{
					// Hides the old player car before ChangePlayerCar runs, then shows the home
					// model at the same index. A locked car leaves everything unchanged.
					car_homeScreen.SetActive(false);
					 CarMove.CarMoveInstance.car.gameObject.SetActive(false);
					CarMove.CarMoveInstance.ChangePlayerCar();
					car_homeScreen=PlayerCar_HomeScreen[CarNO];
					car_homeScreen.SetActive(true);
				
					
				}
				break;
				
			case 1:
				if(carLock2==1)
				{
					car_homeScreen.SetActive(false);
					CarMove.CarMoveInstance.car.gameObject.SetActive(false);
					CarMove.CarMoveInstance.ChangePlayerCar();
					car_homeScreen=PlayerCar_HomeScreen[CarNO];
					car_homeScreen.SetActive(true);
					
					
				}
				
				break;
			case 2:
				if(carLock3==1)
				{
					car_homeScreen.SetActive(false);
					CarMove.CarMoveInstance.car.gameObject.SetActive(false);
					CarMove.CarMoveInstance.ChangePlayerCar();
					car_homeScreen=PlayerCar_HomeScreen[CarNO];
					car_homeScreen.SetActive(true);
					
					
				}
				
				break;
			case 3:
				if(carLock4==1)
				{
					car_homeScreen.SetActive(false);
					CarMove.CarMoveInstance.car.gameObject.SetActive(false);
					CarMove.CarMoveInstance.ChangePlayerCar();
					car_homeScreen=PlayerCar_HomeScreen[CarNO];
					car_homeScreen.SetActive(true);										
				}				
				break;
			case 4:
				if(carLock5==1)
				{
					car_homeScreen.SetActive(false);
					CarMove.CarMoveInstance.car.gameObject.SetActive(false);
					CarMove.CarMoveInstance.ChangePlayerCar();
					car_homeScreen=PlayerCar_HomeScreen[CarNO];
					car_homeScreen.SetActive(true);					
				}				
				break;
		
		}
	}
}
