using UnityEngine;

namespace PRIDALIN
{
	/// <summary>
	/// Game input that a popup or the HUD can switch off: while disabled there are no touches and no keys.
	/// </summary>
	public static class InputX
	{
		public static bool enabled = true;

		public static int touchCount
		{
			get { return enabled ? Input.touchCount : 0; }
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return enabled && Input.GetKeyUp(key);
		}
	}
}
