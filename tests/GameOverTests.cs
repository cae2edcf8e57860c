/*
 * Drives whole runs to the game-over screen and back. It checks the totals shown, the saved high
 * score and coin balance, pausing and resuming, and the options screen. Runs end by crashing or
 * through RunAndQuit, and each check reads the UI camera's position to tell which screen is up.
 * Several tests call Start() again to show what PlayerPrefs keeps across a fresh start.
 */
using UnityEngine;
using Xunit;

public class GameOverTests : PlayTest
{
	static readonly Vector3 HomeScreen = new Vector3(100, -11, 0), PlayArea = new Vector3(100, 0, 0),
		PauseScreen = new Vector3(109, 0, 0), GameOver = new Vector3(90, -11, 0);

	/// <summary>A run of that many seconds (holding fire), then Quit from the pause screen: the game-over screen.</summary>
	void RunAndQuit(float seconds) => Do("touch " + seconds, "tap Pausebtn", "tap Quitbtn_PauseScreen");

	[Fact]
	public void GameOverShowsTheTotalsAndDoneAndRestartWork()
	{
		Play(2);
		Ahead(Pools.CoinList, Pools.UseCoinList, "Coin", 8);
		Do("touch 1");
		Crash();
		Do("wait 3.2");
		Assert.Equal(GameOver, UICamera);
		// The bonus is 0.5% of distance plus enemy score, truncated. For 40 m and 100 points,
		// (int)(140 × 0.005) = (int)0.7 = 0, so the bonus reaches 1 only once the sum is 200.
		int dist = Car.DistanceTravel, enemy = UI.enemyScore, bonus = (int)((dist + enemy) * 0.005f), total = dist + enemy + bonus;
		Assert.True(dist > 30 && enemy >= 100);
		Assert.Equal(dist + " m", UI.distTraveltxt.text);
		Assert.Equal("" + enemy, UI.EnemyScrtxt.text);
		Assert.Equal("" + Car.CarInstance.coinCollected, UI.CoinCollectedtxt.text);
		Assert.NotEqual("0", UI.CoinCollectedtxt.text);
		Assert.Equal("" + bonus, UI.Bonustxt.text);
		Assert.Equal("" + total, UI.TotalScoretxt.text);
		// This is the first run, so its total becomes the high score and the new-high-score mark
		// shows.
		Assert.Equal("" + total, UI.HighScoretxt.text);
		Assert.True(UI.NewHScoretxt.gameObject.activeSelf);
		Assert.Equal(total, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal(UI.totalCoin, PlayerPrefs.GetInt("playerprefs_Coin"));
		Assert.Equal(1500 + Car.CarInstance.coinCollected, UI.totalCoin);

		Do("tap btnReStart_GO_scrn", "wait 0.3");
		Assert.Equal(PlayArea, UICamera);
		Assert.False(UI.NewHScoretxt.gameObject.activeSelf);
		Assert.Equal("0", Car.CarInstance.scoreDisplay.text);
		// Restart returns to the play area with the score at 0 and the tap-to-start prompt up; the
		// car moves only after a touch.
		Assert.True(Rig.TapToStart.gameObject.activeSelf);
		Do("touch 1");
		Assert.True(Car.DistanceTravel > 5);

		RunAndQuit(1);
		Assert.Equal(GameOver, UICamera);
		Do("tap btnDone_GO_scrn");
		Assert.Equal(HomeScreen, UICamera);
	}

	[Fact]
	public void HighScoreOnlyOnAStrictlyHigherTotalAndKeptAcrossStarts()
	{
		Play();
		RunAndQuit(2);
		string first = UI.TotalScoretxt.text;
		Assert.True(UI.NewHScoretxt.gameObject.activeSelf);

		// The same run on a second start: an equal total is no new high score.
		Start();
		Play();
		RunAndQuit(2);
		Assert.Equal(first, UI.TotalScoretxt.text);
		Assert.Equal(first, UI.HighScoretxt.text);
		Assert.False(UI.NewHScoretxt.gameObject.activeSelf);

		Do("tap btnReStart_GO_scrn", "wait 0.3", "touch 0.1");
		// A shorter one-second run gives a lower total, so the kept high score and its mark stay
		// as they were.
		RunAndQuit(1);
		Assert.Equal(first, UI.HighScoretxt.text);
		Assert.False(UI.NewHScoretxt.gameObject.activeSelf);

		Do("tap btnReStart_GO_scrn", "wait 0.3", "touch 0.1");
		RunAndQuit(3);
		// A three-second run beats it, so the high score takes the new total.
		Assert.True(int.Parse(UI.TotalScoretxt.text) > int.Parse(first));
		Assert.Equal(UI.TotalScoretxt.text, UI.HighScoretxt.text);
		Assert.True(UI.NewHScoretxt.gameObject.activeSelf);
	}

	[Fact]
	public void PauseStopsPlayAndPlayResumesAfterThreeTwoOne()
	{
		Play(1);
		Do("tap Pausebtn");
		Assert.Equal(PauseScreen, UICamera);
		float z = Player.position.z;
		Do("wait 1");
		// The car does not move while paused. It also stays put through the 3, 2, 1, GO count
		// after Play.
		Assert.Equal(z, Player.position.z);
		Do("tap Playbtn_PauseScreen");
		Assert.Equal(PlayArea, UICamera);
		Assert.Equal(new[] { "3", "2", "1", "GO" }, Watch(UI.CounDowntxt, 4.2f));
		Assert.Equal(z, Player.position.z);
		Do("wait 0.5");
		Assert.True(Player.position.z > z);

		Do("tap Pausebtn", "tap Quitbtn_PauseScreen");
		Assert.Equal(GameOver, UICamera);
		Assert.Equal(Car.DistanceTravel + " m", UI.distTraveltxt.text);
	}

	[Fact]
	public void PowerUpsResumeAfterPauseAndTheBackgroundPausesOnlyARun()
	{
		Home();
		// Sending the app to the background before the first touch leaves the play area on screen,
		// because only a started run is paused.
		Do("tap btnPlay_HomeScreen", "wait 0.5", "pause", "resume");
		Assert.Equal(PlayArea, UICamera);
		Do("touch 0.1");
		Ahead(Pools.CoinList, Pools.UseCoinList, "DoubleScore", 8);
		Ahead(Pools.CoinList, Pools.UseCoinList, "Boost", 10);
		Do("wait 0.6");
		Assert.True(Car.CarInstance.X2Texture.activeSelf);
		Assert.Equal(42f, CarMove.carSpeed);

		Do("pause", "resume");
		Assert.False(Car.CarInstance.X2Texture.activeSelf);
		// Boost sets carSpeed to 42 and double score shows the X2 texture. Pausing drops both,
		// with speed falling to 22. They return only after the resume count: still off at 3.3 s
		// and back by 3.6 s.
		Assert.Equal(22f, CarMove.carSpeed);
		Do("tap Playbtn_PauseScreen", "wait 3.3");
		Assert.False(Car.CarInstance.X2Texture.activeSelf);
		Do("wait 0.3");
		Assert.True(Car.CarInstance.X2Texture.activeSelf);
		Assert.Equal(42f, CarMove.carSpeed);

		// The app going to the background mid count, then mid run, opens the pause screen.
		Do("tap Pausebtn", "tap Playbtn_PauseScreen", "wait 1", "pause", "resume");
		Assert.Equal(PauseScreen, UICamera);
		// Backgrounding during the count hides it and shows the pause screen instead.
		Assert.False(UI.CounDowntxt.gameObject.activeSelf);
		Do("tap Playbtn_PauseScreen", "wait 5", "pause", "resume");
		Assert.Equal(PauseScreen, UICamera);
		Assert.True(UIScript._isPause);
	}

	[Fact]
	public void OptionsTurnSoundOffAndOnKeptAcrossStartsAndShowMissions()
	{
		Play();
		var opt = OptionMAnager.instance;
		Do("tap Pausebtn", "tap btnOption_PauseScreen");
		Assert.Equal(new Vector3(119, 0, 0), UICamera);
		Do("tap btnVolume_OptionScreen");
		// The volume button mutes the listener and swaps both sound buttons, on the options screen
		// and the home screen, to the off material.
		Assert.Equal(0f, AudioListener.volume);
		Assert.Same(opt.matOff, opt.btnSound_OptionScreen.GetComponent<Renderer>().sharedMaterial);
		Assert.Same(opt.matOff, opt.btnSound_HomeScreen.GetComponent<Renderer>().sharedMaterial);
		Do("tap btnMission_OptionScreen");
		Assert.Equal(new Vector3(119, -11, 0), UICamera);
		Assert.NotEqual("", MissionManager.Instance.MissionText1.text);

		Start();
		Home();
		opt = OptionMAnager.instance;
		// After a fresh start the muted state comes back from saved preferences, and unmuting
		// saves 1 under AudioPlayer.
		Assert.Equal(0f, AudioListener.volume);
		Assert.Contains("sound off", Do("look"));
		Assert.Same(opt.matOff, opt.btnSound_HomeScreen.GetComponent<Renderer>().sharedMaterial);
		Do("tap btnVolume_OptionScreen");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Same(opt.matOn, opt.btnSound_HomeScreen.GetComponent<Renderer>().sharedMaterial);
		Assert.Equal(1, PlayerPrefs.GetInt("AudioPlayer"));

		Play();
		Do("tap Pausebtn", "tap btnOption_PauseScreen", "tap btnDone_OptionScreen");
		Assert.Equal(PauseScreen, UICamera);
	}
}
