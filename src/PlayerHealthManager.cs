/*
 * Tracks player armour in the static health field, from 0 to 10, and mirrors it on the x scale of
 * the PlayerHealth bar. Trigger contacts drive it: pickups tagged Setting add armour, and enemy
 * cars, rockets, obstacles and tank bullets remove it. Once health reaches 0 or less, the car
 * explodes, the save-me screen opens and the car is disabled half a second later.
 * ResetPlayerHealth restores full armour.
 */
using UnityEngine;
using System.Collections;

public class PlayerHealthManager : MonoBehaviour {

	public static PlayerHealthManager pHealthInstance;
	/// <summary>
	/// Static, so it is not tied to this component; only ResetPlayerHealth sets it back to 10.
	/// </summary>
	public static int health = 10;	
	public ParticleSystem carFire;
	public GameObject PlayerHealth, redShade;
	public TextMesh LowArmor;
	private Transform _transCar;
	// Use this for initialization
	void Awake () 
	{
		pHealthInstance = this;
	}
	void Start()
	{
		_transCar = transform;
	}

	void OnTriggerEnter(Collider cldr)
	{
		// ********** Power UPs **********
		if(cldr.gameObject.tag == "Setting")
		{
			SoundManager.Instance.Play_SFX(SoundManager.Instance.clip_Coin);
			// Armour is capped at 10.
			if(health < 10)
			{
				health = Mathf.Min(health + 2, 10);
				// The bar is 0.2 per point; full armour of 10 matches a bar width of 2, which is
				// what ResetPlayerHealth sets.
				PlayerHealth.transform.localScale = new Vector3(0.2f * health, PlayerHealth.transform.localScale.y, PlayerHealth.transform.localScale.z);
			}
		}
		// ********** Collide with ENEMY CAR **********
		if (cldr.gameObject.CompareTag ("enemyCar1") || cldr.gameObject.CompareTag ("enemyCar2") 
			|| cldr.gameObject.CompareTag ("enemyCar3") || cldr.gameObject.CompareTag ("enemyCar4")
			|| cldr.gameObject.CompareTag ("enemyCar5") || cldr.gameObject.CompareTag ("enemyCar6")
			|| cldr.gameObject.CompareTag ("enemyCar7"))
		{
			// While boost is active, enemy cars, rockets and obstacles do no damage; tank bullets
			// below are not checked for it.
			if(!Car._isBoostActivate)
			{
				StartCoroutine("RedShade");
				health -= 2;
				if (PlayerHealth.transform.localScale.x>0)
				{
					// Each car hit takes 2 points and 0.4 off the bar, so from full armour goes
					// from 10 to 8 and the bar from 2 to 1.6.
					PlayerHealth.transform.localScale -= new Vector3(0.4f, 0, 0);
				}
				else
				{
					PlayerHealth.transform.localScale = new Vector3(0, PlayerHealth.transform.localScale.y, PlayerHealth.transform.localScale.z);
				}
			}
		}
		// ********** Collide with Rocket **********
		if (cldr.gameObject.CompareTag ("Rocket"))
		{
			if(!Car._isBoostActivate)
			{
				StartCoroutine("RedShade");
				health = 0;
				PlayerHealth.transform.localScale = new Vector3(0, PlayerHealth.transform.localScale.y, PlayerHealth.transform.localScale.z);
			}
		}
		// ********** Collide with OBSTACLE **********
		if(cldr.gameObject.CompareTag ("Obstacle"))
		{
			if(!Car._isBoostActivate)
			{
				StartCoroutine("RedShade");
				health = 0;
				PlayerHealth.transform.localScale = new Vector3(0, PlayerHealth.transform.localScale.y, PlayerHealth.transform.localScale.z);
			}
		}
		// ********** Collide with Tank Bullet **********
		if(cldr.gameObject.CompareTag("TankBullet"))
		{
			StartCoroutine("RedShade");
			health -= 5;
			// Minus 5 armour maps to minus 1 on the bar, at the same 0.2 per point, down to 0.
			PlayerHealth.transform.localScale = new Vector3(Mathf.Max(0, PlayerHealth.transform.localScale.x - 1), PlayerHealth.transform.localScale.y, PlayerHealth.transform.localScale.z);
		}
		// ********** Player Dies **********
		if(health <= 0)
		{
			// Runs after every contact, so any call that finds health at 0 or below starts the
			// death sequence again.
			SoundManager.Instance.Play_SFX(SoundManager.Instance.clip_Blast);
			UIScript.UIScriptInstance.SaveMeScreen();
			// Stored first so PlayerCarSaveMeParticle can play at the same spot.
			ParticleManager.Instance.DiePlayercarPos = _transCar.position;
			ParticleManager.Instance.PlayercarFireParticle(_transCar.position);
			StartCoroutine("CarInactive");
		}
		// The warning shows only at 1 or 2 armour; e.g. 10 less two car hits and a tank bullet
		// leaves 1.
		if(health <= 2 && health > 0)
			LowArmor.gameObject.SetActive(true);
		else
			LowArmor.gameObject.SetActive(false);
	}

	IEnumerator RedShade()
	{
		redShade.SetActive (true);
		// The red overlay flashes for 0.05 s per hit.
		yield return new WaitForSeconds(0.05f);
		redShade.SetActive (false);
	}

	public void ResetPlayerHealth()
	{
		LowArmor.gameObject.SetActive(false);
		health = 10;
		PlayerHealth.transform.localScale = new Vector3(2, PlayerHealth.transform.localScale.y, PlayerHealth.transform.localScale.z);
	}

	IEnumerator CarInactive()
	{
		yield return new WaitForSeconds (0.5f);
		_transCar.gameObject.SetActive (false);
	}
}
