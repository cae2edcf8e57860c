/*
 * Covers the mission chain and the garage: completing or skipping a mission, buying cars, and what
 * PlayerPrefs keeps across a fresh start. Tests set PlayerPrefs and call Start() so the game
 * reloads them, then act through taps and touches. The theory reaches MissionManager's counter and
 * target fields by name through reflection. Every coin check counts from a starting balance of
 * 1500.
 */
using UnityEngine;
using Xunit;

public class MissionGarageTests : PlayTest
{
	static readonly Vector3 HomeScreen = new Vector3(100, -11, 0), GarageScreen = new Vector3(109, -11, 0);

	[Fact]
	public void RunReachingTheMissionPaysAndMovesOnKeptAcrossStarts()
	{
		Home();
		var mm = MissionManager.Instance;
		Assert.Equal(new[] { "COLLECT", "20" }, new[] { mm.txtMission1_Popup.text, mm.txtMission2_PauseScreen.text });
		PlayerPrefs.SetInt("playerprefs_Mission1_CollectCoins", 2); // a target a short run reaches
		Start();
		Home();
		bool boardSeen = false;
		Do("tap btnPlay_HomeScreen", "wait 1");
		// Sixteen one-second touches, recording after each whether the mission-over board has been
		// seen.
		for (int i = 0; i < 16; i++)
		{
			Do("touch 1");
			boardSeen |= Seen("MissionOverBoard_Text");
		}
		mm = MissionManager.Instance;
		Assert.True(boardSeen);
		Assert.Equal(2, mm.currMission);
		Assert.Equal("Destroy", mm.txtMission1_Popup.text);
		var car = Car.CarInstance;
		// The collected count includes the 100 paid for the mission, hence at least 102 for a
		// target of 2.
		Assert.InRange(car.coinCollected, 102, 130);
		Assert.Equal(1500 + car.coinCollected, UIScript.UIScriptInstance.totalCoin);
		Do("tap Pausebtn", "tap Quitbtn_PauseScreen");
		Start();
		Home();
		Assert.Equal(new[] { "Destroy", "20" }, new[] { MissionManager.Instance.MissionText1.text, MissionManager.Instance.MissionText2.text });
		// The completed target of 2 has doubled to 4, and both it and the coins survive the fresh
		// start.
		Assert.Equal(4, PlayerPrefs.GetInt("playerprefs_Mission1_CollectCoins"));
		Assert.Equal(1500 + car.coinCollected, PlayerPrefs.GetInt("playerprefs_Coin"));
	}

	// Completion needs the counter to equal the target; targets double (distance: +1000); after 11 comes 1.
	[Theory]
	[InlineData(1, "totalCollectedCoins", "Mission1_collectCoins", 20, 40, 2)]
	[InlineData(5, "totalDistTravel", "Mission5_DistTravel", 2000, 3000, 6)]
	[InlineData(11, "totalDestroyEcarwithBoost", "Mission11_DestroyEcarWithBoost", 10, 20, 1)]
	public void MissionCompletesOnlyAtItsExactTarget(int mission, string counter, string target, int was, int next, int nextMission)
	{
		Home();
		PlayerPrefs.SetInt("playerprefs_CurrentMission", mission);
		PlayerPrefs.SetInt("playerprefs_PrevMission", mission);
		Start();
		Home();
		var mm = MissionManager.Instance;
		var count = typeof(MissionManager).GetField(counter);
		Assert.Equal(was, typeof(MissionManager).GetField(target).GetValue(mm));
		// A count one past the target, such as 21 coins for a target of 20, completes nothing, and
		// the mission stays.
		count.SetValue(mm, was + 1);
		mm.CheckMissionCompleteORNot();
		Do("wait 7");
		Assert.Equal(mission, mm.currMission);
		count.SetValue(mm, was);
		mm.CheckMissionCompleteORNot();
		Do("wait 7");
		// At exactly the target the next mission starts and the target grows: 20 to 40, 2000 to
		// 3000, or 10 to 20. The 100 coins paid take 1500 to 1600.
		Assert.Equal(nextMission, mm.currMission);
		Assert.Equal(next, typeof(MissionManager).GetField(target).GetValue(mm));
		Assert.Equal(1600, UIScript.UIScriptInstance.totalCoin);
	}

	[Fact]
	public void SkipCosts500CoinsElseTheNoCoinPopup()
	{
		PlayerPrefs.SetInt("playerprefs_Coin", 600);
		Home();
		var ui = UIScript.UIScriptInstance;
		// The skip costs 500: 600 - 500 = 100, and mission 2 follows.
		Do("tap Garage_HomeScreen", "tap Mission_GarageScreen", "tap btnSkip_MissionScreen");
		Assert.True(Seen("btnSkip_SkipScreen"));
		Do("tap btnSkip_SkipScreen");
		Assert.False(ui.MissionSkipScreen.activeSelf);
		Assert.Equal("100", ui.txtTotalCoinHomescreen.text);
		Assert.Equal(100, PlayerPrefs.GetInt("playerprefs_Coin"));
		Assert.Equal("Destroy", MissionManager.Instance.MissionText1.text);
		// A second skip with only 100 coins opens the no-coin popup and changes neither the
		// mission nor the balance. Closing the popup returns to the skip screen.
		Do("tap btnSkip_MissionScreen", "tap btnSkip_SkipScreen");
		Assert.True(Seen("btnClose_NocoinScreen"));
		Assert.Equal(2, MissionManager.Instance.currMission);
		Assert.Equal(100, ui.totalCoin);
		Do("tap btnClose_NocoinScreen");
		Assert.False(ui.NoCoinScreen.activeSelf);
		Assert.True(ui.MissionSkipScreen.activeSelf);
	}

	[Fact]
	public void BuyingTheNextCarMakesItThePlayersCar()
	{
		Home();
		Do("tap Garage_HomeScreen", "tap NextCar_GarageScreen");
		var gm = GarageManager.Instantce;
		Assert.True(Seen("GarageCar2") && Seen("CarLock"));
		Assert.Equal("1000", gm.BuyButtonText.text);
		// Car 2 costs 1000 of the 1500, leaving 500. The purchase is saved and car 2 becomes the
		// car driven.
		Do("tap btnPurchageCar2_GarageScreen");
		Assert.False(Seen("CarLock"));
		Assert.Equal("500", UIScript.UIScriptInstance.txtTotalCoinGaragescrn.text);
		Assert.Equal(500, PlayerPrefs.GetInt("playerprefs_Coin"));
		Do("tap btnDone_GarageScreen");
		Assert.Equal(HomeScreen, UICamera);
		Assert.True(Seen("HomeCar2"));
		Assert.False(Seen("HomeCar1"));
		Assert.Same(CarMove.CarMoveInstance.CarArr[1], CarMove.CarMoveInstance.car);
		Start();
		Home();
		Do("tap Garage_HomeScreen", "tap NextCar_GarageScreen");
		Assert.True(Seen("GarageCar2"));
		Assert.False(Seen("CarLock"));

		// Car 2 driven, then back to car 1, whose run then pays its coins.
		Do("tap btnDone_GarageScreen");
		Home();
		Do("tap Garage_HomeScreen", "tap prvCar_GarageScreen", "tap btnDone_GarageScreen");
		Play();
		Ahead(Pools.CoinList, Pools.UseCoinList, "Coin", 8);
		Do("wait 0.5", "tap Pausebtn", "tap Quitbtn_PauseScreen");
		Assert.Same(Player.GetComponent<Car>(), Car.CarInstance);
		Assert.Equal("1", UI.CoinCollectedtxt.text);
		// Back in car 1, the one coin picked up is added to the 500 left after buying car 2.
		Assert.Equal(501, PlayerPrefs.GetInt("playerprefs_Coin"));
	}

	[Fact]
	public void GarageShowsEachLockedCarsPriceAndRefusesWithoutCoins()
	{
		Home();
		Do("tap Garage_HomeScreen");
		var gm = GarageManager.Instantce;
		Assert.Equal(GarageScreen, UICamera);
		Assert.False(Seen("CarLock"));
		var prices = new string[4];
		for (int i = 0; i < 4; i++)
		{
			Do("tap NextCar_GarageScreen");
			Assert.True(Seen("GarageCar" + (i + 2)) && Seen("CarLock"));
			prices[i] = gm.BuyButtonText.text;
		}
		// Prices rise along the locked cars 2 to 5, and a fifth tap wraps round to car 1, which
		// shows no lock.
		Assert.Equal(new[] { "1000", "2000", "3500", "5000" }, prices);
		Do("tap NextCar_GarageScreen");
		Assert.True(Seen("GarageCar1"));
		Assert.False(Seen("CarLock"));
		// Going back from car 1 wraps to car 5, whose 5000 exceeds the 1500 held. The no-coin
		// popup shows, and nothing is spent or unlocked.
		Do("tap prvCar_GarageScreen", "tap btnPurchageCar5_GarageScreen");
		Assert.True(Seen("btnClose_NocoinScreenGarage"));
		Assert.Equal(1500, UIScript.UIScriptInstance.totalCoin);
		Do("tap btnClose_NocoinScreenGarage");
		Assert.False(gm.NoCoinScreen.activeSelf);
		Do("tap btnDone_GarageScreen");
		Assert.Equal(HomeScreen, UICamera);
		Assert.True(Seen("HomeCar1"));
		Assert.Same(CarMove.CarMoveInstance.CarArr[0], CarMove.CarMoveInstance.car);
		Assert.Equal(0, PlayerPrefs.GetInt("Car5Lock"));
	}
}
