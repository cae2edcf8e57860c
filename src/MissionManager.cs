/*
 * Runs a fixed rotation of eleven single-run missions and persists the current mission, its
 * completion flag and every target in PlayerPrefs, so progress survives restarts. Other scripts
 * raise the public total counters during play and call CheckMissionCompleteORNot. The CheckMission
 * coroutine then compares the counter for currMission with its target. On completion it sets the
 * flag, calls MissionGenerator to pick the next mission and write its wording into the board,
 * pause-screen and popup meshes, and animates both boards. Start must load rndNo and the targets
 * before the first MissionGenerator call.
 */
using PRIDALIN;
using System;
using System.Collections;
using UnityEngine;

public class MissionManager : MonoBehaviour
{
    /// <summary>
    /// Easing curve handed to Animation2D.DoAnimate for every board movement in this class.
    /// </summary>
    public PRIDALINAnimationCurve curve;
    public AnimationCurve ac;
    /// <summary>
    /// Per-mission targets, loaded from PlayerPrefs in Start and raised in CheckMission after each
    /// completion; the number in each name matches the currMission case that uses it.
    /// </summary>
    public int Mission1_collectCoins;
    public int Mission2_DestroyEnemyCar;
    public int Mission3_AvoidObstacle;
    public int Mission4_AvoidRocket;
    public int Mission5_DistTravel;
    public int Mission6_AvoidEnemyCar;
    public int Mission7_CollectBoostPower;
    public int Mission8_collectMegnatePower;
    public int Mission9_CollectDoubleScore;
    public int Mission10_CoinWithMegnate;
    public int Mission11_DestroyEcarWithBoost;
    public GameObject MissionBoard;
    public GameObject MissionOverBoard;
    public TextMesh MissionText;
    public TextMesh MissionText1;
    public TextMesh MissionText2;
    public TextMesh MissionText3;
    public TextMesh txtMission1_PauseScreen;
    public TextMesh txtMission2_PauseScreen;
    public TextMesh txtMission3_PauseScreen;
    public TextMesh txtMission1_Popup;
    public TextMesh txtMission2_Popup;
    public TextMesh txtMission3_Popup;
    /// <summary>
    /// Counters that other scripts increment during play; CheckMission compares only the one
    /// belonging to currMission with its target, and resetMissionManager zeros them all.
    /// </summary>
    public int totalAvoidEnemycar;
    public int totalAvoidObstacle;
    public int totalAvoidRocket;
    public int totalCoinWithMegnate;
    public int totalCollectedBoost;
    public int totalCollectedCoins;
    public int totalCollectedDoubleScore;
    public int totalCollectedMegnate;
    public int totalDestroyedEnemyCar;
    public int totalDestroyEcarwithBoost;
    public int totalDistTravel;
    /// <summary>
    /// Index of the last generated mission, loaded from playerprefs_CurrentMission in Start and
    /// advanced through 1..11 by MissionGenerator.
    /// </summary>
    private int rndNo;
    /// <summary>
    /// Copy of playerprefs_CurrentMissionCompleted taken at the start of MissionGenerator; 1 means
    /// a new mission must be picked.
    /// </summary>
    private int _isCurrMissionCompleted;
    /// <summary>
    /// Mission whose texts are shown and whose counter is checked; ObstacleManager reads it to
    /// decide whether passed obstacles count.
    /// </summary>
    public int currMission;
    /// <summary>
    /// Set to whichever MissionManager ran Awake last; other scripts reach the counters and
    /// currMission through it.
    /// </summary>
    public static MissionManager Instance;

    private void Awake()
    {
        MissionManager.Instance = this;
        // Applies multiline layout to the third mission text with 13.99715 before any mission
        // wording exists; MissionGenerator later reapplies it to the same mesh with 4.
        PRIDALINLocalizationController.Instance.SetMultilineTextMesh(this.MissionText3, 13.99715f);
    }

    public void DisplayMissionPopUp()
    {
        // Started by name so the board animation runs across frames without blocking the caller.
        base.StartCoroutine("ShowMissionBoard");
    }

    /// <summary>
    /// Decides which mission to show and fills all nine mission text meshes. A set completion flag
    /// advances to the next mission; otherwise the stored previous mission is redisplayed, which is
    /// what happens when this runs on a language change mid-mission.
    /// </summary>
    public void MissionGenerator()
    {
        this._isCurrMissionCompleted = PlayerPrefs.GetInt("playerprefs_CurrentMissionCompleted");
        // First launch seeds this flag as 1, so the very first call always picks a mission.
        if (this._isCurrMissionCompleted == 1)
        {
            // Missions cycle in fixed order rather than randomly: rndNo 0 on first launch becomes
            // 1, 5 becomes 6, and 11 wraps back to 1.
            if (this.rndNo < 11)
            {
                this.rndNo++;
            }
            else
            {
                this.rndNo = 1;
            }
            Debug.Log("rndno" + this.rndNo);
            PlayerPrefs.SetInt("playerprefs_PrevMission", this.rndNo);
            PlayerPrefs.SetInt("playerprefs_CurrentMission", this.rndNo);
            // Read back from PlayerPrefs, so currMission equals rndNo at this point.
            this.currMission = PlayerPrefs.GetInt("playerprefs_CurrentMission");
            // Clearing the flag makes later calls, such as on a language change, keep this mission
            // instead of advancing again.
            PlayerPrefs.SetInt("playerprefs_CurrentMissionCompleted", 0);
        }
        else
        {
            // PrevMission holds the mission last picked, so an unfinished mission is restored
            // after a restart; if currMission is outside 1..11, no case below matches and the
            // three texts keep their previous content.
            this.currMission = PlayerPrefs.GetInt("playerprefs_PrevMission");
        }
        // Each case writes a localized verb, the mission's current target as a plain number and a
        // localized description.
        switch (this.currMission)
        {
            case 1:
                this.MissionText1.text = PRIDALINLocalizationExtended.TranslateIfAvailable("COLLECT");
                this.MissionText3.text = PRIDALINLocalizationExtended.TranslateIfAvailable("Coins in single Run");
                this.MissionText2.text = "" + this.Mission1_collectCoins;
                break;

            case 2:
                this.MissionText1.text = PRIDALINLocalizationExtended.TranslateIfAvailable("Destroy");
                this.MissionText2.text = "" + this.Mission2_DestroyEnemyCar;
                this.MissionText3.text = PRIDALINLocalizationExtended.TranslateIfAvailable("Enemy Car in single Run");
                break;

            case 3:
                this.MissionText1.text = PRIDALINLocalizationExtended.TranslateIfAvailable("Avoid");
                this.MissionText2.text = "" + this.Mission3_AvoidObstacle;
                this.MissionText3.text = PRIDALINLocalizationExtended.TranslateIfAvailable("Obstacle in single Run");
                break;

            case 4:
                this.MissionText1.text = PRIDALINLocalizationExtended.TranslateIfAvailable("Avoid");
                this.MissionText2.text = "" + this.Mission4_AvoidRocket;
                this.MissionText3.text = PRIDALINLocalizationExtended.TranslateIfAvailable("Missile in single Run");
                break;

            case 5:
                this.MissionText1.text = PRIDALINLocalizationExtended.TranslateIfAvailable("Travel");
                this.MissionText2.text = "" + this.Mission5_DistTravel;
                this.MissionText3.text = PRIDALINLocalizationExtended.TranslateIfAvailable("Meters in single Run");
                break;

            case 6:
                this.MissionText1.text = PRIDALINLocalizationExtended.TranslateIfAvailable("Avoid");
                this.MissionText2.text = "" + this.Mission6_AvoidEnemyCar;
                this.MissionText3.text = PRIDALINLocalizationExtended.TranslateIfAvailable("Enemy Car in single Run");
                break;

            case 7:
                this.MissionText1.text = PRIDALINLocalizationExtended.TranslateIfAvailable("COLLECT");
                this.MissionText2.text = "" + this.Mission7_CollectBoostPower;
                this.MissionText3.text = PRIDALINLocalizationExtended.TranslateIfAvailable("Boost Power in single Run");
                break;

            case 8:
                this.MissionText1.text = PRIDALINLocalizationExtended.TranslateIfAvailable("COLLECT");
                this.MissionText2.text = "" + this.Mission8_collectMegnatePower;
                this.MissionText3.text = PRIDALINLocalizationExtended.TranslateIfAvailable("Magnet Power in  single Run");
                break;

            case 9:
                this.MissionText1.text = PRIDALINLocalizationExtended.TranslateIfAvailable("COLLECT");
                this.MissionText2.text = "" + this.Mission9_CollectDoubleScore;
                this.MissionText3.text = PRIDALINLocalizationExtended.TranslateIfAvailable("Double Score Power in single Run");
                break;

            case 10:
                this.MissionText1.text = PRIDALINLocalizationExtended.TranslateIfAvailable("COLLECT");
                this.MissionText2.text = "" + this.Mission10_CoinWithMegnate;
                this.MissionText3.text = PRIDALINLocalizationExtended.TranslateIfAvailable("Coin with magnet power in single Run");
                break;

            case 11:
                this.MissionText1.text = PRIDALINLocalizationExtended.TranslateIfAvailable("Destroy");
                this.MissionText2.text = "" + this.Mission11_DestroyEcarWithBoost;
                this.MissionText3.text = PRIDALINLocalizationExtended.TranslateIfAvailable("Enemy Car With Boost Power in single run");
                break;
        }
        // The pause-screen and popup copies are taken from the board texts just set and passed
        // through TranslateIfAvailable once more, so all three places show the same mission.
        this.txtMission1_PauseScreen.text = PRIDALINLocalizationExtended.TranslateIfAvailable(this.MissionText1.text);
        this.txtMission2_PauseScreen.text = PRIDALINLocalizationExtended.TranslateIfAvailable(this.MissionText2.text);
        this.txtMission3_PauseScreen.text = PRIDALINLocalizationExtended.TranslateIfAvailable(this.MissionText3.text);
        this.txtMission1_Popup.text = PRIDALINLocalizationExtended.TranslateIfAvailable(this.MissionText1.text);
        this.txtMission2_Popup.text = PRIDALINLocalizationExtended.TranslateIfAvailable(this.MissionText2.text);
        this.txtMission3_Popup.text = PRIDALINLocalizationExtended.TranslateIfAvailable(this.MissionText3.text);
        // Layout is reapplied only after the text has changed: 4 for the board line, 5 for the
        // pause and popup lines.
        PRIDALINLocalizationController.Instance.SetMultilineTextMesh(this.MissionText3, 4f);
        PRIDALINLocalizationController.Instance.SetMultilineTextMesh(this.txtMission3_PauseScreen, 5f);
        PRIDALINLocalizationController.Instance.SetMultilineTextMesh(this.txtMission3_Popup, 5f);
    }

    private void OnDisable()
    {
        // Pairs with OnEnable so a disabled manager no longer rebuilds its texts on a language
        // change.
        PRIDALINLocalizationController.Instance.languageChanged -= this.MissionGenerator;
    }

    private void OnEnable()
    {
        // Rebuilds the mission texts on every language change; since the completion flag is
        // normally 0 then, the mission itself stays the same.
        PRIDALINLocalizationController.Instance.languageChanged += this.MissionGenerator;
    }

    /// <summary>
    /// Zeros every counter; targets, currMission and the stored mission state are left untouched.
    /// </summary>
    public void resetMissionManager()
    {
        this.totalCollectedCoins = 0;
        this.totalDestroyedEnemyCar = 0;
        this.totalAvoidObstacle = 0;
        this.totalAvoidRocket = 0;
        this.totalDistTravel = 0;
        this.totalAvoidEnemycar = 0;
        this.totalCollectedBoost = 0;
        this.totalCollectedMegnate = 0;
        this.totalCollectedDoubleScore = 0;
        this.totalCoinWithMegnate = 0;
        this.totalDestroyEcarwithBoost = 0;
    }

    /// <summary>
    /// Seeds defaults on first launch, then loads the saved mission index and all targets before
    /// building the texts.
    /// </summary>
    private void Start()
    {
        // Presence of the mission 1 key is taken as proof that the whole block below was already
        // written.
        if (!PlayerPrefs.HasKey("playerprefs_Mission1_CollectCoins"))
        {
            PlayerPrefs.SetInt("playerprefs_Mission1_CollectCoins", 20);
            PlayerPrefs.SetInt("playerprefs_Mission2_DestroyEnemyCar", 20);
            PlayerPrefs.SetInt("playerprefs_Mission3_AvoidObstacle", 10);
            PlayerPrefs.SetInt("playerprefs_Mission4_AvoidRocket", 10);
            PlayerPrefs.SetInt("playerprefs_Mission5_DistTravel", 2000);
            PlayerPrefs.SetInt("playerprefs_Mission6_AvoidEnemyCar", 20);
            PlayerPrefs.SetInt("playerprefs_Mission7_CollectBoostPower", 2);
            PlayerPrefs.SetInt("playerprefs_Mission8_CollectMagnatePower", 2);
            PlayerPrefs.SetInt("playerprefs_Mission9_CollectDoubleScorePower", 2);
            PlayerPrefs.SetInt("playerprefs_Mission10_CollectCoinWithMegnatePower", 10);
            PlayerPrefs.SetInt("playerprefs_Mission11_DestroyeCarWithBoost", 10);
            // CurrentMission 0 together with the completed flag at 1 makes the first
            // MissionGenerator call advance rndNo to mission 1.
            PlayerPrefs.SetInt("playerprefs_CurrentMission", 0);
            PlayerPrefs.SetInt("playerprefs_CurrentMissionCompleted", 1);
            PlayerPrefs.SetInt("playerprefs_PrevMission", -1);
        }
        // rndNo has to be loaded before MissionGenerator, which advances from this value.
        this.rndNo = PlayerPrefs.GetInt("playerprefs_CurrentMission");
        this.Mission1_collectCoins = PlayerPrefs.GetInt("playerprefs_Mission1_CollectCoins");
        this.Mission2_DestroyEnemyCar = PlayerPrefs.GetInt("playerprefs_Mission2_DestroyEnemyCar");
        this.Mission3_AvoidObstacle = PlayerPrefs.GetInt("playerprefs_Mission3_AvoidObstacle");
        this.Mission4_AvoidRocket = PlayerPrefs.GetInt("playerprefs_Mission4_AvoidRocket");
        this.Mission5_DistTravel = PlayerPrefs.GetInt("playerprefs_Mission5_DistTravel");
        this.Mission6_AvoidEnemyCar = PlayerPrefs.GetInt("playerprefs_Mission6_AvoidEnemyCar");
        this.Mission7_CollectBoostPower = PlayerPrefs.GetInt("playerprefs_Mission7_CollectBoostPower");
        this.Mission8_collectMegnatePower = PlayerPrefs.GetInt("playerprefs_Mission8_CollectMagnatePower");
        this.Mission9_CollectDoubleScore = PlayerPrefs.GetInt("playerprefs_Mission9_CollectDoubleScorePower");
        this.Mission10_CoinWithMegnate = PlayerPrefs.GetInt("playerprefs_Mission10_CollectCoinWithMegnatePower");
        this.Mission11_DestroyEcarWithBoost = PlayerPrefs.GetInt("playerprefs_Mission11_DestroyeCarWithBoost");
        // Called after the targets are loaded so the numbers written into the texts match the
        // stored targets.
        this.MissionGenerator();
    }

    private void Update()
    {
    }

    /// <summary>
    /// Animates the mission board's position to (100, 3.5, 8), waits two seconds, then animates it
    /// to (100, 6, 8).
    /// </summary>
    private IEnumerator ShowMissionBoard()
    {
        Animation2D.DoAnimate(this.MissionBoard.transform, new Vector3(100f, 3.5f, 8f), Animation2D.AnimationMode.Position, false, 0f, this.curve, 0.5f, Vector3.one);
        yield return new WaitForSeconds(2f);
        Animation2D.DoAnimate(this.MissionBoard.transform, new Vector3(100f, 6f, 8f), Animation2D.AnimationMode.Position, false, 0f, this.curve, 0.5f, Vector3.one);
    }

    /// <summary>
    /// Same two-step movement as ShowMissionBoard, applied to the mission-over board.
    /// </summary>
    private IEnumerator ShowMissionOverBoard()
    {
        Animation2D.DoAnimate(this.MissionOverBoard.transform, new Vector3(100f, 3.5f, 8f), Animation2D.AnimationMode.Position, false, 0f, this.curve, 0.5f, Vector3.one);
        yield return new WaitForSeconds(2f);
        Animation2D.DoAnimate(this.MissionOverBoard.transform, new Vector3(100f, 6f, 8f), Animation2D.AnimationMode.Position, false, 0f, this.curve, 0.5f, Vector3.one);
    }

    public void CheckMissionCompleteORNot()
    {
        // Runs as a coroutine because a completion waits three seconds between the two board
        // animations.
        base.StartCoroutine("CheckMission");
    }

    /// <summary>
    /// Only the counter belonging to currMission is compared, and only exact equality with the
    /// target completes a mission. On completion the target is raised and saved, the counter is
    /// zeroed and the mission-over board is shown. After three seconds the flag is set,
    /// MissionGenerator moves on, 100 coins go to both UIScript.totalCoin and Car.coinCollected,
    /// and the new mission board is shown. The order of those later steps varies slightly between
    /// cases.
    /// </summary>
    private IEnumerator CheckMission()
    {
        switch (this.currMission)
        {
            case 1:
                // Example: with a target of 20, the call made when the twentieth coin is counted
                // completes the mission, and the next target becomes 40, then 80.
                if (this.Mission1_collectCoins == this.totalCollectedCoins)
                {
                    this.Mission1_collectCoins *= 2;
                    PlayerPrefs.SetInt("playerprefs_Mission1_CollectCoins", this.Mission1_collectCoins);
                    // Zeroing the counter before yielding keeps calls made during the three-second
                    // wait from completing the mission again at its old count.
                    this.totalCollectedCoins = 0;
                    base.StartCoroutine("ShowMissionOverBoard");
                    yield return new WaitForSeconds(3f);
                    // Setting the flag before MissionGenerator is what makes it advance to the
                    // next mission instead of redisplaying this one.
                    PlayerPrefs.SetInt("playerprefs_CurrentMissionCompleted", 1);
                    this.MissionGenerator();
                    UIScript.UIScriptInstance.totalCoin += 100;
                    Car.CarInstance.coinCollected += 100;
                    base.StartCoroutine("ShowMissionBoard");
                    yield return new WaitForSeconds(3f);
                }
                break;

            case 2:
                if (this.Mission2_DestroyEnemyCar == this.totalDestroyedEnemyCar)
                {
                    this.Mission2_DestroyEnemyCar *= 2;
                    PlayerPrefs.SetInt("playerprefs_Mission2_DestroyEnemyCar", this.Mission2_DestroyEnemyCar);
                    this.totalDestroyedEnemyCar = 0;
                    base.StartCoroutine("ShowMissionOverBoard");
                    yield return new WaitForSeconds(3f);
                    // Unlike the other cases, the board animation starts before the reward and
                    // before MissionGenerator rewrites the texts, all within the same frame.
                    base.StartCoroutine("ShowMissionBoard");
                    UIScript.UIScriptInstance.totalCoin += 100;
                    Car.CarInstance.coinCollected += 100;
                    PlayerPrefs.SetInt("playerprefs_CurrentMissionCompleted", 1);
                    this.MissionGenerator();
                    yield return new WaitForSeconds(3f);
                }
                break;

            case 3:
                if (this.Mission3_AvoidObstacle == this.totalAvoidObstacle)
                {
                    this.Mission3_AvoidObstacle *= 2;
                    PlayerPrefs.SetInt("playerprefs_Mission3_AvoidObstacle", this.Mission3_AvoidObstacle);
                    this.totalAvoidObstacle = 0;
                    base.StartCoroutine("ShowMissionOverBoard");
                    yield return new WaitForSeconds(3f);
                    UIScript.UIScriptInstance.totalCoin += 100;
                    Car.CarInstance.coinCollected += 100;
                    PlayerPrefs.SetInt("playerprefs_CurrentMissionCompleted", 1);
                    this.MissionGenerator();
                    base.StartCoroutine("ShowMissionBoard");
                    yield return new WaitForSeconds(3f);
                }
                break;

            case 4:
                if (this.Mission4_AvoidRocket == this.totalAvoidRocket)
                {
                    this.Mission4_AvoidRocket *= 2;
                    PlayerPrefs.SetInt("playerprefs_Mission4_AvoidRocket", this.Mission4_AvoidRocket);
                    this.totalAvoidRocket = 0;
                    base.StartCoroutine("ShowMissionOverBoard");
                    yield return new WaitForSeconds(3f);
                    UIScript.UIScriptInstance.totalCoin += 100;
                    Car.CarInstance.coinCollected += 100;
                    PlayerPrefs.SetInt("playerprefs_CurrentMissionCompleted", 1);
                    this.MissionGenerator();
                    base.StartCoroutine("ShowMissionBoard");
                    yield return new WaitForSeconds(3f);
                }
                break;

            case 5:
                if (this.Mission5_DistTravel == this.totalDistTravel)
                {
                    // Distance grows by a fixed step instead of doubling: 2000 becomes 3000, then
                    // 4000.
                    this.Mission5_DistTravel += 1000;
                    PlayerPrefs.SetInt("playerprefs_Mission5_DistTravel", this.Mission5_DistTravel);
                    this.totalDistTravel = 0;
                    base.StartCoroutine("ShowMissionOverBoard");
                    yield return new WaitForSeconds(3f);
                    UIScript.UIScriptInstance.totalCoin += 100;
                    Car.CarInstance.coinCollected += 100;
                    PlayerPrefs.SetInt("playerprefs_CurrentMissionCompleted", 1);
                    this.MissionGenerator();
                    base.StartCoroutine("ShowMissionBoard");
                    yield return new WaitForSeconds(3f);
                }
                break;

            case 6:
                if (this.Mission6_AvoidEnemyCar == this.totalAvoidEnemycar)
                {
                    this.Mission6_AvoidEnemyCar *= 2;
                    PlayerPrefs.SetInt("playerprefs_Mission6_AvoidEnemyCar", this.Mission6_AvoidEnemyCar);
                    this.totalAvoidEnemycar = 0;
                    base.StartCoroutine("ShowMissionOverBoard");
                    yield return new WaitForSeconds(3f);
                    UIScript.UIScriptInstance.totalCoin += 100;
                    Car.CarInstance.coinCollected += 100;
                    PlayerPrefs.SetInt("playerprefs_CurrentMissionCompleted", 1);
                    this.MissionGenerator();
                    base.StartCoroutine("ShowMissionBoard");
                    yield return new WaitForSeconds(3f);
                }
                break;

            case 7:
                if (this.Mission7_CollectBoostPower == this.totalCollectedBoost)
                {
                    this.Mission7_CollectBoostPower *= 2;
                    PlayerPrefs.SetInt("playerprefs_Mission7_CollectBoostPower", this.Mission7_CollectBoostPower);
                    this.totalCollectedBoost = 0;
                    base.StartCoroutine("ShowMissionOverBoard");
                    yield return new WaitForSeconds(3f);
                    UIScript.UIScriptInstance.totalCoin += 100;
                    Car.CarInstance.coinCollected += 100;
                    PlayerPrefs.SetInt("playerprefs_CurrentMissionCompleted", 1);
                    this.MissionGenerator();
                    base.StartCoroutine("ShowMissionBoard");
                    yield return new WaitForSeconds(3f);
                }
                break;

            case 8:
                if (this.Mission8_collectMegnatePower == this.totalCollectedMegnate)
                {
                    this.Mission8_collectMegnatePower *= 2;
                    PlayerPrefs.SetInt("playerprefs_Mission8_CollectMagnatePower", this.Mission8_collectMegnatePower);
                    this.totalCollectedMegnate = 0;
                    base.StartCoroutine("ShowMissionOverBoard");
                    yield return new WaitForSeconds(3f);
                    UIScript.UIScriptInstance.totalCoin += 100;
                    Car.CarInstance.coinCollected += 100;
                    PlayerPrefs.SetInt("playerprefs_CurrentMissionCompleted", 1);
                    this.MissionGenerator();
                    base.StartCoroutine("ShowMissionBoard");
                    yield return new WaitForSeconds(3f);
                }
                break;

            case 9:
                if (this.Mission9_CollectDoubleScore == this.totalCollectedDoubleScore)
                {
                    this.Mission9_CollectDoubleScore *= 2;
                    PlayerPrefs.SetInt("playerprefs_Mission9_CollectDoubleScorePower", this.Mission9_CollectDoubleScore);
                    this.totalCollectedDoubleScore = 0;
                    base.StartCoroutine("ShowMissionOverBoard");
                    yield return new WaitForSeconds(3f);
                    UIScript.UIScriptInstance.totalCoin += 100;
                    Car.CarInstance.coinCollected += 100;
                    PlayerPrefs.SetInt("playerprefs_CurrentMissionCompleted", 1);
                    this.MissionGenerator();
                    base.StartCoroutine("ShowMissionBoard");
                    yield return new WaitForSeconds(3f);
                }
                break;

            case 10:
                if (this.Mission10_CoinWithMegnate == this.totalCoinWithMegnate)
                {
                    this.Mission10_CoinWithMegnate *= 2;
                    PlayerPrefs.SetInt("playerprefs_Mission10_CollectCoinWithMegnatePower", this.Mission10_CoinWithMegnate);
                    this.totalCoinWithMegnate = 0;
                    base.StartCoroutine("ShowMissionOverBoard");
                    yield return new WaitForSeconds(3f);
                    Car.CarInstance.coinCollected += 100;
                    UIScript.UIScriptInstance.totalCoin += 100;
                    PlayerPrefs.SetInt("playerprefs_CurrentMissionCompleted", 1);
                    this.MissionGenerator();
                    base.StartCoroutine("ShowMissionBoard");
                    yield return new WaitForSeconds(3f);
                }
                break;

            case 11:
                if (this.Mission11_DestroyEcarWithBoost == this.totalDestroyEcarwithBoost)
                {
                    this.Mission11_DestroyEcarWithBoost *= 2;
                    PlayerPrefs.SetInt("playerprefs_Mission11_DestroyeCarWithBoost", this.Mission11_DestroyEcarWithBoost);
                    this.totalDestroyEcarwithBoost = 0;
                    base.StartCoroutine("ShowMissionOverBoard");
                    yield return new WaitForSeconds(3f);
                    UIScript.UIScriptInstance.totalCoin += 100;
                    Car.CarInstance.coinCollected += 100;
                    PlayerPrefs.SetInt("playerprefs_CurrentMissionCompleted", 1);
                    this.MissionGenerator();
                    base.StartCoroutine("ShowMissionBoard");
                    yield return new WaitForSeconds(3f);
                }
                break;
        }
        // When no case completes, the coroutine ends after a single frame.
        yield return null;
    }
}
