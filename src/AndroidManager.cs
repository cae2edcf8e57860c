/*
 * Handles the back key by treating the UI camera's position as the current screen id. Each known
 * x,y pair first closes an open popup; otherwise it moves the camera to another screen or triggers
 * the exit, pause or resume call.
 */
using UnityEngine;
using PRIDALIN;

public class AndroidManager : MonoBehaviour {
	public Transform UICamera;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	 if(InputX.GetKeyUp(KeyCode.Escape))
		 {
			// These exact float comparisons match only when the camera sits exactly at these whole
			// values, and any other position ignores the key.
			if (UICamera.position.x == 100 && UICamera.position.y == -11)
			{
			   PRIDALINExitPopupInteraction.HomeViewStarted();
			}
			else if (UICamera.position.x == 119 && UICamera.position.y == -11)
			   {
				if(UIScript.UIScriptInstance.NoCoinScreen.activeSelf)
				{
					UIScript.UIScriptInstance.NoCoinScreen.SetActive(false);
				}
				else if(UIScript.UIScriptInstance.MissionSkipScreen.activeSelf)
				{
					UIScript.UIScriptInstance.MissionSkipScreen.SetActive(false);
				}
				else
				{
					UICamera.position = new Vector3(109,-11,0);
				}
			}
			
			else if (UICamera.position.x == 100 && UICamera.position.y == 0)
			{
				// At (100,0), the pause screen opens only after the player has tapped the screen.
				if(CarMove.CarMoveInstance._isTapToScreen){
				UIScript.UIScriptInstance.PauseScreen();
				}
			}
			
			else if (UICamera.position.x == 109 && UICamera.position.y == -11)
			{
				if(UIScript.UIScriptInstance.buyCarNoCoin.activeSelf)
				{
					UIScript.UIScriptInstance.buyCarNoCoin.SetActive(false);
				}
				else
				{
					UICamera.position = new Vector3(100,-11,0);
				}
			}
			
			
			else if (UICamera.position.x == 109 && UICamera.position.y == 0)
			{
			UIScript.UIScriptInstance.PlaybtnPauseScreen();
			}
			
			else if (UICamera.position.x == 90 && UICamera.position.y == -11)
			{
			UICamera.position = new Vector3(100,-11,0);
			}
		 }
	}
}
