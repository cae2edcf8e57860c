/*
 * Drives the game through scripted taps and waits to check how buying ad removal in the shop, or
 * failing to, changes which interstitials appear and what the shop and home screens show. Each
 * test starts from Home(). PlayAndPause counts interstitials as the change in the ad manager's
 * counter across a run up to its pause screen, so the count does not depend on ads shown earlier.
 */
using System.Reflection;
using UnityEngine;
using PRIDALIN;
using PRIDALIN.Ads;
using Xunit;

public class ShopAdsTests : GameTest
{
	const string AdsID = "com.eltetix.kidshighwaycarracing.ads";
	static PRIDALINAdmanager Ads => PRIDALINAdmanager.Instance;

	// From home into a run and its pause screen; returns the interstitials shown on the way.
	int PlayAndPause()
	{
		// The counter keeps growing across the whole test, so only the difference from this
		// snapshot is returned.
		int shown = Ads.InterstitialsShown;
		Do("tap btnPlay_HomeScreen", "wait 1", "touch 1", "tap Pausebtn");
		// This camera position confirms the pause screen was reached before the count is taken.
		Assert.Equal(new Vector3(109, 0, 0), UICamera);
		return Ads.InterstitialsShown - shown;
	}

	[Fact]
	public void StoreAnswersNotPaidSoTheFailureHudShowsAndAdsStay()
	{
		Home();
		Do("tap btnShop_HomeScreen", "tap btnPurchase_ShopScreen");
		Assert.True(Seen("ProcessingSymbol"));
		// Input stays off while the purchase is processing, and comes back only after the failure
		// HUD has shown and then hidden, which the 1 and 2.1 second waits cover.
		Assert.False(InputX.enabled);
		Do("wait 1");
		Assert.True(Seen("StatusSymbol"));
		Assert.Equal("Failed", AISHUD.Instance.MessageOfHud.text);
		Do("wait 2.1");
		Assert.False(Seen("StatusSymbol") || Seen("MessageOfHud"));
		Assert.True(InputX.enabled);
		var ais = UIScript.UIScriptInstance.pridalinUiScript;
		Assert.False(PRIDALINInAppManager.Instance.IsBought(AdsID));
		// Full alpha means the offer still looks available, whereas the paid test expects 0.3.
		Assert.Equal(1f, ais.PurchaseText.GetComponent<Renderer>().material.color.a);
		Assert.True(Seen("PriceTextmesh"));
		Do("tap btnHome_ShopScreen", "wait 1.6");
		// Without ad removal, going home shows the start alert, and after declining it a run still
		// shows one interstitial at pause.
		Assert.True(Seen("PRIDALINStartAlert_No_Btn"));
		Do("tap PRIDALINStartAlert_No_Btn", "wait 1.2");
		Assert.Equal(1, PlayAndPause());
	}

	[Fact]
	public void PaidStoreRemovesAdsAndThePromotionOnTheWayHome()
	{
		Home();
		PRIDALINStore.answersPaid = true; // only a test makes the store answer paid
		// The 3.2 second wait lets the processing and status HUD finish before the shop state is
		// checked.
		Do("tap btnShop_HomeScreen", "tap btnPurchase_ShopScreen", "wait 3.2");
		var ais = UIScript.UIScriptInstance.pridalinUiScript;
		Assert.True(PRIDALINInAppManager.Instance.IsBought(AdsID));
		Assert.True(Ads.IsAdRemoved);
		Assert.Equal(0.3f, ais.PurchaseText.GetComponent<Renderer>().material.color.a);
		Assert.True(Seen("PurchsedTextmesh"));
		Assert.False(Seen("PriceTextmesh"));
		Assert.False(ais.RemoveAdsBtn.GetComponent<Collider>().enabled);
		Do("tap btnHome_ShopScreen", "wait 1.6");
		Assert.Equal(new Vector3(100, -11, 0), UICamera);
		Assert.False(Seen("PRIDALINStartAlert_No_Btn"));
		Assert.Equal(0, PlayAndPause());
		Do("tap Quitbtn_PauseScreen", "tap btnDone_GO_scrn", "wait 1.6");
		Assert.False(Seen("PRIDALINStartAlert_No_Btn"));
		// Start() relaunches the game, so the checks after it show that the purchase and the
		// missing interstitials persist.
		Start();
		Home();
		Assert.True(PRIDALINInAppManager.Instance.IsBought(AdsID));
		Assert.Equal(0, PlayAndPause());
	}

	[Fact]
	public void InterstitialOnPauseAndOnGameOver()
	{
		Home();
		Assert.Equal(1, PlayAndPause());
		int shown = Ads.InterstitialsShown;
		Do("tap Quitbtn_PauseScreen");
		// Quitting from pause moves the camera to this game-over position and shows one more
		// interstitial.
		Assert.Equal(new Vector3(90, -11, 0), UICamera);
		Assert.Equal(shown + 1, Ads.InterstitialsShown);
	}

	// The sample is a scene part of its own: its documented calls show ads until removed.
	[Fact]
	public void AdmobSampleCallsShowAdsUntilRemoved()
	{
		Home();
		AdmobTestDemoWhateveryouwantosay demo = null;
		Host.Build(() => demo = new GameObject("AdmobDemo").AddComponent<AdmobTestDemoWhateveryouwantosay>());
		int shown = Ads.InterstitialsShown;
		// SyntaxDemos is private, so it is called by reflection, and it must show three
		// interstitials and leave ads removed.
		typeof(AdmobTestDemoWhateveryouwantosay).GetMethod("SyntaxDemos", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(demo, null);
		Assert.Equal(shown + 3, Ads.InterstitialsShown);
		Assert.True(Ads.IsAdRemoved);
		Assert.Equal(0, PlayAndPause());
	}
}
