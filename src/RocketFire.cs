/*
 * Moves a pooled rocket toward the player along -z on each unpaused frame and returns it to
 * CreateList's RocketList in one of two cases. If it falls 10 units behind the car, it counts as
 * avoided for mission 4. If it hits the car, it gives 100 enemy score and shows a red "+100" from
 * the score-text pool. Each return plays an obstacle fire effect, and the Contains check stops a
 * rocket being returned twice. The reset methods send every active rocket back.
 */
using UnityEngine;

public class RocketFire : MonoBehaviour {

	public static RocketFire RocketManagerInstance;
	Transform _transRocket;
	GameObject _resetRckt;
	public ParticleSystem RocketFireParticle;
	TextMesh rocketScoreDisplay;
	public CreateList rFire;
	// Use this for initialization

	void Awake()
	{
		RocketManagerInstance = this;
	}
	void Start () 
	{
		_transRocket = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!UIScript._isPause)
		{
			// Flames paused with the game play again once it resumes.
			if (RocketFireParticle.isPaused)
				RocketFireParticle.Play();
			// A fixed 0.3 units per frame, regardless of frame time or car speed.
			_transRocket.position += new Vector3 (0, 0, -0.3f);
			// E.g. with the car at z 100, the rocket is recycled once its z drops below 90.
			if(CarMove.CarMoveInstance.car.position.z - 10 > _transRocket.position.z)
			{
				if(MissionManager.Instance.currMission == 4)
				{
					MissionManager.Instance.totalAvoidRocket += 1;
					MissionManager.Instance.CheckMissionCompleteORNot();
				}
				
				if (!rFire.RocketList.Contains (gameObject))
				{
					rFire.RocketList.Add (gameObject);
					ParticleManager.Instance.Rocket_ObstacleFireParticle(_transRocket.position);
					gameObject.SetActive(false);
					rFire.UseRocketList.Remove(gameObject);
				}
			}
		}
		else
		{
			RocketFireParticle.Pause();
		}
	}
	/// <summary>
	/// Same test and return as in Update, as a separate method.
	/// </summary>
	void RocketStoreInList()
	{
		if (CarMove.CarMoveInstance.car.position.z - 10 > _transRocket.position.z) 
		{
			if(MissionManager.Instance.currMission == 4)
			{
				MissionManager.Instance.totalAvoidRocket += 1;
				MissionManager.Instance.CheckMissionCompleteORNot();
			}
			
			if (!rFire.RocketList.Contains (gameObject)) 
			{
				rFire.RocketList.Add (gameObject);
				ParticleManager.Instance.Rocket_ObstacleFireParticle(_transRocket.position);
				gameObject.SetActive (false);
				rFire.UseRocketList.Remove(gameObject);
			}
		}
	}
	void OnTriggerEnter(Collider cldr)
	{
		if (cldr.gameObject.CompareTag ("playerCar")) 
		{
			if (!rFire.RocketList.Contains (gameObject)) 
			{
				rFire.RocketList.Add (gameObject);
				SoundManager.Instance.Play_SFX(SoundManager.Instance.clip_Blast);
				ParticleManager.Instance.Rocket_ObstacleFireParticle(_transRocket.position);
				UIScript.UIScriptInstance.enemyScore += 100;
				// Takes the first free score text, so eCarScoreList must not be empty. The text
				// then drifts and returns itself through ScoreDisplayECar.
				rocketScoreDisplay = rFire.eCarScoreList[0];
				rocketScoreDisplay.transform.position = _transRocket.position;
				rocketScoreDisplay.color = Color.red;
				rocketScoreDisplay.text = "+100";
				rocketScoreDisplay.gameObject.SetActive(true);
				rFire.UseeCarScoreList.Add(rocketScoreDisplay);
				rFire.eCarScoreList.RemoveAt (0);
				gameObject.SetActive (false);
				rFire.UseRocketList.Remove(gameObject);
			}
		} 
	}
	public void ResetRocket()
	{
		// Reads the count once and always takes index 0, since each pass removes that entry from
		// the in-use list.
		for (int i=rFire.UseRocketList.Count, j = 0; j<i; j++)
		{
			_resetRckt = rFire.UseRocketList[0];
			rFire.RocketList.Add(_resetRckt);
			_resetRckt.SetActive(false);
			rFire.UseRocketList.Remove(_resetRckt);
		}
	}
	public void SaveMeResetRocket()
	{
		for(int i=rFire.UseRocketList.Count, j=0; j<i; j++)
		{
			_resetRckt = rFire.UseRocketList[0];
			rFire.RocketList.Add(_resetRckt);
			// Unlike ResetRocket, each cleared rocket also bursts into fire where it stands.
			ParticleManager.Instance.Rocket_ObstacleFireParticle(_resetRckt.transform.position);
			_resetRckt.SetActive(false);
			rFire.UseRocketList.Remove(_resetRckt);
		}
	}
	void OnBecameVisible()
	{
		RocketFireParticle.Play();
	}
	
	void OnBecameInvisible()
	{
		RocketFireParticle.Stop();
	}
}
