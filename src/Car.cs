/*
 * Tracks the player car's score and distance each frame and handles the pickups it drives through.
 * While the game is unpaused and CarMove reports a tap, Update turns forward travel into a
 * distance, adds the enemy score, and shows a pair of distance markers each time another 1000 is
 * reached. OnTriggerEnter reacts to tagged pickups by counting coins, bumping mission counters and
 * starting one named coroutine per power-up. Each coroutine holds its power-up on for a 5-second
 * timer and then clears its flags. StopPowerCoroutine and StartPowerCoroutine halt and restart all
 * four, and ResetCar restores the run's counters and displays.
 */
using System.Collections;
using UnityEngine;

public class Car : MonoBehaviour {
    #region Variables

    /// <summary>
    /// Assigned in OnEnable, so it points at whichever Car was enabled most recently.
    /// </summary>
    public static Car CarInstance = null;
    public  int    coinCollected;
    public static int    DistanceTravel;
    public Transform cam;

    public CreateList pCar;

    /// <summary>
    /// These public static flags mark a power-up as active. Each coroutine sets its flag while it
    /// runs and clears it when its timer ends.
    /// </summary>
    public static bool _isMangnetActivate;
    public static bool _isBoostActivate;

    public static bool _isDoubleShootActivate;

    public static bool _isDoubleScoreActivate;

    public GameObject X2Texture;

    public TextMesh coin;

    public TextMesh         scoreDisplay;

    public ParticleSystem magnet;

    public ParticleSystem BoostParticle;

    private Vector3 velocity;
    private Vector3 CarPos;

    /// <summary>
    /// A set trigger flag marks a fresh pickup, so the matching coroutine restarts its timer at 5.
    /// When the flag is clear, the coroutine carries on from the timer's current value.
    /// </summary>
    private bool _isMegnateTrigger;
    private bool _isBoostTrigger;
    private bool _isDoublrScoreTrigger;
    private bool _isDoubleShootTrigger;
    /// <summary>
    /// Whole seconds left on each power-up. StopPowerCoroutine leaves them as they are, so a later
    /// StartPowerCoroutine resumes from them.
    /// </summary>
    private int  boostTimer;
    private int  megnateTimer;

    private int doubleScoreTimer;

    private int doubleShootTimer;

    public TextMesh DistaceDisplay;
    public TextMesh DistaceDisplay1;

    public Transform _transCar;

    /// <summary>
    /// The distance at which the next marker pair is shown. It starts at 1000, rises by 1000 per
    /// marker, and ResetCar sets it back.
    /// </summary>
    private int distCount = 1000;
    private int totalCoin;
    private int TotalScore;

    #endregion

    #region OnEnable, Start & Update

    private void OnEnable () {
        CarInstance = this;
    }

    private void Start () {
        _transCar = transform;
    }

    private void Update () {
        if ( !UIScript._isPause && CarMove.CarMoveInstance._isTap ) {
            // The int cast applies to the difference before the integer division. For example, z =
            // 2010 with StartCarPos = 10 gives 2000 / 2 = 1000.
            DistanceTravel =
                ( int ) ( _transCar.position.z - CarMove.CarMoveInstance.StartCarPos ) / 2;
            // The shown score is distance plus enemy score. With distance 1000 and enemyScore 250,
            // the display reads 1250.
            TotalScore = DistanceTravel + UIScript.UIScriptInstance.enemyScore;
            scoreDisplay.text = string.Empty + TotalScore;

            // A marker appears on the first frame where the distance reaches the next threshold.
            // The threshold then moves up by 1000.
            if ( DistanceTravel >= distCount ) {
                // The two markers sit at fixed x positions on either side, 15 units ahead of the
                // car at its current height.
                DistaceDisplay.transform.position = new Vector3 (
                    -7.6f, _transCar.position.y, _transCar.position.z + 15 );
                DistaceDisplay.text = DistanceTravel + " m";
                DistaceDisplay.gameObject.SetActive ( true );
                DistaceDisplay1.transform.position = new Vector3 (
                    4.2f, _transCar.position.y, _transCar.position.z + 15 );
                DistaceDisplay1.text = DistanceTravel + " m";
                DistaceDisplay1.gameObject.SetActive ( true );

                // The distance goes to MissionManager only when the current mission is 5, and only
                // on frames that cross a threshold.
                if ( MissionManager.Instance.currMission == 5 ) {
                    MissionManager.Instance.totalDistTravel = DistanceTravel;
                    MissionManager.Instance.CheckMissionCompleteORNot ();
                }

                distCount += 1000;
            }
        }
    }

    #endregion

    #region Collider

    private void OnTriggerEnter ( Collider cldr ) {
        if ( cldr.gameObject.CompareTag ( "Magnet" ) ) {
            SoundManager.Instance.Play_SFX ( SoundManager.Instance.clip_Coin );
            if ( MissionManager.Instance.currMission == 8 ) {
                MissionManager.Instance.totalCollectedMegnate++;
                MissionManager.Instance.CheckMissionCompleteORNot ();
            }

            _isMangnetActivate = true;
            _isMegnateTrigger  = true;
            // Started by name so StopPowerCoroutine can stop it with StopCoroutine(string). A
            // running one is stopped first, so a second pickup restarts the 5 seconds.
            StopCoroutine ( "MagnetPowerCoroutine" );
            StartCoroutine ( "MagnetPowerCoroutine" );
        }

        if ( cldr.gameObject.CompareTag ( "Boost" ) ) {
            SoundManager.Instance.Play_SFX ( SoundManager.Instance.clip_Coin );
            if ( MissionManager.Instance.currMission == 7 ) {
                MissionManager.Instance.totalCollectedBoost++;
                MissionManager.Instance.CheckMissionCompleteORNot ();
            }

            // A pickup during an active boost is ignored: the timer is not reset and the +20 speed
            // is not added twice.
            if ( !_isBoostActivate ) {
                _isBoostTrigger = true;
                StartCoroutine ( "BoostPowerCoroutine" );
            }
        }

        if ( cldr.gameObject.CompareTag ( "DoubleShoot" ) ) {
            SoundManager.Instance.Play_SFX ( SoundManager.Instance.clip_Coin );
            _isDoubleShootTrigger = true;
            StopCoroutine ( "DoubleShootPowerCoroutine" );
            StartCoroutine ( "DoubleShootPowerCoroutine" );
        }

        if ( cldr.gameObject.CompareTag ( "DoubleScore" ) ) {
            SoundManager.Instance.Play_SFX ( SoundManager.Instance.clip_Coin );
            if ( MissionManager.Instance.currMission == 9 ) {
                MissionManager.Instance.totalCollectedDoubleScore++;
                MissionManager.Instance.CheckMissionCompleteORNot ();
            }

            _isDoublrScoreTrigger = true;
            StopCoroutine ( "DoubleScorePowerCoroutine" );
            StartCoroutine ( "DoubleScorePowerCoroutine" );
        }

        if ( cldr.gameObject.CompareTag ( "Coin" ) ) {
            SoundManager.Instance.Play_SFX ( SoundManager.Instance.clip_Coin );
            coinCollected++;
            UIScript.UIScriptInstance.totalCoin = UIScript.UIScriptInstance.totalCoin + 1;
            coin.text                           = string.Empty + coinCollected;
            if ( MissionManager.Instance.currMission == 1 ) {
                MissionManager.Instance.totalCollectedCoins++;
                MissionManager.Instance.CheckMissionCompleteORNot ();
            }

            // Coins count toward mission 10 only while the magnet flag is set.
            if ( MissionManager.Instance.currMission == 10 && _isMangnetActivate ) {
                MissionManager.Instance.totalCoinWithMegnate++;
                MissionManager.Instance.CheckMissionCompleteORNot ();
            }
        }

        // A CoinX10 pickup adds 10 to both counters but updates no mission counter.
        if ( cldr.gameObject.CompareTag ( "CoinX10" ) ) {
            SoundManager.Instance.Play_SFX ( SoundManager.Instance.clip_Coin );
            coinCollected                       += 10;
            UIScript.UIScriptInstance.totalCoin = UIScript.UIScriptInstance.totalCoin + 10;
            coin.text                           =  string.Empty + coinCollected;
        }
    }

    #endregion

    #region Coroutine

    private IEnumerator MagnetPowerCoroutine () {
        magnet.Play ();
        // On a fresh pickup the timer starts at 5. On a restart without a trigger, only the active
        // flag is set again and the leftover timer is used.
        if ( _isMegnateTrigger ) {
            megnateTimer = 5;
        } else {
            _isMangnetActivate = true;
        }

        // The loop waits one second and then decrements, so a timer of 5 lasts about five seconds.
        // A timer of 0 skips the loop, and the cleanup runs at once.
        while ( megnateTimer >= 1 && megnateTimer <= 5 ) {
            yield return new WaitForSeconds ( 1 );
            megnateTimer--;
        }

        megnateTimer       = 0;
        _isMangnetActivate = false;
        _isMegnateTrigger  = false;
        magnet.Stop ();
    }

    private IEnumerator DoubleShootPowerCoroutine () {
        _isDoubleShootActivate = true;
        if ( _isDoubleShootTrigger ) {
            doubleShootTimer = 5;
        }

        while ( doubleShootTimer >= 1 && doubleShootTimer <= 5 ) {
            yield return new WaitForSeconds ( 1 );
            doubleShootTimer--;
        }

        doubleShootTimer       = 0;
        _isDoubleShootTrigger  = false;
        _isDoubleShootActivate = false;
    }

    private IEnumerator DoubleScorePowerCoroutine () {
        X2Texture.SetActive ( true );
        _isDoubleScoreActivate = true;
        if ( _isDoublrScoreTrigger ) {
            doubleScoreTimer = 5;
        }

        while ( doubleScoreTimer >= 1 && doubleScoreTimer <= 5 ) {
            yield return new WaitForSeconds ( 1 );
            doubleScoreTimer--;
        }

        doubleScoreTimer = 0;
        X2Texture.SetActive ( false );
        _isDoublrScoreTrigger  = false;
        _isDoubleScoreActivate = false;
    }

    private IEnumerator BoostPowerCoroutine () {
        _isBoostActivate = true;
        BoostParticle.Play ();
        // Every run adds 20 and removes it again at the end, so a finished boost leaves carSpeed
        // where it was.
        CarMove.carSpeed += 20;
        if ( _isBoostTrigger ) {
            boostTimer = 5;
        }

        // If the timer is 0 when this starts, for example when StartPowerCoroutine runs with no
        // boost pending, the +20 is taken back straight away.
        while ( boostTimer >= 1 && boostTimer <= 5 ) {
            yield return new WaitForSeconds ( 1 );
            boostTimer--;
        }

        CarMove.carSpeed -= 20;
        boostTimer       =  0;
        _isBoostActivate =  false;
        _isBoostTrigger  =  false;
        BoostParticle.Stop ();
    }

    public void StopPowerCoroutine () {
        StopCoroutine ( "MagnetPowerCoroutine" );
        _isMangnetActivate = false;
        _isMegnateTrigger  = false;
        magnet.Stop ();

        StopCoroutine ( "BoostPowerCoroutine" );
        // The 20 is removed only when a boost was running, which keeps carSpeed matched with the
        // +20 added in BoostPowerCoroutine.
        if ( _isBoostActivate ) {
            BoostParticle.Stop ();
            _isBoostTrigger  =  false;
            _isBoostActivate =  false;
            CarMove.carSpeed -= 20;
        }

        StopCoroutine ( "DoubleScorePowerCoroutine" );
        // The trigger flags are cleared, so a later StartPowerCoroutine continues each stored
        // timer instead of resetting it to 5.
        _isDoublrScoreTrigger  = false;
        _isDoubleScoreActivate = false;
        X2Texture.SetActive ( false );

        StopCoroutine ( "DoubleShootPowerCoroutine" );
        _isDoubleShootActivate = false;
        _isDoubleShootTrigger  = false;
    }

    /// <summary>
    /// Starts all four coroutines without trigger flags. Each resumes from its stored timer, and a
    /// power-up whose timer is 0 ends at once.
    /// </summary>
    public void StartPowerCoroutine () {
        StartCoroutine ( "MagnetPowerCoroutine" );
        StartCoroutine ( "BoostPowerCoroutine" );
        StartCoroutine ( "DoubleScorePowerCoroutine" );
        StartCoroutine ( "DoubleShootPowerCoroutine" );
    }

    /// <summary>
    /// Moves the car back to z = 2 on the centre line, keeping its height. It zeroes the coin and
    /// distance counters and the score and coin displays, and clears the active flags, the X2
    /// texture and the magnet effect. distCount goes back to 1000 so the markers show again from
    /// 1000.
    /// </summary>
    public void ResetCar () {
        _transCar.position = new Vector3 ( 0, _transCar.position.y, 2 );
        coinCollected      = 0;
        DistanceTravel     = 0;
        scoreDisplay.text  = "0";
        coin.text          = "0";
        _isMangnetActivate = false;
        _isBoostActivate   = false;
        _isDoubleShootActivate = false;
        _isDoubleScoreActivate = false;
        X2Texture.SetActive ( false );
        magnet.Stop ();
        distCount = 1000;
    }

    #endregion
}
