using UnityEngine;
using System;
using System.Collections;

namespace PRIDALIN
{
	/// <summary>
	/// Runs delayed calls and Animation2D's animations. It belongs to the current scene, so a scene
	/// load drops what is pending and the next access makes a new one.
	/// </summary>
	public class CallBackDelay : MonoBehaviour
	{
		static CallBackDelay _Instance;

		public static CallBackDelay Instance
		{
			get
			{
				if(_Instance == null)
				{
					_Instance = new GameObject("CallBackDelay").AddComponent<CallBackDelay>();
				}
				return _Instance;
			}
		}

		/// <summary>
		/// Calls back after that many seconds of game time.
		/// </summary>
		public void WaitAndCall(float seconds, Action callBack)
		{
			StartCoroutine(Wait(seconds, callBack));
		}

		IEnumerator Wait(float seconds, Action callBack)
		{
			yield return new WaitForSeconds(seconds);
			callBack();
		}
	}
}
