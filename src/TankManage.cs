/*
 * Runs a tank enemy. Once visible, it keeps pace with the player while within 35 units ahead,
 * sweeps side to side between x -5.3 and 5.3, aims its turret at the current car's look target and
 * fires pooled bullets every 2 s. Bullet-particle hits wear down its health bar. On the 51st hit
 * it explodes, awards 500 enemy score, drops two CoinX10 pickups, hides itself and calls
 * ShowEnemyCar.
 */
using UnityEngine;
using System.Collections;


public class TankManage : MonoBehaviour {

	public static TankManage TankInstance;
	Transform _transTank;
	public AudioClip clip_HitTank;
	public Transform[] look;
	public Transform top;
	public Transform tankHealth;
	public ParticleSystem tankKill;
	public GameObject tankBulletEmpty, car;
	public TextMesh TankScoretxt;
	public CreateList eTank;
	Rigidbody currTankBullet;
	Vector3 TankKillPos;
	GameObject CurrCoinX10;
	int cnt;
	bool visible;
	bool _isMoveLeft = false;

	void Awake()
	{
		TankInstance = this;
	}
	// Use this for initialization
	void Start()
	{
		_transTank = transform;
	}

	void Update()
	{
		if(visible)
		{
			// More than 35 units ahead, the tank stays put so the car closes the gap; within that
			// range it matches carSpeed.
			if((_transTank.position.z - CarMove.CarMoveInstance.car.position.z) < 35)
			{
				_transTank.position += new Vector3(0, 0, Time.deltaTime * CarMove.carSpeed);
				top.transform.LookAt(look[GarageManager.Instantce.CarNO]);
				// While _isMoveLeft is true, the tank moves along +x at 0.5 units per second until
				// x reaches 5.3, then reverses.
				if(_isMoveLeft)
				{
					_transTank.Translate(Time.deltaTime * 0.5f, 0, 0);
					if(_transTank.position.x >= 5.3f)
					{
						_isMoveLeft = false;
					}
				}
				else
				{
					_transTank.Translate(-Time.deltaTime * 0.5f, 0, 0);
					if(_transTank.position.x <= -5.3f)
					{
						_isMoveLeft = true;
					}
				}
			}	
		}

	}

	void OnBecameVisible()
	{

		StartCoroutine("active");
		// Fires every 2 s, starting 2.5 s after the tank comes on screen; a schedule from an earlier
		// sighting is cancelled first. Each call takes a pooled bullet, which its TankBulletManager
		// returns.
		CancelInvoke ("FireTank");
		InvokeRepeating ("FireTank", 2.5f, 2);
	}
	
	void OnBecameInvisible()
	{
		visible = false;
	}

	IEnumerator active()
	{
		visible = true;
		yield return new WaitForSeconds(1);
		// Plays only if no other voice line is running.
		SoundManager.Instance.play_vocals(clip_HitTank);
	}

	void FireTank ()
	{
		if (!UIScript._isPause)
		{
			// Skipped while paused; otherwise TankBulletList must hold a bullet, which is taken
			// off the list here.
			currTankBullet = eTank.TankBulletList[0];
			currTankBullet.transform.position = tankBulletEmpty.transform.position;
			currTankBullet.transform.rotation = tankBulletEmpty.transform.rotation;
			currTankBullet.gameObject.SetActive (true);
			SoundManager.Instance.Play_SFX(SoundManager.Instance.clip_Blast);
			eTank.TankBulletList.Remove(currTankBullet);
		}
	}

	void OnTriggerEnter(Collider cldr)
	{
		if(cldr.gameObject.CompareTag("BulletParticle"))
		{
			cnt++;
			tankHealth.localScale -= new Vector3(0.0013f, 0, 0);	
			// Each hit takes 0.0013 off the bar, so 51 hits remove about 0.066, the bar width
			// restored below.
			if(cnt > 50)
			{
				SoundManager.Instance.Play_SFX(SoundManager.Instance.clip_Blast);
				ParticleManager.Instance.TankParticle(_transTank.position);
				TankScoretxt.transform.position = _transTank.position;
				TankScoretxt.gameObject.SetActive (true);
				int j = 0;
				UIScript.UIScriptInstance.enemyScore += 500;
				TankKillPos = _transTank.position;
				for (int i = 0; i<2; i++)
				{
					CurrCoinX10 = CreateList.Instance.CoinX10List[i];
					CurrCoinX10.SetActive (true);
					// Coins land 5 units apart along z, one at the tank's z and one at z plus 5.
					CurrCoinX10.transform.position = new Vector3(TankKillPos.x, TankKillPos.y, TankKillPos.z + j);
					j += 5;
				}
				gameObject.SetActive(false);
				eTank.ShowEnemyCar();
				tankHealth.localScale = new Vector3(66 * 0.001f, tankHealth.localScale.y, tankHealth.localScale.z);
				CancelInvoke("FireTank");
				cnt = 0;
			}
		}
	}
	void TankStart()
	{
		gameObject.SetActive (true);
		EnemyCar._isTankActivate = true;
		// Places the tank 200 units ahead of the car, keeping its x and y, with the hit count
		// cleared.
		_transTank.position = new Vector3(_transTank.position.x, _transTank.position.y, CarMove.CarMoveInstance.car.position.z + 200);
		cnt = 0;
	}
	void transformLeftRight()
	{
		_transTank.Translate (Time.deltaTime * 5, 0, 0);
	}

	public void ResetTankManager()
	{
		gameObject.SetActive(false);
		cnt = 0;
		tankHealth.localScale = new Vector3(0.0679f, tankHealth.localScale.y, tankHealth.localScale.z);
		CancelInvoke("FireTank");
	}
}
