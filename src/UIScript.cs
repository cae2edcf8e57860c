/*
 * Runs the menu and race flow. Each screen is shown by moving this object's own transform to a
 * fixed position, and race-related coroutines are started or stopped by name. UI objects pass a
 * button name string to PressedButton, which hands off to screen methods, car and mission
 * purchases, and the save-me flow. The static _isPause flag is set while a menu, save-me prompt or
 * countdown is up, and only the GO321 and Wait coroutines clear it. The coin balance is held in
 * totalCoin, written to PlayerPrefs under playerprefs_Coin on each spend and at game over, and
 * copied into three TextMesh labels.
 */
using PRIDALIN;
using PRIDALIN.Ads;
using PRIDALIN.Promotion;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at the most recently awakened instance; other scripts can
    /// reach it without a reference.
    /// </summary>
    public static UIScript UIScriptInstance = null;

    /// <summary>
    /// Clips are picked with Random.Range(int, int), whose upper bound is exclusive:
    /// clip_ReadyForRace must hold at least two clips and clip_GameOver at least four, or indexing
    /// throws.
    /// </summary>
    public AudioClip[] clip_GameOver, clip_ReadyForRace;
    public AudioClip clip_321go, clip_Congrats, clip_Title;

    public GameObject PlayerHealth;
    public GameObject MissionSkipScreen, NoCoinScreen, buyCarNoCoin, SaveMeNoCoinScreen, MoreButton;

    public TextMesh distTraveltxt, EnemyScrtxt, Bonustxt, CoinCollectedtxt, HighScoretxt, NewHScoretxt, TotalScoretxt, CounDowntxt, btnPlaySaveMetxt;
    public TextMesh txtTotalCoinGaragescrn,txtTotalCoinGOscrn,txtTotalCoinHomescreen,txtCountSavemeScreen;

    /// <summary>
    /// Static copy of the current screen position, set next to _transUICam.position in most screen
    /// methods; Start sets only this copy and leaves the transform where it is.
    /// </summary>
    public static Vector3 UIcamPos;
    public AISUIScript pridalinUiScript;

    private int HighScore;
    private int totalScore;
    /// <summary>
    /// Seconds left on the save-me countdown (3, 2, 1 or 0); WaitForSaveMe reads it to resume from
    /// the digit it stopped on.
    /// </summary>
    private int saveMeTimer;
    /// <summary>
    /// SaveMeCoin is the price of the next revive in one run: 100, then 300, then 500, rising by
    /// 200 per paid revive until ResetAll sets it back to 100.
    /// </summary>
    private int fSize = 100, SaveMeCoin = 100;
    private float bonus;
    /// <summary>
    /// True only from the first countdown digit until GO321 ends or Stop123GO cancels it;
    /// OnApplicationPause uses it to pause during a countdown.
    /// </summary>
    private bool _is123Go;

    public int totalCoin, enemyScore;
    /// <summary>
    /// Static, so it is shared by every instance and readable without one; true means the race is
    /// stopped.
    /// </summary>
    public static bool _isPause;
    public bool FirstTime;
	public Transform _transUICam;

    void Awake()
    {
        UIScriptInstance = this;
        // When PRIDALINPromotion.Instance is not set, scene index 0 is loaded instead of running
        // this scene.
        if (PRIDALINPromotion.Instance == null)
        {
            Application.LoadLevel(0);
        }
    }

    void Start()
    {
        PRIDALINAndroidNotification.Instance.ScheduleLocalNotification(PRIDALINLocalizationExtended.TranslateIfAvailable("Kids Highway Car Racing"), PRIDALINLocalizationExtended.TranslateIfAvailable("Lets, Play Kids Highway Car Racing"));

        PRIDALINExitPopupInteraction.HomeViewStarted();
        // -1 is the value of SleepTimeout.NeverSleep, which keeps the screen from dimming during
        // play.
        Screen.sleepTimeout = -1;
        SoundManager.Instance.play_vocals(clip_Title);
        PRIDALINPromotion.Instance.SetMoreBtnRenderer(MoreButton.GetComponent<Renderer>());
        UIcamPos = new Vector3(100, -11, 0);

        // The game begins stopped on the home screen; only a countdown or the Wait coroutine sets
        // this back to false.
        _isPause = true;
		// Cached here because every screen method moves it; a call that needs it before Start runs
		// would hit a null reference.
		_transUICam = this.transform;

        // GetInt returns 0 for a missing key, so a first run starts with no high score and no
        // coins.
        HighScore = PlayerPrefs.GetInt("HighScore");
        totalCoin = PlayerPrefs.GetInt("playerprefs_Coin");
        txtTotalCoinGaragescrn.text = "" + totalCoin;
        txtTotalCoinGOscrn.text = "" + totalCoin;
        txtTotalCoinHomescreen.text = "" + totalCoin;
    }

    /// <summary>
    /// Called through Invoke by its string name 0.3 seconds after the home Play button, so renaming
    /// it silently breaks that button.
    /// </summary>
    private void PlayClick()
    {
        ResetAll();
        PlayAreaScreen();
        CarMove.CarMoveInstance.HandIndicationMove();
        SoundManager.Instance.play_vocals(clip_ReadyForRace[Random.Range(0, 2)]);
        SoundManager.Instance.CarSound();
    }

    /// <summary>
    /// Routes a button name to its handler; a name matching no case does nothing, and "Press_Quad"
    /// is matched on purpose and also does nothing.
    /// </summary>
    public void PressedButton(string btnName)
    {
        switch (btnName)
        {
            case "Press_btnPlay_HomeScreen":
                Invoke("PlayClick", 0.3f);
                PRIDALINExitPopupInteraction.HomeViewEnded();
                break;
            case "Press_Garage_HomeScreen":
                GarageScreen();
                PRIDALINExitPopupInteraction.HomeViewEnded();
                break;
            case "Press_btnShop_HomeScreen":
                ShopScreen();
                PRIDALINExitPopupInteraction.HomeViewEnded();
                break;
            case "Press_Title":
                SoundManager.Instance.play_vocals(clip_Title);
                break;
            case "Press_Pausebtn":
                PauseScreen();
                // Pausing opens the ad level screen, and each way out of the pause screen (Play,
                // Quit) calls LevelScreenWillClose before leaving.
                PRIDALINAdmanager.Instance.LevelScreenWillLoad();
                PRIDALINAdmanager.Instance.StartInterstitial();
                break;
            case "Press_Playbtn_PauseScreen":
                PRIDALINAdmanager.Instance.LevelScreenWillClose();
                PlaybtnPauseScreen();
                break;
            case "Press_Quitbtn_PauseScreen":
                PRIDALINAdmanager.Instance.LevelScreenWillClose();
                QuitButton_PauseScreen();
                break;
            case "Press_btnOption_PauseScreen":
                OptionScreen();
                break;
            case "Press_btnDone_OptionScreen":
                PauseScreen();
                break;
            case "Press_btnMission_OptionScreen":
                MissionScreen();
                break;
             case "Press_btnVolume_OptionScreen":
                OptionMAnager.instance.SetSoundOnOff();
                break;
            case "Press_btnDone_GO_scrn":
                PRIDALINAdmanager.Instance.LevelScreenWillClose();
                // The promotion display is shown only when IsBought returns false for this product
                // id; the same check guards the garage Done and shop Home buttons.
                if (!PRIDALINInAppManager.Instance.IsBought("com.eltetix.kidshighwaycarracing.ads"))
                {
                    PRIDALINPromotion.Instance.ShowDisplayTypeOne();
                }
                NewHScoretxt.gameObject.SetActive(false);
                HomeScreen();
                break;
            
			case "Press_btnReStart_GO_scrn":
                PRIDALINAdmanager.Instance.LevelScreenWillClose();
                ResetAll();
                PlayAreaScreen();
                SoundManager.Instance.play_vocals(clip_ReadyForRace[Random.Range(0, 2)]);
                SoundManager.Instance.CarSound();
                break;
            case "Press_btnDone_MissionScreen":
                GarageScreen();
                break;
            case "Press_btnSkip_MissionScreen":
                MissionSkipScreen.SetActive(true);
                break;
            case "Press_btnClose_SkipScreen":
                MissionSkipScreen.SetActive(false);
                break;
            case "Press_btnSkip_SkipScreen":
                SkipMission();
                break;
            case "Press_btnDone_NoCoinScreen":
                NoCoinScreen.SetActive(false);
                MissionSkipScreen.SetActive(true);
                break;
            case "Press_btnClose_NocoinScreen":
                NoCoinScreen.SetActive(false);
                MissionSkipScreen.SetActive(true);
                break;
            case "Press_Playbtn_SaveMeScreen":
                PlayButton_SaveMeCoin();
                break;
            case "Press_btnDone_NoCoinScreen_saveme":
                SaveMeNoCoinScreen.SetActive(false);
                // Closing the no-coin popup restarts the countdown, which resumes from saveMeTimer
                // rather than from 3, because the popup stopped it partway through.
                StartCoroutine("WaitForSaveMe");
                break;
            case "Press_btnClose_NocoinScreenSaveMe":
                SaveMeNoCoinScreen.SetActive(false);
                StartCoroutine("WaitForSaveMe");
                break;
            case "Press_btnDone_GarageScreen":
                if (!PRIDALINInAppManager.Instance.IsBought("com.eltetix.kidshighwaycarracing.ads"))
                {
                    PRIDALINPromotion.Instance.ShowDisplayTypeOne();
                }
                DoneButton_GarageScreen();
                break;
            case "Press_Mission_GarageScreen":
                MissionScreen();
                break;
            case "Press_NextCar_GarageScreen":
                GarageManager.Instantce.ChangeCarNext();
                break;
            case "Press_prvCar_GarageScreen":
                GarageManager.Instantce.ChangeCarPrv();
                break;
            case "Press_btnPurchageCar1_GarageScreen":
                BuyCar1();
                break;
            case "Press_btnPurchageCar2_GarageScreen":
                BuyCar2();
                break;
            case "Press_btnPurchageCar3_GarageScreen":
                BuyCar3();
                break;
            case "Press_btnPurchageCar4_GarageScreen":
                BuyCar4();
                break;
            case "Press_btnPurchageCar5_GarageScreen":
                BuyCar5();
                break;
            case "Press_btnDone_NoCoinScreen_Garage":
                buyCarNoCoin.SetActive(false);
                break;
            case "Press_btnClose_NocoinScreenGarage":
                buyCarNoCoin.SetActive(false);
                break;
            case "Press_btnHome_ShopScreen":
                if (!PRIDALINInAppManager.Instance.IsBought("com.eltetix.kidshighwaycarracing.ads"))
                {
                    PRIDALINPromotion.Instance.ShowDisplayTypeOne();
                }
                HomeScreen();
                break;
            case "Press_btnPurchase_ShopScreen":
                pridalinUiScript.RemoveAdsPress();
                break;
            case "Press_btnRestore_ShopScreen":
                pridalinUiScript.RestoreButtonPress();
                break;
            case "Press_Quad":
                break;
            case "Press_Localizationbtn":
                pridalinUiScript.LocalizationButtonPress();
                break;
            case "Press_MoreApp":
                PRIDALINPromotion.Instance.ShowDisplayTypeTwo();
                break;
        }
    }

    /// <summary>
    /// Opens the revive prompt after a crash: stops car and vocal audio, pauses the game and starts
    /// a three-second countdown that leads to game over unless the player pays.
    /// </summary>
    public void SaveMeScreen()
    {
        UIcamPos = new Vector3(90f, 0f, 0f);
		_transUICam.position = new Vector3(90f, 0f, 0f);
        // Shows the current revive price, which grows with each revive in the same run.
        btnPlaySaveMetxt.text = "" + SaveMeCoin;

        SoundManager.Instance.StopCarSound();
        SoundManager.Instance.StopVocal();
        _isPause = true;
        saveMeTimer = 3;
        StartCoroutine("WaitForSaveMe");
    }

    /// <summary>
    /// Revives the player. The countdown is stopped first so it cannot reach game over. After 0.8
    /// seconds the car, health, enemies, obstacles, rockets, bullets and pickups are restored, and
    /// 0.3 seconds later GO321 resumes play.
    /// </summary>
    IEnumerator PlayButton_SaveMe()
    {
        CarMove.CarMoveInstance.PauseButton.SetActive(false);
        ParticleManager.Instance.PlayerCarSaveMeParticle();
        SoundManager.Instance.Play_SFX(SoundManager.Instance.clip_Particle);
        StopCoroutine("WaitForSaveMe");
        UIcamPos = new Vector3(100, 0, 0);
		_transUICam.position = new Vector3(100, 0, 0);
        yield return new WaitForSeconds(0.8f);
        CarMove.CarMoveInstance.car.gameObject.SetActive(true);
        // Health is set to 10, and the bar's x scale to 2.0 to match it.
        PlayerHealthManager.health = 10;
        PlayerHealth.transform.localScale = new Vector3(2.0f, PlayerHealth.transform.localScale.y, PlayerHealth.transform.localScale.z);
        EnemyCar.eCarInstance.SaveMeRestoreStore();
        ObstacleManager.ObstacleInstance.SaveMeResetObstacle();
        RocketFire.RocketManagerInstance.SaveMeResetRocket();
        BulletParticleManager.Instance.ResetPlayerBullet();
        ScoreDisplayECar.Instance.ResetScoreDisplayECar();
        // Enemy cars are shown again only when the tank is not active.
        if (!EnemyCar._isTankActivate)
        {
            CreateList.Instance.ShowEnemyCar();
        }
        // All three power-ups are cleared on revive, so a doubled score or magnet does not carry
        // over.
        Car._isDoubleScoreActivate = false;
        Car._isDoubleShootActivate = false;
        Car._isMangnetActivate = false;
        Car.CarInstance.X2Texture.SetActive(false);
        PlayerHealthManager.pHealthInstance.LowArmor.gameObject.SetActive(false);
        SideDistanceDisplay.instance.ResetSidDistance();
        ManageCoin.Instance.ResetCoin();
        yield return new WaitForSeconds(0.3f);
        ParticleManager.Instance.PlayerSaveParticle.Stop();
        CarMove.CarMoveInstance.PauseButton.SetActive(true);
        // GO321 clears _isPause when it finishes, about 4.3 seconds later.
        StartCoroutine("GO321");
    }

    /// <summary>
    /// Counts down from saveMeTimer and ends in the game-over screen. Each case writes the digit
    /// and the timer before waiting, so a stopped run can restart mid-count. Example: stopped while
    /// showing "2" with saveMeTimer 2, then restarted: it resumes at case 2 and shows 2, 1, 0. A
    /// value outside 1 to 3, such as 0, falls through default into case 3.
    /// </summary>
    IEnumerator WaitForSaveMe()
    {
        switch (saveMeTimer)
        {
            default:
            case 3:
                txtCountSavemeScreen.text = "3";
                saveMeTimer = 3;
                yield return new WaitForSeconds(1.0f);

                txtCountSavemeScreen.text = "2";
                saveMeTimer = 2;
                yield return new WaitForSeconds(1.0f);

                txtCountSavemeScreen.text = "1";
                saveMeTimer = 1;
                yield return new WaitForSeconds(1.0f);

                txtCountSavemeScreen.text = "0";
                saveMeTimer = 0;
                GameOverScreen();

                // Random.Range(0, 4) gives 0 to 3, one of the first four game-over clips.
                SoundManager.Instance.play_vocals(clip_GameOver[Random.Range(0, 4)]);
                break;
            case 2:
                txtCountSavemeScreen.text = "2";
                saveMeTimer = 2;
                yield return new WaitForSeconds(1.0f);

                txtCountSavemeScreen.text = "1";
                saveMeTimer = 1;
                yield return new WaitForSeconds(1.0f);

                txtCountSavemeScreen.text = "0";
                saveMeTimer = 0;
                GameOverScreen();

                SoundManager.Instance.play_vocals(clip_GameOver[Random.Range(0, 4)]);
                break;
            case 1:
                txtCountSavemeScreen.text = "1";
                saveMeTimer = 1;
                yield return new WaitForSeconds(1.0f);

                txtCountSavemeScreen.text = "0";
                saveMeTimer = 0;
                GameOverScreen();

                SoundManager.Instance.play_vocals(clip_GameOver[Random.Range(0, 4)]);
                break;
        }
    }

    /// <summary>
    /// Pays for a revive. With enough coins the price is taken, saved and shown, the price rises by
    /// 200, and the revive starts. Otherwise the no-coin popup opens and the countdown is stopped
    /// until that popup is closed.
    /// </summary>
    private void PlayButton_SaveMeCoin()
    {
        if (totalCoin >= SaveMeCoin)
        {
            totalCoin -= SaveMeCoin;
            // Caps the run's collected-coin count at the new balance. Example: totalCoin 150 and
            // coinCollected 120; after a 100-coin revive the balance is 50, so coinCollected
            // becomes 50.
            if (totalCoin < Car.CarInstance.coinCollected)
            {
                Car.CarInstance.coinCollected = totalCoin;
                Car.CarInstance.coin.text = "" + Car.CarInstance.coinCollected;
            }
            PlayerPrefs.SetInt("playerprefs_Coin", totalCoin);
            SaveMeCoin += 200;
            txtTotalCoinGaragescrn.text = "" + totalCoin;
            txtTotalCoinGOscrn.text = "" + totalCoin;
            txtTotalCoinHomescreen.text = "" + totalCoin;
            StartCoroutine("PlayButton_SaveMe");
        }
        else
        {
            SaveMeNoCoinScreen.SetActive(true);
            // Stopping here freezes saveMeTimer at its current digit, which the restart from the
            // popup buttons relies on.
            StopCoroutine("WaitForSaveMe");
        }
    }

    /// <summary>
    /// Builds the result screen: shows distance, enemy score, coins and a bonus, totals them, saves
    /// the coin balance, and updates the stored high score when it is beaten.
    /// </summary>
    public void GameOverScreen()
    {
        SoundManager.Instance.BackGroundSound();

        PRIDALINAdmanager.Instance.LevelScreenWillLoad();
        PRIDALINAdmanager.Instance.StartInterstitial();

        UIcamPos = new Vector3(90, -11, 0);
		_transUICam.position = new Vector3(90, -11, 0);

        // The bonus is 0.5% of distance plus enemy score, truncated. Example: 1200 m and 300 enemy
        // score give 1500 × 0.005 = 7.5, so 7, for a total score of 1507.
        bonus = (int)((Car.DistanceTravel + enemyScore) * 0.005f);

        distTraveltxt.text = Car.DistanceTravel + " m";
        EnemyScrtxt.text = "" + enemyScore;
        CoinCollectedtxt.text = "" + Car.CarInstance.coinCollected;
        Bonustxt.text = "" + bonus;

        totalScore = Car.DistanceTravel + enemyScore + (int)bonus;

        TotalScoretxt.text = "" + totalScore;
        PlayerPrefs.SetInt("playerprefs_Coin", totalCoin);
        txtTotalCoinGaragescrn.text = "" + totalCoin;
        txtTotalCoinGOscrn.text = "" + totalCoin;
        txtTotalCoinHomescreen.text = "" + totalCoin;

        // A total equal to the old high score does not count as new; the "new high score" label
        // stays on until Done or ResetAll hides it.
        if (totalScore > HighScore)
        {
            SoundManager.Instance.play_vocals_Forcefully(clip_Congrats);
            HighScore = totalScore;
            PlayerPrefs.SetInt("HighScore", HighScore);

            NewHScoretxt.gameObject.SetActive(true);
        }
        HighScoretxt.text = "" + HighScore;
    }

    /// <summary>
    /// Pauses from any state. Any running countdown is cancelled first so it cannot clear _isPause
    /// behind the pause screen, and active power-up timing is stopped.
    /// </summary>
    public void PauseScreen()
    {
        Stop123GO();
        SoundManager.Instance.StopCarSound();
        SoundManager.Instance.StopVocal();
        _isPause = true;
        Car.CarInstance.StopPowerCoroutine();
        UIcamPos = new Vector3(109, 0, 0);
		_transUICam.position = new Vector3(109, 0, 0);
        SoundManager.Instance.BackGroundSound();
    }

    /// <summary>
    /// Resumes with a fresh countdown. StartRemainPower restarts power-up timing at 3.5 seconds,
    /// just after "GO" appears at 3.3 seconds and before play resumes at 4.3.
    /// </summary>
    public void PlaybtnPauseScreen()
    {
        UIcamPos = new Vector3(100, 0, 0);
		_transUICam.position = new Vector3(100, 0, 0);
        StartCoroutine("GO321");
        StartCoroutine("StartRemainPower");
    }

    IEnumerator DisplayAdsOnGameOver()
    {
        yield return new WaitForSeconds(2f);
        PRIDALINAdmanager.Instance.StartInterstitial();
    }

    /// <summary>
    /// Started and stopped by string name, so it must stay an IEnumerator with this exact name.
    /// </summary>
    IEnumerator StartRemainPower()
    {
        yield return new WaitForSeconds(3.5f);
        Car.CarInstance.StartPowerCoroutine();
    }

    /// <summary>
    /// Leaving from pause ends the run through the normal game-over screen, so scores and coins are
    /// saved the same way as after a crash.
    /// </summary>
    private void QuitButton_PauseScreen()
    {
		_transUICam.position = new Vector3(90, -11, 0);
        GameOverScreen();
    }

    /// <summary>
    /// Shows the race with no countdown; play resumes 0.1 seconds later when Wait clears _isPause.
    /// </summary>
    public void PlayAreaScreen()
    {
        CarMove.CarMoveInstance.car.gameObject.SetActive(true);
        UIcamPos = new Vector3(100f, 0f, 0);
		_transUICam.position = new Vector3(100f, 0f, 0);
        StartCoroutine("Wait");
    }

    private void OptionScreen()
    {
        UIcamPos = new Vector3(119f, 0f, 0);
		_transUICam.position = new Vector3(119f, 0f, 0);
    }

    private void MissionScreen()
    {
        UIcamPos = new Vector3(119f, -11f, 0);
		_transUICam.position = new Vector3(119f, -11f, 0);
    }

    /// <summary>
    /// Returning home tells PRIDALINExitPopupInteraction the home view is active again, matching
    /// the HomeViewEnded calls made when leaving it.
    /// </summary>
    void HomeScreen()
    {
         PRIDALINExitPopupInteraction.HomeViewStarted();
        UIcamPos = new Vector3(100f, -11f, 0);
		_transUICam.position = new Vector3(100f, -11f, 0);
    }

    void ShopScreen()
    {
        UIcamPos = new Vector3(100f, -22f, 0);
		_transUICam.position = new Vector3(100f, -22f, 0);
    }

    /// <summary>
    /// Resets every race system for a new run. It must run before PlayAreaScreen unpauses, or the
    /// new run starts with the old state.
    /// </summary>
    public void ResetAll()
    {
        CreateList.Instance.ResetCreateList();
        Car.CarInstance.ResetCar();
        CarMove.CarMoveInstance.ResetCarMove();
        EnemyCar.eCarInstance.ResetEnemyCar();
        ObstacleManager.ObstacleInstance.ResetObstacle();
        BulletParticleManager.Instance.ResetPlayerBullet();
        RocketFire.RocketManagerInstance.ResetRocket();
        PlayerHealthManager.pHealthInstance.ResetPlayerHealth();
        ScoreDisplayECar.Instance.ResetScoreDisplayECar();
        // The tank manager is reset only while the tank is flagged active.
        if (EnemyCar._isTankActivate)
        {
            TankManage.TankInstance.ResetTankManager();
        }
        MissionManager.Instance.resetMissionManager();
        SideDistanceDisplay.instance.ResetSidDistance();
        // The revive price goes back to its starting value for each new run.
        SaveMeCoin = 100;
        bonus = 0;
        NewHScoretxt.gameObject.SetActive(false);
    }

    void GarageScreen()
    {
        UIcamPos = new Vector3(109f, -11f, 0);
		_transUICam.position = new Vector3(109f, -11f, 0);
    }

    void DoneButton_GarageScreen()
    {
        GarageManager.Instantce.CarLockUnlock();

        PRIDALINExitPopupInteraction.HomeViewStarted();
        UIcamPos = new Vector3(100f, -11f, 0f);
		_transUICam.position = new Vector3(100f, -11f, 0f);
    }

    /// <summary>
    /// Cancels both countdown coroutines by name and restores the label to white, size 100 and
    /// hidden. This works only because both were started with the string overload of
    /// StartCoroutine.
    /// </summary>
    void Stop123GO()
    {
        StopCoroutine("GO321");
        StopCoroutine("StartRemainPower");
        CounDowntxt.color = Color.white;
        fSize = 100;
        CounDowntxt.fontSize = fSize;
        CounDowntxt.gameObject.SetActive(false);
        _is123Go = false;
    }

    /// <summary>
    /// Car prices are 500, 1000, 2000, 3500 and 5000 coins for cars 1 to 5; each purchase saves the
    /// reduced balance and a CarNLock flag of 1, then asks GarageManager to refresh from
    /// PlayerPrefs.
    /// </summary>
    void BuyCar1()
    {
        if (totalCoin >= 500)
        {
            // The reduced balance is saved before the field is lowered; both get the same value,
            // so the order has no effect.
            PlayerPrefs.SetInt("playerprefs_Coin", (totalCoin - 500));
            PlayerPrefs.SetInt("Car1Lock", 1);
            totalCoin -= 500;
            txtTotalCoinGaragescrn.text = "" + totalCoin;
            txtTotalCoinGOscrn.text = "" + totalCoin;
            txtTotalCoinHomescreen.text = "" + totalCoin;
            GarageManager.Instantce.carLock1 = 1;
            GarageManager.Instantce.CheckCar_Lock_Unlock_From_Prefs();
        }
        else
        {
            buyCarNoCoin.SetActive(true);
        }
    }

    void BuyCar2()
    {
        if (totalCoin >= 1000)
        {
            PlayerPrefs.SetInt("playerprefs_Coin", (totalCoin - 1000));
            PlayerPrefs.SetInt("Car2Lock", 1);
            totalCoin -= 1000;
            txtTotalCoinGaragescrn.text = "" + totalCoin;
            txtTotalCoinGOscrn.text = "" + totalCoin;
            txtTotalCoinHomescreen.text = "" + totalCoin;
            GarageManager.Instantce.carLock.SetActive(false);
            GarageManager.Instantce.BuyButton.SetActive(false);
            GarageManager.Instantce.carLock2 = 1;
            GarageManager.Instantce.CheckCar_Lock_Unlock_From_Prefs();
        }
        else
        {
            buyCarNoCoin.SetActive(true);
        }
    }

    void BuyCar3()
    {
        if (totalCoin >= 2000)
        {
            PlayerPrefs.SetInt("playerprefs_Coin", (totalCoin - 2000));
            PlayerPrefs.SetInt("Car3Lock", 1);
            totalCoin -= 2000;
            txtTotalCoinGaragescrn.text = "" + totalCoin;
            txtTotalCoinGOscrn.text = "" + totalCoin;
            txtTotalCoinHomescreen.text = "" + totalCoin;
            GarageManager.Instantce.carLock.SetActive(false);
            GarageManager.Instantce.BuyButton.SetActive(false);
            GarageManager.Instantce.carLock3 = 1;
            GarageManager.Instantce.CheckCar_Lock_Unlock_From_Prefs();
        }
        else
        {
            buyCarNoCoin.SetActive(true);
        }
    }

    void BuyCar4()
    {
        if (totalCoin >= 3500)
        {
            PlayerPrefs.SetInt("playerprefs_Coin", (totalCoin - 3500));
            PlayerPrefs.SetInt("Car4Lock", 1);
            totalCoin -= 3500;
            txtTotalCoinGaragescrn.text = "" + totalCoin;
            txtTotalCoinGOscrn.text = "" + totalCoin;
            txtTotalCoinHomescreen.text = "" + totalCoin;
            GarageManager.Instantce.carLock.SetActive(false);
            GarageManager.Instantce.BuyButton.SetActive(false);
            GarageManager.Instantce.carLock4 = 1;
            GarageManager.Instantce.CheckCar_Lock_Unlock_From_Prefs();
        }
        else
        {
            buyCarNoCoin.SetActive(true);
        }
    }

    void BuyCar5()
    {
        if (totalCoin >= 5000)
        {
            PlayerPrefs.SetInt("playerprefs_Coin", (totalCoin - 5000));
            PlayerPrefs.SetInt("Car5Lock", 1);
            totalCoin -= 5000;
            txtTotalCoinGaragescrn.text = "" + totalCoin;
            txtTotalCoinGOscrn.text = "" + totalCoin;
            txtTotalCoinHomescreen.text = "" + totalCoin;
            GarageManager.Instantce.carLock.SetActive(false);
            GarageManager.Instantce.BuyButton.SetActive(false);
            GarageManager.Instantce.carLock5 = 1;
            GarageManager.Instantce.CheckCar_Lock_Unlock_From_Prefs();
        }
        else
        {
            buyCarNoCoin.SetActive(true);
        }
    }

    /// <summary>
    /// Skipping a mission costs 500 coins. On success the mission is marked completed in
    /// PlayerPrefs before MissionGenerator runs; without enough coins the skip popup is swapped for
    /// the no-coin popup.
    /// </summary>
    void SkipMission()
    {
        if (totalCoin >= 500)
        {
            PlayerPrefs.SetInt("playerprefs_Coin", (totalCoin - 500));
            PlayerPrefs.SetInt("playerprefs_CurrentMissionCompleted", 1);
            totalCoin -= 500;
            txtTotalCoinGaragescrn.text = "" + totalCoin;
            txtTotalCoinGOscrn.text = "" + totalCoin;
            txtTotalCoinHomescreen.text = "" + totalCoin;
            MissionManager.Instance.MissionGenerator();
            MissionSkipScreen.SetActive(false);
        }
        else
        {
            MissionSkipScreen.SetActive(false);
            NoCoinScreen.SetActive(true);
        }
    }

    /// <summary>
    /// The race countdown: 0.7 s delay, then "3" (0.7 s), "2" (0.9 s), "1" (1.0 s) and "GO" (1.0
    /// s), 4.3 seconds in all. Only at the end are _is123Go and _isPause cleared and race audio
    /// restarted.
    /// </summary>
    IEnumerator GO321()
    {
        yield return new WaitForSeconds(0.7f);
        _is123Go = true;
        SoundManager.Instance.play_vocals_Forcefully(clip_321go);
        CounDowntxt.gameObject.SetActive(true);
        CounDowntxt.color = Color.red;
        CounDowntxt.text = "3"; yield return new WaitForSeconds(0.7f);
        fSize = 100;
        CounDowntxt.text = "2"; yield return new WaitForSeconds(0.9f);
        fSize = 100;
        CounDowntxt.text = "1"; yield return new WaitForSeconds(1.0f);
        fSize = 100;
        CounDowntxt.color = Color.green;
        CounDowntxt.text = "GO"; yield return new WaitForSeconds(1.0f);
        fSize = 100;
        CounDowntxt.fontSize = fSize;
        CounDowntxt.gameObject.SetActive(false);
        _is123Go = false;
        _isPause = false;
        SoundManager.Instance.CarSound();
        SoundManager.Instance.BackGroundSound();
    }

    /// <summary>
    /// Short delay before unpausing, so PlayAreaScreen's camera move and reset take effect first.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.1f);
        _isPause = false;
        SoundManager.Instance.BackGroundSound();
    }

    /// <summary>
    /// When the app goes to the background, it pauses only if _isTapToScreen is set and a race is
    /// running or counting down; if a menu already has the game paused, nothing changes.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (CarMove.CarMoveInstance._isTapToScreen)
        {
            // A countdown leaves _isPause true, so _is123Go is checked as well; otherwise
            // backgrounding mid-countdown would let the countdown finish and unpause.
            if (!_isPause || _is123Go)
            {
                PauseScreen();
            }
        }
    }
}
