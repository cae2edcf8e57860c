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
		Do("wait 0.5");
		Assert.Equal("Loading...", Find<PRIDALIN.Promotion.PRIDALINPromotion>().loadingText.text);
		Home();
		Assert.Equal(new Vector3(100, -11, 0), UICamera);
		var ui = UIScript.UIScriptInstance;
		Assert.Equal("1500", ui.txtTotalCoinHomescreen.text);
		Assert.Equal("1500", ui.txtTotalCoinGOscrn.text);
		Assert.Contains("notification scheduled: Kids Highway Car Racing", Do("look"));
		Assert.True(Seen("MoreButton"));
		Assert.NotEmpty(Directory.GetFiles(Data, "*.png"));
	}
}
