/*
 * Returns player bullets to the CreateList pool, where BulletList holds free bullets and
 * UseBulletList holds active ones. A bullet goes back either 0.8 seconds after activation or when
 * it hits an enemy-tagged object.
 */
using UnityEngine;

public class BulletFire : MonoBehaviour {

	public static BulletFire pBulletInstance;
	public CreateList c;

	private Transform _transBullet;

	void Awake(){

		pBulletInstance = this;

	}
	// Use this for initialization
	void Start () {
		_transBullet = transform;
			}

	void OnEnable(){
	
		Invoke("ActiveFalse",0.8f);
	
	}
	
	void ActiveFalse(){
		// While paused the bullet is kept, and the timer is retried until play resumes.
		if (UIScript._isPause) {
			Invoke("ActiveFalse", 0.1f);
			return;
		}
		// The Contains check keeps a bullet from entering the free list twice when both the timer
		// and a hit fire.
		if (!c.BulletList.Contains (gameObject)) {
				gameObject.SetActive (false);
			c.BulletList.Add(gameObject);
			c.UseBulletList.Remove(gameObject);
		}
	}

	void OnDisable(){

		// Cancelling here drops any pending lifetime timer, so a pooled bullet carries no stale
		// timer.
		CancelInvoke ();
	}

	void OnTriggerEnter(Collider cldr){
	
		if (cldr.gameObject.CompareTag ("enemyCar1")  || cldr.gameObject.CompareTag ("enemyCar2") ||
				cldr.gameObject.CompareTag ("enemyCar3") || cldr.gameObject.CompareTag ("enemyCar4") ||
				cldr.gameObject.CompareTag ("enemyCar5")|| cldr.gameObject.CompareTag ("enemyCar6")||
				cldr.gameObject.CompareTag ("enemyCar7")|| cldr.gameObject.CompareTag ("EnemyTank")) {

			if (!c.BulletList.Contains (gameObject)) {
				gameObject.SetActive (false);
				c.BulletList.Add (gameObject);
				c.UseBulletList.Remove (gameObject);
			}
		
		}
	
	
	}
	
	public void ResetPlayerBullet(){

		// The count is read once because RemoveAt shrinks the list. With 3 active bullets, the
		// loop runs three times and moves index 0 each time.
		for (int i=c.UseBulletList.Count,j=0; j<i; j++) {

			c.UseBulletList[0].SetActive(false);
			c.BulletList.Add(c.UseBulletList[0]);
			c.UseBulletList.RemoveAt(0);
		}

	}

}
