using UnityEngine;
using PRIDALIN.Promotion;

namespace PRIDALIN
{
	/// <summary>
	/// Asks before quitting. PRIDALINPromotionInteraction handles its buttons PRIDALINExit_Yes_Btn
	/// (quit) and PRIDALINExit_No_Btn (close) through the child camera "Camera".
	/// </summary>
	public class PRIDALINExitPopup : PRIDALINSingleton<PRIDALINExitPopup>
	{
		public Camera ThisCamera;

		/// <summary>
		/// Kept across scene loads and hidden until Show.
		/// </summary>
		void Awake()
		{
			ThisCamera = transform.FindChild("Camera").GetComponent<Camera>();
			PRIDALINHandling.MakeChildOfPRIDALIN(transform);
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Shows only while promotional input is disabled, as PRIDALINStartAlert does.
		/// </summary>
		public void Show()
		{
			if (PRIDALINPromotion.Instance.IsPromotionalInputDisabled)
			{
				PRIDALINPromotion.Instance.EnablePromotionalInteraction(ThisCamera);
				gameObject.SetActive(true);
			}
		}

		public void Close()
		{
			PRIDALINPromotion.Instance.DisablePromotionInteraction();
			gameObject.SetActive(false);
		}
	}
}
