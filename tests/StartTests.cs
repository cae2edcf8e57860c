/*
 * Checks start-up: the loading text, the home screen with its coin totals and scheduled
 * notification, and the more button, whose images come from the promotion service and are cached
 * as PNG files under Data. The tests cover a first download, a relaunch served from that cache,
 * and a launch with the server stopped.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using PRIDALIN;
using PRIDALIN.Ads;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void StartShowsLoadingThenHomeWithCoinsAndMoreButton()
	{
		// Half a second in, the promotion loader still shows its loading text.
		Do("wait 0.5");
		Assert.Equal("Loading...", Find<PRIDALIN.Promotion.PRIDALINPromotion>().loadingText.text);
		Home();
		Assert.Equal(new Vector3(100, -11, 0), UICamera);
		var ui = UIScript.UIScriptInstance;
		Assert.Equal("1500", ui.txtTotalCoinHomescreen.text);
		Assert.Equal("1500", ui.txtTotalCoinGOscrn.text);
		Assert.Contains("notification scheduled: Kids Highway Car Racing", Do("look"));
		Assert.True(Seen("MoreButton"));
		// At least one PNG under Data shows the images were fetched and cached.
		Assert.NotEmpty(Directory.GetFiles(Data, "*.png"));
	}

	[Fact]
	public void SecondStartShowsTheMoreButtonFromTheImageCache()
	{
		Home();
		// The cached more-button images replaced by 16x16 ones: a download would bring back the 8x8 stand-in image.
		var cached = Enumerable.Range(1, 3).Select(i => PRIDALIN.Promotion.PRIDALINPromotionElement.GetFileName("http://promotion.service.stand-in/images/more_" + i + ".png")).ToList();
		byte[] png = new Texture2D(16, 16).EncodeToPNG();
		foreach (var file in cached) File.WriteAllBytes(file, png);
		Start();
		Home();
		Assert.True(Seen("MoreButton"));
		// Checking three times, three seconds apart, catches a later swap to a downloaded image.
		for (int i = 0; i < 3; i++, Do("wait 3"))
			Assert.Equal(16, UIScript.UIScriptInstance.MoreButton.GetComponent<Renderer>().sharedMaterial.mainTexture.width);
		// Unchanged bytes show the relaunch never wrote over the cached files.
		Assert.All(cached, file => Assert.Equal(png, File.ReadAllBytes(file)));
	}

	[Fact]
	public void WithTheServiceDownTheGameStillOpensHome()
	{
		// The finally block restarts the server, so later tests find the service running.
		StopServer();
		try
		{
			Start();
			Home();
			Assert.Equal(new Vector3(100, -11, 0), UICamera);
			Assert.Equal("1500", UIScript.UIScriptInstance.txtTotalCoinHomescreen.text);
			Assert.False(Seen("MoreButton"));
			Assert.Empty(Directory.GetFiles(Data, "*.png"));
			Do("tap btnPlay_HomeScreen", "wait 0.5", "touch 1");
			// A positive distance shows a run starts and moves even without the service.
			Assert.True(Car.DistanceTravel > 0);
			Assert.DoesNotContain("Exception", Log);
		}
		finally
		{
			StartServer();
		}
	}
}
