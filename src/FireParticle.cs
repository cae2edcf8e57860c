/*
 * When StoreInList runs, returns this object's particle system to the shared FireParticleList,
 * hides the object and cancels any pending calls to StoreInList.
 */
using UnityEngine;

public class FireParticle : MonoBehaviour {
	
	public CreateList fParticle;
	ParticleSystem fire;
	
	// Use this for initialization
	void Start () {
	
		
		
	}
	
	void OnBecameVisible()
	{
		
	}
	void OnBecameInvisible()
	{
	}
	void StoreInList()
	{
		fParticle.FireParticleList.Add(GetComponent<ParticleSystem>());
		gameObject.SetActive(false);
		CancelInvoke("StoreInList");
	}

}
