/*
 * Seeds saved defaults on first run: 1500 coins, car 1 unlocked (1), cars 2 to 5 locked (0), and a
 * high score of 0. Keys that already exist are left alone.
 */
using UnityEngine;
using PRIDALIN.Promotion;

public class PlayerPrefManager : MonoBehaviour {
		
	void Awake()
	{
		if (!PlayerPrefs.HasKey ("playerprefs_Coin")) 
		{
			PlayerPrefs.SetInt("playerprefs_Coin", 1500);
		}
			// ********** Car Locking and Unlocking **********
		if(!PlayerPrefs.HasKey("Car1Lock"))
		{
			// Only Car1Lock is tested, so all five lock keys are written together when it is
			// missing.
			PlayerPrefs.SetInt("Car1Lock", 1);
			PlayerPrefs.SetInt("Car2Lock", 0);
			PlayerPrefs.SetInt("Car3Lock", 0);
			PlayerPrefs.SetInt("Car4Lock", 0);
			PlayerPrefs.SetInt("Car5Lock", 0);
		}

			// store high score
		if(!PlayerPrefs.HasKey("HighScore"))
		{
			PlayerPrefs.SetInt("HighScore", 0);
		}
	}
}
