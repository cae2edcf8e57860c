using UnityEngine;

/// <summary>
/// A pooled tank bullet: it flies straight on from the turret, which FireTank aimed at the car, so a
/// lane change dodges it. It goes back to tBulletFire.TankBulletList when it hits the car or leaves
/// view. PlayerHealthManager takes the damage through the tag TankBullet.
/// </summary>
public class TankBulletManager : MonoBehaviour {

	public CreateList tBulletFire;

	void Update () 
	{
		// 40 units a second along its own forward.
		if (!UIScript._isPause)
		{
			transform.Translate(0, 0, Time.deltaTime * 40);
		}
	}

	void OnTriggerEnter(Collider cldr)
	{
		if (cldr.gameObject.CompareTag ("playerCar"))
		{
			TankBulletStoreInList();
		}
	}

	void OnBecameInvisible()
	{
		TankBulletStoreInList();
	}

	void TankBulletStoreInList()
	{
		// The Contains check keeps a bullet from being returned twice.
		Rigidbody rb = GetComponent<Rigidbody>();
		if (!tBulletFire.TankBulletList.Contains(rb))
		{
			tBulletFire.TankBulletList.Add(rb);
			gameObject.SetActive(false);
		}
	}
}
