/*
 * Builds, once, a language picker that is kept across scene loads, then shows it with an
 * animation, moves a highlight frame to the chosen language and animates it closed again. Start
 * files each button in LanguageBtns under the slot of its language enum value and adds "$" plus
 * that value to its name. ProcessInput later reads that suffix back, so Start must run before any
 * button press. Show and CloseActual share the cached rest position and scale of the background
 * and content. They also turn InputX and the promotion interaction off and on as a pair.
 */
namespace PRIDALIN
{
	using System.Collections;
	using UnityEngine;
	using System;
	using PRIDALIN.Promotion;
	
	public class PRIDALINMultiLanguageMenu : MonoBehaviour 
	{
		/// <summary>
		/// Indexed by the int value of PRIDALINLocalizationController.Language. With 50 slots, any
		/// filed enum value must be below 50.
		/// </summary>
		Transform[] LanguageBtnsSortedByEnum;
		
		public static PRIDALINMultiLanguageMenu Instance;
		public Transform[] LanguageBtns;
		public  GameObject LandscapeClose;
		public  GameObject PortraitClose;
		
		public PatchUnsupportedLanguages patchUnsupportedLanguages;
	
		Transform Content;
		Transform BlackBG;
		Camera ThisCamera;
		Transform Frame;
		
		public PRIDALINAnimationCurve animCurve;
		
		/// <summary>
		/// An x of -999 marks that the rest pose has not been captured yet. ActualShow checks only
		/// the background's x before capturing both values.
		/// </summary>
		private Vector3 BlackBGIdealPos = new Vector3(-999, 0, 0);
		private Vector3 ContentIdealScale = new Vector3(-999, 0, 0);
		
		void Start () 
		{
			DontDestroyOnLoad(gameObject);
			
			PRIDALINHandling.MakeChildOfPRIDALIN(transform);
			
			patchUnsupportedLanguages.Patch();
			
			// Moves the menu far from the origin. Its child camera moves with it.
			transform.position = new Vector3(-232323, 345343, -24242);
			Instance = this;
			ThisCamera = transform.FindChild("MultiLanguageMenuCamera").GetComponent<Camera>();
			BlackBG = transform.FindChild("BG");
			Content = transform.FindChild("Content");
			Frame = Content.FindChild("Btns").FindChild("_Frame");
			
			LanguageBtnsSortedByEnum = new Transform[50];
			
			bool inLandscape = false;
			
			if(Screen.width > Screen.height)
			{
				inLandscape = true;
				// Only landscape screens with ScreenX.aspectRatio above 1.3334 get the content
				// scaled by 1.212817.
				if(ScreenX.aspectRatio > 1.3334f)
				{
					Content.localScale *= 1.212817f;
				}
			}
			
			if(inLandscape)
			{
				Content.eulerAngles = new Vector3(0, 0, -90);
				Frame.eulerAngles = Vector3.zero;
			}

			LandscapeClose.SetActive(inLandscape);
			PortraitClose.SetActive(!inLandscape);
			
			for(int i = 0; i<LanguageBtns.Length; i++)
			{
				if(inLandscape)
				{
					LanguageBtns[i].eulerAngles = Vector3.zero;
				}
				LanguageBtnsSortedByEnum[IndexOfEnumFromName(LanguageBtns[i].name)] = LanguageBtns[i]; 
			}
			
			for(int i=0; i<LanguageBtnsSortedByEnum.Length; i++)
			{
				if(LanguageBtnsSortedByEnum[i])
				{
					// For example, a button named "Language_L_French" becomes "Language_L_French$"
					// plus the French enum value.
					LanguageBtnsSortedByEnum[i].name += "$" + i;
				}
			}
			
			gameObject.SetActive(false);
		}
		
		/// <summary>
		/// Strips the "Language_L_" prefix and compares the rest with the names of the eleven
		/// listed languages. It returns the matching enum value, or 0 when no name matches.
		/// </summary>
		int IndexOfEnumFromName(string _name)
		{
			_name = _name.Replace("Language_L_", string.Empty);
			
			PRIDALINLocalizationController.Language[] AllLangs = new PRIDALINLocalizationController.Language[] {
				PRIDALINLocalizationController.Language.Arabic,
				PRIDALINLocalizationController.Language.Chinese,
				PRIDALINLocalizationController.Language.Dutch,
				PRIDALINLocalizationController.Language.English,
				PRIDALINLocalizationController.Language.French,
				PRIDALINLocalizationController.Language.German,
				PRIDALINLocalizationController.Language.Hindi,
				PRIDALINLocalizationController.Language.Japanese,
				PRIDALINLocalizationController.Language.Korean,
				PRIDALINLocalizationController.Language.Russian,
				PRIDALINLocalizationController.Language.Spanish,
			};
			
			for (int i=0; i<AllLangs.Length; i++) 
			{
				if(AllLangs[i].ToString() == _name)
				{
					int result = (int)AllLangs[i];
					
					AllLangs = null;
					GC.Collect();
					
					return result;
				}
			}
			
			return 0;
		}
		
		public void Show()
		{
			// The menu opens only when the promotion reports its input as disabled.
			if(PRIDALIN.Promotion.PRIDALINPromotion.Instance.IsPromotionalInputDisabled)
			{
				PRIDALIN.Promotion.PRIDALINPromotion.Instance.EnablePromotionalInteraction(ThisCamera);
				
				InputX.enabled = false;
				
				ActualShow();
			}
		}
		
		void ActualShow()
		{
			if(BlackBGIdealPos.x == -999)
			{
				BlackBGIdealPos = BlackBG.localPosition;
				ContentIdealScale = Content.localScale;
			}

			Vector3 _oldPos = BlackBGIdealPos;
			Vector3 _oldScale = ContentIdealScale;
			
			// Starts the background 20 units below its rest position and the content at zero
			// scale. The two animations then bring them back: the background over 0.5 s, and the
			// content over 0.5 s after a 0.6 s delay.
			BlackBG.localPosition = (_oldPos) - Vector3.up * 20;
			Content.localScale = Vector3.zero;
			
			gameObject.SetActive(true);
			
			Animation2D.DoAnimate(BlackBG, _oldPos, Animation2D.AnimationMode.LocalPosition, false, 0, animCurve, 0.5f, Vector3.one);
			Animation2D.DoAnimate(Content, _oldScale, Animation2D.AnimationMode.LocalScale, false, 0.6f, animCurve, 0.5f, Vector3.one);
			
			// Moves the highlight frame once the opening animation has had time to run.
			Invoke("SetLanguage", 1);
		}
		
		public void ProcessInput(Transform _transform)
		{
			string _name = _transform.name;
			
			if(_name.Contains("Language_L_")) 
			{
				// Reads the enum value that Start appended after "$".
				int langIndex = int.Parse(_name.Split('$')[1]);
				PRIDALINLocalizationController.SetSelectedLanguage((PRIDALINLocalizationController.Language)langIndex);
                SetLanguage();
			}
			else if(_name.CompareTo("Language_CloseBtn") == 0) 
			{
				Close();
			}
		}
		
		void SetLanguage()
		{
			PRIDALINLocalizationController.Language language = PRIDALINLocalizationController.GetSelectedLanguage;
			
			if(LanguageBtnsSortedByEnum != null && Frame)
			{
				Transform LangBtn = LanguageBtnsSortedByEnum[(int)language];
				Frame.position = LangBtn.position;
				
				Vector3 lScale = LangBtn.localScale;
				// For example, a button at scale (1,1,1) gives the frame a scale of (1.2,1.2,1.2).
				Frame.localScale = lScale*1.2f;
			}
		}
		
		void Close()
		{
			StartCoroutine(CloseActual());
		}
		
		IEnumerator CloseActual()
		{
			Vector3 oldPos = BlackBG.localPosition;
			Vector3 oldScale = Content.localScale;
			
			gameObject.SetActive(true);
			
			Animation2D.DoAnimate(BlackBG, (oldPos) - Vector3.up * 20, Animation2D.AnimationMode.LocalPosition, false, 0.6f, animCurve, 0.5f, Vector3.one);
			Animation2D.DoAnimate(Content, Vector3.zero, Animation2D.AnimationMode.LocalScale, false, 0, animCurve, 0.5f, Vector3.one);
			
			// Long enough for the background's 0.6 s delay plus its 0.5 s animation.
			yield return new WaitForSeconds(1.2f);
			
			gameObject.SetActive(false);
			
			// Restores the captured rest pose so the next ActualShow starts from the same values.
			BlackBG.localPosition = BlackBGIdealPos;
			Content.localScale = ContentIdealScale;
			
			PRIDALINPromotion.Instance.DisablePromotionInteraction();
			InputX.enabled = true;
		}
	}
}
