using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN.Promotion
{
	/// <summary>
	/// The more-games popup: one icon slot (PopupIconElements) per AdsType 3 game, in the layout
	/// PRIDALINMorePopup_Setup turned on, Columns wide. Tapping a game opens its store URL,
	/// MorePop_CloseButton closes. Input goes through the child camera Camera_PRIDALINMore.
	/// </summary>
	public class PRIDALINMorePopUp : PRIDALINSingleton<PRIDALINMorePopUp>
	{
		/// <summary>
		/// Set by PRIDALINMorePopup_Setup: 2 for the portrait layout, 3 for the landscape one.
		/// </summary>
		public static int Columns;
		public static bool callExitPopupUponExit;

		/// <summary>
		/// Widest a game title may be before it wraps (PopupIconElements).
		/// </summary>
		public float newMaxMessageSize = 2;
		public Camera ThisCamera;

		/// <summary>
		/// Kept across scene loads and hidden until Show.
		/// </summary>
		void Awake()
		{
			ThisCamera = transform.FindChild("Camera_PRIDALINMore").GetComponent<Camera>();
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
				StartCoroutine(SetGames());
			}
		}

		/// <summary>
		/// Waits one frame: on the first show PRIDALINMorePopup_Setup.Start sets Columns then. Each
		/// slot of the layout gets a game in order; unused slots are hidden. An icon not yet had is
		/// loaded (disk cache, else download) and put in its slot once it is in.
		/// </summary>
		IEnumerator SetGames()
		{
			yield return null;

			PRIDALINMorePopup_Setup setup = GetComponent<PRIDALINMorePopup_Setup>();
			Transform layout = (Columns == 3 ? setup.landscape : setup.portrait).transform;
			List<PRIDALINPromotionElement> games = PRIDALINPromotion.Instance.ListOfPromotionElements.FindAll(e => e.AdsType == "3");

			for (int i = 0; i < layout.childCount; i++)
			{
				PopupIconElements slot = new PopupIconElements(layout.GetChild(i));
				PRIDALINPromotionElement game = i < games.Count ? games[i] : null;
				slot.Set(game);

				if (game != null && game.ImageLogo_Texture == null)
				{
					PRIDALINPromotionElement.LoadImage(game.ImageLogoURL, delegate (Texture2D texture)
					{
						game.ImageLogo_Texture = texture;
						slot.Set(game);
					});
				}
			}
		}

		/// <summary>
		/// Hides the popup; when callExitPopupUponExit is set, the exit popup opens next.
		/// </summary>
		public void Close()
		{
			PRIDALINPromotion.Instance.DisablePromotionInteraction();
			gameObject.SetActive(false);

			if (callExitPopupUponExit)
			{
				callExitPopupUponExit = false;
				PRIDALINExitPopup.Instance.Show();
			}
		}

		/// <summary>
		/// A game's slot is named MorePop_Action_IconElements$ followed by its store URL; the URL
		/// passes through ProcessLink and opens.
		/// </summary>
		public void ProcessInteraction(string name)
		{
			string url = name.Substring(name.IndexOf('$') + 1);
			Application.OpenURL(PRIDALINPromotion.Instance.ProcessLink(url));
		}
	}
}
