/*
 * Gives a collider-based button press feedback: it shrinks slightly on press, restores its scale
 * on release, plays a click sound, and sends "Press_" plus its object name to UIScript.
 */
using UnityEngine;
using PRIDALIN;

public class Button_Script : MonoBehaviour {
	
	private Vector3 btn_Scale;
	private Transform button; 
	
	private string btnName;

	// Use this for initialization
	void Start () {
		button = transform;
		btn_Scale = transform.localScale;
	}
	
	void OnMouseDown()
	{
		if (InputX.enabled)
		{
			button.localScale =new Vector3 (button.localScale.x-0.01f,button.localScale.y-0.01f,button.localScale.z);
			
		}
	}
	
	void OnMouseUpAsButton()
	{
		if (InputX.enabled)
		{
			
			if(gameObject.name == "btnPlay_HomeScreen")
			{
				SoundManager.Instance.Play_SFX(SoundManager.Instance.clip_PlayButton);
			}
			else if(name != "Title"){
				
				SoundManager.Instance.Play_SFX(SoundManager.Instance.clip_OtherButton);
			}
			
			transform.localScale = btn_Scale;
			
			UIScript.UIScriptInstance.PressedButton ("Press_"+name);
			
		}
	}
	
	void OnMouseUp()
	{
		// Restores the scale even when InputX is disabled or the release lands off the button.
		button.localScale =btn_Scale;
	}
	 
}
