/*
 * Drives one pooled enemy car down its lane and recycles it through the shared CreateList pools.
 * Start picks a destroying hit count from the tag and a speed from the lane x. Update moves the
 * car. While a tank is active, Update returns the car to the pool once it is off screen; otherwise
 * it swaps the car for a fresh one 75 units ahead once the player is 10 units past it. Bullet,
 * player and boost hits end in ManageEnemyHealthAndEnemyScore, which pools the car, drops a coin,
 * shows a score popup and, without a tank, spawns a replacement 70 units ahead.
 */
using UnityEngine;
using System.Collections;

public class EnemyCar : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so it refers to whichever enemy car woke last.
	/// </summary>
	public static EnemyCar eCarInstance = null;

	int rnd=5;
	public CreateList eCar;
	/// <summary>
	/// Hits taken so far; the car is destroyed once this reaches fixCnt.
	/// </summary>
	int cnt=0;
	int fixCnt=0;
	int enemyCarScr=0;
	float healthLocalScale=0f;
	private float rndEnemySpeed=0f;
	private float enemySpeed=0f;


	int i=0;
	int rndPower;
	int rndCoin;
	public static bool _isTankActivate=false;
	private bool _isEnemyInvisible=false;
	/// <summary>
	/// Position of the last destroyed car, shared by every instance; the coin and the score popup
	/// are placed here.
	/// </summary>
	public static Vector3 dieCar;
	public static Vector3 replaceCar;


	public GameObject eCarHealth;
	GameObject newEnemyCar;
	GameObject replacementCar;
	Transform _transEnemyCar;
	GameObject currCoin;
	GameObject curPower;
	Transform car = null;
	GameObject reseteCar;
	TextMesh eCarScrDisplay;
	ParticleSystem fire;


	void Awake()
	{
		eCarInstance=this;

	}
	
	// Use this for initialization
	void Start () {

		car=CarMove.CarMoveInstance.car;
		_transEnemyCar=transform;

		// Bullet hits needed to destroy each type, from 6 for enemyCar1 down to 2 for enemyCar7.
		if(this.gameObject.tag=="enemyCar1")
		{
			fixCnt=6;
		}

		else if(this.gameObject.tag=="enemyCar2")
		{
			fixCnt=5;
		}
		else if(this.gameObject.tag=="enemyCar3")
		{
			fixCnt=4;
		}
		else if(this.gameObject.tag=="enemyCar4")
		{
			fixCnt=5;
		}
		else if(this.gameObject.tag=="enemyCar5")
		{
			fixCnt=4;
		}
		else if(this.gameObject.tag=="enemyCar6")
		{
			fixCnt=3;
		}
		else if(this.gameObject.tag=="enemyCar7")
		{
			fixCnt=2;
		}


		// Speed is matched against exact lane x positions; a car at any other x keeps speed 0 and
		// does not move.
		if(transform.position.x==-6.5f)
		{
			enemySpeed=0.34f;
		}
		else if(transform.position.x==-3.3f)
		{
			enemySpeed=0.32f;
		}
		else if(transform.position.x==0)
		{
			enemySpeed=0.33f;
		}
		else if(transform.position.x==3.3f)
		{
			enemySpeed=0.34f;
		}
		else if(transform.position.x==6.5f)
		{
			enemySpeed=0.32f;
		}
					

	}
	
	// Update is called once per frame
	void Update () {

		if (!UIScript._isPause) {
			// Moves along local z at enemySpeed*27 units per second, e.g. 0.34*27 = 9.18 in the
			// outer lanes.
			_transEnemyCar.Translate (0f, 0f, enemySpeed * Time.deltaTime * 27);

		
			// While a tank is active, cars are only pooled once off screen and are never replaced
			// here.
			if (_isTankActivate) {
			if(_isEnemyInvisible)
			{
				eCar.EnemyCarList.Add (this.gameObject);
				gameObject.SetActive (false);
				eCar.UseEnemyCarList.Remove (this.gameObject);
			}	
				

			} else if (CarMove.CarMoveInstance.car.position.z - 10f > _transEnemyCar.position.z) {
	
				// The player is more than 10 units past this car, so mission 6 counts it as
				// avoided before it is swapped out.
				if (MissionManager.Instance.currMission == 6) {
					MissionManager.Instance.totalAvoidEnemycar++;
					MissionManager.Instance.CheckMissionCompleteORNot ();
				}
				ReplaceEnemyCar ();
		
			} 

			// Boost destroys any car within 15 units ahead; the differences are signed, so cars
			// behind or to the left also qualify. A car that went back to the pool above is skipped.
			if (Car._isBoostActivate && gameObject.activeSelf) {
				if (_transEnemyCar.position.z - car.position.z<15f) {
					if (_transEnemyCar.position.x - car.position.x<15f) {
						ManageEnemyHealthAndEnemyScore ();
				}
			}
		}
	}
}

	void ReplaceEnemyCar()
	{
		
		// Needs at least one pooled car. The pick happens before this car joins the pool, so it
		// cannot draw itself.
		rnd = Random.Range (0, eCar.EnemyCarList.Count);


		newEnemyCar = eCar.EnemyCarList [rnd];

		// The new car keeps this car's lane x and height and appears 75 units ahead of the player.
		newEnemyCar.transform.position = new Vector3 (_transEnemyCar.position.x, _transEnemyCar.position.y, 
		                                              car.transform.position.z + 75f);
		newEnemyCar.SetActive (true);
		eCar.UseEnemyCarList.Add (newEnemyCar);
		eCar.EnemyCarList.Remove (newEnemyCar);

		cnt = 0;
		eCarHealth.SetActive (false);
		// Started before SetActive(false) because Unity will not start a coroutine on an inactive
		// object. The body runs up to its first yield at once, so the bar is reset right away.
		StartCoroutine ("getHealthScale");
		eCar.EnemyCarList.Add (this.gameObject);
		eCar.UseEnemyCarList.Remove (this.gameObject);
		gameObject.SetActive (false);

	}
	void OnTriggerEnter(Collider cldr)
	{
		if (cldr.gameObject.CompareTag ("BulletParticle")) {
						eCarHealth.SetActive (true);
						cnt++;

						// Each hit removes 2/fixCnt of the current width, so the bar shrinks
						// geometrically: enemyCar1 (fixCnt 6) goes 1.05, 0.7, 0.467. With fixCnt
						// 2, the first hit empties it.
						eCarHealth.transform.localScale -= new Vector3 (eCarHealth.transform.localScale.x *2 / fixCnt, 0f, 0f);



			if(cnt>=fixCnt){
			
				SoundManager.Instance.totEnemyForVocal++;
				// Every 15th kill plays one of the first nine appreciation clips (the integer
				// Random.Range excludes 9) and restarts the count.
				if(SoundManager.Instance.totEnemyForVocal==15)
				{
					SoundManager.Instance.totEnemyForVocal=0;
					SoundManager.Instance.play_vocals(SoundManager.Instance.clip_Appreciation[Random.Range(0, 9)]);

				}

				ManageEnemyHealthAndEnemyScore ();
			}
				
		}
		else if(cldr.gameObject.CompareTag("playerCar"))
		{
			eCarHealth.SetActive(true);
			// Adding 10 passes every fixCnt set in Start, so touching the player destroys the car
			// at once.
			cnt+=10;			
			

			if(cnt>=fixCnt){
				ManageEnemyHealthAndEnemyScore ();
			}
		}
		else if(cldr.gameObject.CompareTag ("Obstacle")) 
		{
			// An obstacle crash shows fire and recycles the car without awarding score or a coin.
			ParticleManager.Instance.EnemyCarFireParticle(_transEnemyCar.position);
			ReplaceEnemyCar(); 

		}

	}

	void ManageEnemyHealthAndEnemyScore()
	{
			SoundManager.Instance.Play_SFX(SoundManager.Instance.clip_Blast);
		// Mission 2 counts every kill; mission 11 counts only kills made while boost is active.
		if(MissionManager.Instance.currMission==2)
		{
			MissionManager.Instance.totalDestroyedEnemyCar++;
			MissionManager.Instance.CheckMissionCompleteORNot();
		}
		if(MissionManager.Instance.currMission==11)
		{
			if(Car._isBoostActivate)
			{
				MissionManager.Instance.totalDestroyEcarwithBoost++;
				MissionManager.Instance.CheckMissionCompleteORNot();
			}
		}


		eCarHealth.SetActive(false);	



		cnt=0;
		StartCoroutine ("getHealthScale");
		// Saved before pooling because the coin and popup below are placed here. The method keeps
		// running to its end after SetActive(false).
		dieCar=_transEnemyCar.position;
		eCar.EnemyCarList.Add(this.gameObject);
		eCar.UseEnemyCarList.Remove(this.gameObject);
		ParticleManager.Instance.EnemyCarFireParticle(dieCar);
		gameObject.SetActive(false);

		// Score per type: 20 for types 1 and 2, 15 for types 3 and 4, and 10 for types 5 to 7.
		if(this.gameObject.CompareTag("enemyCar1") )
		{	
			enemyCarScr=20;

		}

		if(this.gameObject.CompareTag("enemyCar2"))
		{	
			enemyCarScr=20;
			
		}
		
		if(this.gameObject.CompareTag("enemyCar3"))
		{	
			enemyCarScr=15;
			
		}
		
		if(this.gameObject.CompareTag("enemyCar4"))
		{	
			enemyCarScr=15;
		}

		if(this.gameObject.CompareTag("enemyCar5"))
		{	
			enemyCarScr=10;	
		}
		
		if(this.gameObject.CompareTag("enemyCar6"))
		{	
			enemyCarScr=10;	
		}
		// Type 7 takes the first pooled coin; every other type takes a random one. Both appear at
		// the car's x and z, with y fixed at -21.
		if(this.gameObject.CompareTag("enemyCar7"))
		{	
			enemyCarScr=10;	
			
			currCoin=eCar.CoinList[0];
			currCoin.SetActive(true);
			currCoin.transform.position=new Vector3(dieCar.x,-21f,dieCar.z);
			eCar.CoinList.Remove(currCoin);
			
		}
		
		else
		{
			
			rndCoin=Random.Range(0,eCar.CoinList.Count);
			currCoin=eCar.CoinList[rndCoin];
			currCoin.SetActive(true);
			currCoin.transform.position=new Vector3(dieCar.x,-21f,dieCar.z);
			eCar.UseCoinList.Add(currCoin);
			eCar.CoinList.Remove(currCoin);		
		}
		
		

		// Double score adds twice the value and shows it in green, e.g. enemyCar3 gives 30 with
		// the text X2 then +30; otherwise it shows a white +15.
		if(Car._isDoubleScoreActivate)
		{

			UIScript.UIScriptInstance.enemyScore=UIScript.UIScriptInstance.enemyScore+2*enemyCarScr;
			// The popup is always the first free entry of eCarScoreList, which then moves to the
			// used list.
			eCarScrDisplay=eCar.eCarScoreList[0];
			eCarScrDisplay.transform.position=dieCar;
			eCarScrDisplay.color=Color.green;
			eCarScrDisplay.text="X2\n"+"+"+2*enemyCarScr;			
			eCarScrDisplay.gameObject.SetActive(true);
			eCar.eCarScoreList.Remove(eCarScrDisplay);
			eCar.UseeCarScoreList.Add(eCarScrDisplay);

		}
		else
		{
			UIScript.UIScriptInstance.enemyScore=UIScript.UIScriptInstance.enemyScore+enemyCarScr;
			eCarScrDisplay=eCar.eCarScoreList[0];
			eCarScrDisplay.transform.position=dieCar;
			eCarScrDisplay.color=Color.white;
			eCarScrDisplay.text="+"+enemyCarScr;			
			eCarScrDisplay.gameObject.SetActive(true);
			eCar.eCarScoreList.Remove(eCarScrDisplay);
			eCar.UseeCarScoreList.Add(eCarScrDisplay);
			
		}
		// This car is already back in the pool, so it can be drawn as its own replacement and
		// reappear 70 units ahead.
		if (!_isTankActivate) 
		{
			rnd = Random.Range(0,eCar.EnemyCarList.Count);
			replacementCar=eCar.EnemyCarList[rnd];
			replacementCar.transform.position = new Vector3(_transEnemyCar.position.x, _transEnemyCar.position.y, 
			                                              car.transform.position.z + 70f);
			replacementCar.SetActive(true);
			eCar.UseEnemyCarList.Add(replacementCar);
			eCar.EnemyCarList.Remove(replacementCar);

		}
	}
	
	/// <summary>
	/// Restores the bar's full x scale for this car's type and keeps y and z.
	/// </summary>
	IEnumerator getHealthScale()
	{
		
		if (this.gameObject.CompareTag ("enemyCar1")) {
			healthLocalScale = 1.05f;
		} else if (this.gameObject.CompareTag ("enemyCar2")) {
			healthLocalScale = 0.84f;
		} else if (this.gameObject.CompareTag ("enemyCar3")) {
			healthLocalScale = 0.77f;
		} else if (this.gameObject.CompareTag ("enemyCar4")) {
			healthLocalScale = 1.17f;
		} else if (this.gameObject.CompareTag ("enemyCar5")) {
			healthLocalScale = 1f;
		} else if (this.gameObject.CompareTag ("enemyCar6")) {
			healthLocalScale = 0.955f;
		} else if (this.gameObject.CompareTag ("enemyCar7")) {
			healthLocalScale = 12.5f;
		}
		eCarHealth.transform.localScale = new Vector3 (healthLocalScale, eCarHealth.transform.localScale.y, eCarHealth.transform.localScale.z);
		yield return null;
			
	}

	IEnumerator fireParticle()
	{
		yield return new WaitForSeconds(0.1f);
		
	}

	void OnBecameInvisible()
	{
		// Update reads this flag only while a tank is active.
		_isEnemyInvisible=true;
	}
	void OnBecameVisible()
	{
		_isEnemyInvisible=false;
		car=CarMove.CarMoveInstance.car;
	}


	public void ResetEnemyCar()
	{

		UIScript.UIScriptInstance.enemyScore = 0;
		// Counted up front because the list shrinks on each pass. The loop always takes index 0,
		// which the removal below refills with the next car.
		int num=eCar.UseEnemyCarList.Count;
		for(i=0;i<num;i++)
		{
			reseteCar=eCar.UseEnemyCarList[0];
			reseteCar.GetComponent<EnemyCar>().cnt=0;
			reseteCar.GetComponent<EnemyCar>().StartCoroutine ("getHealthScale");
			eCar.EnemyCarList.Add(reseteCar);
			reseteCar.SetActive(false);
			eCar.UseEnemyCarList.Remove(reseteCar);
			

		}   


	}

	public void SaveMeRestoreStore()
	{
		
		int num = eCar.UseEnemyCarList.Count;
		// Plays one blast, then pools every active car and shows a fire effect at its position.
		SoundManager.Instance.Play_SFX(SoundManager.Instance.clip_Blast);
		for(i=0;i<num;i++)
		{
			reseteCar=eCar.UseEnemyCarList[0];
			reseteCar.GetComponent<EnemyCar>().cnt=0;
			reseteCar.GetComponent<EnemyCar>().StartCoroutine ("getHealthScale");
			ParticleManager.Instance.EnemyCarFireParticle(reseteCar.transform.position);
			eCar.EnemyCarList.Add(reseteCar);
			reseteCar.SetActive(false);
			eCar.UseEnemyCarList.Remove(reseteCar);		
		}
		
		
	}
	
}
