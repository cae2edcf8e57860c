/*
 * Moves a pooled bullet particle forward and returns it to CreateList.Instance's free particle
 * list after 1.2 seconds or on an enemy hit. It uses the same pause retry, duplicate guard and
 * bulk reset as the player bullet pool.
 */
using UnityEngine;

public class BulletParticleManager : MonoBehaviour {

	public static BulletParticleManager Instance;
	private ParticleSystem curr;
	
	private Transform _transBullet;
	void Awake(){

		Instance = this;

	}
	// Use this for initialization
	void Start () {
		
		_transBullet = transform;
		
	}
	
	void Update (){
		if(!UIScript._isPause)
		{
			// Speed is the car's speed plus 30 units per second. With carSpeed 20 and a 0.02
			// second frame, the particle moves 1 unit along z, and x is then clamped to the range
			// -6.5 to 6.5.
			_transBullet.position+=new Vector3(0,0,Time.deltaTime*(CarMove.carSpeed+30));
			_transBullet.position = new Vector3 (Mathf.Clamp (_transBullet.position.x, -6.5f, 6.5f), _transBullet.position.y, _transBullet.position.z);
		}
	}

	void OnEnable(){
		
		Invoke("ActiveFalse",1.2f);
		
	}
	
	void ActiveFalse(){
		// A timer that expires during pause is retried until play resumes.
		if (UIScript._isPause) {
			Invoke("ActiveFalse", 0.1f);
			return;
		}
		if (!CreateList.Instance.BulletParticleList.Contains (GetComponent<ParticleSystem>())) {
			GetComponent<ParticleSystem>().gameObject.SetActive (false);
			CreateList.Instance.BulletParticleList.Add (GetComponent<ParticleSystem>());
			CreateList.Instance.UseBulletParticleList.Remove (GetComponent<ParticleSystem>());
		}
	}
	
	void OnDisable(){
		
		CancelInvoke ();
	}
	
	void OnTriggerEnter(Collider cldr){
		
		if (cldr.gameObject.CompareTag ("enemyCar1") || cldr.gameObject.CompareTag ("enemyCar2") ||
			cldr.gameObject.CompareTag ("enemyCar3") || cldr.gameObject.CompareTag ("enemyCar4") ||
			cldr.gameObject.CompareTag ("enemyCar5")|| cldr.gameObject.CompareTag ("enemyCar6")||
			cldr.gameObject.CompareTag ("enemyCar7")|| cldr.gameObject.CompareTag ("EnemyTank")) {
			
			// Deactivating the object runs OnDisable, which cancels the pending 1.2 second timer.
			if (!CreateList.Instance.BulletParticleList.Contains (GetComponent<ParticleSystem>())) {
				GetComponent<ParticleSystem>().gameObject.SetActive (false);
				CreateList.Instance.BulletParticleList.Add (GetComponent<ParticleSystem>());
				CreateList.Instance.UseBulletParticleList.Remove (GetComponent<ParticleSystem>());
			}
			
		}
		
		
	}
	
	public void ResetPlayerBullet(){
		
		// Each pass takes index 0 of the shrinking in-use list, so the loop count is fixed before
		// the loop starts.
		for (int i=CreateList.Instance.UseBulletParticleList.Count,j=0; j<i; j++) {
			
			CreateList.Instance.UseBulletParticleList[0].gameObject.SetActive(false);
			CreateList.Instance.BulletParticleList.Add(CreateList.Instance.UseBulletParticleList[0]);
			CreateList.Instance.UseBulletParticleList.RemoveAt(0);
		}
		
	}
}
