/*
 * Drives a forward-scrolling run. The object carrying this script moves ahead each frame, while a
 * single touch steers the selected player car sideways, fires pooled bullets and widens the camera
 * view. The first touch starts the run and schedules repeating obstacle, rocket, fire-rate and
 * speed callbacks, which ResetCarMove cancels again. Obstacles, rocket markers and bullets are
 * taken from the front of CreateList's free lists and moved to its in-use lists. ChangePlayerCar
 * must run before the first touch, since car and the muzzle points are only assigned there.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;

public class CarMove : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so a later instance overwrites it.
	/// </summary>
	public static CarMove CarMoveInstance;

	public CreateList CreateListScript;

	public PRIDALINAnimationCurve curve;

	private int i;
	private int maxRange;
	private int tCount;
	/// <summary>
	/// Lane x chosen by ObstacleCoroutine; RocketFireCoRoutine uses a local variable of the same
	/// name instead.
	/// </summary>
	public static float track;
	public int StartCarPos;
	public bool _isTap;
	public bool _isTapToScreen;
	/// <summary>
	/// Forward z the object must pass before the next speed step; the first touch sets it to 500
	/// past the current position.
	/// </summary>
	int camPosZ = 1000;
	int camFV = 60;
	/// <summary>
	/// Cleared every 0.15 s by fire, so a held touch fires at most once per tick.
	/// </summary>
	private bool _isfire = false;
	private bool isTank = false;
	private bool _isFirstRocket = false;
	private bool _isFirstObstacle = false;
	private Touch touch;

	public GameObject tank;
	public GameObject HandIndication;

	private GameObject currBullet;
	private GameObject currRoadBreak;
	private GameObject currRocket;
	private GameObject currRocketIndicator;
	private ParticleSystem currBulleteParticle;

	private Transform _trans;

	public AudioClip clip_Bullet;

	public AudioClip clip_Tank;
	public AudioClip clip_Missile;
	public AudioClip clip_Obstacle;
	public AudioClip[] clip_ShootEnemy;

	public Transform[] CarArr;
	public GameObject[] emptyBulletArr;
	public GameObject[] emptyBulletLeftArr;
	public GameObject[] emptyBulletRightArr;
	public GameObject PauseButton;


	[HideInInspector]
	public Transform car;
	[HideInInspector]
	public TextMesh TapToStart;
	[HideInInspector]
	public GameObject emptyBullet;
	[HideInInspector]
	public GameObject emptyBulletLeft;
	[HideInInspector]
	public GameObject emptyBulletRight;

	/// <summary>
	/// Forward units per second applied in Update; ResetCarMove sets it to 22 and IncreaseCarSpeed
	/// raises it.
	/// </summary>
	public static float carSpeed = 0.6f;

	void Awake()
	{
		CarMoveInstance = this;
	}

	void Start () {
		_trans = transform;
	}

	void Update () {
		if (UIScript._isPause == false) {
			_trans.position += new Vector3 (0, 0, Time.deltaTime*carSpeed);
			tCount = InputX.touchCount;

			if (tCount == 1)
			{
				touch = Input.GetTouch(0);
				// Horizontal drag is scaled by 0.15, and the clamp below keeps the car's x between
				// -6.5 and 6.5.
				car.Translate(touch.deltaPosition.x*0.15f, 0, 0);
				// The first touch of a run does all the one-time setup; _isTapToScreen stays true
				// until ResetCarMove clears it.
				if (_isTapToScreen == false)
				{
					CreateListScript.ShowEnemyCar();
					camPosZ = (int)transform.position.z + 500;
					// The first obstacle comes 20 s after the start and then every 15 s; the first
					// rocket wave comes at 22 s and then every 17 s.
					InvokeRepeating("ObstacleRepeating",20,15);
					InvokeRepeating("RocketFireInvoke",22,17);
					InvokeRepeating ("fire", 0.15f, 0.15f);
					InvokeRepeating ("IncreaseCarSpeed", 1, 1);
					PauseButton.SetActive(true);
					TapToStart.gameObject.SetActive(false);
					// startingpos of players car
					StartCarPos = (int)car.transform.position.z;
					_isTap = true;
					HandIndication.SetActive(false);
					StartCoroutine("ShootEnemyVocal");
					MissionManager.Instance.DisplayMissionPopUp();
					_isTapToScreen = true;
				}

				// With double shot, both side muzzles fire, taking two pooled particles at once.
				if(Car._isDoubleShootActivate)
				{
					if (_isfire == false) 
					{
						FireBulletParticleDouble();
						_isfire = true;
					}
				}
				else if (_isfire == false) 
				{
					FireBulletParticle();
					_isfire = true;
				}

				car.transform.position = new Vector3(Mathf.Clamp(car.transform.position.x, -6.5f, 6.5f), car.position.y, car.position.z);
				camFV = 65;

				if(Car._isBoostActivate) 
				{
					SoundManager.Instance.as_car.pitch = 1.1f;
				}
				else 
				{
					SoundManager.Instance.as_car.pitch = 1;
				}
			}
			else
			{
				camFV = 60; 
				SoundManager.Instance.as_car.pitch = 0.9f;
			}
			
			// Eases towards 65 while touching and 60 otherwise, closing about deltaTime*5 of the
			// gap each frame.
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, camFV, Time.deltaTime*5);
		}
	}

	void fire()
	{
		_isfire = false;
	}

	void IncreaseCarSpeed()
	{
		// Example: starting at z 0 sets the threshold to 500, so speed rises by 2.5 after passing
		// 500, then 1500, then 2500, and so on.
		if(transform.position.z > camPosZ) {
			carSpeed += 2.5f;
			camPosZ += 1000;
		}
		// isTank lets the tank be scheduled only once per run, one second after z passes 4000.
		if(isTank == false)
		{
			if(transform.position.z > 4000)
			{
				Invoke("TankStart",1); 
				isTank = true;
			}
		}
	}

	/// <summary>
	/// Takes the first free particle, places it at the muzzle and moves it to the in-use list; the
	/// free list needs at least one entry, or two for the double shot.
	/// </summary>
	void FireBulletParticle()
	{
		SoundManager.Instance.Play_SFX(clip_Bullet);
		currBulleteParticle = CreateListScript.BulletParticleList[0];
		currBulleteParticle.transform.position = emptyBullet.transform.position;
		currBulleteParticle.gameObject.SetActive(true);
		CreateListScript.UseBulletParticleList.Add(currBulleteParticle);
		CreateListScript.BulletParticleList.Remove(currBulleteParticle);
	}

	void FireBulletParticleDouble()
	{
		SoundManager.Instance.Play_SFX(clip_Bullet);
		currBulleteParticle = CreateListScript.BulletParticleList[0];
		currBulleteParticle.transform.position = emptyBulletLeft.transform.position;
		currBulleteParticle.gameObject.SetActive(true);
		CreateListScript.UseBulletParticleList.Add(currBulleteParticle);
		CreateListScript.BulletParticleList.Remove(currBulleteParticle);

		currBulleteParticle = CreateListScript.BulletParticleList[0];
		currBulleteParticle.transform.position = emptyBulletRight.transform.position;
		currBulleteParticle.gameObject.SetActive(true);
		CreateListScript.UseBulletParticleList.Add(currBulleteParticle);
		CreateListScript.BulletParticleList.Remove(currBulleteParticle);
	}

	void ObstacleRepeating()
	{
		StartCoroutine("ObstacleCoroutine");
	}
	
	IEnumerator ObstacleCoroutine ()
	{
		// Nothing spawns while paused or while a tank is active, but the repeating invoke keeps
		// running.
		if (UIScript._isPause == false && EnemyCar._isTankActivate == false) {
			maxRange = 4;
			if (Car.DistanceTravel >= 1500) 
			{
				maxRange = 9;
			}

			if (_isFirstObstacle == false) {
				SoundManager.Instance.play_vocals (clip_Obstacle);
				_isFirstObstacle = true;
			}

			// Random.Range with ints excludes the upper bound, so this gives 1 to 3, or 1 to 8
			// once the distance reaches 1500.
			int rndRoadBreak = Random.Range (1, maxRange);

		int k = 0;
		float carPosTemp = car.position.x;
		float track1 = 0;
		float track2 = 0;

	
		// track1 ends as the lowest-index rndArr entry at or above the car's x, and track2 as the
		// highest-index entry at or below it; either one stays 0 if no entry qualifies.
		for (i = 0; i < 5; i++) {
			if (CreateListScript.rndArr [(4 - i)] >= carPosTemp) 
			{
				track1 = CreateListScript.rndArr [(4 - i)];
			}
			if (CreateListScript.rndArr [i] <= carPosTemp) 
			{
				track2 = CreateListScript.rndArr [i];
			}
		}

		float temp1 = track1 - carPosTemp;
		float temp2 = track2 - carPosTemp;

		// The closer of the two wins, and a tie goes to track2.
		if(Mathf.Abs(temp1) < Mathf.Abs(temp2))
		{
			track = track1;
		}
		else
		{
			track = track2;
		}
		// k becomes the index of the chosen track and serves as the first lane of the row.
		for (i=0; i < 5; i++) {
			if (CreateListScript.rndArr [i] == track) 
			{
				k = i;
				break;
			}
		}


		int z = 100;
		int n = 1;

		int sRoad;

		// Values 5 to 8 give two rows of four breaks, 35 units apart; lower values give one row of
		// that many. Example: 6 places rows 100 and 135 ahead of the car.
		if (rndRoadBreak > 4) {
			n = 2;
			sRoad = 4;
		} else {
			sRoad = rndRoadBreak;
		}

		for(i = 0; i < n; i++)
		{
			for (int j = 0; j < sRoad; j++) {
				// Lanes wrap from 4 back to 0, and k carries on between rows; starting at lane 3
				// with three breaks fills lanes 3, 4 and 0.
				if (k > 4) {
					k = 0;
				}
				currRoadBreak = CreateListScript.RoadBreakList [0];
				currRoadBreak.transform.position = new Vector3 (CreateListScript.rndArr [k], -22, car.position.z + z);
				currRoadBreak.gameObject.SetActive (true);
				CreateListScript.UseObstacleList.Add (currRoadBreak);
				CreateListScript.RoadBreakList.Remove (currRoadBreak);
				k++;
			}

			z += 35;
		}
		}
		yield return null;

	}
	
	void RocketFireInvoke()
	{
		if (UIScript._isPause == false) {
			StartCoroutine ("RocketFireCoRoutine");
		}
	}
	
	IEnumerator RocketFireCoRoutine ()
	{

		if (_isFirstRocket == false) {
			SoundManager.Instance.play_vocals (clip_Missile);
			_isFirstRocket = true;
		}

		int z = 100;

		// Gives 1 to 3; a 1 puts a single marker at the car's own x rather than in a lane.
		int rndRocket = Random.Range(1, 4);
		int k = 0;
		float carPosTemp = car.position.x;
		float track1 = 0;
		float track2 = 0;
		float track = 0;

		if (rndRocket == 1) {

			currRocketIndicator = CreateListScript.RocketIndList [0];
			currRocketIndicator.SetActive (true);
			currRocketIndicator.transform.position = new Vector3 (car.position.x, -18, car.position.z + 27);
			CreateListScript.RocketIndList.RemoveAt (0);
			StartCoroutine (RocketLaunch (currRocketIndicator, z));
		} else {

			for (i = 0; i < 5; i++) {
				if (CreateListScript.rndArr [(4 - i)] >= carPosTemp) {
					track1 = CreateListScript.rndArr [(4 - i)];
				}
				if (CreateListScript.rndArr [i] <= carPosTemp) {
					track2 = CreateListScript.rndArr [i];
				}
			}

			float temp1 = track1 - carPosTemp;
			float temp2 = track2 - carPosTemp;

			if (Mathf.Abs(temp1) < Mathf.Abs(temp2)) {
				track = track1;
			} else {
				track = track2;
			}

			// With no break, k ends at the last index equal to track.
			for (i = 0; i < 5; i++) {
				if (CreateListScript.rndArr [i] == track) {
					k = i;
				}
			}

			for (int j = 0; j < rndRocket; j++) {
				if (k > 4) {
					k = 0;
				}

				// Markers in one wave appear 0.1 to 0.3 s apart, each in the next lane.
				float rndTime = Random.Range (0.1f, 0.3f);

				currRocketIndicator = CreateListScript.RocketIndList [0];
				currRocketIndicator.SetActive (true);
				currRocketIndicator.transform.position = new Vector3 (CreateListScript.rndArr [k], -18, car.position.z + 27);
				CreateListScript.RocketIndList.RemoveAt (0);
				StartCoroutine (RocketLaunch (currRocketIndicator, z));

				k++;

				yield return new WaitForSeconds(rndTime);
			}
		}
	}

	/// <summary>
	/// The marked lane gets a pooled rocket z ahead of the car at once; the marker stays up for one
	/// second, then goes back to its pool.
	/// </summary>
	IEnumerator RocketLaunch (GameObject indicator, int z)
	{
		currRocket = CreateListScript.RocketList [0];
		currRocket.transform.position = new Vector3 (indicator.transform.position.x, currRocket.transform.position.y, car.position.z + z);
		currRocket.SetActive (true);
		CreateListScript.UseRocketList.Add (currRocket);
		CreateListScript.RocketList.RemoveAt (0);
		yield return new WaitForSeconds (1);
		indicator.SetActive (false);
		CreateListScript.RocketIndList.Add (indicator);
	}

	void TankStart()
	{
		SoundManager.Instance.play_vocals_Forcefully(clip_Tank);
		tank.SetActive(true);
		// Setting this flag stops ObstacleCoroutine from placing road breaks.
		EnemyCar._isTankActivate = true;
		tank.transform.position = new Vector3(car.transform.position.x, tank.transform.position.y, car.position.z + 200);
	}

	IEnumerator ShootEnemyVocal ()
	{
		yield return new WaitForSeconds(1);
		if (UIScript._isPause == false) 
		{
			// The int range excludes 3, so only the first three clips can be picked.
			SoundManager.Instance.play_vocals(clip_ShootEnemy [Random.Range(0, 3)]);
		}
	}

	public void ChangePlayerCar()
	{
		// The same index selects the car and its three muzzle points, so the four arrays must line
		// up entry for entry.
		int carNo = GarageManager.Instantce.CarNO;

		car = CarArr [carNo];
		car.gameObject.SetActive (true);
		emptyBullet = emptyBulletArr[carNo];
		emptyBulletLeft = emptyBulletLeftArr[carNo];
		emptyBulletRight = emptyBulletRightArr[carNo];
	}

	public void ResetCarMove () {
		camPosZ = 1000;
		camFV = 60;

		_isTapToScreen = false;
		_isTap = false;
		isTank = false;
		_isFirstObstacle = false;
		_isFirstRocket = false;

		PauseButton.SetActive(false);

		carSpeed = 22;
		TapToStart.gameObject.SetActive(true);
		// Cancelling these repeats stops spawning and firing until the next first touch schedules
		// them again.
		CancelInvoke("fire");
		CancelInvoke("IncreaseCarSpeed");
		CancelInvoke("ObstacleRepeating");
		CancelInvoke("RocketFireInvoke");
	}

	public void HandIndicationMove()
	{
		// Moves the hand to one local position over one second, then to another, and repeats every
		// two seconds; the loop ends once the first touch sets _isTapToScreen.
		if (_isTapToScreen == false) {
						Animation2D.DoAnimate (HandIndication.transform, new Vector3 (98.3f, -2.4f, 2.92f), Animation2D.AnimationMode.LocalPosition, false, 0.0f, curve, 1.0f, Vector3.one);
						CallBackDelay.Instance.WaitAndCall (1, delegate {
								Animation2D.DoAnimate (HandIndication.transform, new Vector3 (102f, -2.87f, 2.92f), Animation2D.AnimationMode.LocalPosition, false, 0.0f, curve, 1.0f, Vector3.one);
								CallBackDelay.Instance.WaitAndCall (1, delegate {
										HandIndicationMove ();
								});
						});
		}
	}
}
