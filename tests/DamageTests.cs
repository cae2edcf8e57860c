/*
 * Checks how damage, pickups and the save-me screen change health, the health bar, the UI camera's
 * position and the coin balance. Each test starts a run through the test base, places an object
 * ahead of the car or crashes it, waits, and then reads the game's static state: the health
 * manager, the object pools and the UI script. The save-me tests follow one crash from the price
 * on the button to either a resumed run or the game-over screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DamageTests : PlayTest
{
	static readonly Vector3 SaveMe = new Vector3(90, 0, 0), GameOver = new Vector3(90, -11, 0);

	/// <summary>
	/// Places one enemy car ahead of the player, then waits half a second so the hit has landed
	/// before the caller asserts.
	/// </summary>
	void EnemyHit() { Ahead(Pools.EnemyCarList, Pools.UseEnemyCarList, "enemyCar1", 8, -22.1f); Do("wait 0.5"); }

	[Fact]
	public void EnemyCarsTakeTwoThenCrashCountsDownToGameOver()
	{
		Play();
		EnemyHit();
		// Health starts at 10, each car takes 2, and the bar reads health × 0.2. One hit gives 8
		// and 1.6, four hits give 2 (enough to show low armour), and the crash takes the last 2.
		Assert.Equal(8, PlayerHealthManager.health);
		Assert.Equal(1.6f, Bar, 3);
		Assert.False(PlayerHealthManager.pHealthInstance.LowArmor.gameObject.activeSelf);
		EnemyHit();
		EnemyHit();
		EnemyHit();
		Assert.Equal(2, PlayerHealthManager.health);
		Assert.True(PlayerHealthManager.pHealthInstance.LowArmor.gameObject.activeSelf);

		Crash();
		Assert.Equal(0, PlayerHealthManager.health);
		Assert.Equal(0, Bar);
		Assert.Equal(SaveMe, UICamera);
		Assert.Equal("3", UI.txtCountSavemeScreen.text);
		Assert.Equal(new[] { "3", "2", "1", "0" }, Watch(UI.txtCountSavemeScreen, 3));
		Assert.False(Player.gameObject.activeSelf);
		Assert.Equal(GameOver, UICamera);
	}

	[Fact]
	public void SettingAddsTwoAndBoostProtectsFromCarsAndRoadBreaks()
	{
		Play();
		EnemyHit();
		Ahead(Pools.CoinList, Pools.UseCoinList, "Setting", 8);
		Do("wait 0.5");
		Assert.Equal(10, PlayerHealthManager.health);
		Assert.Equal(2f, Bar, 3);
		Ahead(Pools.CoinList, Pools.UseCoinList, "Boost", 8);
		Do("wait 0.5");
		Assert.True(Car._isBoostActivate);
		EnemyHit();
		Crash();
		Assert.Equal(10, PlayerHealthManager.health);
		Assert.Equal(new Vector3(100, 0, 0), UICamera);
	}

	[Fact]
	public void RocketsComeDownTheLanesAfterTheirIndicators()
	{
		// Mission 4 (avoid missiles) is the current one, as after three completed missions.
		foreach (var (key, value) in new[] { ("Mission1_CollectCoins", 20), ("Mission4_AvoidRocket", 10), ("CurrentMission", 4), ("PrevMission", 4), ("CurrentMissionCompleted", 0) })
			PlayerPrefs.SetInt("playerprefs_" + key, value);
		Start();
		Play();
		Assert.Equal(4, MissionManager.Instance.currMission);
		// Road breaks (every 15 s from 20 s) and volleys (every 17 s from 22 s) start in the car's lane (the nearest
		// one) and go right; a single rocket comes at the car's x.
		HoldUntil(() => Pools.UseObstacleList.Count > 0, 21);
		// Volleys start at 22 s, so this obstacle is the 20 s road break. The two touches leave
		// the car at x -6.5, and every rocket then sits at x -3.3 or more, to its right, and over
		// 60 ahead.
		Do("touch 0.05 -20");
		HoldUntil(() => Pools.RocketIndList.Count < 5, 3);
		Do("touch 0.05 -40", "wait 0.4");
		Assert.Equal(-6.5f, Player.position.x);
		var marked = Pools.UseRocketList.Select(r => r.transform.position.x).ToList();
		Assert.NotEmpty(marked);
		// Each rocket in flight takes one of five pooled indicators. With three rockets out, 5 - 3
		// = 2 stay pooled, and all five are back once the rockets have passed.
		Assert.Equal(5 - marked.Count, Pools.RocketIndList.Count);
		Assert.All(Pools.UseRocketList, r => Assert.True(r.activeSelf && r.transform.position.x >= -3.3f && r.transform.position.z > Player.position.z + 60));
		HoldUntil(() => Pools.UseRocketList.Count == 0, 6);
		Assert.Equal(marked.Count, MissionManager.Instance.totalAvoidRocket);
		Assert.Equal(5, Pools.RocketIndList.Count);
		Assert.True(PlayerHealthManager.health > 0);

		// The next volley (39 s) comes down the car's lane: all armour gone.
		HoldUntil(() => Pools.UseObstacleList.Count == 0, 3);
		// The obstacle awaited after this touch is the 35 s road break (20 + 15), four seconds
		// before the 39 s volley (22 + 17).
		Do("touch 0.1 40");
		HoldUntil(() => Pools.UseObstacleList.Count > 0, 12);
		Do("touch 0.05 -20");
		HoldUntil(() => PlayerHealthManager.health <= 0, 10);
		Assert.Equal(0, PlayerHealthManager.health);
		Assert.Equal(SaveMe, UICamera);
		Assert.DoesNotContain("Exception", Log);
	}

	[Fact]
	public void SaveMeClearsTheRoadAndTheRunGoesOnAfterThreeTwoOne()
	{
		Play(1);
		int fires = Pools.ObstacleFireParticleList.Count;
		Crash();
		Assert.Equal("100", UI.btnPlaySaveMetxt.text);
		// Two road breaks still ahead: both blow up together.
		Ahead(Pools.RoadBreakList, Pools.UseObstacleList, "Obstacle", 60, -22);
		Ahead(Pools.RoadBreakList, Pools.UseObstacleList, "Obstacle", 80, -22);
		Do("tap Playbtn_SaveMeScreen");
		Assert.Equal("1400", UI.txtTotalCoinHomescreen.text);
		Assert.Equal(1400, PlayerPrefs.GetInt("playerprefs_Coin"));
		Do("wait 1");
		Assert.Equal(new Vector3(100, 0, 0), UICamera);
		Assert.Equal(10, PlayerHealthManager.health);
		Assert.Equal(2f, Bar);
		Assert.Empty(Pools.UseObstacleList);
		Assert.Equal(5, Pools.UseEnemyCarList.Count);
		Assert.True(Player.gameObject.activeSelf);
		float z = Player.position.z;
		Assert.Equal(new[] { "3", "2", "1", "GO" }, Watch(UI.CounDowntxt, 4));
		Assert.Equal(z, Player.position.z);
		Do("wait 0.5");
		Assert.True(Player.position.z > z);
		// Distinct entries are compared with the count taken before the crash. This means the two
		// explosions added no new fire-particle object to the pool.
		Assert.Equal(fires, Pools.ObstacleFireParticleList.Distinct().Count());
	}

	[Fact]
	public void SaveMeCosts100Then300Then500AndNoCoinPopupHoldsTheCount()
	{
		PlayerPrefs.SetInt("playerprefs_Coin", 450);
		Start();
		Play(1);
		// The price rises with each save in a run: 450 - 100 = 350, 350 - 300 = 50, and 50 cannot
		// pay the third price of 500.
		foreach (var (price, left) in new[] { ("100", 350), ("300", 50) })
		{
			Crash();
			Assert.Equal(price, UI.btnPlaySaveMetxt.text);
			Do("tap Playbtn_SaveMeScreen", "wait 6");
			Assert.Equal(left, UI.totalCoin);
		}
		Crash();
		Assert.Equal("500", UI.btnPlaySaveMetxt.text);
		Do("wait 1.2", "tap Playbtn_SaveMeScreen");
		Assert.True(UI.SaveMeNoCoinScreen.activeSelf);
		// The count holds at 2 while the no-coin popup is up, and runs on to 0 and game over only
		// after it closes, leaving the 50 coins untouched.
		Assert.Equal(new[] { "2" }, Watch(UI.txtCountSavemeScreen, 3));
		Assert.Equal(SaveMe, UICamera);
		Do("tap btnClose_NocoinScreenSaveMe");
		Assert.False(UI.SaveMeNoCoinScreen.activeSelf);
		Assert.Equal(new[] { "2", "1", "0" }, Watch(UI.txtCountSavemeScreen, 2.2f));
		Assert.Equal(GameOver, UICamera);
		Assert.Equal(50, PlayerPrefs.GetInt("playerprefs_Coin"));
	}
}
