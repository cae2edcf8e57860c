/*
 * Plays particle effects at given world positions for other scripts, which reach it through the
 * static Instance set in Awake. Player and tank effects reuse single assigned systems that are
 * moved and replayed. Enemy-car and obstacle fires are taken from index 0 of pooled lists on
 * CreateList.
 */
using UnityEngine;
using System.Collections;

public class ParticleManager : MonoBehaviour {

	public static ParticleManager Instance;  
	public ParticleSystem TankFireParticle, PlayerCarFire;
	private ParticleSystem EnemyCarFire, Rckt_ObsFire;
	public ParticleSystem PlayerSaveParticle;
	public Vector3 DiePlayercarPos;

	void Awake () 
	{
		Instance = this;
	}
	
	void Start () 
	{
	
	}

	void Update ()
	{

	}
	
	//********************** TankActivate **********************
	public void TankParticle(Vector3 TankPos)
	{
		PlayerCarFire.transform.position = TankPos;
		PlayerCarFire.Play();
		TankFireParticle.transform.position = TankPos;
		TankFireParticle.Play();
	}
	public void PlayercarFireParticle(Vector3 DiePlayercarPos)
	{

		PlayerCarFire.transform.position = DiePlayercarPos;
		PlayerCarFire.Play();
	}
	public void PlayerCarSaveMeParticle(){
		
		// Uses DiePlayercarPos, which PlayerHealthManager stores when the car dies, so this must
		// run after that write.
		PlayerSaveParticle.transform.position = DiePlayercarPos;
		PlayerSaveParticle.Play();
	}
	public void EnemyCarFireParticle(Vector3 dieCar)
	{
		// The list must not be empty. Removing and re-adding moves the system to the end, so the
		// next call takes a different one while this one keeps playing; it is never deactivated
		// here.
		EnemyCarFire = CreateList.Instance.FireParticleList[0];
		EnemyCarFire.gameObject.SetActive (true);
		// Height is fixed at -21; only x and z follow the car.
		EnemyCarFire.transform.position = new Vector3(dieCar.x, -21, dieCar.z);
		CreateList.Instance.FireParticleList.Remove (EnemyCarFire);
		EnemyCarFire.Play();
		CreateList.Instance.FireParticleList.Add (EnemyCarFire);
	}

	IEnumerator eCarFireStore()
	{
		yield return null;
	}

	public void Rocket_ObstacleFireParticle(Vector3 rckt_Obs)
	{
		// Removed from the pool until the coroutine returns it after one second.
		Rckt_ObsFire = CreateList.Instance.ObstacleFireParticleList[0];
		Rckt_ObsFire.gameObject.SetActive (true);
		Rckt_ObsFire.transform.position = rckt_Obs;
		CreateList.Instance.ObstacleFireParticleList.Remove (Rckt_ObsFire);
		Rckt_ObsFire.Play ();
		StartCoroutine (RocketFireStoreinList (Rckt_ObsFire));
	}

	IEnumerator RocketFireStoreinList(ParticleSystem Rckt_ObsFire)
	{
		yield return new WaitForSeconds (1);
		Rckt_ObsFire.Stop ();
		Rckt_ObsFire.gameObject.SetActive (false);
		CreateList.Instance.ObstacleFireParticleList.Add (Rckt_ObsFire);
	}
}
