using UnityEngine;

namespace PRIDALIN
{
	/// <summary>
	/// While the home view is up, the back key opens the exit popup.
	/// </summary>
	public class PRIDALINExitPopupInteraction : MonoBehaviour
	{
		/// <summary>
		/// True while the home view is up, so the back key calls the exit popup.
		/// </summary>
		public static bool wasCallingExitPopup;

		static PRIDALINExitPopupInteraction instance;

		public static void HomeViewStarted()
		{
			wasCallingExitPopup = true;
			if (instance == null)
			{
				instance = new GameObject("PRIDALINExitPopupInteraction").AddComponent<PRIDALINExitPopupInteraction>();
				PRIDALINHandling.MakeChildOfPRIDALIN(instance.transform);
			}
		}

		public static void HomeViewEnded()
		{
			wasCallingExitPopup = false;
		}

		/// <summary>
		/// LateUpdate, so a HomeViewStarted from another script's Update in the same frame (the back
		/// key at home in AndroidManager) counts. InputX gives no key while a popup owns input.
		/// </summary>
		void LateUpdate()
		{
			if (wasCallingExitPopup && InputX.GetKeyUp(KeyCode.Escape))
			{
				PRIDALINExitPopup.Instance.Show();
			}
		}
	}
}
