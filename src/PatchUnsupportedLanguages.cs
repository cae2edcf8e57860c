using UnityEngine;
using PRIDALIN;

/// <summary>
/// Stands on the language menu's object. Keeps the selected language one the menu has a button for
/// (named "Language_L_" and the language); any other becomes English.
/// </summary>
public class PatchUnsupportedLanguages : MonoBehaviour {

	public void Patch()
	{
		string selected = "Language_L_" + PRIDALINLocalizationController.GetSelectedLanguage;
		foreach(Transform btn in GetComponent<PRIDALINMultiLanguageMenu>().LanguageBtns)
		{
			if(btn.name == selected)
				return;
		}
		PRIDALINLocalizationController.SetSelectedLanguage(PRIDALINLocalizationController.Language.English);
	}
}
