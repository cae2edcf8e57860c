using UnityEngine;

namespace PRIDALIN.Promotion
{
	/// <summary>
	/// Shows the image of currentElement (its Url) on the child PRIDALINImagePopup_ImageBG;
	/// tapping the image opens its store URL, PRIDALINImagePopup_CloseButton closes. Input goes
	/// through the child camera "Camera", as with PRIDALINStartAlert.
	/// </summary>
	public class PRIDALINImagePopUp : PRIDALINSingleton<PRIDALINImagePopUp>
	{
		public PRIDALINPromotionElement currentElement;
		public Camera ThisCamera;
		public Renderer ImageRenderer;

		/// <summary>
		/// Kept across scene loads and hidden until Show.
		/// </summary>
		void Awake()
		{
			ThisCamera = transform.FindChild("Camera").GetComponent<Camera>();
			ImageRenderer = transform.FindChild("PRIDALINImagePopup_ImageBG").GetComponent<Renderer>();
			PRIDALINHandling.MakeChildOfPRIDALIN(transform);
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Shows only while promotional input is disabled. An image not yet had is loaded (disk
		/// cache, else download) and shown once it is in; with no element or no image nothing
		/// shows.
		/// </summary>
		public void Show()
		{
			if (currentElement == null || !PRIDALINPromotion.Instance.IsPromotionalInputDisabled)
			{
				return;
			}
			if (currentElement.ImageLogo_Texture == null)
			{
				PRIDALINPromotionElement element = currentElement;
				PRIDALINPromotionElement.LoadImage(element.Url, delegate (Texture2D texture)
				{
					element.ImageLogo_Texture = texture;
					Show();
				});
				return;
			}

			Material mat = new Material(Shader.Find("Unlit/Transparent"));
			mat.mainTexture = currentElement.ImageLogo_Texture;
			ImageRenderer.sharedMaterial = mat;

			PRIDALINPromotion.Instance.EnablePromotionalInteraction(ThisCamera);
			gameObject.SetActive(true);
		}

		public void Close()
		{
			PRIDALINPromotion.Instance.DisablePromotionInteraction();
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Closes and opens the store link, which passes through ProcessLink first.
		/// </summary>
		public void Action()
		{
			Close();
			Application.OpenURL(PRIDALINPromotion.Instance.ProcessLink(currentElement.StoreURL));
		}
	}
}
