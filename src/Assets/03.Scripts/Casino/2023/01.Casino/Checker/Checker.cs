/*
 * Runs a 5×5 betting grid whose winning cell is chosen by two server-picked wheel numbers, then
 * offers an odd/even double-up round on a third wheel. Update reads touch, mouse and keyboard each
 * frame, then watches the wheel and flip animations; when one stops, a completion handler computes
 * the result and sets the phase flags (BetFlag, StartFlag, TakeFlag, OddFlag, EvenFlag) for the
 * next step. Bets go out through SocketHandler, and the server's replies arrive in
 * JOIN_CHACKER_GAME, SetPlaceBetResponce, OddAndEvenBetResponce and TakeSuccessfully, which set
 * the shared winning fields before any animation starts. Winnings, the star counter and the bonus
 * counter live in fields that the double-up, take and bonus timers all read and change.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public partial class Checker : MonoBehaviour
{
    public delegate void closewindowdelegate(object sender);

    private delegate void serviceDelegate(string parameter, ref string result);

    /// <summary>
    /// Static access point assigned in Awake; if a second instance awakes, it replaces the first.
    /// </summary>
    public static Checker Instance;

    /// <summary>
    /// Filled by the raycasts in inputManager and read by InputWorkHandle through
    /// hit.transform.name, so a raycast must have succeeded in the same frame before the handler
    /// runs.
    /// </summary>
    private RaycastHit hit;

    /// <summary>
    /// These transforms are snapped straight to the result angles. Each main wheel uses 72 degrees
    /// per number, so five numbers fill a turn. The double-up wheel uses 36 degrees per number.
    /// numSlot is tilted to one of the angles listed for the payout value.
    /// </summary>
    public Transform numSlot;
    public Transform bigWheel;
    public Transform smallWheel;
    public Transform dupWheel;

    /// <summary>
    /// Both clips are played by name on flipAnimation. The anti-clockwise clip turns the board into
    /// the double-up view and the clockwise clip turns it back; Update checks the matching flags to
    /// act once each clip ends.
    /// </summary>
    public AnimationClip flipClockWise;
    public AnimationClip flipAntiClockWise;

    public Animation numSlotAnim;
    public Animation bigWheelAnim;
    public Animation smallWheelAnim;
    public Animation dupWheelAnim;
    public Animation flipAnimation;
    public Animation logopAnimation;

    /// <summary>
    /// Star animations lit from index 0 up to counter_star - 1 to show double-up progress. The code
    /// indexes up to g_iTotalStar - 1, so the array needs at least eleven entries.
    /// </summary>
    public Animation[] star;

    /// <summary>
    /// One label per grid cell, indexed like betval, which holds the chip count shown.
    /// </summary>
    public TextMesh[] txtbet;
    public TextMesh txtcredit;
    public TextMesh txtmsgbox;
    public TextMesh txtwinner;
    public TextMesh txtdupbonus;
    public TextMesh g_tmLastFiveMain;
    public TextMesh g_tmLastFiveDouble;

    public Sprite g_sRedBetButton;
    public Sprite g_sBlueBetButton;

    public SpriteRenderer g_srArrow;
    public SpriteRenderer g_srStartButton;
    public SpriteRenderer g_srEvenButton;
    public SpriteRenderer g_srOddButton;
    public SpriteRenderer g_srHalfTakeButton;
    public SpriteRenderer g_srTakeButton;
    public SpriteRenderer g_srDupLogo;
    public SpriteRenderer g_srPayLogo;
    /// <summary>
    /// One overlay per cell. It shows the red sprite when the cell holds chips and the blue sprite
    /// for the keyboard cursor. The sprite is set to null for empty cells and toggled with enabled.
    /// </summary>
    public SpriteRenderer[] g_srRedBetButton;

    /// <summary>
    /// MainBigWheel and MainSmallWheel hold the last five main results at matching indexes.
    /// DoubleUpWheel feeds the on-screen double-up history. TempDoubleUpWheel keeps a five-entry,
    /// zero-padded copy for the outgoing double-up data strings. Entries may be ints or
    /// one-character strings, which is why every read goes through ToString().
    /// </summary>
    private ArrayList MainBigWheel;
    private ArrayList MainSmallWheel;
    private ArrayList DoubleUpWheel;
    private ArrayList TempDoubleUpWheel;

    public AudioClip loading;
    public AudioClip startwheel;
    public AudioClip bet;
    public AudioClip take;
    public AudioClip takeend;
    public AudioClip lose;
    public AudioClip win;
    public AudioClip dupload;
    public AudioClip dupwin;
    public AudioClip duplose;
    public AudioClip dupwheelturn;
    public AudioClip exit;

    public AudioSource audioSource;
    public AudioSource wheelAudioSource;

    /// <summary>
    /// The seven payout values that slotPositionAngle has angle tables for; every value in
    /// bellymaindata is one of them.
    /// </summary>
    private int[] slotNum = new int[]
    {
        10,
        15,
        20,
        25,
        50,
        100,
        500
    };

    /// <summary>
    /// Each payout has four candidate X-axis angles for numSlot. slotPositionAngle picks one at
    /// random, so every table must keep exactly four entries to match Random.Range(0, 4).
    /// </summary>
    private float[] tenNumPos = new float[]
    {
        284.7f,
        212.8f,
        97.8f,
        284.7f
    };

    private float[] fifteenNumPos = new float[]
    {
        299.6f,
        198.4f,
        299.6f,
        198.4f
    };

    private float[] twentyNumPos = new float[]
    {
        357.3f,
        141.2f,
        357.3f,
        141.2f
    };

    private float[] tFiveNumPos = new float[]
    {
        183.9f,
        314.2f,
        183.9f,
        314.2f
    };

    private float[] fiftyNumPos = new float[]
    {
        328.5f,
        169.4f,
        328.5f,
        169.4f
    };

    private float[] hundredNumPos = new float[]
    {
        343.3f,
        241.6f,
        226.7f,
        155.5f
    };

    private float[] fHundredNumPos = new float[]
    {
        127.3f,
        112.5f,
        11.7f,
        -89.9f
    };

    /// <summary>
    /// The number of grid cells (5×5). All per-cell loops, the cursor wrap-around and
    /// AutoStartFunction's "all cells full" test use it.
    /// </summary>
    private int MAX_BET_NUMBER = 25;

    /// <summary>
    /// The number of stars. When counter_star reaches this value, the double-up bonus is paid.
    /// </summary>
    private int g_iTotalStar = 11;

    /// <summary>
    /// Set when the main wheels start spinning. Update clears it on the first frame bigWheelAnim is
    /// no longer playing, so the completion work runs exactly once per spin.
    /// </summary>
    private bool g_bMainGame;

    private bool g_bDupGame;

    /// <summary>
    /// Each flag is set when a flip clip starts. Update waits for flipAnimation to stop, then
    /// clears the flag and continues into the double-up spin (anti-clockwise) or back to betting
    /// (clockwise).
    /// </summary>
    private bool g_bFlipWheelClockWise;

    private bool g_bFlipWheelAntiClockWise;

    private bool g_bGlowWinNum;

    /// <summary>
    /// Toggled on every GlowButton tick. The other m_bGlow* flags choose which sprites follow this
    /// on/off beat.
    /// </summary>
    private bool m_bGlowButton;

    private bool m_bGlowDupLogo;

    private bool m_bGlowArrow;

    private bool m_bGlowStartButton;

    private bool m_bGlowEvenButton;

    private bool m_bGlowOddButton;

    private bool m_bGlowHalfTakeButton;

    private bool m_bGlowTakeButton;

    /// <summary>
    /// Name of the object under the finger when a touch began. The action fires only while the
    /// touch stays over that same object.
    /// </summary>
    private string stringOnTouchBegan = string.Empty;

    /// <summary>
    /// Makes a touch trigger InputWorkHandle only once; it is cleared when the touch ends.
    /// </summary>
    private bool g_bBetStart;

    /// <summary>
    /// Cursor order for the Left and Right keys: maps step position g_iLRNumber to a cell index.
    /// For example, position 1 is cell 5, so pressing Right from cell 0 moves to cell 5.
    /// </summary>
    private int[] g_iLRMove = new int[]
    {
        0,
        5,
        15,
        20,
        1,
        6,
        16,
        21,
        2,
        7,
        17,
        22,
        3,
        8,
        10,
        13,
        18,
        23,
        4,
        9,
        11,
        12,
        14,
        19,
        24
    };
    /// <summary>
    /// Inverse of g_iLRMove: maps a cell index back to its step position, so Up, Down and Tab keep
    /// g_iLRNumber in step. For example, g_iLRMove[4] is 1 and g_iDownToLeft[1] is 4. The two
    /// tables must stay inverse permutations of 0..24.
    /// </summary>
    private int[] g_iDownToLeft = new int[]
    {
        0,
        4,
        8,
        12,
        18,
        1,
        5,
        9,
        13,
        19,
        14,
        20,
        21,
        15,
        22,
        2,
        6,
        10,
        16,
        23,
        3,
        7,
        11,
        17,
        24
    };

    private int g_iLRNumber;

    /// <summary>
    /// Most chips a single cell can hold. A cell at this value no longer takes bets and keeps its
    /// red sprite under the cursor.
    /// </summary>
    private const int MAX_BET = 1000;

    private const int MAX = 5;

    private int sum_of_bet_value;

    /// <summary>
    /// The balance must be above this before each one-chip bet. A balance of 1.00 is allowed and
    /// drops to 0.00; a balance of 0.50 is refused. This keeps the one-chip decrement from going
    /// below zero.
    /// </summary>
    private double min_balance_allowed = 0.999999;

    /// <summary>
    /// UpdateCreditPoint re-stakes the previous bets only if the balance minus the total stake is
    /// strictly greater than this value. At 0, a balance of 50 against a stake of 50 is refused.
    /// </summary>
    private int min_balance_allowedEx;

    private int stop_angle;

    private int stop_angle1;

    private int[] bellyupperhalf = new int[]
    {
        25, 25, 20, 20, 20, 20, 20, 20, 20, 20, 25, 20, 25, 20, 100, 100,
        20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 25, 20, 10, 20,
        20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 25, 20, 20, 25
    };

    /// <summary>
    /// SetPlaceBetResponce looks up the payout as bellymaindata[winBhav], so the server's index
    /// must be within 0..46 (47 entries). Every value here has an angle table in slotPositionAngle.
    /// </summary>
    private int[] bellymaindata = new int[]
    {
        10, 10, 15, 10, 15, 10, 25, 10, 10, 50, 10, 15, 10, 100, 10, 20,
        10, 25, 10, 15, 10, 50, 10, 10, 100, 10, 15, 10, 20, 15, 20, 10,
        10, 500, 10, 25, 10, 10, 50, 10, 10, 25, 10, 20, 10, 10, 20
    };

    private int[] bellylowerhalf = new int[]
    {
        20, 15, 10, 15, 10, 25, 10, 10, 50, 10, 15, 10, 100, 10, 20, 10,
        25, 10, 15, 10, 50, 10, 10, 100, 10, 15, 10, 20, 15, 20, 10, 10,
        500, 10, 25, 10, 10, 25, 10, 10, 25, 10, 20, 15, 10, 50, 10
    };

    private int[] arrmaindata1 = new int[5];

    private int[] arrmaindata2 = new int[5];

    private int[] arrdupdata = new int[5];

    private int no_of_round = 6;

    private int no_of_round1 = 6;

    private double speed_of_wheel = 2.0;

    private double speed_of_wheel1 = 2.0;

    private int counter;

    /// <summary>
    /// Big-wheel result, 1..5, from the server. bigWheel is set to 72 * (n - 1) degrees; for
    /// example, 3 gives 144.
    /// </summary>
    private int winning_Number;

    private int winning_Number2;

    /// <summary>
    /// Double-up wheel result from the server. Its parity decides an odd or even win, and dupWheel
    /// is set to 36 * n degrees; for example, 7 gives 252.
    /// </summary>
    private int dup_win_num;

    /// <summary>
    /// The double-up multiplier flag from the server (dupX). When it is 1, a win pays ×4 and moves
    /// the stars by two instead of ×2 and one.
    /// </summary>
    private int counter_dup_logo;

    private int payment_amt;

    /// <summary>
    /// The main multiplier flag from the server (mainX). When it is 1, the main win is doubled and
    /// the pay logo animates.
    /// </summary>
    private int counter_logo;

    /// <summary>
    /// Winnings not yet collected. The double-up round doubles, quadruples or zeroes it, and
    /// Timer_Take_Tick drains it into the balance.
    /// </summary>
    private int winning_value;

    private int dupcounter;

    /// <summary>
    /// Bonus counter shown in txtdupbonus. The first odd/even pick sets it to 101, each later pick
    /// adds one up to 999, and Timer_FevBonus_Tick pays it out once eleven stars are lit.
    /// </summary>
    private int dupFevBonus;

    /// <summary>
    /// Records the double-up pick: 1 for odd, 2 for even. CalculateDupWinPoint reads it.
    /// </summary>
    private int WhichButtonPress;

    /// <summary>
    /// Number of lit stars, kept within 0..11 by every update except the single-step win, which
    /// relies on the bonus resetting it at 11.
    /// </summary>
    private int counter_star;

    /// <summary>
    /// How many stars the last double-up loss removed. StarGlowFunction(0) uses it to stop exactly
    /// those star indexes.
    /// </summary>
    private int star_decrement;

    private int game_cat;

    private int stamp_id;

    private int session_id;

    /// <summary>
    /// Win predicted for the outgoing data strings. It is computed from the server result before
    /// the animation shows it.
    /// </summary>
    private int winpointxml;

    private int mi_xml;

    private int di_xml;

    private int prevwin;

    private int pmembhgcnt;

    private int db_delay;

    private int spmem_amt;

    private int dup_spamt;

    private long spzm_gamecnt;

    /// <summary>
    /// Reduced by every take and every bonus payout through UpdateMasAmt.
    /// </summary>
    private int masamtchecker;

    /// <summary>
    /// Copy of the star count used in the outgoing data. The pre-spin calculators update it, while
    /// counter_star changes only after the double-up wheel stops.
    /// </summary>
    private int starglow_xml;

    private int[] array_bet = new int[25];

    /// <summary>
    /// Chips per cell. The cell index is (big - 1) * 5 + (small - 1); for example, big 3 and small
    /// 2 give cell 11.
    /// </summary>
    private int[] betval = new int[25];

    [SerializeField]
    private bool FirstDupFlag;

    private bool flag_deal_glow;

    private bool flag_even_glow;

    private bool flag_odd_glow;

    private bool flag_take_glow;

    private bool flag_arrow_glow;

    private bool flag_duplogo_glow;

    /// <summary>
    /// BetFlag lets chips be placed, StartFlag lets Start send the round, and TakeFlag lets
    /// winnings be collected. The phase handlers set and clear them together.
    /// </summary>
    private bool BetFlag;

    private bool StartFlag;

    private bool TakeFlag;

    /// <summary>
    /// Marks that the previous round's bets are still on the grid. The next bet press clears them
    /// (InitilizeAllBetButtons), while pressing Start again re-stakes them.
    /// </summary>
    private bool already_start;

    /// <summary>
    /// Tells UpdateCreditPoint that Start is re-staking bets already on the grid, so their total
    /// must be deducted now. Chips placed one by one were already deducted as they went on.
    /// </summary>
    private bool firstGameCompleted;

    private bool OddFlag;

    private bool EvenFlag;

    private bool DupTakeFlag;

    /// <summary>
    /// True while the screen shows a state restored on join. The wheel completion handlers then
    /// skip win calculation because the win came from the server.
    /// </summary>
    private bool lastflag;

    /// <summary>
    /// Keyboard input is ignored until Checker_Loaded has set this and Delay_timer_Tick has set
    /// delayflag.
    /// </summary>
    private bool KeyEnableFlag;

    private bool firstgamedelay;

    private bool delayflag;

    /// <summary>
    /// Makes the first chip of a round require a balance of at least min_bet; if the balance is
    /// lower, betting is closed for the round.
    /// </summary>
    private bool firsttime_bet;

    /// <summary>
    /// Set when a claim is sent, so TakeSuccessfully acts once per claim.
    /// </summary>
    private bool chktaketransfer;

    private bool flagdupwheel3Drotation;

    private int[] CheDllOutput = new int[7];

    private int[] CheDllDupOut = new int[2];

    /// <summary>
    /// The cell under the keyboard cursor; -1 until a cell is chosen. From -1, Up wraps to cell 24
    /// and Down or Tab go to cell 0.
    /// </summary>
    private int BetButtonNo = -1;

    /// <summary>
    /// Minimum total stake per round. GetBalancePt replaces a server value of 0 with 1.
    /// </summary>
    private int min_bet = 1;

    private string gametype = "A";

    private string mem_type = "N";

    private string dmemtype = "N";

    private string ppstr = "YOUR_DECRYPTION_KEY";

    private string datapwd = "YOUR_DATA_PASSWORD";

    private string mem_id = "";

    private string prad_str = "";

    private string pradtake_str = "";

    public TextMesh txtStartBtn;
    public TextMesh txtStartSadBtn;
    public TextMesh txtTakeBtn;
    public TextMesh txtTakeSadBtn;
    public TextMesh txtHalfTakeBtn;
    public TextMesh txtHalfTakeSadBtn;
    public TextMesh txtOddBtn;
    public TextMesh txtOddSadBtn;
    public TextMesh txtEvenBtn;
    public TextMesh txtEvenSadBtn;
    public TextMesh txtExitBtn;
    public TextMesh txtExitSadBtn;

    public Font fontMarathi;
    public Font fontGujarati;

    /// <summary>
    /// Key of the message on screen, kept so changeLanguage can render it again in the new
    /// language.
    /// </summary>
    private string lastMsg = "";

    public event closewindowdelegate messageclose;

    /// <summary>
    /// Sets the static instance and forces the main camera to a fixed aspect ratio, whatever the
    /// window shape.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        Camera.main.aspect = 1.4222223f;
    }

    /// <summary>
    /// Language and fonts are applied first, so labels are ready before any message.
    /// InitializeGameData must come before Checker_Loaded because the join restore writes into the
    /// history lists it creates. GlowButton then blinks the flagged sprites every 0.3 s.
    /// </summary>
    private void Start()
    {
        changeLanguage();

        InitializeGameData();
        Checker_Loaded();
        InvokeRepeating("GlowButton", 0.3f, 0.3f);
        audioSource.PlayOneShot(loading);
    }

    /// <summary>
    /// Reads input first, then checks each animation flag. A branch acts only on the first frame
    /// its animation has stopped, and it clears its flag so the follow-up runs once.
    /// </summary>
    private void Update()
    {
        inputManager();
        KeyBoardInputWork();
        // The flip into the double-up view has ended: show the double-up history and spin the
        // double-up wheel to the result already received.
        if (g_bFlipWheelAntiClockWise && !flipAnimation.isPlaying)
        {
            g_bFlipWheelAntiClockWise = false;
            m_bGlowDupLogo = true;
            g_tmLastFiveDouble.gameObject.SetActive(true);
            fun_doubleup();
        }
        // The flip back to the main board has ended: show the main history and reopen betting for
        // a new round.
        if (g_bFlipWheelClockWise && !flipAnimation.isPlaying)
        {
            g_bFlipWheelClockWise = false;
            g_tmLastFiveMain.gameObject.SetActive(true);
            sbMainDupDataRev_Completed();
        }
        // Both history texts stay hidden while the board turns; the branches above show them again
        // when the clip stops.
        if (flipAnimation.isPlaying)
        {
            g_tmLastFiveDouble.gameObject.SetActive(false);
            g_tmLastFiveMain.gameObject.SetActive(false);
        }
        // The main wheels have stopped. The early return means a double-up completion can be
        // handled on the next frame at the earliest.
        if (g_bMainGame && !bigWheelAnim.isPlaying)
        {
            g_bMainGame = false;
            ShowLastFiveMainData();
            Animation_wheel_Completed();
            m_bGlowArrow = true;
            wheelAudioSource.Stop();
            return;
        }
        // The double-up wheel has stopped. The visible history is updated now, after the spin,
        // while the temporary copy was already updated when the reply arrived.
        if (g_bDupGame && !dupWheelAnim.isPlaying)
        {
            g_bDupGame = false;
            AddLastFiveDupData();
            ShowLastFiveDupData();
            Animation_wheel2_Completed();
        }
    }
    private void KeyBoardInputWork()
    {
        KeyDownFunction();
        KeyUpFunction();
    }

    /// <summary>
    /// Turns key presses into the same actions as touch: odd/even/take during the double-up choice,
    /// and cell bets, cursor moves, Start and take otherwise.
    /// </summary>
    private void KeyDownFunction()
    {

        // While Alt is held, the flag is set so OnApplicationQuit cancels a quit request. This
        // return also skips every other key, including Escape.
        if (Input.GetKey(KeyCode.AltGr) || Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
        {
            GlobalData.isAltPress = true;
            return;
        }

        if (!KeyEnableFlag || !delayflag)
        {
            return;
        }

        // During the double-up choice, digit keys act by parity: odd digits, B and O pick odd;
        // even digits, S and E pick even. Space or keypad period takes the winnings.
        if (OddFlag || EvenFlag)
        {
            if (Input.GetKeyDown(KeyCode.Keypad1) || Input.GetKeyDown(KeyCode.Alpha1) ||
                Input.GetKeyDown(KeyCode.Keypad3) || Input.GetKeyDown(KeyCode.Alpha3) ||
                Input.GetKeyDown(KeyCode.Keypad5) || Input.GetKeyDown(KeyCode.Alpha5) ||
                Input.GetKeyDown(KeyCode.Keypad7) || Input.GetKeyDown(KeyCode.Alpha7) ||
                Input.GetKeyDown(KeyCode.Keypad9) || Input.GetKeyDown(KeyCode.Alpha9) ||
                Input.GetKeyDown(KeyCode.B) || Input.GetKeyDown(KeyCode.O))
            {
                UpdateOddButton();
            }
            else if (Input.GetKeyDown(KeyCode.Keypad0) || Input.GetKeyDown(KeyCode.Alpha0) ||
                    Input.GetKeyDown(KeyCode.Keypad2) || Input.GetKeyDown(KeyCode.Alpha2) ||
                    Input.GetKeyDown(KeyCode.Keypad4) || Input.GetKeyDown(KeyCode.Alpha4) ||
                    Input.GetKeyDown(KeyCode.Keypad6) || Input.GetKeyDown(KeyCode.Alpha6) ||
                    Input.GetKeyDown(KeyCode.Keypad8) || Input.GetKeyDown(KeyCode.Alpha8) ||
                    Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.E))
            {
                UpdateEvenButton();
            }
            else if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadPeriod))
            {
                UpdateTakeButton();
            }

        }
        else
        {
            // Betting keys: top-row 1..0 bet on cells 0..9, keypad 1..0 on cells 10..19, and
            // F1..F5 on cells 20..24. B bets on the cursor cell, and Tab or the arrows move the
            // cursor only while betting is open.
            if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return))
            {
                UpdateStartButton();
            }
            else if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadPeriod))
            {
                UpdateTakeButton();
            }
            else if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                UpdateBetData(0);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                UpdateBetData(1);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha3))
            {
                UpdateBetData(2);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha4))
            {
                UpdateBetData(3);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha5))
            {
                UpdateBetData(4);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha6))
            {
                UpdateBetData(5);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha7))
            {
                UpdateBetData(6);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha8))
            {
                UpdateBetData(7);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha9))
            {
                UpdateBetData(8);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha0))
            {
                UpdateBetData(9);
            }
            else if (Input.GetKeyDown(KeyCode.Keypad1))
            {
                UpdateBetData(10);
            }
            else if (Input.GetKeyDown(KeyCode.Keypad2))
            {
                UpdateBetData(11);
            }
            else if (Input.GetKeyDown(KeyCode.Keypad3))
            {
                UpdateBetData(12);
            }
            else if (Input.GetKeyDown(KeyCode.Keypad4))
            {
                UpdateBetData(13);
            }
            else if (Input.GetKeyDown(KeyCode.Keypad5))
            {
                UpdateBetData(14);
            }
            else if (Input.GetKeyDown(KeyCode.Keypad6))
            {
                UpdateBetData(15);
            }
            else if (Input.GetKeyDown(KeyCode.Keypad7))
            {
                UpdateBetData(16);
            }
            else if (Input.GetKeyDown(KeyCode.Keypad8))
            {
                UpdateBetData(17);
            }
            else if (Input.GetKeyDown(KeyCode.Keypad9))
            {
                UpdateBetData(18);
            }
            else if (Input.GetKeyDown(KeyCode.Keypad0))
            {
                UpdateBetData(19);
            }
            else if (Input.GetKeyDown(KeyCode.F1))
            {
                UpdateBetData(20);
            }
            else if (Input.GetKeyDown(KeyCode.F2))
            {
                UpdateBetData(21);
            }
            else if (Input.GetKeyDown(KeyCode.F3))
            {
                UpdateBetData(22);
            }
            else if (Input.GetKeyDown(KeyCode.F4))
            {
                UpdateBetData(23);
            }
            else if (Input.GetKeyDown(KeyCode.F5))
            {
                UpdateBetData(24);
            }
            else if (Input.GetKeyDown(KeyCode.B))
            {
                // If no cell has been selected yet (BetButtonNo is -1), UpdateBetData clamps the
                // index so this bets on cell 0.
                if (BetFlag)
                {
                    UpdateBetData(BetButtonNo);
                }
            }
            else if (Input.GetKeyDown(KeyCode.Tab))
            {
                if (BetFlag)
                {
                    TabMove();
                }
            }
            else if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                if (BetFlag)
                {
                    LeftMove();
                }
            }
            else if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                if (BetFlag)
                {
                    RightMove();
                }
            }
            else if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                if (BetFlag)
                {
                    UpMove();
                }
            }
            else if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                if (BetFlag)
                {
                    DownMove();
                }
            }
        }

        // Reached only after the Alt and enable gates above, so Escape does nothing while Alt is
        // held or before loading has finished.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CloseGame();
        }
    }
    /// <summary>
    /// Steps back one position in the g_iLRMove order, wrapping from position 0 to 24. Starting
    /// from position 0, one press lands on position 24, which is cell 24.
    /// </summary>
    private void LeftMove()
    {
        if (g_iLRNumber >= 0)
        {
            g_iLRNumber = g_iLRNumber - 1;
        }
        if (g_iLRNumber < 0)
        {
            g_iLRNumber = 24;
        }
        BetButtonNo = g_iLRMove[g_iLRNumber];
        LeftRightMove();
    }
    /// <summary>
    /// Steps forward one position, wrapping after the last one. Position 24 goes to 0, which is
    /// cell 0; position 0 goes to 1, which is cell 5.
    /// </summary>
    private void RightMove()
    {
        g_iLRNumber = g_iLRNumber + 1;
        if (g_iLRNumber >= MAX_BET_NUMBER)
        {
            g_iLRNumber = 0;
        }
        BetButtonNo = g_iLRMove[g_iLRNumber];
        LeftRightMove();
    }
    /// <summary>
    /// Moves the cursor to the previous cell index, wrapping to 24, then re-syncs the left/right
    /// position. For example, cell 5 goes to 4, g_iDownToLeft[4] is 18, and a following Right press
    /// lands on position 19, which is cell 9.
    /// </summary>
    private void UpMove()
    {
        if (BetButtonNo >= 0)
        {
            BetButtonNo = BetButtonNo - 1;
        }
        if (BetButtonNo < 0)
        {
            BetButtonNo = 24;
        }
        g_iLRNumber = g_iDownToLeft[BetButtonNo];
        LeftRightMove();
    }
    /// <summary>
    /// Moves to the next cell index, wrapping 24 to 0, and re-syncs the left/right position through
    /// the inverse table.
    /// </summary>
    private void DownMove()
    {
        BetButtonNo = BetButtonNo + 1;
        if (BetButtonNo == MAX_BET_NUMBER)
        {
            BetButtonNo = 0;
        }
        g_iLRNumber = g_iDownToLeft[BetButtonNo];
        LeftRightMove();
    }
    /// <summary>
    /// Does the same as DownMove, so Tab and Down step through the cells in index order.
    /// </summary>
    private void TabMove()
    {
        BetButtonNo = BetButtonNo + 1;
        if (BetButtonNo == MAX_BET_NUMBER)
        {
            BetButtonNo = 0;
        }
        g_iLRNumber = g_iDownToLeft[BetButtonNo];
        LeftRightMove();
    }
    /// <summary>
    /// Redraws every cell: red for cells with chips and no sprite for empty ones. The cursor cell
    /// then gets the blue sprite unless it already holds MAX_BET. BetButtonNo must be in 0..24,
    /// which every caller ensures.
    /// </summary>
    private void LeftRightMove()
    {
        for (int i = 0; i < MAX_BET_NUMBER; i++)
        {
            if (betval[i] == 0)
            {
                // Only the sprite is cleared here; enabled is left as it was, so an empty cell
                // that showed the cursor becomes blank rather than hidden.
                g_srRedBetButton[i].sprite = null;
            }
            if (betval[i] > 0)
            {
                g_srRedBetButton[i].sprite = g_sRedBetButton;
                g_srRedBetButton[i].enabled = true;
            }
        }
        if (betval[BetButtonNo] < MAX_BET)
        {
            g_srRedBetButton[BetButtonNo].sprite = g_sBlueBetButton;
            g_srRedBetButton[BetButtonNo].enabled = true;
        }
    }
    /// <summary>
    /// Releasing any key that can place a bet stops the 0.15 s auto-repeat that BetFunction
    /// started. The method stops at the first released key it finds.
    /// </summary>
    private void KeyUpFunction()
    {
        if (Input.GetKeyUp(KeyCode.Alpha1))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.Alpha2))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.Alpha3))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.Alpha4))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.Alpha5))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.Alpha6))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.Alpha7))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.Alpha8))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.Alpha9))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.Alpha0))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.Keypad1))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.Keypad2))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.Keypad3))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.Keypad4))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.Keypad5))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.Keypad6))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.Keypad7))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.Keypad8))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.Keypad9))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.Keypad0))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.F1))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.F2))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.F3))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.F4))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.F5))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
        if (Input.GetKeyUp(KeyCode.B))
        {
            CancelInvoke("Timer_Bet_Tick");
            return;
        }
    }

    /// <summary>
    /// Balance starts at zero until the server reports it in the join data. The four history lists
    /// are created here and filled by the join restore.
    /// </summary>
    private void InitializeGameData()
    {
        betval = new int[MAX_BET_NUMBER];
        GS.Inst._userData.TotalChips = 0;
        BetFlag = true;
        MainBigWheel = new ArrayList();
        MainSmallWheel = new ArrayList();
        DoubleUpWheel = new ArrayList();
        TempDoubleUpWheel = new ArrayList();
    }

    /// <summary>
    /// Runs every 0.3 s and flips all flagged sprites on or off together, producing a blink.
    /// Sprites whose flag is clear are left unchanged.
    /// </summary>
    private void GlowButton()
    {
        m_bGlowButton = !m_bGlowButton;
        if (m_bGlowButton)
        {
            if (m_bGlowDupLogo)
            {
                g_srDupLogo.enabled = true;
            }
            if (m_bGlowArrow)
            {
                g_srArrow.enabled = true;
            }
            if (m_bGlowStartButton)
            {
                g_srStartButton.enabled = true;
            }
            if (m_bGlowEvenButton)
            {
                g_srEvenButton.enabled = true;
            }
            if (m_bGlowOddButton)
            {
                g_srOddButton.enabled = true;
            }
            if (m_bGlowHalfTakeButton)
            {
                g_srHalfTakeButton.enabled = true;
            }
            if (m_bGlowTakeButton)
            {
                g_srTakeButton.enabled = true;
                return;
            }
        }
        else
        {
            if (m_bGlowDupLogo)
            {
                g_srDupLogo.enabled = false;
            }
            if (m_bGlowArrow)
            {
                g_srArrow.enabled = false;
            }
            if (m_bGlowStartButton)
            {
                g_srStartButton.enabled = false;
            }
            if (m_bGlowEvenButton)
            {
                g_srEvenButton.enabled = false;
            }
            if (m_bGlowOddButton)
            {
                g_srOddButton.enabled = false;
            }
            if (m_bGlowTakeButton)
            {
                g_srTakeButton.enabled = false;
            }
            if (m_bGlowHalfTakeButton)
            {
                g_srHalfTakeButton.enabled = false;
            }
        }
    }

    /// <summary>
    /// Stops the blink timer and hides the flagged sprites. The double-up logo flag and sprite are
    /// not touched here.
    /// </summary>
    private void StopGlowButton()
    {
        CancelInvoke("GlowButton");
        m_bGlowButton = false;
        m_bGlowArrow = false;
        m_bGlowStartButton = false;
        m_bGlowEvenButton = false;
        m_bGlowOddButton = false;
        m_bGlowTakeButton = false;
        g_srArrow.enabled = false;
        g_srStartButton.enabled = false;
        g_srEvenButton.enabled = false;
        g_srOddButton.enabled = false;
        g_srTakeButton.enabled = false;
        g_srHalfTakeButton.enabled = false;
    }

    /// <summary>
    /// Seeds five zero placeholders, so indexes 0..4 exist before the data strings read them. The
    /// display skips zeros.
    /// </summary>
    private void AddLastFiveMainDataFirst()
    {
        for (int i = 0; i < 5; i++)
        {
            MainBigWheel.Add(0);
            MainSmallWheel.Add(0);
            TempDoubleUpWheel.Add(0);
        }
    }

    /// <summary>
    /// Keeps a five-result rolling window. The oldest entry is dropped from both lists together so
    /// big and small stay paired. For example, [1,2,3,4,5] with a new 3 becomes [2,3,4,5,3].
    /// </summary>
    private void AddLastFiveMainData()
    {
        if (MainSmallWheel.Count >= 5)
        {
            MainBigWheel.RemoveAt(0);
            MainSmallWheel.RemoveAt(0);
        }
        MainBigWheel.Add(winning_Number);
        MainSmallWheel.Add(winning_Number2);
    }

    /// <summary>
    /// Builds three rows: big-wheel numbers, dashes, small-wheel numbers. Zero placeholders (int 0
    /// or string "0") are skipped. Spacing depends on the position index, and the row break is
    /// added only at the last entry. For example, big [0,0,3,1,5] and small [0,0,2,4,1] give "3 1
    /// 5", a dash row, then "2 4 1".
    /// </summary>
    private void ShowLastFiveMainData()
    {
        string bigWheelRow = "";
        string dashRow = "";
        string smallWheelRow = "";
        for (int i = 0; i < MainBigWheel.Count; i++)
        {
            if (MainBigWheel[i].ToString() != "0")
            {
                bigWheelRow += MainBigWheel[i].ToString();
                if (i < 4)
                {
                    bigWheelRow += " ";
                }
                if (i == MainBigWheel.Count - 1)
                {
                    bigWheelRow += "\n";
                }
                dashRow += "- ";
                if (i < 4)
                {
                    dashRow += " ";
                }
                if (i == MainBigWheel.Count - 1)
                {
                    dashRow += "\n";
                }
                smallWheelRow += MainSmallWheel[i].ToString();
                if (i < 4)
                {
                    smallWheelRow += " ";
                }
            }
        }
        g_tmLastFiveMain.text = bigWheelRow + dashRow + smallWheelRow;
    }

    /// <summary>
    /// Rolling window of five double-up results for display; called only after the double-up wheel
    /// stops.
    /// </summary>
    private void AddLastFiveDupData()
    {
        if (DoubleUpWheel.Count >= 5)
        {
            DoubleUpWheel.RemoveAt(0);
        }
        DoubleUpWheel.Add(dup_win_num);
    }

    /// <summary>
    /// Same window for the zero-padded copy. OddAndEvenBetResponce calls it as soon as the reply
    /// arrives, before the spin.
    /// </summary>
    private void AddLastFiveTempDupData()
    {
        if (TempDoubleUpWheel.Count >= 5)
        {
            TempDoubleUpWheel.RemoveAt(0);
        }
        TempDoubleUpWheel.Add(dup_win_num);
    }

    /// <summary>
    /// Unlike the main history, no zero filtering happens here, so any placeholder in DoubleUpWheel
    /// is displayed.
    /// </summary>
    private void ShowLastFiveDupData()
    {
        string dupRow = "";
        for (int i = 0; i < DoubleUpWheel.Count; i++)
        {
            dupRow += DoubleUpWheel[i].ToString();
            if (i < 4)
            {
                dupRow += " ";
            }
        }
        g_tmLastFiveDouble.text = dupRow;
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so position is 0..3 and one of the
    /// four angles for the payout is chosen. A payout not in the table returns 0.
    /// </summary>
    private float slotPositionAngle(int payNum)
    {
        float result = 0f;
        int position = UnityEngine.Random.Range(0, 4);
        switch (payNum)
        {
            case 10:
                result = tenNumPos[position];
                break;
            case 15:
                result = fifteenNumPos[position];
                break;
            case 20:
                result = twentyNumPos[position];
                break;
            case 25:
                result = tFiveNumPos[position];
                break;
            case 50:
                result = fiftyNumPos[position];
                break;
            case 100:
                result = hundredNumPos[position];
                break;
            case 500:
                result = fHundredNumPos[position];
                break;
        }
        return result;
    }

    /// <summary>
    /// Stops every lit star; used when the count falls to zero.
    /// </summary>
    private void StarAnimationStop()
    {
        for (int i = 0; i < g_iTotalStar; i++)
        {
            if (star[i].isPlaying)
            {
                star[i].Stop();
            }
        }
    }

    /// <summary>
    /// Touch path: a touch that misses every collider is ignored unless it is ending. Began records
    /// the object, Moved off it cancels bet repeat, and Ended cancels and re-arms. The action fires
    /// once, when the touch turns Stationary over the same object. Mouse path: a click on a
    /// collider acts at once, and releasing the button or any horizontal mouse movement cancels bet
    /// repeat.
    /// </summary>
    private void inputManager()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (!Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out hit) && touch.phase != TouchPhase.Ended)
            {
                return;
            }
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    stringOnTouchBegan = hit.transform.name;
                    return;
                case TouchPhase.Stationary:
                    break;
                case TouchPhase.Moved:
                    if (stringOnTouchBegan != hit.transform.name)
                    {
                        CancelInvoke("Timer_Bet_Tick");
                    }
                    return;
                case TouchPhase.Ended:
                    CancelInvoke("Timer_Bet_Tick");
                    g_bBetStart = false;
                    return;
                default:
                    return;
            }
            // Only a stationary phase reaches this point, because the other phases return inside
            // the switch. g_bBetStart limits it to one action per touch.
            if (stringOnTouchBegan == hit.transform.name && !g_bBetStart)
            {
                g_bBetStart = true;
                InputWorkHandle();
                return;
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
                {
                    InputWorkHandle();
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                CancelInvoke("Timer_Bet_Tick");
            }
            if (Input.GetAxis("Mouse X") < 0f)
            {
                CancelInvoke("Timer_Bet_Tick");
            }
            if (Input.GetAxis("Mouse X") > 0f)
            {
                CancelInvoke("Timer_Bet_Tick");
            }
        }
    }

    /// <summary>
    /// Dispatches on the scene object's name, so these strings must match the scene. BetButton_r-c
    /// becomes cell (r - 1) * 5 + (c - 1); for example, BetButton_3-2 becomes cell 11.
    /// </summary>
    private void InputWorkHandle()
    {
        switch (hit.transform.name)
        {
            case "StartButton":
                UpdateStartButton();
                return;
            case "EvenButton":
                UpdateEvenButton();
                return;
            case "OddButton":
                UpdateOddButton();
                return;
            case "TakeButton":
                UpdateTakeButton();
                return;
            case "ExitButton":
                CloseGame();
                return;
            case "BetButton_1-1":
                UpdateBetData(0);
                return;
            case "BetButton_1-2":
                UpdateBetData(1);
                return;
            case "BetButton_1-3":
                UpdateBetData(2);
                return;
            case "BetButton_1-4":
                UpdateBetData(3);
                return;
            case "BetButton_1-5":
                UpdateBetData(4);
                return;
            case "BetButton_2-1":
                UpdateBetData(5);
                return;
            case "BetButton_2-2":
                UpdateBetData(6);
                return;
            case "BetButton_2-3":
                UpdateBetData(7);
                return;
            case "BetButton_2-4":
                UpdateBetData(8);
                return;
            case "BetButton_2-5":
                UpdateBetData(9);
                return;
            case "BetButton_3-1":
                UpdateBetData(10);
                return;
            case "BetButton_3-2":
                UpdateBetData(11);
                return;
            case "BetButton_3-3":
                UpdateBetData(12);
                return;
            case "BetButton_3-4":
                UpdateBetData(13);
                return;
            case "BetButton_3-5":
                UpdateBetData(14);
                return;
            case "BetButton_4-1":
                UpdateBetData(15);
                return;
            case "BetButton_4-2":
                UpdateBetData(16);
                return;
            case "BetButton_4-3":
                UpdateBetData(17);
                return;
            case "BetButton_4-4":
                UpdateBetData(18);
                return;
            case "BetButton_4-5":
                UpdateBetData(19);
                return;
            case "BetButton_5-1":
                UpdateBetData(20);
                return;
            case "BetButton_5-2":
                UpdateBetData(21);
                return;
            case "BetButton_5-3":
                UpdateBetData(22);
                return;
            case "BetButton_5-4":
                UpdateBetData(23);
                return;
            case "BetButton_5-5":
                UpdateBetData(24);
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// Negative indexes are clamped to cell 0. The chosen cell becomes the cursor cell that
    /// Timer_Bet_Tick keeps adding to.
    /// </summary>
    private void UpdateBetData(int iBetNumber)
    {
        if (iBetNumber <= 0)
        {
            BetButtonNo = 0;
        }
        else
        {
            BetButtonNo = iBetNumber;
        }
        BetFunction(BetButtonNo);
    }


    /// <summary>
    /// Each pair tracks one pending request: isDone marks it complete, and the result string holds
    /// the reply. GameDataRequest waits on isDone and resultString.
    /// </summary>
    private bool isDoneMT;
    private bool isDone;
    private string lastTicketId;
    private string resultStringMT = "";
    private string resultString = "";
    /// <summary>
    /// Async completion callback. If the request is marked done but no reply text was stored, the
    /// result becomes "ERROR" so a waiting GameDataRequest can finish. Any exception also forces
    /// "ERROR" and done.
    /// </summary>
    public void asyncServiceCall(IAsyncResult result)
    {
        try
        {
            if (isDone && resultString == "")
            {
                resultString = "ERROR";
            }
        }
        catch (Exception)
        {
            resultString = "ERROR";
            isDone = true;
        }
    }

    public void asyncServiceCallMT(IAsyncResult result)
    {
        try
        {
            if (isDoneMT && resultStringMT == "")
            {
                resultStringMT = "ERROR";
            }
        }
        catch (Exception)
        {
            resultStringMT = "ERROR";
            isDoneMT = true;
        }
    }

    /// <summary>
    /// Resets every round and phase field to its starting value, then restores the live state from
    /// the stored join data. Convert.ToInt32 throws if the session id is not numeric.
    /// </summary>
    private void Checker_Loaded()
    {
        session_id = Convert.ToInt32(GlobalData.sessionId);
        mem_id = GlobalData.memberId;
        InitializeBetBtn();
        InitializeTextBlock();
        InitializeDupStar();
        star_decrement = 0;
        counter_star = 0;
        WhichButtonPress = 0;
        dupFevBonus = 0;
        BetButtonNo = -1;
        winpointxml = 0;
        mi_xml = 0;
        stamp_id = 0;
        pmembhgcnt = 0;
        db_delay = 0;
        spzm_gamecnt = 0L;
        masamtchecker = 0;
        starglow_xml = 0;
        di_xml = 0;
        prevwin = 0;
        mem_type = "N";
        dmemtype = "N";
        prad_str = "";
        pradtake_str = "";
        lastflag = false;
        BetFlag = false;
        StartFlag = false;
        already_start = false;
        firstGameCompleted = false;
        TakeFlag = false;
        FirstDupFlag = false;
        OddFlag = false;
        EvenFlag = false;
        DupTakeFlag = false;
        KeyEnableFlag = false;
        firstgamedelay = false;
        delayflag = false;
        firsttime_bet = true;
        flagdupwheel3Drotation = true;
        chktaketransfer = false;
        // BetFlag was cleared in the reset list above and is reopened here; JOIN_CHACKER_GAME then
        // sets it again for the restored phase.
        BetFlag = true;

        txtcredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
        txtwinner.text = Convert.ToString(winning_value);

        setGameMsgTxt("strMsg048");

        KeyEnableFlag = true;
        // Keyboard actions stay blocked for 0.1 s after loading, until Delay_timer_Tick sets
        // delayflag.
        Invoke("Delay_timer_Tick", 0.1f);

        // Runs synchronously, so bets, history, wheel angles and phase flags come from the server
        // before the first Update.
        JOIN_CHACKER_GAME(SocketEventReceiver.Instance.joinData);
    }
    private void Delay_timer_Tick()
    {
        delayflag = true;
    }


    /// <summary>
    /// Reads a status reply of at least three colon-separated parts. "LA" only loads the balance
    /// fields. "NW" also seeds empty history and opens betting with resultString "1". Any other
    /// tag, or any exception while parsing, closes the game.
    /// </summary>
    private void GetCheckerLastStatus()
    {
        string result = "";
        string parameter = GlobalData.memberId + "," + GlobalData.sessionId + "," + "W1.0.0.1";
        string[] array2 = new string[3];
        try
        {
            audioSource.PlayOneShot(loading);
            if (result != "EXPIRED" && result != "UPDATEVERSION")
            {
                array2 = result.Split(':');
                string text = array2[0];
                string text2 = array2[1];
                string text3 = array2[2];
                if (text == "LA")
                {
                    GetBalancePt(text2);
                }
                else if (text == "NW")
                {
                    resultString = "1";
                    GetBalancePt(text2);
                    AddLastFiveMainDataFirst();
                    BetFlag = true;
                    firstgamedelay = true;
                    flagdupwheel3Drotation = false;
                }
                else
                {
                    CloseGame();
                }
                setGameMsgTxt("strMsg034");
                return;
            }
        }
        catch (Exception)
        {
            CloseGame();
        }
    }
    /// <summary>
    /// Parses nine comma-separated fields in fixed order: stamp, balance, member type, special
    /// amount, delay, checker amount, double-up member type, double-up special amount and minimum
    /// bet. A "P" or "S" member type with a special amount of 0 or less falls back to "N". A
    /// double-up amount of 0 or less sets the double-up type to "N". A minimum bet of 0 becomes 1.
    /// </summary>
    private void GetBalancePt(string dbbalstam)
    {
        string[] array = new string[9];
        array = dbbalstam.Split(',');
        stamp_id = Convert.ToInt32(array[0]);
        GS.Inst._userData.TotalChips = Convert.ToDouble(array[1]);
        txtcredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
        mem_type = array[2].ToString();
        spmem_amt = Convert.ToInt32(array[3]);
        db_delay = Convert.ToInt32(array[4]);
        masamtchecker = Convert.ToInt32(array[5]);
        dmemtype = array[6].ToString();
        dup_spamt = Convert.ToInt32(array[7]);
        min_bet = Convert.ToInt32(array[8]);
        if (min_bet == 0)
        {
            min_bet = 1;
        }
        if (mem_type == "P" || mem_type == "S")
        {
            if (spmem_amt <= 0)
            {
                mem_type = "N";
                spmem_amt = 0;
            }
        }
        if (dup_spamt <= 0)
        {
            dmemtype = "N";
        }
        if (db_delay < 1)
        {
            db_delay = 0;
        }
    }

    /// <summary>
    /// Restores a session from join data. The balance and per-cell bets come first, then the last
    /// wheel results, multiplier flags, bonus, stars and ticket id. Finally the screen is put
    /// either in the take/double-up phase (a win is pending) or back at the start phase. Setting
    /// resultString to "1" is what lets Start send bets.
    /// </summary>
    internal void JOIN_CHACKER_GAME(JSONObject data)
    {
        resultString = "1";

        Debug.Log(data.ToString());
        GS.Inst._userData.TotalChips = Double.Parse(data.GetField("total_wallet").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        txtcredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);

        // The outer JSON is parsed to a dictionary, and its "bets" value is parsed again as its
        // own object. Entries fill cells in the order they appear, so the server must send at most
        // 25 of them in cell order.
        Dictionary<string, object> bets = JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.DeserializeObject<Dictionary<string, object>>(data.ToString())["bets"].ToString());
        int winBhavAmount = 0; int winAmount = 0;
        int index = 0;
        foreach (KeyValuePair<string, object> item in bets)
        {
            Debug.Log("Card: " + item.Key + ", Amount: " + item.Value?.ToString());
            betval[index] = Convert.ToInt32(item.Value);
            txtbet[index].text = Convert.ToString(betval[index]);
            if (betval[index] > 0)
            {
                g_srRedBetButton[index].enabled = true;

            }
            index++;
        }
        Debug.Log(data.GetField("winNumber1").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        // Each numeric field is read as text, stripped of the characters in trim_char_arry, then
        // converted; a missing or non-numeric field throws here.
        winning_Number = Convert.ToInt32(data.GetField("winNumber1").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        Debug.Log(data.GetField("winNumber2").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        winning_Number2 = Convert.ToInt32(data.GetField("winNumber2").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        Debug.Log(data.GetField("winBhavAmount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        winBhavAmount = Convert.ToInt32(data.GetField("winBhavAmount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        Debug.Log(data.GetField("mainX").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        counter_logo = Convert.ToInt32(data.GetField("mainX").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        Debug.Log(data.GetField("winAmount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        winAmount = Convert.ToInt32(data.GetField("winAmount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        Debug.Log(data.GetField("dupFevBonus").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        dupFevBonus = Convert.ToInt32(data.GetField("dupFevBonus").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        Debug.Log(data.GetField("starGlowCount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        counter_star = Convert.ToInt32(data.GetField("starGlowCount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        starglow_xml = counter_star;
        Debug.Log(data.GetField("dupWinNumber").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        dup_win_num = Convert.ToInt32(data.GetField("dupWinNumber").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        Debug.Log(data.GetField("ticket_id").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        lastTicketId = data.GetField("ticket_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);

        string resultcard = "";
        // The two history strings are optional; without them the histories start empty.
        if (data.HasField("result_card"))
        {
            Debug.Log(data.GetField("result_card").ToString().Trim(Casino_Config.Inst.trim_char_arry));
            resultcard = data.GetField("result_card").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        }
        string dupresult = "";
        if (data.HasField("dupresult"))
        {
            Debug.Log(data.GetField("dupresult").ToString().Trim(Casino_Config.Inst.trim_char_arry));
            dupresult = data.GetField("dupresult").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        }

        if (dupFevBonus > 0)
        {
            txtdupbonus.text = Convert.ToString(dupFevBonus);
        }

        // History is rebuilt first, then the main wheels and slot are snapped to the last result
        // without animation.
        DispLMGDupGameData(resultcard, dupresult);
        DisplayLMainWheelPosition(winBhavAmount);
        // A pending win resumes in the choice phase: take, odd or even, with betting and Start
        // locked. Otherwise winning_value is zero and the board waits for a new round, with the
        // old bets ready to be re-staked by Start.
        if (winAmount > 0)
        {
            winning_value = winAmount;
            txtwinner.text = Convert.ToString(winning_value);
            DisPlayLDupWheelPos(winBhavAmount);
            StartFlag = false;
            BetFlag = false;
            TakeFlag = true;
            OddFlag = true;
            EvenFlag = true;
            m_bGlowArrow = true;
            m_bGlowEvenButton = true;
            m_bGlowOddButton = true;
            m_bGlowTakeButton = true;
            setGameMsgTxt("strMsg045");
        }
        else
        {
            winning_value = 0;
            txtwinner.text = Convert.ToString(winning_value);
            already_start = true;
            StartFlag = true;
            firstGameCompleted = true;
            BetFlag = true;
            m_bGlowStartButton = true;
            m_bGlowArrow = true;
            setGameMsgTxt("strMsg040");
            DisplayLMainWheelPosition(winBhavAmount);
        }
        // Relights stars 0..counter_star - 1; a server count above the number of stars would index
        // past the array.
        if (counter_star > 0)
        {
            for (int j = 0; j < counter_star; j++)
            {
                star[j].Play();
            }
        }
    }


    /// <summary>
    /// Shows the board already flipped to the double-up side, with the double-up wheel at its last
    /// number. Because FirstDupFlag is false here, the next odd/even pick spins without flipping
    /// again. The double-up logo is shown only when the multiplier flag is 1.
    /// </summary>
    private void DisPlayLDupWheelPos(int lbhav)
    {
        DupTakeFlag = true;
        lastflag = true;
        counter_dup_logo = counter_logo;
        g_srPayLogo.enabled = false;
        logopAnimation.Stop();
        dupWheel.localRotation = Quaternion.Euler(0f, 180f, 36 * dup_win_num);
        flipAnimation.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        float slotAngle = slotPositionAngle(lbhav);
        numSlot.localRotation = Quaternion.Euler(slotAngle, 0f, 90f);
        flagdupwheel3Drotation = false;
        if (counter_dup_logo == 1)
        {
            g_srDupLogo.enabled = true;
            return;
        }
        g_srDupLogo.enabled = false;
    }

    /// <summary>
    /// Snaps the slot and both main wheels to the last result, using the same angle formulas as a
    /// live spin. The pay logo animates when the main multiplier flag is 1.
    /// </summary>
    private void DisplayLMainWheelPosition(int lbhav)
    {
        lastflag = true;
        if (counter_logo == 1)
        {
            g_srPayLogo.enabled = true;
            logopAnimation.Play();
        }
        float slotAngle = slotPositionAngle(lbhav);
        numSlot.localRotation = Quaternion.Euler(slotAngle, 0f, 90f);
        bigWheel.localRotation = Quaternion.Euler(0f, 0f, 72 * (winning_Number - 1));
        smallWheel.localRotation = Quaternion.Euler(0f, 0f, 72 * (winning_Number2 - 1));
        firstgamedelay = true;
        no_of_round = 1;
        no_of_round1 = 1;
    }

    /// <summary>
    /// The main string holds big/small digit pairs. The lists are left-padded with zeros to five
    /// pairs; for example, "3214" gives big [0,0,0,3,1] and small [0,0,0,2,4]. Odd lengths add
    /// nothing. The double-up string fills the visible list with its digits only, while the
    /// temporary list is padded on the left to five.
    /// </summary>
    private void DispLMGDupGameData(string lmgdata, string ldupgdata)
    {
        string[] mainDigits = new string[10];
        string[] dupDigits = new string[5];
        for (int i = 0; i < lmgdata.Length; i++)
        {
            mainDigits[i] = lmgdata.Substring(i, 1);
        }
        if (lmgdata.Length == 10)
        {
            MainBigWheel.Add(mainDigits[0]);
            MainBigWheel.Add(mainDigits[2]);
            MainBigWheel.Add(mainDigits[4]);
            MainBigWheel.Add(mainDigits[6]);
            MainBigWheel.Add(mainDigits[8]);
            MainSmallWheel.Add(mainDigits[1]);
            MainSmallWheel.Add(mainDigits[3]);
            MainSmallWheel.Add(mainDigits[5]);
            MainSmallWheel.Add(mainDigits[7]);
            MainSmallWheel.Add(mainDigits[9]);
        }
        else if (lmgdata.Length == 8)
        {
            MainBigWheel.Add(0);
            MainBigWheel.Add(mainDigits[0]);
            MainBigWheel.Add(mainDigits[2]);
            MainBigWheel.Add(mainDigits[4]);
            MainBigWheel.Add(mainDigits[6]);
            MainSmallWheel.Add(0);
            MainSmallWheel.Add(mainDigits[1]);
            MainSmallWheel.Add(mainDigits[3]);
            MainSmallWheel.Add(mainDigits[5]);
            MainSmallWheel.Add(mainDigits[7]);
        }
        else if (lmgdata.Length == 6)
        {
            MainBigWheel.Add(0);
            MainBigWheel.Add(0);
            MainBigWheel.Add(mainDigits[0]);
            MainBigWheel.Add(mainDigits[2]);
            MainBigWheel.Add(mainDigits[4]);
            MainSmallWheel.Add(0);
            MainSmallWheel.Add(0);
            MainSmallWheel.Add(mainDigits[1]);
            MainSmallWheel.Add(mainDigits[3]);
            MainSmallWheel.Add(mainDigits[5]);
        }
        else if (lmgdata.Length == 4)
        {
            MainBigWheel.Add(0);
            MainBigWheel.Add(0);
            MainBigWheel.Add(0);
            MainBigWheel.Add(mainDigits[0]);
            MainBigWheel.Add(mainDigits[2]);
            MainSmallWheel.Add(0);
            MainSmallWheel.Add(0);
            MainSmallWheel.Add(0);
            MainSmallWheel.Add(mainDigits[1]);
            MainSmallWheel.Add(mainDigits[3]);
        }
        else if (lmgdata.Length == 2)
        {
            MainBigWheel.Add(0);
            MainBigWheel.Add(0);
            MainBigWheel.Add(0);
            MainBigWheel.Add(0);
            MainBigWheel.Add(mainDigits[0]);
            MainSmallWheel.Add(0);
            MainSmallWheel.Add(0);
            MainSmallWheel.Add(0);
            MainSmallWheel.Add(0);
            MainSmallWheel.Add(mainDigits[1]);
        }
        ShowLastFiveMainData();
        for (int j = 0; j < ldupgdata.Length; j++)
        {
            dupDigits[j] = ldupgdata.Substring(j, 1);
        }
        if (ldupgdata.Length == 5)
        {
            DoubleUpWheel.Add(dupDigits[0]);
            DoubleUpWheel.Add(dupDigits[1]);
            DoubleUpWheel.Add(dupDigits[2]);
            DoubleUpWheel.Add(dupDigits[3]);
            DoubleUpWheel.Add(dupDigits[4]);
            TempDoubleUpWheel.Add(dupDigits[0]);
            TempDoubleUpWheel.Add(dupDigits[1]);
            TempDoubleUpWheel.Add(dupDigits[2]);
            TempDoubleUpWheel.Add(dupDigits[3]);
            TempDoubleUpWheel.Add(dupDigits[4]);
        }
        else if (ldupgdata.Length == 4)
        {
            DoubleUpWheel.Add(dupDigits[0]);
            DoubleUpWheel.Add(dupDigits[1]);
            DoubleUpWheel.Add(dupDigits[2]);
            DoubleUpWheel.Add(dupDigits[3]);
            TempDoubleUpWheel.Add(0);
            TempDoubleUpWheel.Add(dupDigits[0]);
            TempDoubleUpWheel.Add(dupDigits[1]);
            TempDoubleUpWheel.Add(dupDigits[2]);
            TempDoubleUpWheel.Add(dupDigits[3]);
        }
        else if (ldupgdata.Length == 3)
        {
            DoubleUpWheel.Add(dupDigits[0]);
            DoubleUpWheel.Add(dupDigits[1]);
            DoubleUpWheel.Add(dupDigits[2]);
            TempDoubleUpWheel.Add(0);
            TempDoubleUpWheel.Add(0);
            TempDoubleUpWheel.Add(dupDigits[0]);
            TempDoubleUpWheel.Add(dupDigits[1]);
            TempDoubleUpWheel.Add(dupDigits[2]);
        }
        else if (ldupgdata.Length == 2)
        {
            DoubleUpWheel.Add(dupDigits[0]);
            DoubleUpWheel.Add(dupDigits[1]);
            TempDoubleUpWheel.Add(0);
            TempDoubleUpWheel.Add(0);
            TempDoubleUpWheel.Add(0);
            TempDoubleUpWheel.Add(dupDigits[0]);
            TempDoubleUpWheel.Add(dupDigits[1]);
        }
        else if (ldupgdata.Length == 1)
        {
            DoubleUpWheel.Add(dupDigits[0]);
            TempDoubleUpWheel.Add(0);
            TempDoubleUpWheel.Add(0);
            TempDoubleUpWheel.Add(0);
            TempDoubleUpWheel.Add(0);
            TempDoubleUpWheel.Add(dupDigits[0]);
        }
        ShowLastFiveDupData();
    }

    /// <summary>
    /// Hides every cell overlay, so only cells restored with chips become visible again.
    /// </summary>
    private void InitializeBetBtn()
    {
        for (int i = 0; i < MAX_BET_NUMBER; i++)
        {
            g_srRedBetButton[i].enabled = false;
        }
    }

    /// <summary>
    /// Zeroes every bet and its label before the join data fills them in.
    /// </summary>
    private void InitializeTextBlock()
    {
        for (int i = 0; i < MAX_BET_NUMBER; i++)
        {
            betval[i] = 0;
            txtbet[i].text = Convert.ToString(0);
        }
    }

    private void InitializeDupStar()
    {
        for (int i = 0; i < g_iTotalStar; i++)
        {
            star[i].Stop();
        }
    }

    /// <summary>
    /// Adds one chip to a cell. The first press after a finished round clears the old bets. The
    /// first chip of a round needs a balance of at least min_bet, or betting closes. Each chip
    /// costs one credit immediately. While the key or touch is held, Timer_Bet_Tick repeats the bet
    /// every 0.15 s. For example, with a balance of 3 and min_bet 5, the first press closes betting
    /// and adds nothing.
    /// </summary>
    private void BetFunction(int betNumber)
    {
        if (!BetFlag)
        {
            return;
        }
        InitilizeAllBetButtons();
        if (firsttime_bet)
        {
            if (GS.Inst._userData.TotalChips >= min_bet)
            {
                firsttime_bet = false;
            }
            else
            {
                BetFlag = false;
                return;
            }
        }
        if (betval[betNumber] < MAX_BET && GS.Inst._userData.TotalChips > min_balance_allowed)
        {
            GS.Inst._userData.TotalChips--;
            txtcredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
            betval[betNumber]++;
            g_srRedBetButton[betNumber].sprite = g_sRedBetButton;
            g_srRedBetButton[betNumber].enabled = true;
            txtbet[betNumber].text = Convert.ToString(betval[betNumber]);
            if (CheckMinBet())
            {
                StartFlag = true;
                m_bGlowStartButton = true;
            }
            InvokeRepeating("Timer_Bet_Tick", 0.15f, 0.15f);
            // Above 990 chips in a cell, a check runs for whether every cell is full; only then
            // does the round start on its own.
            if (betval[betNumber] > 990)
            {
                AutoStartFunction();
            }
            audioSource.PlayOneShot(bet);
        }
    }

    /// <summary>
    /// Counts cells at MAX_BET and starts the round only when all 25 are full.
    /// </summary>
    private void AutoStartFunction()
    {
        int fullCells = 0;
        for (int i = 0; i < MAX_BET_NUMBER; i++)
        {
            if (betval[i] == MAX_BET)
            {
                fullCells++;
            }
        }
        if (fullCells == MAX_BET_NUMBER)
        {
            UpdateStartButton();
        }
    }

    /// <summary>
    /// Does nothing until resultString is "1" (set by the join restore), so Start is ignored while
    /// a data request is pending. UpdateCreditPoint runs first; when old bets are re-staked it
    /// deducts them or clears StartFlag if they are unaffordable. If StartFlag still holds, betting
    /// locks, the round is marked for a first-pick flip, and the bets are sent.
    /// </summary>
    private void UpdateStartButton()
    {
        if (resultString != "1")
        {
            return;
        }
        UpdateCreditPoint();
        if (StartFlag)
        {
            StartFlag = false;
            BetFlag = false;
            FirstDupFlag = true;
            DupTakeFlag = false;
            lastflag = false;
            CancelInvoke("Timer_Bet_Tick");
            m_bGlowArrow = false;
            m_bGlowStartButton = false;
            g_srArrow.enabled = false;
            g_srStartButton.enabled = false;
            g_srPayLogo.enabled = false;
            logopAnimation.Stop();
            for (int i = 0; i < MAX_BET_NUMBER; i++)
            {
                if (betval[i] == 0)
                {
                    g_srRedBetButton[i].enabled = false;
                    continue;
                }
                if (betval[i] > 0)
                {
                    g_srRedBetButton[i].sprite = g_sRedBetButton;
                    g_srRedBetButton[i].enabled = true;
                    continue;
                }
            }
            spzm_gamecnt++;
            CreateBetData();
            return;
        }
        if (!CheckMinBet())
        {
            setGameMsgTxt("strMsg034");
        }
    }

    /// <summary>
    /// Sends one socket message: event CHECKER_PLACE_BET, the user id, data.card_details mapping
    /// each cell index "0".."24" to its chip count as a string, and AC false. The reply arrives in
    /// SetPlaceBetResponce.
    /// </summary>
    private void CreateBetData()
    {
        JSONObject json = new JSONObject();
        JSONObject data = new JSONObject();
        JSONObject cardDetails = new JSONObject();
        for (int i = 0; i < betval.Length; i++)
        {
            cardDetails.AddField(i.ToString(), betval[i].ToString());
        }
        if (cardDetails.ToString() != "null")
        {
            json.AddField("en", "CHECKER_PLACE_BET");
            json.AddField("_id", GS.Inst._userData.Id);
            data.AddField("card_details", cardDetails);
            json.AddField("data", data);
            json.AddField("AC", false);
            
            SocketHandler.Inst.SendData(json);
        }
    }

    /// <summary>
    /// Applies the server's round result. History is updated first, then the payout is looked up
    /// and the predicted win computed. The wheels are set to their final angles and the spin
    /// animations started. Update notices when bigWheelAnim stops and calls
    /// Animation_wheel_Completed to settle the win.
    /// </summary>
    internal void SetPlaceBetResponce(JSONObject data)
    {
        winning_Number = Convert.ToInt32(data.GetField("winNumber1").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        winning_Number2 = Convert.ToInt32(data.GetField("winNumber2").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        int winBhav = Convert.ToInt32(data.GetField("winBhav").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        counter_logo = Convert.ToInt32(data.GetField("mainX").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        
        lastTicketId = data.GetField("ticket_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);

        AddLastFiveMainData();
        payment_amt = bellymaindata[winBhav];
        PaymentBelly(payment_amt);
        CalCulateWinPointXml();
        g_bMainGame = true;
        m_bGlowArrow = false;
        g_srPayLogo.enabled = false;
        logopAnimation.Stop();
        float slotAngle = slotPositionAngle(payment_amt);
        numSlot.localRotation = Quaternion.Euler(slotAngle, 0f, 90f);
        numSlotAnim.Play();
        bigWheelAnim.Play();
        bigWheel.localRotation = Quaternion.Euler(0f, 0f, 72 * (winning_Number - 1));
        smallWheelAnim.Play();
        smallWheel.localRotation = Quaternion.Euler(0f, 0f, 72 * (winning_Number2 - 1));
        wheelAudioSource.Play();
        setGameMsgTxt("strMsg004");
    }

    /// <summary>
    /// Builds one comma-separated record: session, the incremented stamp, ids, balance to two
    /// decimals, 0, then the 25 bets each followed by a comma. Next come both winning numbers
    /// joined (3 and 2 give "32"), payout, multiplier flag and predicted win. Then the ten history
    /// digits in big/small pairs, category, member type and game type. It needs five entries in
    /// each main history list.
    /// </summary>
    private void CreateStartData()
    {
        string strGameData = string.Empty;
        prad_str = "";
        stamp_id++;
        strGameData = Convert.ToString(session_id);
        strGameData += ",";
        strGameData += Convert.ToString(stamp_id);
        strGameData += ",";
        strGameData += GlobalData.ccsId;
        strGameData += ",";
        strGameData += mem_id;
        strGameData += ",";
        strGameData += string.Format("{0:f2}", GS.Inst._userData.TotalChips);
        strGameData += ",";
        strGameData += 0;
        strGameData += ",";
        for (int i = 0; i < MAX_BET_NUMBER; i++)
        {
            strGameData += Convert.ToString(betval[i]);
            strGameData += ",";
        }
        strGameData += Convert.ToString(winning_Number);
        strGameData += Convert.ToString(winning_Number2);
        strGameData += ",";
        strGameData += Convert.ToString(payment_amt);
        strGameData += ",";
        strGameData += Convert.ToString(counter_logo);
        strGameData += ",";
        strGameData += Convert.ToString(winpointxml);
        strGameData += ",";
        strGameData += MainBigWheel[0].ToString();
        strGameData += MainSmallWheel[0].ToString();
        strGameData += MainBigWheel[1].ToString();
        strGameData += MainSmallWheel[1].ToString();
        strGameData += MainBigWheel[2].ToString();
        strGameData += MainSmallWheel[2].ToString();
        strGameData += MainBigWheel[3].ToString();
        strGameData += MainSmallWheel[3].ToString();
        strGameData += MainBigWheel[4].ToString();
        strGameData += MainSmallWheel[4].ToString();
        strGameData += ",";
        strGameData += Convert.ToString(game_cat);
        strGameData += ",";
        strGameData += mem_type;
        strGameData += ",";
        strGameData += gametype;

        StartCoroutine(GameDataRequest(strGameData));
    }
    private void PaymentBelly(int payNum)
    {
        float slotAngle = slotPositionAngle(payNum);
        numSlot.localRotation = Quaternion.Euler(slotAngle, 0f, 90f);
    }

    /// <summary>
    /// Finds the cell whose row and column match the two winning numbers and multiplies its chips
    /// by the payout, doubled when the main multiplier is 1. For example, big 2 and small 4 give
    /// cell 8; with 3 chips and payout 25 that is 75, or 150 doubled.
    /// </summary>
    private void CalCulateWinPointXml()
    {
        int cellIndex = 0;
        winpointxml = 0;
        for (int i = 1; i <= 5; i++)
        {
            for (int j = 1; j <= 5; j++)
            {
                if (winning_Number == i && winning_Number2 == j)
                {
                    if (counter_logo == 1)
                    {
                        winpointxml = 2 * (betval[cellIndex] * payment_amt);
                        txtwinner.text = Convert.ToString(winning_value);
                    }
                    else
                    {
                        winpointxml = betval[cellIndex] * payment_amt;
                        txtwinner.text = Convert.ToString(winning_value);
                    }
                }
                cellIndex++;
            }
        }
    }

    /// <summary>
    /// Acts only when Start re-stakes bets left from the previous round. It totals them and deducts
    /// them if the rest stays above min_balance_allowedEx and the total meets min_bet. Otherwise
    /// Start is disabled, with message 034 when the stake is below the minimum or 016 when the
    /// balance is short.
    /// </summary>
    private void UpdateCreditPoint()
    {
        if (!StartFlag || !firstGameCompleted)
        {
            return;
        }
        sum_of_bet_value = 0;
        for (int i = 0; i < MAX_BET_NUMBER; i++)
        {
            if (betval[i] != 0)
            {
                sum_of_bet_value += betval[i];
            }
        }
        if (GS.Inst._userData.TotalChips - sum_of_bet_value > min_balance_allowedEx && CheckMinBet())
        {
            GS.Inst._userData.TotalChips -= sum_of_bet_value;
            txtcredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
            return;
        }
        StartFlag = false;
        if (!CheckMinBet())
        {
            setGameMsgTxt("strMsg034");
        }
        else
        {
            setGameMsgTxt("strMsg016");
        }
        m_bGlowStartButton = false;
    }

    /// <summary>
    /// Repeats one chip on the cursor cell every 0.15 s while held. It stops itself once betting
    /// closes, the cell reaches MAX_BET, or the balance is no longer above min_balance_allowed.
    /// </summary>
    private void Timer_Bet_Tick()
    {
        if (BetFlag && betval[BetButtonNo] < MAX_BET && GS.Inst._userData.TotalChips > min_balance_allowed)
        {
            GS.Inst._userData.TotalChips--;
            txtcredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
            betval[BetButtonNo]++;
            txtbet[BetButtonNo].text = Convert.ToString(betval[BetButtonNo]);
            if (CheckMinBet())
            {
                StartFlag = true;
            }
            if (betval[BetButtonNo] > 990)
            {
                AutoStartFunction();
            }
            audioSource.PlayOneShot(bet);
            return;
        }
        CancelInvoke("Timer_Bet_Tick");
    }

    /// <summary>
    /// When the previous round's bets are still on the grid, they are cleared. Start re-staking is
    /// cancelled, because chips placed from now on are paid one at a time.
    /// </summary>
    private void InitilizeAllBetButtons()
    {
        if (already_start)
        {
            for (int i = 0; i < MAX_BET_NUMBER; i++)
            {
                betval[i] = 0;
                txtbet[i].text = Convert.ToString(0);
                g_srRedBetButton[i].enabled = false;
            }
            already_start = false;
            StartFlag = false;
            firstGameCompleted = false;
        }
    }

    /// <summary>
    /// True when the grid's total stake reaches min_bet. With min_bet 5, bets of 2 and 2 give
    /// false, and one more chip gives true.
    /// </summary>
    private bool CheckMinBet()
    {
        int totalBet = 0;
        for (int i = 0; i < MAX_BET_NUMBER; i++)
        {
            if (betval[i] != 0)
            {
                totalBet += betval[i];
            }
        }
        if (totalBet >= min_bet)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shows or hides the pay logo for the multiplier, then settles the win. A restored result only
    /// marks the delay flag because its win came from the server.
    /// </summary>
    private void Animation_wheel_Completed()
    {
        if (counter_logo == 1)
        {
            g_srPayLogo.enabled = true;
            logopAnimation.Play();
        }
        else
        {
            g_srPayLogo.enabled = false;
            logopAnimation.Stop();
        }
        if (!lastflag)
        {
            CalCulateWinPoint();
            return;
        }
        firstgamedelay = true;
    }

    /// <summary>
    /// Computes the win with the same cell match as CalCulateWinPointXml, but stores it in
    /// winning_value. A win either auto-collects when large or opens take/odd/even after 0.1 s. A
    /// loss reopens the start phase with the old bets kept for re-staking.
    /// </summary>
    private void CalCulateWinPoint()
    {
        int cellIndex = 0;
        winning_value = 0;
        for (int i = 1; i <= 5; i++)
        {
            for (int j = 1; j <= 5; j++)
            {
                if (winning_Number == i && winning_Number2 == j)
                {
                    if (counter_logo == 1)
                    {
                        winning_value = 2 * (betval[cellIndex] * payment_amt);
                        txtwinner.text = Convert.ToString(winning_value);
                    }
                    else
                    {
                        winning_value = betval[cellIndex] * payment_amt;
                        txtwinner.text = Convert.ToString(winning_value);
                    }
                }
                cellIndex++;
            }
        }
        if (winning_value > 0)
        {
            audioSource.PlayOneShot(win);
            if (!AutoTake())
            {
                Invoke("Timer_Delay_Tick", 0.1f);
                StartFlag = false;
                BetFlag = false;
                m_bGlowArrow = true;
                m_bGlowEvenButton = true;
                m_bGlowOddButton = true;
                m_bGlowTakeButton = true;
                setGameMsgTxt("strMsg045");
            }
        }
        else
        {
            already_start = true;
            StartFlag = true;
            firstGameCompleted = true;
            BetFlag = true;
            firsttime_bet = true;
            m_bGlowArrow = true;
            m_bGlowStartButton = true;
            setGameMsgTxt("strMsg040");
            audioSource.PlayOneShot(lose);
        }
    }

    /// <summary>
    /// Wins of 100000 or more are collected at once instead of offering a double-up.
    /// </summary>
    private bool AutoTake()
    {
        if (winning_value >= 100000)
        {
            TakeFlag = true;
            UpdateTakeButton();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Opens take, odd and even 0.1 s after a win is shown, so these choices are off while the win
    /// is announced.
    /// </summary>
    private void Timer_Delay_Tick()
    {
        TakeFlag = true;
        OddFlag = true;
        EvenFlag = true;
    }

    /// <summary>
    /// Locks the choices, marks a claim as sent, lowers masamtchecker by the win and sends the
    /// claim for the current ticket. The balance changes only when TakeSuccessfully handles the
    /// server's confirmation.
    /// </summary>
    private void UpdateTakeButton()
    {
        if (TakeFlag && winning_value > 0)
        {
            TakeFlag = false;
            OddFlag = false;
            EvenFlag = false;
            chktaketransfer = true;
            m_bGlowArrow = false;
            m_bGlowEvenButton = false;
            m_bGlowOddButton = false;
            m_bGlowTakeButton = false;
            g_srArrow.enabled = false;
            g_srEvenButton.enabled = false;
            g_srOddButton.enabled = false;
            g_srTakeButton.enabled = true;

            UpdateMasAmt(winning_value);

            SocketHandler.Inst.SendData(SocketEventManager.Inst.CHECKER_CLAIM(lastTicketId));
        }
    }

    /// <summary>
    /// Subtracts the whole win first; Timer_Take_Tick then adds it back in steps. The balance ends
    /// where it was on entry, while the display counts up from the lower value.
    /// </summary>
    internal void TakeSuccessfully()
    {
        if (chktaketransfer)
        {
            GS.Inst._userData.TotalChips -= winning_value;
            chktaketransfer = false;
            InvokeRepeating("Timer_Take_Tick", 0.1f, 0.1f);
            setGameMsgTxt("strMsg013");
        }
    }
    private void UpdateMasAmt(int takeamt)
    {
        masamtchecker -= takeamt;
    }

    /// <summary>
    /// Moves winnings into the balance every 0.1 s in shrinking steps: 10000 above 19999, 1000 from
    /// 2000, 100 from 200, 10 from 20, then 1. For example, 2350 takes 1 step of 1000, 12 of 100,
    /// 14 of 10 and 10 of 1. When the win reaches zero, the double-up board flips back, or the main
    /// board reopens for a new round.
    /// </summary>
    private void Timer_Take_Tick()
    {
        if (winning_value > 19999)
        {
            audioSource.PlayOneShot(take);
            winning_value -= 10000;
            txtwinner.text = Convert.ToString(winning_value);
            GS.Inst._userData.TotalChips += 10000.0;
            txtcredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
            return;
        }
        if (winning_value > 1999 && winning_value <= 19999)
        {
            audioSource.PlayOneShot(take);
            winning_value -= 1000;
            txtwinner.text = Convert.ToString(winning_value);
            GS.Inst._userData.TotalChips += 1000.0;
            txtcredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
            return;
        }
        if (winning_value > 199 && winning_value <= 1999)
        {
            audioSource.PlayOneShot(take);
            winning_value -= 100;
            txtwinner.text = Convert.ToString(winning_value);
            GS.Inst._userData.TotalChips += 100.0;
            txtcredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
            return;
        }
        if (winning_value > 19 && winning_value <= 199)
        {
            audioSource.PlayOneShot(take);
            winning_value -= 10;
            txtwinner.text = Convert.ToString(winning_value);
            GS.Inst._userData.TotalChips += 10.0;
            txtcredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
            return;
        }
        if (winning_value > 0 && winning_value <= 19)
        {
            audioSource.PlayOneShot(take);
            winning_value -= 1;
            txtwinner.text = Convert.ToString(winning_value);
            GS.Inst._userData.TotalChips += 1.0;
            txtcredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
            return;
        }
        audioSource.PlayOneShot(takeend);
        CancelInvoke("Timer_Take_Tick");
        if (DupTakeFlag)
        {
            DupTakeFlag = false;
            ReturnToMainGame();
            audioSource.PlayOneShot(dupwheelturn);
            return;
        }
        for (int i = 0; i < MAX_BET_NUMBER; i++)
        {
            if (betval[i] > 0)
            {
                g_srRedBetButton[i].sprite = g_sRedBetButton;
                g_srRedBetButton[i].enabled = true;
            }
            else
            {
                g_srRedBetButton[i].enabled = false;
            }
        }
        m_bGlowStartButton = true;
        m_bGlowArrow = false;
        g_srPayLogo.enabled = false;
        logopAnimation.Stop();
        g_srPayLogo.enabled = false;
        g_srTakeButton.enabled = false;
        already_start = true;
        StartFlag = true;
        firstGameCompleted = true;
        BetFlag = true;
        firsttime_bet = true;
        setGameMsgTxt("strMsg007");
    }

    /// <summary>
    /// Restores the main-board sprites and starts the clockwise flip. Update calls
    /// sbMainDupDataRev_Completed when it ends, which reopens betting.
    /// </summary>
    private void ReturnToMainGame()
    {
        flagdupwheel3Drotation = true;
        g_bFlipWheelClockWise = true;
        m_bGlowDupLogo = false;
        m_bGlowArrow = false;
        g_srPayLogo.enabled = false;
        logopAnimation.Stop();
        m_bGlowEvenButton = false;
        m_bGlowOddButton = false;
        g_srArrow.enabled = false;
        g_srDupLogo.enabled = false;
        g_srPayLogo.enabled = false;
        g_srEvenButton.enabled = false;
        g_srOddButton.enabled = false;
        g_srTakeButton.enabled = false;
        for (int i = 0; i < MAX_BET_NUMBER; i++)
        {
            if (betval[i] > 0)
            {
                g_srRedBetButton[i].sprite = g_sRedBetButton;
                g_srRedBetButton[i].enabled = true;
            }
            else
            {
                g_srRedBetButton[i].enabled = false;
            }
        }
        audioSource.PlayOneShot(dupwheelturn);
        flipAnimation.Play(flipClockWise.name);
    }

    /// <summary>
    /// Accepted only while a win is pending and choices are open. It locks every choice, records an
    /// odd pick and advances the bonus: 0 becomes 101, and other values rise by one up to 999. It
    /// then sends the pick with value "1"; the result comes back in OddAndEvenBetResponce.
    /// </summary>
    private void UpdateOddButton()
    {
        if (OddFlag && winning_value > 0)
        {
            OddFlag = false;
            EvenFlag = false;
            TakeFlag = false;
            StartFlag = false;
            BetFlag = false;
            lastflag = false;
            WhichButtonPress = 1;
            m_bGlowArrow = false;
            m_bGlowEvenButton = false;
            m_bGlowOddButton = false;
            m_bGlowTakeButton = false;
            g_srArrow.enabled = false;
            g_srEvenButton.enabled = false;
            g_srOddButton.enabled = true;
            g_srTakeButton.enabled = false;
            if (dupFevBonus == 0)
            {
                dupFevBonus = 101;
            }
            else if (dupFevBonus < 999)
            {
                dupFevBonus++;
            }
            txtdupbonus.text = Convert.ToString(dupFevBonus);
            SocketHandler.Inst.SendData(SocketEventManager.Inst.CHECKER_ODD_EVEN(lastTicketId, "1"));
        }
    }
    /// <summary>
    /// Predicts the double-up outcome for the outgoing data. An odd number pays ×4 and adds two
    /// stars (capped at 11) when the multiplier is 1, otherwise ×2 and one star. An even number
    /// pays 0 and removes two or one stars, never below zero. For example, 10 stars with the
    /// multiplier gives 11.
    /// </summary>
    private void CalCulateOddDupWinPtXml()
    {
        winpointxml = 0;
        if (dup_win_num % 2 != 0)
        {
            if (counter_dup_logo == 1)
            {
                winpointxml = winning_value * 4;
                if (starglow_xml <= 9)
                {
                    starglow_xml += 2;
                    return;
                }
                starglow_xml = 11;
                return;
            }
            else
            {
                winpointxml = winning_value * 2;
                starglow_xml++;
                return;
            }
        }
        if (counter_dup_logo == 1)
        {
            winpointxml = 0;
            if (starglow_xml <= 2)
            {
                starglow_xml = 0;
                return;
            }
            starglow_xml -= 2;
            return;
        }
        else
        {
            winpointxml = 0;
            if (starglow_xml <= 1)
            {
                starglow_xml = 0;
                return;
            }
            starglow_xml--;
            return;
        }
    }

    /// <summary>
    /// Builds the double-up record with type 3: session, the incremented stamp, ids and balance.
    /// Then the multiplier flag, predicted win, bonus, stars, the double-up number, the five padded
    /// history digits, and the win staked on this pick.
    /// </summary>
    private void CreateOddData()
    {
        string strGameData = string.Empty;
        prad_str = "";
        stamp_id++;
        strGameData = Convert.ToString(session_id);
        strGameData += ",";
        strGameData += Convert.ToString(stamp_id);
        strGameData += ",";
        strGameData += GlobalData.ccsId;
        strGameData += ",";
        strGameData += mem_id;
        strGameData += ",";
        strGameData += string.Format("{0:f2}", GS.Inst._userData.TotalChips);
        strGameData += ",";
        strGameData += 3;
        strGameData += ",";
        strGameData += Convert.ToString(counter_dup_logo);
        strGameData += ",";
        strGameData += Convert.ToString(winpointxml);
        strGameData += ",";
        strGameData += Convert.ToString(dupFevBonus);
        strGameData += ",";
        strGameData += Convert.ToString(starglow_xml);
        strGameData += ",";
        strGameData += Convert.ToString(dup_win_num);
        strGameData += ",";
        strGameData += TempDoubleUpWheel[0].ToString();
        strGameData += TempDoubleUpWheel[1].ToString();
        strGameData += TempDoubleUpWheel[2].ToString();
        strGameData += TempDoubleUpWheel[3].ToString();
        strGameData += TempDoubleUpWheel[4].ToString();
        strGameData += ",";
        strGameData += Convert.ToString(prevwin);
        StartCoroutine(GameDataRequest(strGameData));
    }

    /// <summary>
    /// The first pick of a round turns the board to the double-up side; Update calls fun_doubleup
    /// when the clip ends.
    /// </summary>
    private void fun_rotate()
    {
        g_bFlipWheelAntiClockWise = true;
        audioSource.PlayOneShot(dupwheelturn);
        flipAnimation.Play(flipAntiClockWise.name);
    }

    /// <summary>
    /// Sets the double-up wheel to 36 * dup_win_num degrees and starts its spin. Update then calls
    /// Animation_wheel2_Completed when it stops.
    /// </summary>
    private void fun_doubleup()
    {
        g_bDupGame = true;
        m_bGlowDupLogo = true;
        wheelAudioSource.Play();
        dupWheel.localRotation = Quaternion.Euler(0f, 180f, 36 * dup_win_num);
        dupWheelAnim.Play();
    }

    /// <summary>
    /// Shows the double-up logo for the multiplier and settles the pick. A restored state only
    /// reopens the three choices.
    /// </summary>
    private void Animation_wheel2_Completed()
    {
        wheelAudioSource.Stop();
        if (counter_dup_logo == 1)
        {
            g_srDupLogo.enabled = true;
        }
        else
        {
            g_srDupLogo.enabled = false;
        }
        m_bGlowDupLogo = false;
        if (!lastflag)
        {
            CalculateDupWinPoint();
            return;
        }
        OddFlag = true;
        EvenFlag = true;
        TakeFlag = true;
        firstgamedelay = true;
    }

    /// <summary>
    /// An odd pick wins on an odd number and an even pick on an even one. A win multiplies
    /// winning_value (×4 and two stars with the multiplier, ×2 and one star without). Eleven stars
    /// pay the bonus; otherwise the win auto-collects when large or the choices reopen. A loss
    /// zeroes the win, removes stars and returns to the main board after 0.5 s. For example, 50 on
    /// odd with the multiplier and a 7 becomes 200.
    /// </summary>
    private void CalculateDupWinPoint()
    {
        m_bGlowArrow = true;
        if (WhichButtonPress == 1)
        {
            if (dup_win_num % 2 != 0)
            {
                DupTakeFlag = true;
                if (counter_dup_logo == 1)
                {
                    winning_value *= 4;
                    txtwinner.text = Convert.ToString(winning_value);
                    if (counter_star <= 9)
                    {
                        counter_star += 2;
                    }
                    else
                    {
                        counter_star = 11;
                    }
                    StarGlowFunction(1);
                    // Eleven stars: the choices stay locked while the bonus counter is paid into
                    // the balance by Timer_FevBonus_Tick.
                    if (counter_star >= 11)
                    {
                        OddFlag = false;
                        EvenFlag = false;
                        TakeFlag = false;
                        CreateDupBonusData();
                        UpdateMasAmt(dupFevBonus);
                        InvokeRepeating("Timer_FevBonus_Tick", 0.2f, 0.2f);
                        setGameMsgTxt("strMsg051");
                        return;
                    }
                    if (!AutoTake())
                    {
                        OddFlag = true;
                        EvenFlag = true;
                        TakeFlag = true;
                        m_bGlowEvenButton = true;
                        m_bGlowOddButton = true;
                        m_bGlowTakeButton = true;
                        setGameMsgTxt("strMsg013");
                        audioSource.PlayOneShot(dupwin);
                        return;
                    }
                }
                else
                {
                    winning_value *= 2;
                    txtwinner.text = Convert.ToString(winning_value);
                    counter_star++;
                    StarGlowFunction(1);
                    if (counter_star >= 11)
                    {
                        OddFlag = false;
                        EvenFlag = false;
                        TakeFlag = false;
                        CreateDupBonusData();
                        UpdateMasAmt(dupFevBonus);
                        InvokeRepeating("Timer_FevBonus_Tick", 0.2f, 0.2f);
                        setGameMsgTxt("strMsg051");
                        return;
                    }
                    if (!AutoTake())
                    {
                        OddFlag = true;
                        EvenFlag = true;
                        TakeFlag = true;
                        m_bGlowEvenButton = true;
                        m_bGlowOddButton = true;
                        m_bGlowTakeButton = true;
                        setGameMsgTxt("strMsg013");
                        audioSource.PlayOneShot(dupwin);
                        return;
                    }
                }
            }
            else
            {
                // A loss with the multiplier removes two stars; star_decrement tells
                // StarGlowFunction which indexes to stop.
                if (counter_dup_logo == 1)
                {
                    winning_value = 0;
                    txtwinner.text = Convert.ToString(winning_value);
                    star_decrement = 2;
                    if (counter_star <= 2)
                    {
                        counter_star = 0;
                    }
                    else
                    {
                        counter_star -= 2;
                    }
                    StarGlowFunction(0);
                    audioSource.PlayOneShot(lose);
                    Invoke("Timer_MainGame_Tick", 0.5f);
                    setGameMsgTxt("strMsg040");
                    return;
                }
                winning_value = 0;
                txtwinner.text = Convert.ToString(winning_value);
                star_decrement = 1;
                if (counter_star <= 1)
                {
                    counter_star = 0;
                }
                else
                {
                    counter_star--;
                }
                StarGlowFunction(0);
                audioSource.PlayOneShot(lose);
                Invoke("Timer_MainGame_Tick", 0.5f);
                setGameMsgTxt("strMsg040");
                return;
            }
        }
        else if (WhichButtonPress == 2)
        {
            // Even pick: the same payouts and star rules as the odd branch above, with the parity
            // test reversed.
            if (dup_win_num % 2 == 0)
            {
                DupTakeFlag = true;
                if (counter_dup_logo == 1)
                {
                    winning_value *= 4;
                    txtwinner.text = Convert.ToString(winning_value);
                    if (counter_star <= 9)
                    {
                        counter_star += 2;
                    }
                    else
                    {
                        counter_star = 11;
                    }
                    StarGlowFunction(1);
                    if (counter_star >= 11)
                    {
                        OddFlag = false;
                        EvenFlag = false;
                        TakeFlag = false;
                        CreateDupBonusData();
                        UpdateMasAmt(dupFevBonus);
                        InvokeRepeating("Timer_FevBonus_Tick", 0.2f, 0.2f);
                        setGameMsgTxt("strMsg051");
                        return;
                    }
                    if (!AutoTake())
                    {
                        OddFlag = true;
                        EvenFlag = true;
                        TakeFlag = true;
                        m_bGlowEvenButton = true;
                        m_bGlowOddButton = true;
                        m_bGlowTakeButton = true;
                        setGameMsgTxt("strMsg013");
                        audioSource.PlayOneShot(dupwin);
                        return;
                    }
                }
                else
                {
                    winning_value *= 2;
                    txtwinner.text = Convert.ToString(winning_value);
                    counter_star++;
                    StarGlowFunction(1);
                    if (counter_star >= 11)
                    {
                        OddFlag = false;
                        EvenFlag = false;
                        TakeFlag = false;
                        CreateDupBonusData();
                        UpdateMasAmt(dupFevBonus);
                        InvokeRepeating("Timer_FevBonus_Tick", 0.2f, 0.2f);
                        setGameMsgTxt("strMsg051");
                        return;
                    }
                    if (!AutoTake())
                    {
                        OddFlag = true;
                        EvenFlag = true;
                        TakeFlag = true;
                        m_bGlowEvenButton = true;
                        m_bGlowOddButton = true;
                        m_bGlowTakeButton = true;
                        setGameMsgTxt("strMsg013");
                        audioSource.PlayOneShot(dupwin);
                        return;
                    }
                }
            }
            else
            {
                if (counter_dup_logo == 1)
                {
                    winning_value = 0;
                    txtwinner.text = Convert.ToString(winning_value);
                    star_decrement = 2;
                    if (counter_star <= 2)
                    {
                        counter_star = 0;
                    }
                    else
                    {
                        counter_star -= 2;
                    }
                    StarGlowFunction(0);
                    audioSource.PlayOneShot(lose);
                    Invoke("Timer_MainGame_Tick", 0.5f);
                    setGameMsgTxt("strMsg040");
                    return;
                }
                winning_value = 0;
                txtwinner.text = Convert.ToString(winning_value);
                star_decrement = 1;
                if (counter_star <= 1)
                {
                    counter_star = 0;
                }
                else
                {
                    counter_star--;
                }
                StarGlowFunction(0);
                audioSource.PlayOneShot(lose);
                Invoke("Timer_MainGame_Tick", 0.5f);
                setGameMsgTxt("strMsg040");
            }
        }
    }

    /// <summary>
    /// With 1, lights stars 0..counter_star - 1. With 0 and some stars left, stops the
    /// star_decrement indexes just above the new count and replays the rest. For example, going
    /// from 5 to 3 stops stars 3 and 4. With none left, every star is stopped.
    /// </summary>
    private void StarGlowFunction(int onoff)
    {
        if (onoff == 1)
        {
            for (int i = 0; i < counter_star; i++)
            {
                star[i].Play();
            }
            return;
        }
        if (counter_star > 0)
        {
            for (int j = counter_star; j < counter_star + star_decrement; j++)
            {
                if (star[j].isPlaying)
                {
                    star[j].Stop();
                }
            }
            for (int k = 0; k < counter_star; k++)
            {
                star[k].Play();
            }
            return;
        }
        StarAnimationStop();
    }

    /// <summary>
    /// Builds a bonus record with type 1: session, the incremented stamp, ids, balance, bonus
    /// counter, stars and the win staked on the last pick.
    /// </summary>
    private void CreateDupBonusData()
    {
        string strGameData = string.Empty;
        prad_str = "";
        stamp_id++;
        strGameData = Convert.ToString(session_id);
        strGameData += ",";
        strGameData += Convert.ToString(stamp_id);
        strGameData += ",";
        strGameData += GlobalData.ccsId;
        strGameData += ",";
        strGameData += mem_id;
        strGameData += ",";
        strGameData += string.Format("{0:f2}", GS.Inst._userData.TotalChips);
        strGameData += ",";
        strGameData += 1;
        strGameData += ",";
        strGameData += Convert.ToString(dupFevBonus);
        strGameData += ",";
        strGameData += Convert.ToString(starglow_xml);
        strGameData += ",";
        strGameData += Convert.ToString(prevwin);
    }

    /// <summary>
    /// Pays the bonus counter into the balance every 0.2 s: 100 per tick above 199, 10 from 20,
    /// then 1. For example, 103 takes 9 steps of 10 and 13 of 1. Unlike a take, nothing is
    /// subtracted first. At zero the stars and star count reset, and the choices reopen unless the
    /// win auto-collects.
    /// </summary>
    private void Timer_FevBonus_Tick()
    {
        if (dupFevBonus > 199)
        {
            audioSource.PlayOneShot(take);
            dupFevBonus -= 100;
            txtdupbonus.text = Convert.ToString(dupFevBonus);
            GS.Inst._userData.TotalChips += 100.0;
            txtcredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
            return;
        }
        if (dupFevBonus > 19 && dupFevBonus <= 199)
        {
            audioSource.PlayOneShot(take);
            dupFevBonus -= 10;
            txtdupbonus.text = Convert.ToString(dupFevBonus);
            GS.Inst._userData.TotalChips += 10.0;
            txtcredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
            return;
        }
        if (dupFevBonus > 0 && dupFevBonus <= 19)
        {
            audioSource.PlayOneShot(take);
            dupFevBonus--;
            txtdupbonus.text = Convert.ToString( dupFevBonus);
            GS.Inst._userData.TotalChips += 1.0;
            txtcredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
            return;
        }
        CancelInvoke("Timer_FevBonus_Tick");
        audioSource.PlayOneShot(takeend);
        txtdupbonus.text = "";
        for (int i = 0; i < counter_star; i++)
        {
            if (star[i].isPlaying)
            {
                star[i].Stop();
            }
        }
        counter_star = 0;
        starglow_xml = 0;
        if (!AutoTake())
        {
            OddFlag = true;
            EvenFlag = true;
            TakeFlag = true;
            m_bGlowEvenButton = true;
            m_bGlowOddButton = true;
            m_bGlowTakeButton = true;
        }
    }

    /// <summary>
    /// Runs 0.5 s after a double-up loss so the lose sound and message are shown before the board
    /// flips back.
    /// </summary>
    private void Timer_MainGame_Tick()
    {
        ReturnToMainGame();
    }

    /// <summary>
    /// Called after the flip back: clears the win and reopens the start phase, with the grid's bets
    /// ready to be re-staked or replaced.
    /// </summary>
    private void sbMainDupDataRev_Completed()
    {
        winning_value = 0;
        already_start = true;
        StartFlag = true;
        firstGameCompleted = true;
        BetFlag = true;
        firsttime_bet = true;
        m_bGlowStartButton = true;
        setGameMsgTxt("strMsg007");
    }

    /// <summary>
    /// Does the same as UpdateOddButton for the even pick: records 2, advances the bonus counter
    /// the same way and sends value "2".
    /// </summary>
    private void UpdateEvenButton()
    {
        if (EvenFlag && winning_value > 0)
        {
            OddFlag = false;
            EvenFlag = false;
            TakeFlag = false;
            StartFlag = false;
            BetFlag = false;
            lastflag = false;
            WhichButtonPress = 2;
            m_bGlowArrow = false;
            m_bGlowEvenButton = false;
            m_bGlowOddButton = false;
            m_bGlowTakeButton = false;
            g_srArrow.enabled = false;
            g_srEvenButton.enabled = true;
            g_srOddButton.enabled = false;
            g_srTakeButton.enabled = false;
            if (dupFevBonus == 0)
            {
                dupFevBonus = 101;
            }
            else if (dupFevBonus < 999)
            {
                dupFevBonus++;
            }
            txtdupbonus.text = Convert.ToString(dupFevBonus);
            SocketHandler.Inst.SendData(SocketEventManager.Inst.CHECKER_ODD_EVEN(lastTicketId, "2"));
        }
    }

    /// <summary>
    /// Stores the server's double-up number and multiplier flag, updates the padded history, and
    /// keeps the current win as prevwin before it changes. The isOdd field selects which
    /// predicted-outcome calculator runs. The first pick of a round flips the board first; later
    /// picks spin straight away.
    /// </summary>
    internal void OddAndEvenBetResponce(JSONObject data)
    {
        Debug.Log("dupWinNumber => " + data.GetField("dupWinNumber").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        dup_win_num = Convert.ToInt32(data.GetField("dupWinNumber").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        Debug.Log("dupX => " + data.GetField("dupX").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        counter_dup_logo = Convert.ToInt32(data.GetField("dupX").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        AddLastFiveTempDupData();
        prevwin = winning_value;

        Debug.Log("isOdd => " + Boolean.Parse(data.GetField("isOdd").ToString().Trim(Casino_Config.Inst.trim_char_arry)).ToString());
        if (Boolean.Parse(data.GetField("isOdd").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
        {
            CalCulateOddDupWinPtXml();
            setGameMsgTxt("strMsg043");
        }
        else
        {
            CalCulateEvenDupWinPtXml();
            setGameMsgTxt("strMsg044");
        }
        if (FirstDupFlag)
        {
            FirstDupFlag = false;
            fun_rotate();
            return;
        }
        fun_doubleup();
    }

    /// <summary>
    /// Does the same as the odd calculator with parity reversed: an even number wins ×4 or ×2 and
    /// adds stars, and an odd number pays 0 and removes stars, never below zero.
    /// </summary>
    private void CalCulateEvenDupWinPtXml()
    {
        winpointxml = 0;
        if (dup_win_num % 2 == 0)
        {
            if (counter_dup_logo == 1)
            {
                winpointxml = winning_value * 4;
                if (starglow_xml <= 9)
                {
                    starglow_xml += 2;
                    return;
                }
                starglow_xml = 11;
                return;
            }
            else
            {
                winpointxml = winning_value * 2;
                starglow_xml++;
                return;
            }
        }
        if (counter_dup_logo == 1)
        {
            winpointxml = 0;
            if (starglow_xml <= 2)
            {
                starglow_xml = 0;
                return;
            }
            starglow_xml -= 2;
            return;
        }
        else
        {
            winpointxml = 0;
            if (starglow_xml <= 1)
            {
                starglow_xml = 0;
                return;
            }
            starglow_xml--;
            return;
        }
    }

    /// <summary>
    /// Builds the even-pick record in the same field order as CreateOddData, but with type 2.
    /// </summary>
    private void CreateEvenData()
    {
        string strGameData = string.Empty;
        prad_str = "";
        stamp_id++;
        strGameData = Convert.ToString(session_id);
        strGameData += ",";
        strGameData += Convert.ToString(stamp_id);
        strGameData += ",";
        strGameData += GlobalData.ccsId;
        strGameData += ",";
        strGameData += mem_id;
        strGameData += ",";
        strGameData += string.Format("{0:f2}", GS.Inst._userData.TotalChips);
        strGameData += ",";
        strGameData += 2;
        strGameData += ",";
        strGameData += Convert.ToString(counter_dup_logo);
        strGameData += ",";
        strGameData += Convert.ToString(winpointxml);
        strGameData += ",";
        strGameData += Convert.ToString(dupFevBonus);
        strGameData += ",";
        strGameData += Convert.ToString(starglow_xml);
        strGameData += ",";
        strGameData += Convert.ToString(dup_win_num);
        strGameData += ",";
        strGameData += TempDoubleUpWheel[0].ToString();
        strGameData += TempDoubleUpWheel[1].ToString();
        strGameData += TempDoubleUpWheel[2].ToString();
        strGameData += TempDoubleUpWheel[3].ToString();
        strGameData += TempDoubleUpWheel[4].ToString();
        strGameData += ",";
        strGameData += Convert.ToString(prevwin);
        StartCoroutine(GameDataRequest(strGameData));
    }

    /// <summary>
    /// Clears the reply and done flag, then waits one frame at a time until the request is done
    /// with a non-empty reply. Any reply other than "1" closes the game. While it waits,
    /// resultString is not "1", so Start is ignored.
    /// </summary>
    private IEnumerator GameDataRequest(string strGameData)
    {
        resultString = "";
        isDone = false;
        while (!isDone || resultString == "")
        {
            yield return new WaitForEndOfFrame();
        }
        resultString.Trim();
        if (resultString != "1")
        {
            CloseGame();
        }
    }

    /// <summary>
    /// Decrypts the payload with the class key and splits it on '-'; any exception closes the game.
    /// </summary>
    private void Checkertldata(string encdata)
    {
        try
        {
            string text = Convert.ToString(Decrypt(encdata, ppstr));
            string[] array = new string[3];
            array = text.Split('-');
        }
        catch (Exception)
        {
            CloseGame();
        }
    }

    /// <summary>
    /// Base64-decodes the input and decrypts it with Rijndael set to 128-bit key and block (AES) in
    /// CBC mode with PKCS7 padding. The key's UTF-8 bytes are cut or zero-padded to 16 bytes, and
    /// the same 16 bytes serve as the IV. For example, a 10-byte key gets six zero bytes. Any
    /// failure returns "ERROR" instead of throwing.
    /// </summary>
    public string Decrypt(string textToDecrypt, string key)
    {
        try
        {
            byte[]
                        array = Convert.FromBase64String(textToDecrypt);
            byte[]
            bytes = Encoding.UTF8.GetBytes(key);
            byte[]
            array2 = new byte[16];
            int num = bytes.Length;
            if (num > array2.Length)
            {
                num = array2.Length;
            }
            Array.Copy(bytes, array2, num);
            RijndaelManaged rijndaelManaged = new RijndaelManaged();
            rijndaelManaged.Mode = CipherMode.CBC;
            rijndaelManaged.Padding = PaddingMode.PKCS7;
            rijndaelManaged.KeySize = 128;
            rijndaelManaged.BlockSize = 128;
            rijndaelManaged.Key = array2;
            rijndaelManaged.IV = array2;
            byte[]
            bytes2 = rijndaelManaged.CreateDecryptor().TransformFinalBlock(array, 0, array.Length);
            return Encoding.UTF8.GetString(bytes2);
        }
        catch (Exception)
        {
            return "ERROR";
        }
    }

    /// <summary>
    /// Clears the Alt flag so a following quit is not cancelled, then sends the close event; the
    /// exit itself waits on the server's response.
    /// </summary>
    private void CloseGame()
    {
        GlobalData.isAltPress = false;
        SocketHandler.Inst.SendData(SocketEventManager.Inst.CHECKER_CLOSE_GAME());
    }

    /// <summary>
    /// Messages 022 and 034 get the minimum bet appended, in Gujarati digits when that language is
    /// active. The key is remembered for language changes. Lookup errors are swallowed, so the
    /// previous text stays on screen.
    /// </summary>
    private void setGameMsgTxt(string txt)
    {
        try
        {
            if (txt == "strMsg022" || txt == "strMsg034")
            {
                if (GlobalData.strCurrLanguage == "Gujarati")
                {
                    txtmsgbox.text = LanguageManager.getLanguageValues(txt) + LanguageManager.getNumbersInGujaratiFont(min_bet);
                }
                else
                    txtmsgbox.text = LanguageManager.getLanguageValues(txt) + min_bet.ToString();
            }
            else
            {
                txtmsgbox.text = LanguageManager.getLanguageValues(txt);
            }
            lastMsg = txt;
        }
        catch (Exception ex)
        {
            ex.Message.ToString();
        }
    }

    /// <summary>
    /// Fonts are switched before the labels are filled. Every button has a normal and a
    /// pressed-style text that get the same string.
    /// </summary>
    private void changeLanguage()
    {
        changeFont();
        getLangValue("strStart", txtStartBtn, false, true);
        getLangValue("strStart", txtStartSadBtn, false, true);
        getLangValue("strTake", txtTakeBtn, false, true);
        getLangValue("strTake", txtTakeSadBtn, false, true);
        getLangValue("strHalfTake", txtHalfTakeBtn, true, false);
        getLangValue("strHalfTake", txtHalfTakeSadBtn, true, false);
        getLangValue("strOdd", txtOddBtn, false, true);
        getLangValue("strOdd", txtOddSadBtn, false, true);
        getLangValue("strEven", txtEvenBtn, false, true);
        getLangValue("strEven", txtEvenSadBtn, false, true);
        getLangValue("strExit", txtExitBtn, false, true);
        getLangValue("strExit", txtExitSadBtn, false, true);
        setGameMsgTxt(lastMsg);
    }
  
    /// <summary>
    /// Reads the label for strName, and for the half-take button adds a newline and the strTake
    /// label below it. In English, the added take line is upper-cased when isHalfTake is set, and
    /// the whole label when isCapital is set.
    /// </summary>
    void getLangValue(string strName, TextMesh textMesh, bool isHalfTake = false,bool isCapital = false)
    {
        var lVal = LanguageManager.getLanguageValues(strName);
        if (isHalfTake)
        {
            var strTake = LanguageManager.getLanguageValues("strTake");
            if (GlobalData.strCurrLanguage == "English") strTake = strTake.ToUpper();
            lVal += "\n" + strTake;
        }
        if (isCapital && GlobalData.strCurrLanguage == "English") lVal = lVal.ToUpper();
        textMesh.text = lVal;
    }
    /// <summary>
    /// Hindi and Marathi share one font, and Gujarati uses its own with some smaller size values.
    /// Other languages have no case, so they keep the fonts set in the scene.
    /// </summary>
    private void changeFont()
    {
        switch(GlobalData.strCurrLanguage)
        {
            case "Hindi":
            case "Marathi":
                fontChangeWithMaterial(ref txtStartBtn, ref fontMarathi, 15, false);
                fontChangeWithMaterial(ref txtStartSadBtn, ref fontMarathi, 15, false);
                fontChangeWithMaterial(ref txtTakeBtn, ref fontMarathi, 15, false);
                fontChangeWithMaterial(ref txtTakeSadBtn, ref fontMarathi, 15, false);
                fontChangeWithMaterial(ref txtHalfTakeBtn, ref fontMarathi, 5, false);
                fontChangeWithMaterial(ref txtHalfTakeSadBtn, ref fontMarathi, 5, false);
                fontChangeWithMaterial(ref txtOddBtn, ref fontMarathi, 15, false);
                fontChangeWithMaterial(ref txtOddSadBtn, ref fontMarathi, 15, false);
                fontChangeWithMaterial(ref txtEvenBtn, ref fontMarathi, 15, false);
                fontChangeWithMaterial(ref txtEvenSadBtn, ref fontMarathi, 15, false);
                fontChangeWithMaterial(ref txtExitBtn, ref fontMarathi, 15, true, -0.02f);
                fontChangeWithMaterial(ref txtExitSadBtn, ref fontMarathi, 15, false);
                fontChangeWithMaterial(ref txtmsgbox, ref fontMarathi, 5, false);
                break;
            case "Gujarati":
                fontChangeWithMaterial(ref txtStartBtn, ref fontGujarati, 15, false);
                fontChangeWithMaterial(ref txtStartSadBtn, ref fontGujarati, 15, false);
                fontChangeWithMaterial(ref txtTakeBtn, ref fontGujarati, 15, false);
                fontChangeWithMaterial(ref txtTakeSadBtn, ref fontGujarati, 15, false);
                fontChangeWithMaterial(ref txtHalfTakeBtn, ref fontGujarati, 5, false);
                fontChangeWithMaterial(ref txtHalfTakeSadBtn, ref fontGujarati, 5, false);
                fontChangeWithMaterial(ref txtOddBtn, ref fontGujarati, 15, false);
                fontChangeWithMaterial(ref txtOddSadBtn, ref fontGujarati, 15, false);
                fontChangeWithMaterial(ref txtEvenBtn, ref fontGujarati, 15, false);
                fontChangeWithMaterial(ref txtEvenSadBtn, ref fontGujarati, 15, false);
                fontChangeWithMaterial(ref txtExitBtn, ref fontGujarati, 10, true, -0.02f);
                fontChangeWithMaterial(ref txtExitSadBtn, ref fontGujarati, 10, false);
                fontChangeWithMaterial(ref txtmsgbox, ref fontGujarati, 0, false);
                break;
        }
    }
    /// <summary>
    /// Cancels a quit once while the Alt flag is set and clears the flag, so a second quit request
    /// goes through.
    /// </summary>
    private void OnApplicationQuit()
    {
        if (GlobalData.isAltPress)
        {
            GlobalData.isAltPress = false;
            Application.CancelQuit();
        }
    }

}
