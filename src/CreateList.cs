using UnityEngine;
using System.Collections.Generic;

public class CreateList : MonoBehaviour {
	/// <summary>
	/// 
	/// This class store class instance in list
	/// 
	/// </summary>

	//Reference object
	public GameObject bullet;				//bullet
	public GameObject[] enemyCarArr;		//enemy car
	public GameObject enemyTruck;			//enemy truck
	public GameObject roadMap;				//Road Map
	public GameObject coin;					//Coin
	public GameObject[] PowerArr;			//all Power up
	public GameObject[] enemyCarPowerArr;	//input power from enemy car
	public GameObject roadBreak;			//Road Break
	public GameObject rocket;				//Rocket normal
	public ParticleSystem FireEnemyCar;		//Fire explosion		
	public ParticleSystem ObstacleFire;		//Fire for obstacle destroyed
	public ParticleSystem BulletsParticle;	//Bullet fire
	public TextMesh eCarScrFire;			//Enemy car score
	public GameObject CoinX10;				//Coin tag 10
	public GameObject rocketInd;			//Inocator for rocket
	public Rigidbody tankBullet;			//tank bullet
	public Rigidbody coin1;					//coin rigidbody



	//Local object
	private GameObject roadMapObj;		//Road Map
	private GameObject bulletObj;		//bullet
	private GameObject enemyCarObj;		//input enemy car
	private GameObject currEnemyCar;	//for temp change enemy car
	private GameObject powerObj;		//input in power up
	private GameObject coinObj;			//input in coin
	private GameObject roadBreakObj;	//input in roadbreak
	private GameObject rocketObj;		//input in rocket
	private GameObject coinX10Obj;		//input in coin10
	private ParticleSystem fireCarObj;	//input in fire explosion
	private ParticleSystem ObstacleFireObj;		//input in particle for obstacle
	private ParticleSystem BulletParticleObj;	//input in bullet particle
	private TextMesh eCarScrObj;				//input in enemy score
	private GameObject rocketIndObj;			//input in inocator
	private Rigidbody tankBulletObj;			//input in tank bullet


	//input in list of its class
	private List<GameObject> RoadMapList = new List<GameObject>();
	public List<GameObject> BulletList = new List<GameObject>();
	public List<GameObject> UseBulletList = new List<GameObject>();
	public List<ParticleSystem> BulletParticleList= new List<ParticleSystem>();
	public List<ParticleSystem> UseBulletParticleList= new List<ParticleSystem>();
	public List<GameObject> EnemyCarList = new List<GameObject>();
	public List<GameObject> UseEnemyCarList = new List<GameObject>();
	public List<GameObject> CoinList = new List<GameObject>();
	public List<GameObject> UseCoinList = new List<GameObject>();
	public List<GameObject> CoinX10List = new List<GameObject>();
	public List<GameObject> PowerList = new List<GameObject>();
	public List<GameObject> UsePowerList = new List<GameObject>();
	public List<GameObject> RoadBreakList = new List<GameObject>();
	public List<GameObject> UseObstacleList = new List<GameObject>();
	public List<GameObject> RocketList = new List<GameObject>();
	public List<GameObject> UseRocketList = new List<GameObject>();
	public List<ParticleSystem> FireParticleList = new List<ParticleSystem>();
	public List<ParticleSystem> ObstacleFireParticleList = new List<ParticleSystem>();	//Obstacle fire
	public List<TextMesh> eCarScoreList = new List<TextMesh>();
	public List<TextMesh> UseeCarScoreList = new List<TextMesh>();
	public List<Rigidbody> TankBulletList = new List<Rigidbody>();
	public List<GameObject> RocketIndList = new List<GameObject>();
	
	/// <summary>
	/// camPosZ is the z this object must pass before the rearmost road section is moved forward.
	/// </summary>
	private float camPosZ = 250f;
	private float roadMapPosZ = -65f;		//set initial position for road map
	public float enemyCarPosZ = 40f;			//set initial position for set enemy car
	
	private int i;
	private int j;
	private int rnd;					//for random indexing
	private int rndEnemyCar;
	private int mapIndex;

	public float[] rndArr;
	public static CreateList Instance;	//for get instance of this class
	

	void Awake(){
		//get instance
		Instance = this;
	}
	void Start () {
		//to clone road map
		for (i=0;i<2;i++){
			roadMapObj = Instantiate(roadMap
				,new Vector3(1.2f,-22f,0)
				,Quaternion.identity) as GameObject;
			RoadMapList.Add(roadMapObj);
		}
		//set road map
		CreateRoadMap();
		//Clone enemy car, coin and road break
		CreateListForEnemyCar();
		CreateListForCoin();
		CreateListForRoadBreak();
		//Clone rocket, its fire and indicator
		CreateListForRocket();
		CreateListeForFireParticle();
		CreateListForEnemyCarScore();
		//clone tank bullet and its fire
		CreateListForTankBullet();
		CreateListForObstacleFireParticle();
		CreateListForBulletParticle();
		CreateListForCoinX10();
		CreateListForRocketIndicator();
	}
	// Update is called once per frame
	void Update () {
		//set for player camera position to change road map
		if (transform.position.z>camPosZ){
			ChangeRoadMap();
			// Each section is 194.95 long, the same step CreateRoadMap and ChangeRoadMap use, so
			// the next swap comes one section further on. The first check at 250 follows from the
			// start at -65: two sections end near -65 + 2*194.95 = 324.9.
			camPosZ += 194.95f;
		}
	}
	
	void CreateListForBullet(){
		/*
		 * 
		 * Clone bullet
		 * 
		 * */
			for (i=0;i<40;i++){
				bulletObj = Instantiate(bullet) as GameObject;
				// Each pooled object gets a reference back to this class so it can return itself
				// to the free list.
				bulletObj.GetComponent<BulletFire>().c = this;
				bulletObj.SetActive(false);
				BulletList.Add(bulletObj);
			}
	}
	void CreateListForEnemyCar(){
		/*
		 * 
		 * Clone enemy car
		 * 
		 * */
		for (i=0;i<3;i++){
			// Three copies of every car model, plus one truck, make up the enemy pool.
			for (j=0;j<enemyCarArr.Length;j++){
				enemyCarObj = Instantiate(enemyCarArr[j]) as GameObject;
				enemyCarObj.GetComponent<EnemyCar>().eCar = this;
				EnemyCarList.Add(enemyCarObj);
				enemyCarObj.SetActive(false);
			}
		}
		//truck
		enemyCarObj = Instantiate(enemyTruck) as GameObject;
		enemyCarObj.GetComponent<EnemyCar>().eCar = this;
		EnemyCarList.Add(enemyCarObj);
		enemyCarObj.SetActive(false);
		
	}
	void CreateListForCoin(){
		/*
		 * 
		 * Clone coin
		 * 
		 * */
		for (i=0;i<20;i++){
			coinObj = Instantiate(coin) as GameObject;
			coinObj.GetComponent<ManageCoin>().coinManage = this;
			CoinList.Add(coinObj);
			coinObj.SetActive(false);
		}
		//power coin from enemycar (improve performance)
		for (i=0;i<enemyCarPowerArr.Length;i++){
			coinObj = Instantiate(enemyCarPowerArr[i]) as GameObject;
			coinObj.GetComponent<EnemyCarPower>().eCarPowerManage = this;
			CoinList.Add(coinObj);
			coinObj.SetActive(false);
		}
	}
	void CreateListForPower(){
		/*
		 * 
		 * Clone power
		 * 
		 * */
		for (i =0;i<PowerArr.Length;i++){
			powerObj = Instantiate(PowerArr[i]) as GameObject;
			powerObj.GetComponent<Power>().powerManage = this;
			powerObj.SetActive(false);
			PowerList.Add(powerObj);
		}
	}
	void CreateListForRoadBreak(){
		/*
		 * 
		 * Clone obstacle
		 * 
		 * */
		for (i=0;i<10;i++){
			roadBreakObj = Instantiate(roadBreak) as GameObject;
			roadBreakObj.GetComponent<ObstacleManager>().rBreak = this;
			roadBreakObj.SetActive(false);
			RoadBreakList.Add(roadBreakObj);
		}
	}
	void CreateListForRocket(){
		/*
		 * 
		 * Clone rocket
		 * 
		 * */
		for (i=0;i<10;i++){
			rocketObj = Instantiate(rocket) as GameObject;
			rocketObj.GetComponent<RocketFire>().rFire = this;
			rocketObj.SetActive(false);
			RocketList.Add(rocketObj);
		}
		
	}
	
	void CreateListeForFireParticle(){
		/*
		 * 
		 * Inistate fire particle
		 * 
		 * */
		for (i=0;i<20;i++){
			// Fire particles are not deactivated here, unlike the other pools.
			fireCarObj = Instantiate(FireEnemyCar) as ParticleSystem;
			fireCarObj.GetComponent<FireParticle>().fParticle = this;
			FireParticleList.Add(fireCarObj);
		}
	
	}
	void CreateListForEnemyCarScore(){
		/*
		 * 
		 * Inistate enemy car score
		 * 
		 * */
		for (i =0;i<20;i++){
			eCarScrObj = Instantiate(eCarScrFire) as TextMesh;
			eCarScrObj.GetComponent<ScoreDisplayECar>().ScrDis = this;
			eCarScrObj.gameObject.SetActive(false);
			eCarScoreList.Add(eCarScrObj);
		}
	}
	void CreateListForTankBullet(){
		/*
		 * 
		 * Inistate tank bullet
		 * 
		 * */
		for (i=0;i<20;i++){
			tankBulletObj = Instantiate(tankBullet) as Rigidbody;
			tankBulletObj.GetComponent<TankBulletManager>().tBulletFire = this;
			tankBulletObj.gameObject.SetActive(false);
			// Tank bullets become children of the tank, so they need CarMove.CarMoveInstance.tank
			// to exist when Start runs.
			tankBulletObj.transform.parent = CarMove.CarMoveInstance.tank.transform;
			TankBulletList.Add(tankBulletObj);
		}
	}
	void CreateListForObstacleFireParticle(){
		/*
		 * 
		 * Inistate particle for obstacle destroyed
		 * 
		 * */
		for (i=0;i<10;i++){
			ObstacleFireObj = Instantiate(ObstacleFire) as ParticleSystem;
			ObstacleFireParticleList.Add(ObstacleFireObj);
		}
	}
	void CreateListForBulletParticle(){
		/*
		 * 
		 * Inistate bullet particle
		 * 
		 * */
		for (i=0;i<40;i++){
			BulletParticleObj = Instantiate(BulletsParticle) as ParticleSystem;
			BulletParticleObj.gameObject.SetActive(false);
			BulletParticleList.Add(BulletParticleObj);
		}
	}
	void CreateListForCoinX10(){
		/*
		 * 
		 * Inistate X10 tag for obstacle destroyed
		 * 
		 * */
		for (i=0;i<5;i++){
			coinX10Obj = Instantiate(CoinX10) as GameObject;
			coinX10Obj.SetActive(false);
			CoinX10List.Add(coinX10Obj);
		}
	}
	void CreateListForRocketIndicator(){
		/*
		 * 
		 * Inistate rocket indicator
		 * 
		 * */
		for (i=0;i<5;i++){
			rocketIndObj = Instantiate(rocketInd) as GameObject;
			rocketIndObj.SetActive(false);
			RocketIndList.Add(rocketIndObj);
		}
	}
	
	public void ShowEnemyCar(){
		/*
		 * 
		 * Set enemy car show when road map change
		 * 
		 * */
		
		enemyCarPosZ = transform.position.z + 75f;
		for (j=0;j<5;j++){	//5 enemy car
			// Random.Range with ints excludes the upper bound, so this gives 2 to 14.
			rnd = Random.Range(2,15);
			// A car is taken out of the free list and moved to the use list, so no car is placed
			// twice in one call. Five calls need at least five free cars, or Random.Range(0,0)
			// returns 0 and RemoveAt throws.
			rndEnemyCar = Random.Range(0,EnemyCarList.Count);
			currEnemyCar = EnemyCarList[rndEnemyCar];
			UseEnemyCarList.Add(currEnemyCar);				//store it in use list
			EnemyCarList.RemoveAt(rndEnemyCar);				//remove it from enemy car list
			currEnemyCar.SetActive(true);
			// rndArr gives the lane x for each of the five slots and must hold at least five
			// values.
			currEnemyCar.transform.position = new Vector3(rndArr[j],-22.1f,enemyCarPosZ);
			// Cars 0..2 each step the next position forward by 2..14, and cars 3 and 4 step it
			// back by the same range. So the group spreads around the point 75 ahead of this
			// object.
			if (j>2)		//set 2 car to back
				enemyCarPosZ -= rnd;
			else			//set 3 car to front
				enemyCarPosZ += rnd;
		}
		// A new group is placed with the tank flag cleared.
		EnemyCar._isTankActivate = false;
	}
	void CreateRoadMap(){
		/*
		 * 
		 * Set road map position to create initial map
		 * 
		 * */
		for (i=0;i<2;i++){
			RoadMapList[i].transform.position = new Vector3(1.2f,-22f,roadMapPosZ);
			roadMapPosZ += 194.95f;
		}
	}
	void ChangeRoadMap(){
		/*
		 * 
		 * Set road map position to change map 
		 * 
		 * */
		if (mapIndex > RoadMapList.Count-1)
			mapIndex = 0;
		
		// Only two sections exist, so the one moved ahead is always the one the player has already
		// left behind. mapIndex alternates 0,1,0,1 and wraps before indexing the list.
		RoadMapList[mapIndex].transform.position = new Vector3(1.2f,-22f,roadMapPosZ);
		mapIndex++;
		roadMapPosZ += 194.95f;
	}
	public void ResetCreateList(){
		/*
		 * 
		 * reset road map to initial position
		 * 
		 * */
		
		mapIndex = 0;
		// These three values must match their field initialisers, or the road and the swap trigger
		// drift out of step after a restart.
		camPosZ = 250f;
		roadMapPosZ = -65f;
		CreateRoadMap();
		// Moving back to z -7 keeps transform.position.z below camPosZ, so Update does not swap a
		// section on the first frame.
		transform.position = new Vector3(transform.position.x,transform.position.y,-7);	//satrt position
	}
}
