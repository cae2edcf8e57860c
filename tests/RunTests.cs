using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Runs: Play and the first touch; pooled things are put ahead of the car as the game's spawners put them.</summary>
public abstract class PlayTest : GameTest
{
	protected static CarMove Rig => CarMove.CarMoveInstance;
	protected static Transform Player => CarMove.CarMoveInstance.car;
	protected static CreateList Pools => CreateList.Instance;
	protected static UIScript UI => UIScript.UIScriptInstance;
	protected static float Bar => UI.PlayerHealth.transform.localScale.x;

	protected void Play(float touch = 0.1f) { Home(); Do("tap btnPlay_HomeScreen", "wait 0.5", "touch " + touch); }

	/// <summary>Moves the first object with that tag from the free list (to the used list) and puts it dz ahead in the car's lane.</summary>
	protected static GameObject Ahead(List<GameObject> free, List<GameObject> used, string tag, float dz, float y = -21)
	{
		var go = free.First(g => g.CompareTag(tag));
		free.Remove(go);
		used?.Add(go);
		go.transform.position = new Vector3(Player.position.x, y, Player.position.z + dz);
		go.SetActive(true);
		return go;
	}

	/// <summary>An enemy car 25 ahead once the bullets have cleared the lane up to 45 ahead.</summary>
	protected GameObject EnemyAhead(string tag)
	{
		HoldUntil(() => !Pools.UseEnemyCarList.Any(e => e.transform.position.x == Player.position.x && Math.Abs(e.transform.position.z - Player.position.z - 20) < 25), 5);
		return Ahead(Pools.EnemyCarList, Pools.UseEnemyCarList, tag, 25, -22.1f);
	}

	/// <summary>A road break right ahead: all armour goes, the save-me screen opens.</summary>
	protected void Crash() { Ahead(Pools.RoadBreakList, Pools.UseObstacleList, "Obstacle", 8, -22); Do("wait 0.6"); }

	/// <summary>Holds the screen (firing) in 0.1 s steps until done or max seconds.</summary>
	protected void HoldUntil(Func<bool> done, float max) { for (float t = 0; t < max && !done(); t += 0.1f) Do("touch 0.1"); }

	/// <summary>The distinct texts a label shows over the next seconds.</summary>
	protected List<string> Watch(TextMesh t, float seconds)
	{
		var seen = new List<string>();
		for (float s = 0; s < seconds; s += 0.1f)
		{
			Do("wait 0.1");
			if (t.gameObject.activeInHierarchy && (seen.Count == 0 || seen.Last() != t.text)) seen.Add(t.text);
		}
		return seen;
	}
}

public class RunTests : PlayTest
{
	[Fact]
	public void PlayThenFirstTouchStartsTheRun()
	{
		Home();
		Do("tap btnPlay_HomeScreen", "wait 0.5");
		Assert.Equal(new Vector3(100, 0, 0), UICamera);
		var hand = Rig.HandIndication.transform.position;
		Do("wait 0.5");
		Assert.NotEqual(hand, Rig.HandIndication.transform.position);
		Assert.False(Rig.PauseButton.activeSelf);

		Do("touch 0.5");
		Assert.Equal(5, Pools.UseEnemyCarList.Count(e => e.activeSelf && Pools.rndArr.Contains(e.transform.position.x) && e.transform.position.z > Player.position.z));
		Assert.True(Rig.PauseButton.activeSelf);
		Assert.False(Rig.TapToStart.gameObject.activeSelf || Rig.HandIndication.activeSelf);
		Assert.NotEmpty(Pools.UseBulletParticleList);
		Do("wait 0.3");
		Assert.Equal(3.5f, MissionManager.Instance.MissionBoard.transform.position.y, 2);
		int dist = Car.DistanceTravel;
		Do("wait 2.5");
		Assert.Equal(6f, MissionManager.Instance.MissionBoard.transform.position.y, 2);
		Assert.True(Car.DistanceTravel > dist + 20);
		Assert.Equal(Car.DistanceTravel + UI.enemyScore, int.Parse(Car.CarInstance.scoreDisplay.text));

		Do("touch 0.5 40");
		Assert.Equal(6.5f, Player.position.x);
		Do("touch 0.5 -40");
		Assert.Equal(-6.5f, Player.position.x);

		// Past z 500 the next once-a-second check steps the speed up by 2.5.
		Assert.Equal(22f, CarMove.carSpeed);
		Rig.transform.position = new Vector3(0, 0, 495);
		Do("wait 1.1");
		Assert.Equal(24.5f, CarMove.carSpeed);

		// A frame that jumps past 1000 m still shows the distance marker.
		Rig.transform.position += new Vector3(0, 0, 2010);
		Do("wait 0.1");
		Assert.True(Car.DistanceTravel > 1000);
		Assert.True(Car.CarInstance.DistaceDisplay.gameObject.activeSelf);
	}

	[Fact]
	public void BulletsDestroyEnemyCarsForTheirScoreAndDropAPickup()
	{
		Play();
		// Hits to destroy and score per type: enemyCar1 6 hits, +20; enemyCar3 4, +15; enemyCar6 3, +10.
		foreach (var (tag, score) in new[] { ("enemyCar1", 20), ("enemyCar3", 15), ("enemyCar6", 10) })
		{
			var bar = EnemyAhead(tag).GetComponent<EnemyCar>().eCarHealth.transform;
			float full = bar.localScale.x, least = full;
			int enemy = UI.enemyScore, used = Pools.UseEnemyCarList.Count;
			for (int i = 0; i < 40 && UI.enemyScore == enemy; i++)
			{
				Do("touch 0.1");
				if (bar.gameObject.activeInHierarchy) least = Math.Min(least, bar.localScale.x);
			}
			Assert.True(least < full);
			Assert.Equal(score, UI.enemyScore - enemy);
			Assert.Equal("+" + score, Pools.UseeCarScoreList.Last().text);
			Assert.Contains(Pools.UseCoinList, c => c.activeSelf && c.transform.position == new Vector3(EnemyCar.dieCar.x, -21, EnemyCar.dieCar.z));
			// A new car 70 ahead in the lane.
			Assert.Equal(used, Pools.UseEnemyCarList.Count);
			Assert.Contains(Pools.UseEnemyCarList, e => e.activeSelf && e.transform.position.x == Player.position.x && Math.Abs(e.transform.position.z - Player.position.z - 70) < 2);
			Assert.Equal(10, PlayerHealthManager.health);
		}

		// Double score: X2 shown, twice the score.
		Ahead(Pools.CoinList, Pools.UseCoinList, "DoubleScore", 8);
		Do("wait 0.5");
		Assert.True(Car.CarInstance.X2Texture.activeSelf);
		EnemyAhead("enemyCar7");
		int before = UI.enemyScore;
		HoldUntil(() => UI.enemyScore != before, 3);
		Assert.Equal(20, UI.enemyScore - before);
		Assert.Equal("X2\n+20", Pools.UseeCarScoreList.Last().text);
		Assert.DoesNotContain("Exception", Log);
	}

	[Fact]
	public void CoinsCountOneAndTenAndPowerUpsWork()
	{
		Play();
		int coins = UI.totalCoin;
		Ahead(Pools.CoinList, Pools.UseCoinList, "Coin", 8);
		Do("wait 0.5");
		Assert.Equal(1, Car.CarInstance.coinCollected);
		Assert.Equal("1", Car.CarInstance.coin.text);
		var x10 = Pools.CoinX10List[0];
		x10.transform.position = Player.position + new Vector3(0, 1, 8);
		x10.SetActive(true);
		Do("wait 0.5");
		Assert.False(x10.activeSelf);
		Assert.Equal(11, Car.CarInstance.coinCollected);
		Assert.Equal(coins + 11, UI.totalCoin);

		// Magnet: a coin two lanes over is pulled in.
		Ahead(Pools.CoinList, Pools.UseCoinList, "Magnet", 8);
		Do("wait 0.5");
		Assert.True(Car._isMangnetActivate);
		Ahead(Pools.CoinList, Pools.UseCoinList, "Coin", 12).transform.position += new Vector3(6.5f, 0, 0);
		Do("wait 1");
		Assert.Equal(12, Car.CarInstance.coinCollected);

		// Double shoot: bullets leave from both side muzzles.
		Ahead(Pools.CoinList, Pools.UseCoinList, "DoubleShoot", 8);
		Do("wait 0.5", "touch 0.2");
		Assert.Contains(Pools.UseBulletParticleList, b => b.transform.position.x < Player.position.x);
		Assert.Contains(Pools.UseBulletParticleList, b => b.transform.position.x > Player.position.x);

		// Boost: +20 speed for 5 s.
		Ahead(Pools.CoinList, Pools.UseCoinList, "Boost", 8);
		Do("wait 0.4");
		Assert.Equal(42f, CarMove.carSpeed);
		// A car falling behind under boost goes back to the pool once, with one car in its place.
		int used = Pools.UseEnemyCarList.Count;
		Ahead(Pools.EnemyCarList, Pools.UseEnemyCarList, "enemyCar1", -12, -22.1f);
		Do("wait 0.2");
		Assert.Equal(used + 1, Pools.UseEnemyCarList.Count);
		Assert.Equal(Pools.EnemyCarList.Count, Pools.EnemyCarList.Distinct().Count());
		Do("wait 5.3");
		Assert.Equal(22f, CarMove.carSpeed);
	}

	[Fact]
	public void APowerUpPickedUpAgainLastsFiveSecondsFromTheSecondPickup()
	{
		Play();
		string[] tags = { "Magnet", "DoubleShoot", "DoubleScore" };
		Func<bool> on = () => Car._isMangnetActivate && Car._isDoubleShootActivate && Car._isDoubleScoreActivate;
		foreach (var tag in tags) Ahead(Pools.CoinList, Pools.UseCoinList, tag, 8);
		Do("wait 2");
		Assert.True(on());
		foreach (var tag in tags) Ahead(Pools.CoinList, Pools.UseCoinList, tag, 8);
		Do("wait 3.5");
		Assert.True(on());
		Do("wait 2.5");
		Assert.False(Car._isMangnetActivate || Car._isDoubleShootActivate || Car._isDoubleScoreActivate);
	}

	[Fact]
	public void TankFiresAfterZ4000AndFallsAfter51HitsForFiveHundredAndTwoCoinX10()
	{
		Play();
		Rig.transform.position = new Vector3(0, 0, 3990);
		var tank = Rig.tank.GetComponent<TankManage>();
		HoldUntil(() => PlayerHealthManager.health < 10, 12);
		Assert.True(tank.gameObject.activeSelf && EnemyCar._isTankActivate);
		Assert.Equal(5, PlayerHealthManager.health);
		Assert.Equal(1f, Bar, 3);
		// Every tank bullet not in flight is back in the pool.
		Assert.Equal(20, Pools.TankBulletList.Count + Host.Objects().Count(g => g.CompareTag("TankBullet")));

		// Steering at the tank, reviving when it wins (twice with this seed), until it falls.
		int enemy = UI.enemyScore, cars = Pools.UseEnemyCarList.Count;
		for (int i = 0; i < 600 && tank.gameObject.activeSelf; i++)
		{
			if (UICamera == new Vector3(90, 0, 0)) Do("tap Playbtn_SaveMeScreen");
			Do("touch 0.1 " + (int)((tank.transform.position.x - Player.position.x) / 0.3f));
		}
		Assert.False(tank.gameObject.activeSelf);
		Assert.False(EnemyCar._isTankActivate);
		Assert.True(UI.enemyScore - enemy >= 500);
		Assert.True(tank.TankScoretxt.gameObject.activeSelf);
		Assert.True(Pools.CoinX10List.Take(2).All(c => c.activeSelf && c.transform.position.x == tank.transform.position.x));
		Assert.Equal(cars + 5, Pools.UseEnemyCarList.Count);
		Assert.DoesNotContain("Exception", Log);
	}
}
