/*
 * Covers the promotion overlays, the back key and the processing HUD from the player's side. Each
 * test acts through taps, waits and the back key. It then checks what the host's cameras see,
 * whether game input is enabled while an overlay is up, and which URLs the host was asked to open.
 * The titles and links come from the promotion service's campaign list. One test feeds a malformed
 * body to the service's private parser through reflection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using PRIDALIN;
using PRIDALIN.Promotion;
using Xunit;

public class PromotionTests : GameTest
{
	const string Alert = "PRIDALINStartAlert_No_Btn", Market = "market://details?id=com.example.";
	static readonly Vector3 HomeScreen = new Vector3(100, -11, 0);
	/// <summary>
	/// Texts of every GameTitle object that some camera sees, with wrapped titles joined back into
	/// one line.
	/// </summary>
	static string[] Titles => Host.Objects().Where(g => g.name == "GameTitle" && Host.Cameras().Any(c => Host.Sees(c, g)))
		.Select(g => g.GetComponent<TextMesh>().text.Replace(" \n", " ")).ToArray(); // titles wrap to the slot

	[Fact]
	public void MoreButtonCyclesItsImagesAndOpensTheMorePopupWhoseGamesOpenTheirUrl()
	{
		Home();
		var mat = UIScript.UIScriptInstance.MoreButton.GetComponent<Renderer>().sharedMaterial;
		var shown = new List<Texture>();
		// Samples the button's texture four times, three seconds apart. The first three differ and
		// the fourth matches the first, which is a cycle of three.
		for (int i = 0; i < 4; i++, Do("wait 3")) shown.Add(mat.mainTexture);
		Assert.Equal(3, shown.Take(3).Distinct().Count());
		Assert.Same(shown[0], shown[3]);
		Do("tap MoreButton", "wait 0.5");
		Assert.True(Seen("MorePop_CloseButton"));
		Assert.False(InputX.enabled);
		Assert.Equal(new[] { "Bike Race", "City Bus Driver", "Fire Truck Rescue" }, Titles.OrderBy(t => t));
		// Each game's button is named with the action prefix, a dollar sign and its URL, so
		// tapping it opens exactly that URL.
		Do("tap MorePop_Action_IconElements$" + Market + "citybus");
		Assert.Equal(Market + "citybus", Host.OpenedUrls.Single());
		Do("tap MorePop_CloseButton");
		Assert.False(Seen("MorePop_CloseButton"));
		Assert.True(InputX.enabled);
	}

	// Done on the garage, shop home and game over opens display type one (the start alert); MoreApp display type two.
	[Fact]
	public void DoneOnGarageShopAndGameOverOpensTheStartAlert()
	{
		Home();
		Do("tap Garage_HomeScreen", "tap btnDone_GarageScreen", "wait 1.6");
		Assert.True(Seen(Alert));
		// Yes opens one URL and closes the alert. No closes it without opening anything, so the
		// list still holds one URL.
		Do("tap PRIDALINStartAlert_Yes_Btn", "wait 1.2");
		Assert.Equal(Market + "policechase", Host.OpenedUrls.Single());
		Assert.False(Seen(Alert));
		Assert.True(InputX.enabled);
		Do("tap btnShop_HomeScreen", "tap btnHome_ShopScreen", "wait 1.6");
		Assert.True(Seen(Alert));
		Do("tap " + Alert, "wait 1.2");
		Assert.False(Seen(Alert));
		Assert.Single(Host.OpenedUrls);
		// The More button on the game-over screen opens the same popup. Done there still ends with
		// the start alert on the home screen.
		Do("tap btnPlay_HomeScreen", "wait 1", "touch 1", "tap Pausebtn", "tap Quitbtn_PauseScreen", "tap MoreApp", "wait 0.5");
		Assert.True(Seen("MorePop_CloseButton"));
		Do("tap MorePop_CloseButton", "tap btnDone_GO_scrn", "wait 1.6");
		Assert.Equal(HomeScreen, UICamera);
		Assert.True(Seen(Alert));
	}

	// Nothing in the game's menus opens these two; PRIDALINPromotion offers them to callers.
	[Fact]
	public void ImagePopupAndListAlertShowWhatTheServiceSentAndClose()
	{
		Home();
		var promo = PRIDALINPromotion.Instance;
		promo.ShowImagePopup();
		Do("wait 0.5");
		Assert.True(Seen("PRIDALINImagePopup_CloseButton"));
		Assert.NotNull(Host.Objects().First(g => g.name == "PRIDALINImagePopup_ImageBG").GetComponent<Renderer>().sharedMaterial.mainTexture);
		Do("tap PRIDALINImagePopup_ImageBG");
		Assert.Equal(Market + "bigtruck", Host.OpenedUrls.Single());
		Assert.False(Seen("PRIDALINImagePopup_CloseButton"));
		promo.ShowImagePopup();
		Do("wait 0.2", "tap PRIDALINImagePopup_CloseButton");
		Assert.False(Seen("PRIDALINImagePopup_CloseButton"));
		Assert.Single(Host.OpenedUrls);
		promo.ShowListAlert();
		Do("wait 0.2");
		Assert.Equal(new[] { "Boat Race", "Train Driver" }, Titles);
		// Both listed games come from entries of ads type 4 that have a loaded logo.
		Assert.Equal(2, promo.ListOfPromotionElements.Count(e => e.AdsType == "4" && e.ImageLogo_Texture != null));
		Do("tap MorePop_Action_IconElements$" + Market + "train");
		Assert.Equal(Market + "train", Host.OpenedUrls.Last());
		Do("tap PRIDALINListAlert_CloseButton");
		Assert.False(Seen("PRIDALINListAlert_CloseButton"));
		Assert.True(InputX.enabled);
	}

	// A body that is not a JSON array (an error page) adds nothing, and the game goes on.
	[Fact]
	public void MalformedCampaignListAddsNothing()
	{
		Home();
		var promo = PRIDALINPromotion.Instance;
		int n = promo.ListOfPromotionElements.Count;
		var processData = typeof(PRIDALINPromotion).GetMethod("ProcessData", BindingFlags.NonPublic | BindingFlags.Instance);
		processData.Invoke(promo, new object[] { "<html>502 Bad Gateway</html>" });
		// The list keeps its earlier length, no exception is logged, and the menus still respond.
		Assert.Equal(n, promo.ListOfPromotionElements.Count);
		Assert.DoesNotContain("Exception", Log);
		Do("tap Garage_HomeScreen");
		Assert.Equal(new Vector3(109, -11, 0), UICamera);
	}

	[Fact]
	public void BackKeyAtHomeOpensTheExitPopupNoClosesYesQuits()
	{
		Home();
		Do("back", "wait 0.2");
		Assert.True(Seen("PRIDALINExit_No_Btn"));
		Assert.False(InputX.enabled);
		Do("tap PRIDALINExit_No_Btn");
		Assert.False(Seen("PRIDALINExit_No_Btn"));
		Assert.True(InputX.enabled);
		// Back on another screen, here the garage, returns home instead of opening the exit popup.
		Do("tap Garage_HomeScreen", "back", "wait 0.2");
		Assert.Equal(HomeScreen, UICamera);
		Assert.False(Seen("PRIDALINExit_No_Btn"));
		Do("back", "wait 0.2", "tap PRIDALINExit_Yes_Btn", "wait 0.4");
		// The quit is requested between 0.4 and 0.6 s after Yes, not at once.
		Assert.False(Host.QuitRequested);
		Do("wait 0.2");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void BackKeyClosesPopupsFirstThenGoesBackPausesAndResumes()
	{
		Home();
		var ui = UIScript.UIScriptInstance;
		Do("tap Garage_HomeScreen", "tap prvCar_GarageScreen", "tap btnPurchageCar5_GarageScreen", "back");
		// Back first closes the no-coin popup and leaves the garage on screen. The same holds for
		// the skip popup over the mission screen.
		Assert.False(ui.buyCarNoCoin.activeSelf);
		Assert.Equal(new Vector3(109, -11, 0), UICamera);
		Do("tap Mission_GarageScreen", "tap btnSkip_MissionScreen", "back");
		Assert.False(ui.MissionSkipScreen.activeSelf);
		Assert.Equal(new Vector3(119, -11, 0), UICamera);
		Do("back");
		Assert.Equal(new Vector3(109, -11, 0), UICamera);
		Do("back", "tap btnPlay_HomeScreen", "wait 1", "back");
		Assert.Equal(new Vector3(100, 0, 0), UICamera); // not started yet: nothing to pause
		Do("touch 1", "back");
		// After the first touch, back pauses the run. Back on the pause screen resumes it, and the
		// resume count finishes within 4.4 s.
		Assert.Equal(new Vector3(109, 0, 0), UICamera);
		Assert.True(UIScript._isPause);
		Do("back", "wait 4.4");
		Assert.Equal(new Vector3(100, 0, 0), UICamera);
		Assert.False(UIScript._isPause);
		Do("tap Pausebtn", "tap Quitbtn_PauseScreen", "back");
		// Back on the game-over screen goes home without opening the exit popup.
		Assert.Equal(HomeScreen, UICamera);
		Assert.False(Seen("PRIDALINExit_No_Btn"));
	}

	// The HUD blocks input while up; its result (success here, failure in ShopAdsTests) goes after 2 s.
	[Fact]
	public void ProcessingHudShowsTheResultForTwoSecondsThenGivesInputBack()
	{
		Home();
		PRIDALINStore.answersPaid = true;
		Do("tap btnShop_HomeScreen", "tap btnRestore_ShopScreen");
		var hud = AISHUD.Instance;
		Assert.True(Seen("ProcessingSymbol"));
		Assert.False(Seen("StatusSymbol"));
		Assert.Equal("Processing", hud.MessageOfHud.text);
		// Neither the home button nor the back key acts while the HUD is up, so the camera stays
		// on the shop screen.
		Do("tap btnHome_ShopScreen", "back", "wait 0.9");
		Assert.Equal(new Vector3(100, -22, 0), UICamera);
		Assert.True(Seen("StatusSymbol"));
		Assert.False(Seen("ProcessingSymbol"));
		Assert.Equal("Success", hud.MessageOfHud.text);
		// The second HUD texture is the status symbol shown for success.
		Assert.Same(hud.TextureOfHUD[1], hud.StatusSymbol.GetComponent<Renderer>().sharedMaterial.mainTexture);
		Do("wait 1.9");
		Assert.True(Seen("StatusSymbol"));
		Assert.False(InputX.enabled);
		Do("wait 0.15");
		// The result is still up 1.9 s after it was first seen and gone 0.15 s later, and input
		// returns at the same time.
		Assert.False(Seen("StatusSymbol") || Seen("MessageOfHud"));
		Assert.True(InputX.enabled);
		Do("tap btnHome_ShopScreen");
		Assert.Equal(HomeScreen, UICamera);
	}
}
