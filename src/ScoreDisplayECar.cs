/*
 * Makes a floating score text drift along +z at car speed plus 5 units per second. From 0.6 s
 * after it becomes visible, it checks every 0.1 s whether to hide itself and return to
 * CreateList's free eCarScoreList.
 */
using UnityEngine;

public class ScoreDisplayECar : MonoBehaviour {

	public static ScoreDisplayECar Instance;
	Transform _transScore;
	TextMesh _resetDisScr;
	public CreateList ScrDis;

	void Awake()
	{
		Instance = this;
	}
	// Use this for initialization
	void Start () 
	{
		_transScore = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!UIScript._isPause)
		{
			_transScore.position += new Vector3(0, 0, Time.deltaTime * (CarMove.carSpeed + 5));
		}
	}
	void Deactive()
	{
		// While the game is paused, this check fails and is retried on the next repeat, so the
		// text stays up until play resumes.
		if (!UIScript._isPause && !ScrDis.eCarScoreList.Contains(GetComponent<TextMesh>()))
		{
			CancelInvoke("Deactive");
			gameObject.SetActive(false);
			ScrDis.eCarScoreList.Add(GetComponent<TextMesh>());
			ScrDis.UseeCarScoreList.Remove(GetComponent<TextMesh>());
		}
	}
	void OnBecameVisible()
	{
		InvokeRepeating("Deactive", 0.6f, 0.1f);
	}

	void OnBecameInvisible()
	{

	}

	public void ResetScoreDisplayECar()
	{
		for (int i=CreateList.Instance.UseeCarScoreList.Count, j = 0; j<i; j++ )
		{
			ScrDis.UseeCarScoreList[0].gameObject.SetActive(false);	
			ScrDis.eCarScoreList.Add(ScrDis.UseeCarScoreList[0]);
			ScrDis.UseeCarScoreList.RemoveAt(0);
		}
		CancelInvoke("Deactive");
	}
}
