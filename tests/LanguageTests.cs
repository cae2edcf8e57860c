/*
 * Drives the language menu from the home screen. It checks that the chosen language reaches the
 * title texture and the mission texts on every screen, and that it is restored after a fresh
 * start. The two helpers read the title's texture name and find the first object whose name begins
 * with a given prefix.
 */
using System.Linq;
using UnityEngine;
using PRIDALIN;
using Xunit;
using Language = PRIDALIN.PRIDALINLocalizationController.Language;

public class LanguageTests : GameTest
{
	static string TitleTexture => UIScript.UIScriptInstance.pridalinUiScript.TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture.name;
	static Transform Named(string prefix) => Host.Objects().First(g => g.name.StartsWith(prefix)).transform;

	[Fact]
	public void MenuSelectsFrenchWhichTheTitleAndMissionsFollowAndIsKept()
	{
		Home();
		Do("tap Localizationbtn", "wait 1.2");
		Assert.True(Seen("Language_CloseBtn"));
		// Game input stays off while the menu is open and returns once the menu has closed.
		Assert.False(InputX.enabled);
		// The selection frame sits on the current language's entry, which is English before any
		// choice.
		Assert.Equal(Named("Language_L_English").position, Named("_Frame").position);
		Do("tap Language_L_French");
		Assert.Equal(Named("Language_L_French").position, Named("_Frame").position);
		Assert.Equal(Language.French, PRIDALINLocalizationController.GetSelectedLanguage);
		Assert.Equal("Title_French", TitleTexture);
		var mm = MissionManager.Instance;
		// The first mission's text changes on the home, pause and popup copies alike.
		Assert.Equal(new[] { "COLLECTER", "COLLECTER", "COLLECTER" }, new[] { mm.MissionText1.text, mm.txtMission1_PauseScreen.text, mm.txtMission1_Popup.text });
		Assert.StartsWith("Pièces", mm.txtMission3_Popup.text);
		Do("tap Language_CloseBtn", "wait 1.5");
		Assert.False(Seen("Language_CloseBtn"));
		Assert.True(InputX.enabled);
		Do("tap Garage_HomeScreen");
		// Input is usable again, so the garage button opens the garage.
		Assert.Equal(new Vector3(109, -11, 0), UICamera);
		Start();
		Home();
		Assert.Equal(Language.French, PRIDALINLocalizationController.GetSelectedLanguage);
		Assert.Equal("Title_French", TitleTexture);
		Assert.Equal("COLLECTER", MissionManager.Instance.MissionText1.text);
	}

	// A saved language the menu doesn't offer becomes English; a language without translations keeps the English texts and title.
	[Fact]
	public void UnofferedOrUntranslatedLanguageFallsBackToEnglish()
	{
		PlayerPrefs.SetInt("PRIDALINSelectedLanguage", 40);
		Home();
		Assert.Equal(Language.English, PRIDALINLocalizationController.GetSelectedLanguage);
		Do("tap Localizationbtn", "wait 1.2", "tap Language_L_Hindi", "tap Language_CloseBtn", "wait 1.5");
		Assert.Equal(Language.Hindi, PRIDALINLocalizationController.GetSelectedLanguage);
		Assert.Equal("COLLECT", MissionManager.Instance.MissionText1.text);
		Assert.Equal("Title_English", TitleTexture);
	}
}
