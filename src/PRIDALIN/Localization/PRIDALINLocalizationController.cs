using UnityEngine;
using PRIDALIN.Promotion;

namespace PRIDALIN
{
	/// <summary>
	/// Holds the selected language (kept in PlayerPrefs) and tells listeners when it changes.
	/// </summary>
	public class PRIDALINLocalizationController
	{
		/// <summary>
		/// The values index PRIDALINMultiLanguageMenu's 50 button slots and are saved as ints, so
		/// they stay below 50 and keep their order.
		/// </summary>
		public enum Language
		{
			Arabic,
			Chinese,
			Dutch,
			English,
			French,
			German,
			Hindi,
			Japanese,
			Korean,
			Russian,
			Spanish
		}

		public delegate void LanguageChanged();
		public LanguageChanged languageChanged;

		const string SelectedLanguageKey = "PRIDALINSelectedLanguage";
		static PRIDALINLocalizationController _Instance;

		public static PRIDALINLocalizationController Instance
		{
			get
			{
				if(_Instance == null)
				{
					_Instance = new PRIDALINLocalizationController();
				}
				return _Instance;
			}
		}

		/// <summary>
		/// The saved choice, else English.
		/// </summary>
		public static Language GetSelectedLanguage
		{
			get
			{
				return PlayerPrefs.HasKey(SelectedLanguageKey) ? (Language)PlayerPrefs.GetInt(SelectedLanguageKey) : Language.English;
			}
		}

		public static void SetSelectedLanguage(Language language)
		{
			PlayerPrefs.SetInt(SelectedLanguageKey, (int)language);
			if(Instance.languageChanged != null)
			{
				Instance.languageChanged();
			}
		}

		/// <summary>
		/// Wraps the mesh's text word by word to maxWidth, through the start alert's wrapper.
		/// </summary>
		public void SetMultilineTextMesh(TextMesh textMesh, float maxWidth)
		{
			PRIDALINSingleton<PRIDALINStartAlert>.Instance.SetText(textMesh, maxWidth);
		}
	}
}
