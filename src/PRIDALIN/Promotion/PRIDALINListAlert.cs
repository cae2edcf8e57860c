using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN.Promotion
{
	/// <summary>
	/// Lists the AdsType 4 games with their logos (loaded by PRIDALINPromotion), one row
	/// (PopupIconElements) each under the child List; unused rows are hidden. Tapping a row
	/// opens its store URL through PRIDALINMorePopUp.ProcessInteraction, as the rows carry the
	/// same names; PRIDALINListAlert_CloseButton closes. Input goes through the child camera
	/// "Camera".
	/// </summary>
	public class PRIDALINListAlert : PRIDALINSingleton<PRIDALINListAlert>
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

				Transform list = transform.FindChild("List");
				List<PRIDALINPromotionElement> games = PRIDALINPromotion.Instance.ListOfPromotionElements.FindAll(e => e.AdsType == "4");
				for (int i = 0; i < list.childCount; i++)
				{
					new PopupIconElements(list.GetChild(i)).Set(i < games.Count ? games[i] : null);
				}
			}
		}

		public void Close()
		{
			PRIDALINPromotion.Instance.DisablePromotionInteraction();
			gameObject.SetActive(false);
		}
	}
}
