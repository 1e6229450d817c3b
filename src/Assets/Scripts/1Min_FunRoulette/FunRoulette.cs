/*
 * Runs the client side of a timed roulette round. Incoming JSONObject data (JOIN_ROULETTE_GAME,
 * StartSpin, SetWinData, TakeSuccessfully) sets the timer, the result number and the payout, while
 * Update drives the wheelState machine, touch, mouse and keyboard input, and the wheel and chart
 * animations. Bets build up per spot in betValueList, which is indexed like betButtonsList and
 * BetName, and the chip balance is debited locally as each coin is placed. CreateBetData sends the
 * whole table once betting is locked. The mainTimer coroutine counts down once a second and closes
 * betting at ten. A spin then reads randomNumber to place the wheel, flash the winning spot and
 * choose between the take path and the rebet path, with a lost round's bets kept in
 * betLastValueList for replay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Phases of a round. gameStateManager acts on E_BetTime, E_Counter, E_ReadyForSpin, E_Spining and
/// E_AfterSpin, keyboardInputWork reads keys only in E_BetTime and E_TakeCoins, and
/// E_CollectingCoins is entered when a win is claimed.
/// </summary>
public enum WHEEL_STATE
{
    E_BetTime,
    E_Counter,
    E_ReadyForSpin,
    E_Spining,
    E_AfterSpin,
    E_DemoSpining,
    E_TakeCoins,
    E_CollectingCoins,
    E_None
}

/// <summary>
/// Selects the clip that playSound fires through musicAudioSource; E_Counter stays silent while the
/// wheel is spinning or about to spin.
/// </summary>
public enum SOUNDS
{
    E_Counter,
    E_Coin,
    E_Win,
    E_Lose,
    E_Take,
    E_Bet,
    E_WheelStop
}

/// <summary>
/// Zoom state of the bet chart. Bet spots respond only in E_Single; the ZoomIn and ZoomOut values
/// mark a running chart clip that chartZoomingAnimation watches until it settles the state to
/// E_Single or E_None.
/// </summary>
public enum CHART
{
    E_None,
    E_Single,
    E_Double,
    E_Triple,
    E_SingleBetChartZoomIn,
    E_SingleBetChartZoomOut,
    E_DoubleBetChartZoomIn,
    E_DoubleBetChartZoomOut,
    E_TripleBetChartZoomIn,
    E_TripleBetChartZoomOut,
    E_RightSide_BetChart,
    E_RightSide_BetChartZoomIn,
    E_RightSide_BetChartZoomOut
}

/// <summary>
/// Selects which TextMesh updateTexts refreshes; updateTexts has no case for E_None,
/// E_LastFive_Data or E_Level, so passing those changes nothing there.
/// </summary>
public enum TEXTS
{
    E_None,
    E_Msg,
    E_Score,
    E_Time,
    E_Bet,
    E_LastFive_Data,
    E_Level,
    E_Win
}

public partial class FunRoulette : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the component that woke last, so other code can reach it statically.
    /// </summary>
    public static FunRoulette instance;
    public Camera mainCamera;
    public Camera rouletteCamera;
    /// <summary>
    /// Collider name under the finger at TouchPhase.Began; later phases compare against it, so a
    /// held bet only repeats while the finger stays on the same collider.
    /// </summary>
    private string stringOnTouchBegan = string.Empty;
    private string funRouletteVersion = "W1.0.0.1";
    /// <summary>
    /// Read by funCurrentGame from offset 7 onward, one entry per position in indexArrayForBets.
    /// </summary>
    private string[] laststatus = new string[169];
    /// <summary>
    /// Shared result of the latest raycast. inputWork, inputWorkInBetTime and the repeating
    /// getInputInContinuousBet read the collider from here instead of taking it as a parameter, so
    /// a newer raycast changes what a running repeat bets on.
    /// </summary>
    private RaycastHit hit;
    /// <summary>
    /// Current phase, read every frame by gameStateManager and keyboardInputWork, and also by
    /// playSound and blinkBetOkButton.
    /// </summary>
    [SerializeField]
    internal WHEEL_STATE wheelState;
    /// <summary>
    /// Bet chart zoom state; clicks on bet spots place chips only while this is E_Single.
    /// </summary>
    private CHART chart;
    /// <summary>
    /// True when the settled result pays anything (winBetValue above 0); it keeps the take button
    /// blinking and sends E_AfterSpin on to E_TakeCoins.
    /// </summary>
    [SerializeField]
    private bool isWinBet;
    /// <summary>
    /// False from the moment a spin is prepared until resetWeel runs. The winning-spot flash keeps
    /// going while it is false, and new bet actions call resetWeel through resetArrayInPrevBetState
    /// to end it.
    /// </summary>
    private bool isWeelReset = true;
    /// <summary>
    /// When false, the camera and chart zoom clips are not played, but playWheelAnimation and
    /// playChartZoomAnimations still set the new state, so the IsPlaying checks pass at once and
    /// the states advance on the next frame.
    /// </summary>
    private bool isWheelZomming = true;
    /// <summary>
    /// True after a lost round while the bet-OK button offers to replay betLastValueList; any new
    /// bet action through resetArrayInPrevBetState drops the offer.
    /// </summary>
    private bool isPreviousBet;
    private bool isActivePreviousBet;
    /// <summary>
    /// Set when the round goes to the spin without a valid bet; checkForWiningNumber then skips the
    /// win and lose handling and clears the flag.
    /// </summary>
    private bool isDemoSpin;
    /// <summary>
    /// Guards blinkBetOkButton so that only one blink coroutine starts each time the minimum bet is
    /// reached.
    /// </summary>
    private bool isBlinkBetOk;
    private bool isNumberInCollectingState;
    /// <summary>
    /// Stops TouchPhase.Stationary from calling inputWork again on every frame while the same
    /// finger is held.
    /// </summary>
    private bool isContinuousBet;
    /// <summary>
    /// Keeps the hold-to-bet glow coroutines lit; clearing it ends glowButtonBgCB and
    /// glowButtonsCB, which then switch their glows off.
    /// </summary>
    private bool isSetGlow;
    /// <summary>
    /// Set once setWeelOnLastStatus has placed the wheel, so DisplayLastData does not place it
    /// again.
    /// </summary>
    private bool isWheelSet;
    /// <summary>
    /// Seconds left in the round, taken from the join data or set to 60 by StartSpin; placing or
    /// cancelling bets needs more than 10.
    /// </summary>
    private int time;
    /// <summary>
    /// Sum of the chips on the table this round; it is shown in totalBetText and refunded by the
    /// cancel button.
    /// </summary>
    private float totalBetValue;
    /// <summary>
    /// Payout for the current result, set by SetWinData or the join data; coinTakingOnWin counts it
    /// down to zero.
    /// </summary>
    private int winBetValue;
    /// <summary>
    /// Result pocket, 0 to 37, with every parse turning the "00" card into 37; it indexes
    /// angleArray and buttonBgGlow.
    /// </summary>
    [SerializeField]
    private int randomNumber;
    /// <summary>
    /// Chips added per bet action, set from the selected coin's name.
    /// </summary>
    private int betCoins = 1;
    /// <summary>
    /// Smallest total (minBetValue) that lets the bet-OK button send the table; setGameMsgTxt also
    /// appends it to two messages.
    /// </summary>
    private int minBet = 5;
    /// <summary>
    /// Running total compared with minBet; the bet, cancel and restore paths keep it level with
    /// totalBetValue.
    /// </summary>
    private float minBetValue;
    private int stampId;
    private int maxServerTry = 3;
    private string drawId = "";
    private string oldDrawId = "";
    private string dataString = "";

    //info parameter
    private double Min_balance = 0.999999; // 0.999999

    /// <summary>
    /// The camera clips zoom in before each spin and out after it, and the chart clips open and
    /// close the bet chart; their names are what Animation.Play and IsPlaying receive.
    /// </summary>
    public Animation rouletteCameraAnimation;
    public Animation betChartAnimation;
    public AnimationClip cameraZoomIn;
    public AnimationClip cameraZoomOut;
    public AnimationClip chartZoomIn;
    public AnimationClip chartZoomOut;

    public TextMesh gameMsg;
    public TextMesh zoomButtonTxt;
    /// <summary>
    /// Localization keys chosen by index through updateTexts(TEXTS.E_Msg, index); for example,
    /// index 7 is "strMsg022", which setGameMsgTxt extends with minBet.
    /// </summary>
    private string[] msgDisp = new string[] { "strMsg019", "strMsg016", "strMsg020", "strMsg013", "strMsg017", "strMsg021" ,"strMsg007", "strMsg022","strMsg004","strMsg023","strMsg024","strMsg015","strMsg025","strMsg026","strMsg027","strMsg028","strMsg029","strMsg030","strMsg031","strMsg032"};

    /// <summary>
    /// Highlight that sits on the selected coin; it is parented to the coin while the chart is open
    /// and detached when the chart closes.
    /// </summary>
    public Transform coinGlowObject;
    public Transform currentSelectedCoin;


    public Transform betChartCollider;

    /// <summary>
    /// One transform per bet spot. Keyboard paths index this list with currentBetIndex, while click
    /// paths parse the index from the spot's name, so the two orders must agree.
    /// </summary>
    public Transform[] betButtonsList;
    /// <summary>
    /// Background glows indexed by the numbers in each spot's arrayOfRelatedIndex and, for the
    /// winning flash, by randomNumber.
    /// </summary>
    public SpriteRenderer[] buttonBgGlow;
    /// <summary>
    /// Chips on each of the 159 spots this round; every path that adds a coin caps a single spot at
    /// 5000.
    /// </summary>
    [SerializeField]
    private int[] betValueList = new int[159];
    /// <summary>
    /// Copy of the last round's spots, refilled by copyToLastBetArray and put back on the table by
    /// copyToBetArray.
    /// </summary>
    private int[] betLastValueList = new int[159];

    public GameObject transparantBg;
    public GameObject animatedLogo;
    /// <summary>
    /// Makes isWheelStop handle the result only once per spin; setWeelForRotation and resetWeel
    /// clear it again.
    /// </summary>
    private bool isStoped = true;

    public Animation rouletteWheelAnimation;
    public Animation RouletteBallAnimation;
    public AnimationClip WheelAntiClockWiseClip;
    public AnimationClip BallClockWiseClip;

    public Transform rouletteBall;
    public Transform rouletteWheel;
    public Transform WeelAntiClockWise;
    public Transform ballClockWise;
    public Transform Weel;

    /// <summary>
    /// Position of each result on the wheel, counted in 38 equal steps; setWeelOnLastStatus
    /// multiplies the entry by 360/38 degrees.
    /// </summary>
    private int[] angleArray = { 28, 8, 27, 4, 23, 0, 19, 34, 15, 30, 11, 33, 14, 7, 26, 3, 22, 37, 18, 16, 35, 20, 1, 24, 5, 12, 31, 10, 29, 13, 32, 17, 36, 21, 2, 25, 6, 9 };
    /// <summary>
    /// Used only to colour the last-results strip; numbers in neither list (0, and "00", which
    /// parses as 0) are shown green.
    /// </summary>
    private int[] blackNumbers = { 2, 4, 6, 8, 10, 11, 13, 15, 17, 20, 22, 24, 26, 28, 29, 31, 33, 35 };
    private int[] redNumbers = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };

    public SpriteRenderer timerGlowRender;
    public SpriteRenderer betOkButtonRender;
    public SpriteRenderer takeBetButtonRender;
    public SpriteRenderer exitButtonRender;
    public SpriteRenderer cancelButtonRenderer;
    public SpriteRenderer cancelSpecificBetButtonRenderer;
    /// <summary>
    /// Sprite pairs swapped by the blink and click-glow coroutines on the bet-OK and cancel
    /// buttons.
    /// </summary>
    public Sprite btnOriginal;
    public Sprite btnGlow;
    public Sprite exitGlow;
    public Sprite cancelBtnOriginal;
    public Sprite cancelBtnGlow;

    /// <summary>
    /// Recent results as strings. UpdateLastFiveData keeps the oldest first and at most five
    /// entries.
    /// </summary>
    private List<string> lastFiveDataList = new List<string>();
    public TextMesh[] lastFiveDataMesh;

    /// <summary>
    /// musicAudioSource plays every one-shot effect, while spiningAudioSource carries the spin
    /// sound that starts and stops with the wheel.
    /// </summary>
    public AudioSource musicAudioSource;
    public AudioSource spiningAudioSource;

    public AudioClip timerClip;
    public AudioClip coinClick;
    public AudioClip takeClip;
    public AudioClip loseClip;
    public AudioClip winClip;
    public AudioClip betClip;
    public AudioClip wheelStopClip;

    public TextMesh MsgText;
    public TextMesh timeText;
    public TextMesh scoreText;
    public TextMesh totalBetText;
    public TextMesh winBetText;

    public TextMesh betOkBtnTxt;
    public TextMesh takeBtnTxn;
    public TextMesh cancelBetTxt;
    public TextMesh cancelSpecificBetTxt;
    public TextMesh exitBtnText;
    /// <summary>
    /// Key of the message shown last, so changeLanguage can redraw it in the new language.
    /// </summary>
    private string lastMsg = "";

    public Font fontMarathi;
    public Font fontGujarati;

    #region Input Work On Keyboard
    private string resultString = "";
    bool isDone;

    /// <summary>
    /// Visiting order of the bet spots for Tab/Right and Left. Each press finds currentBetIndex
    /// here and steps to the neighbouring entry, wrapping at both ends. A spot that is not listed
    /// gives IndexOf -1, so Right moves to the first entry and Left wraps to the last.
    /// </summary>
    int[] indexArrayForTap = new[] { 2, 8, 14, 20, 26, 32, 38, 44, 50, 56, 62, 68, 74, 80, 86, 92, 98, 104, 110, 116, 122, 128, 134, 140, 146, 149,
        7, 13, 19, 25, 31, 37, 43, 49, 55, 61, 67, 73, 79, 85, 91, 97, 103, 109, 115, 121, 127, 133, 139, 145,
        1, 6, 12, 18, 24, 30, 36, 42, 48, 54, 60, 66, 72, 78, 84, 90, 96, 102, 108, 114, 120, 126, 132, 138, 144, 148,
        5, 11, 17, 23, 29, 35, 41, 47, 53, 59, 65, 71, 77, 83, 89, 95, 101, 107, 113, 119, 125, 131, 137, 143,
        0,4, 10, 16, 22, 28, 34, 40, 46, 52, 58, 64, 70, 76, 82, 88, 94, 100, 106, 112, 118, 124, 130, 136, 142,147,
        3, 9, 15, 21, 27, 33, 39, 45, 51, 57, 63, 69, 75, 81, 87, 93, 99, 105, 111, 117, 123, 129, 135, 141,
        150, 151, 152,153,154,155,156,157,158 };

    /// <summary>
    /// Maps each position of a value in laststatus (after the offset of 7) to the bet spot it
    /// belongs to; used by funCurrentGame.
    /// </summary>
    List<int> indexArrayForBets = new List<int>(159) { 10, 12, 14, 22, 24, 26, 34, 36, 38, 46, 48, 50, 58, 60, 62,
        70, 72, 74, 82, 84, 86, 94, 96, 98, 106, 108, 110, 118, 120, 122, 130, 132, 134, 142, 144, 146,
        0, 2, 11, 13, 23, 25, 35, 37, 47, 49, 59, 61, 71, 73, 83, 85, 95, 97, 107, 109, 119, 121, 131, 133, 143, 145,
        16, 18, 20, 28, 30, 32, 40, 42, 44, 52, 54, 56, 64, 66, 68, 76, 78, 80, 88, 90, 92, 100, 102, 104, 112, 114, 116, 124, 126, 128, 136, 138, 140,
        1, 4, 8, 9, 21, 33, 45, 57, 69, 81, 93, 105, 117, 129, 141,
        5, 6, 7, 17, 19, 29, 31, 41, 43, 53, 55, 65, 67, 77, 79, 89, 91, 101, 103, 113, 115, 125, 127, 137, 139,
        3, 15, 27, 39, 51, 63, 75, 87, 99, 111, 123, 135, 147, 148, 149, 150, 151, 152, 153, 158, 154, 157, 155, 156 };

    /// <summary>
    /// Spot under the keyboard cursor and target of cancel-specific; a click on a spot also sets
    /// it.
    /// </summary>
    private int currentBetIndex = 2;
    private int lastBetIndex;

    private int currentArrayIndexOfTap;
    #endregion

    /// <summary>
    /// Counts consecutive StartSpin calls made with no chips on the table; at 3 doCloseWork is
    /// called, and BetPlaceSuccess sets it back to 0.
    /// </summary>
    private int mNoBetCounter;

    /// <summary>
    /// Kept so that StartGameTimer can stop the running countdown before starting a new one,
    /// leaving a single timer.
    /// </summary>
    private Coroutine timerCoroutine;
    private int lastPostion = 0;

    /// <summary>
    /// Key for each spot index, built by FindBetNames; CreateBetData and SetLastBet translate
    /// between spot indices and these keys. The list must already hold an entry at every index that
    /// is assigned, because the List indexer does not grow it.
    /// </summary>
    public List<string> BetName = new List<string>();
    /// <summary>
    /// Read from the join data. While it is true, CreateBetData sends nothing and the join restores
    /// the pending claim; TakeSuccessfully clears it.
    /// </summary>
    public bool Take = false;

    /// <summary>
    /// Registers the static instance, keeps the screen from sleeping and fixes the main camera's
    /// aspect ratio to a constant instead of the window's shape.
    /// </summary>
    void Awake()
    {
        instance = this;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        mainCamera.aspect = 1.4222223f;
        mNoBetCounter = 0;
    }

    // Start is called before the first frame update
    void Start()
    {
        // BetName has to exist before the join data is applied, because SetLastBet looks up spot
        // keys in it; the language texts are set first so that messages raised during the join use
        // the chosen language.
        FindBetNames();
        changeLanguage();
        JOIN_ROULETTE_GAME(SocketEventReceiver.Instance.joinData);
        updateText();
    }

    // Update is called once per frame
    void Update()
    {
        // State handling runs before input each frame, so input sees any state change made in this
        // frame.
        gameStateManager();
        inputManager();
        keyboardInputWork();
    }

    /// <summary>
    /// Touch takes priority: while any finger is down, mouse handling is skipped for that frame. A
    /// touch bets on TouchPhase.Stationary over the same collider it hit at Began, and lifting the
    /// finger or moving onto another collider stops the hold repeat. A mouse click raycasts and
    /// runs inputWork, and releasing the button or any horizontal mouse motion stops the repeat and
    /// its glow.
    /// </summary>
    private void inputManager()
    {
        #region touch input
        if (Input.touchCount > 0)
        {
            // A touch or a click ends any keyboard hold-to-bet repeat.
            CancelInvoke("getInputInContinuousBetKeyBoard");
            Touch tap = Input.GetTouch(0);
            Ray ray = Camera.main.ScreenPointToRay(tap.position);
            // A touch that hits no collider is ignored for this frame and leaves hit with its
            // earlier value.
            if (!Physics.Raycast(ray, out hit))
            {
                return;
            }

            switch (tap.phase)
            {
                case TouchPhase.Began:
                    stringOnTouchBegan = hit.transform.name;
                    break;
                case TouchPhase.Ended:
                    if (stringOnTouchBegan == hit.transform.name)
                    {
                        isContinuousBet = false;
                        isSetGlow = false;
                        CancelInvoke("getInputInContinuousBet");
                    }
                    return;
                case TouchPhase.Stationary:
                    if (stringOnTouchBegan == hit.transform.name && isContinuousBet == false)
                    {
                        isContinuousBet = true;
                        inputWork();
                    }
                    return;
                case TouchPhase.Moved:
                    if (stringOnTouchBegan != hit.transform.name)
                    {
                        isContinuousBet = false;
                        isSetGlow = false;
                        CancelInvoke("getInputInContinuousBet");
                    }
                    break;
            }

            return;
        }
        #endregion touch input

        #region Mouse Input
        else if (Input.GetMouseButtonDown(0))
        {
            CancelInvoke("getInputInContinuousBetKeyBoard");
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                inputWork();
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            isSetGlow = false;
            CancelInvoke("getInputInContinuousBet");
        }

        // Sideways mouse motion in either direction ends a held bet repeat.
        if (Input.GetAxis("Mouse X") < 0)
        {
            isSetGlow = false;
            CancelInvoke("getInputInContinuousBet");
        }

        if (Input.GetAxis("Mouse X") > 0)
        {
            isSetGlow = false;
            CancelInvoke("getInputInContinuousBet");
        }
        #endregion
    }

    /// <summary>
    /// While Alt is held, only the global flag is set and every other key is ignored, which lets
    /// OnApplicationQuit cancel a quit. In E_BetTime, Enter confirms the bet, Up/Down step
    /// currentBetIndex through 0 to 158, Tab/Right and Left walk indexArrayForTap, and B bets on
    /// the highlighted spot, repeating every 0.1 s while held. In E_TakeCoins, Space or keypad
    /// period claims the win, and Escape closes the game in any state.
    /// </summary>
    private void keyboardInputWork()
    {
        if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt) || Input.GetKey(KeyCode.AltGr))
        {
            GlobalData.isAltPress = true;
            return;
        }

        switch (wheelState)
        {
            case WHEEL_STATE.E_BetTime:
                if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return))
                {
                    CancelInvoke("getInputInContinuousBetKeyBoard");
                    betOkButtonWork();
                }
                else if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    resetArrayInPrevBetState();
                    CancelInvoke("getInputInContinuousBetKeyBoard");
                    glowButtonsBgOnKeyboard(currentBetIndex, false);
                    lastBetIndex = currentBetIndex;
                    // Example: Up from 158 wraps to 0, and Down from 0 wraps to 158.
                    currentBetIndex += 1;
                    if (currentBetIndex > 158)
                    {
                        currentBetIndex = 0;
                    }

                    glowButtonsBgOnKeyboard(currentBetIndex, true);
                }
                else if (Input.GetKeyDown(KeyCode.DownArrow))
                {
                    resetArrayInPrevBetState();
                    CancelInvoke("getInputInContinuousBetKeyBoard");
                    glowButtonsBgOnKeyboard(currentBetIndex, false);
                    lastBetIndex = currentBetIndex;
                    currentBetIndex -= 1;
                    if (currentBetIndex < 0)
                    {
                        currentBetIndex = 158;
                    }

                    glowButtonsBgOnKeyboard(currentBetIndex, true);
                }
                else if (Input.GetKeyDown(KeyCode.Tab) || Input.GetKeyDown(KeyCode.RightArrow))
                {
                    resetArrayInPrevBetState();
                    CancelInvoke("getInputInContinuousBetKeyBoard");
                    glowButtonsBgOnKeyboard(currentBetIndex, false);
                    // The step is taken from the spot's place in indexArrayForTap, not from its
                    // index, so the cursor follows the table layout.
                    currentArrayIndexOfTap = Array.IndexOf(indexArrayForTap, currentBetIndex);
                    currentArrayIndexOfTap += 1;
                    if (currentArrayIndexOfTap >= indexArrayForTap.Length)
                    {
                        currentArrayIndexOfTap = 0;
                    }

                    currentBetIndex = indexArrayForTap[currentArrayIndexOfTap];
                    glowButtonsBgOnKeyboard(currentBetIndex, true);
                }
                else if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    resetArrayInPrevBetState();
                    CancelInvoke("getInputInContinuousBetKeyBoard");
                    glowButtonsBgOnKeyboard(currentBetIndex, false);
                    currentArrayIndexOfTap = Array.IndexOf(indexArrayForTap, currentBetIndex);
                    currentArrayIndexOfTap -= 1;
                    if (currentArrayIndexOfTap < 0)
                    {
                        currentArrayIndexOfTap = indexArrayForTap.Length - 1;
                    }

                    currentBetIndex = indexArrayForTap[currentArrayIndexOfTap];
                    glowButtonsBgOnKeyboard(currentBetIndex, true);
                }
                else if (Input.GetKeyDown(KeyCode.B))
                {
                    resetArrayInPrevBetState();
                    // One coin is placed at once on key down, then InvokeRepeating adds another
                    // every 0.1 s until B is released.
                    betInputWorkOnKeyboard();
                    InvokeRepeating("getInputInContinuousBetKeyBoard", 0.1f, 0.1f);
                }
                break;

            case WHEEL_STATE.E_TakeCoins:
                if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadPeriod))
                {
                    inputWorkAfterWin();
                }
                break;
        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            doCloseWork();
        }

        // Releasing B ends the keyboard repeat and its glow.
        if (Input.GetKeyUp(KeyCode.B))
        {
            isSetGlow = false;
            CancelInvoke("getInputInContinuousBetKeyBoard");
        }
    }

    /// <summary>
    /// Places one coin on the highlighted spot. Four limits must all hold: the spot stays at or
    /// below 5000, the balance is above both the coin value and Min_balance, and more than 10
    /// seconds remain. Example: a spot at 4998 with a 5-chip coin would reach 5003, so message 11
    /// is shown instead. When only the balance check fails, message 1 appears; after the ten-second
    /// mark nothing is shown.
    /// </summary>
    private void betInputWorkOnKeyboard()
    {
        RouletteBetButtonDetails betButtonDetails = betButtonsList[currentBetIndex].GetComponent<RouletteBetButtonDetails>();
        if (betButtonDetails != null && betValueList[currentBetIndex] + betCoins <= 5000 && GS.Inst._userData.TotalChips > betCoins && GS.Inst._userData.TotalChips > Min_balance && time > 10)
        {
            betValueList[currentBetIndex] += betCoins;
            totalBetValue += betCoins;
            GS.Inst._userData.TotalChips -= betCoins;
            playSound(SOUNDS.E_Bet);
            updateMinBet();
            betButtonDetails.betUpdate(betValueList[currentBetIndex]);
            updateText();
        }
        else if (betButtonDetails != null)
        {
            if (betValueList[currentBetIndex] + betCoins > 5000)
            {
                updateTexts(TEXTS.E_Msg, 11);
            }
            else if (time > 10)
            {
                updateTexts(TEXTS.E_Msg, 1);
            }
        }
    }

    /// <summary>
    /// InvokeRepeating target for holding B; it uses the continuous variant, which lights the glow
    /// only once per hold.
    /// </summary>
    private void getInputInContinuousBetKeyBoard()
    {
        betInputWorkCB(currentBetIndex, betButtonsList[currentBetIndex]);
    }

    /// <summary>
    /// Per-frame state step. ReadyForSpin waits for the zoom-in clip, puts the wheel on the result
    /// and starts the wheel, ball and spin sound. Spining polls for the end of the spin. AfterSpin
    /// waits for the zoom-out clip, hides the dim background and goes to TakeCoins on a win or back
    /// to BetTime otherwise. BetTime and Counter settle the chart zoom states.
    /// </summary>
    private void gameStateManager()
    {
        switch (wheelState)
        {
            case WHEEL_STATE.E_None:
                break;
            case WHEEL_STATE.E_BetTime:
            case WHEEL_STATE.E_Counter:
                chartZoomingAnimation();
                break;
            case WHEEL_STATE.E_ReadyForSpin:
                if (!rouletteCameraAnimation.IsPlaying(cameraZoomIn.name))
                {
                    // The wheel is placed on the result angle just before the spin clips start.
                    setWeelOnLastStatus();
                    rouletteWheelAnimation.Play(WheelAntiClockWiseClip.name);
                    RouletteBallAnimation.Play(BallClockWiseClip.name);
                    spiningAudioSource.Play();
                    wheelState = WHEEL_STATE.E_Spining;
                }
                break;
            case WHEEL_STATE.E_Spining:
                isWheelStop();
                break;
            case WHEEL_STATE.E_AfterSpin:
                if (!rouletteCameraAnimation.IsPlaying(cameraZoomOut.name))
                {
                    transparantBg.SetActive(false);
                    if (isWinBet == true)
                    {
                        wheelState = WHEEL_STATE.E_TakeCoins;
                    }
                    else
                    {
                        wheelState = WHEEL_STATE.E_BetTime;
                    }
                }

                break;
            case WHEEL_STATE.E_DemoSpining:
                break;
        }
    }

    /// <summary>
    /// Dispatches on the clicked collider's name. The exit button works in any state and the
    /// wheel-zoom button only in BetTime or Counter. Every other name is forwarded only in
    /// E_BetTime, or in E_TakeCoins for the take button.
    /// </summary>
    private void inputWork()
    {
        string nameOFTransform = hit.transform.name;
        switch (nameOFTransform)
        {
            case "ExitButton":
                StartCoroutine(glowButtons(exitButtonRender, true));
                break;

            case "WheelZoomButton":
                if (wheelState != WHEEL_STATE.E_BetTime && wheelState != WHEEL_STATE.E_Counter) return;
                // Turning zoom off while the chart is open starts the chart's zoom-out first,
                // while isWheelZomming still allows that clip to play.
                if (isWheelZomming && chart == CHART.E_Single)
                {
                    playChartZoomAnimations(betChartAnimation, chartZoomOut, CHART.E_SingleBetChartZoomOut, true);
                    if (!isWheelZomming)
                    {
                        betChartCollider.localPosition = new Vector3(0, 0, -2.0f);
                    }

                }

                isWheelZomming = !isWheelZomming;
                if (isWheelZomming)
                {
                    getLangValue("strWheelZoomOn", zoomButtonTxt);

                }
                else
                {
                    getLangValue("strWheelZoomOff", zoomButtonTxt);
                }

                // With zoom back on, the chart collider returns to z -2 and an open chart is
                // marked closed without any animation.
                if (isWheelZomming)
                {
                    betChartCollider.localPosition = new Vector3(0, 0, -2.0f);
                    if (chart == CHART.E_Single)
                    {
                        chart = CHART.E_None;
                    }
                }

                break;

            default:
                switch (wheelState)
                {
                    case WHEEL_STATE.E_BetTime:
                        inputWorkInBetTime();
                        break;

                    case WHEEL_STATE.E_TakeCoins:
                        if (nameOFTransform == "TakeButton")
                        {
                            inputWorkAfterWin();
                        }

                        break;
                }

                break;
        }
    }

    /// <summary>
    /// Handles a click on any name that contains '_'. Bet spots respond only with the chart open
    /// (E_Single): the index is the number after the last '_', so a name ending in "_42" gives 42,
    /// one coin is placed and getInputInContinuousBet starts repeating every 0.1 s. coinInputHandle
    /// runs for every such click, so coin buttons work whether the chart is open or closed.
    /// </summary>
    private void getInputFromString()
    {
        Transform hitTransform = hit.transform;
        if (chart == CHART.E_Single && hitTransform.GetComponent<RouletteBetButtonDetails>() != null)
        {
            resetArrayInPrevBetState();
            currentBetIndex = Convert.ToInt32(hitTransform.name.Substring(hitTransform.name.LastIndexOf('_') + 1));
            betInputWork(currentBetIndex, hitTransform);
            InvokeRepeating("getInputInContinuousBet", 0.1f, 0.1f);
        }

        coinInputHandle(hitTransform);
    }

    /// <summary>
    /// Each repeat reads the shared hit again, so it bets on whatever collider the latest raycast
    /// found; it does nothing while the chart is not E_Single.
    /// </summary>
    private void getInputInContinuousBet()
    {
        Transform hitTransform = hit.transform;
        if (hitTransform != null && chart == CHART.E_Single)
        {
            resetArrayInPrevBetState();
            int index = Convert.ToInt32(hitTransform.name.Substring(hitTransform.name.LastIndexOf('_') + 1));
            betInputWorkCB(index, hitTransform);
        }
    }

    /// <summary>
    /// A click on the chart area while the chart is closed opens it. With zoom on, the wheel camera
    /// is switched off; with zoom off, the chart collider moves to z 2 and is put back at -2 when
    /// the chart closes. The coin glow follows the selected coin and the keyboard highlight is
    /// cleared.
    /// </summary>
    private void inputWorkInBetTime()
    {
        string nameOFTransform = hit.transform.name;
        switch (nameOFTransform)
        {
            case "BetChartCollider":
                if (chart == CHART.E_None)
                {
                    resetArrayInPrevBetState();
                    if (isWheelZomming)
                    {
                        rouletteCamera.enabled = false;
                    }
                    else
                    {
                        betChartCollider.localPosition = new Vector3(0, 0, 2.0f);
                    }

                    coinGlowObject.parent = currentSelectedCoin;

                    glowButtonsBgOnKeyboard(currentBetIndex, false);
                    playChartZoomAnimations(betChartAnimation, chartZoomIn, CHART.E_SingleBetChartZoomIn);
                }

                break;

            case "BetOkButton":
                betOkButtonWork();
                break;

            case "CancelBetButton":
                updateCancelBetButton();
                break;

            case "CancelSpecificBetButton":
                updateCancelSpecificBetButton();
                break;

            case "RouleteBg":
                break;

            default:
                if (hit.transform.name.Contains("_"))
                {
                    getInputFromString();
                }

                break;
        }
    }

    /// <summary>
    /// Works in two modes. Normally it locks and sends the table once minBetValue reaches minBet,
    /// switching to E_Counter so that later bet clicks are ignored, and does nothing below the
    /// minimum. While a previous bet is offered, it puts betLastValueList back on the table and, if
    /// the balance covers the whole sum, debits it, redraws the spots and starts the bet-OK blink;
    /// timeCounterIsTen later sends these chips at the ten-second mark. If the balance is short,
    /// message 1 is shown and the table is cleared.
    /// </summary>
    private void betOkButtonWork()
    {
        if (!isPreviousBet)
        {
            if (minBetValue >= minBet)
            {
                StartCoroutine(glowButtonOnClick(betOkButtonRender, btnOriginal, btnGlow, false));
                workOnBetOk();
                CreateBetData();
            }
        }
        else
        {
            copyToBetArray();
            int tBetValue = getTotalBetValue();

            if (GS.Inst._userData.TotalChips - tBetValue >= 0)
            {
                minBetValue = 0;
                totalBetValue = minBetValue = tBetValue;
                GS.Inst._userData.TotalChips -= totalBetValue;
                updateText();
                setPreviousBet();
                isPreviousBet = false;
                betOkButtonRender.sprite = btnOriginal;
                resetWeel();
                isBlinkBetOk = true;
                StartCoroutine(blinkBetOkButton());
            }
            else
            {
                isPreviousBet = false;
                updateTexts(TEXTS.E_Msg, 1);
                resetBetArrayToZero();
            }
        }
    }

    /// <summary>
    /// Claims the win. It moves to E_CollectingCoins, and clearing isWinBet ends blinkTakeBetButton
    /// with the button left visible; the balance changes only when TakeSuccessfully runs.
    /// </summary>
    private void inputWorkAfterWin()
    {
        playSound(SOUNDS.E_Coin);
        wheelState = WHEEL_STATE.E_CollectingCoins;
        isWinBet = false;
        takeBetButtonRender.enabled = true;
        CreateTakeData();
    }

    /// <summary>
    /// Selects a chip when the part of the name before the first '_' is "Coin"; for example,
    /// "Coin_10" sets betCoins to 10. Clicking the coin that is already selected does nothing.
    /// </summary>
    private void coinInputHandle(Transform hitTransform)
    {
        string[] splittedString = hitTransform.name.Split('_');
        if (hitTransform != currentSelectedCoin && splittedString[0] == "Coin")
        {
            currentSelectedCoin = hitTransform;

            playSound(SOUNDS.E_Coin);
            betCoins = Convert.ToInt32(hitTransform.name.Substring(hitTransform.name.LastIndexOf('_') + 1));
            coinGlowObject.position = hitTransform.position;
        }
    }

    /// <summary>
    /// Click version of a single bet, with the same limits and messages as betInputWorkOnKeyboard.
    /// It also flashes the related background glows for 0.2 s, and the spot's own glow when it has
    /// one.
    /// </summary>
    void betInputWork(int index, Transform hitTransform)
    {
        RouletteBetButtonDetails betButtonDetails = hitTransform.GetComponent<RouletteBetButtonDetails>();
        if (betButtonDetails != null && betValueList[index] + betCoins <= 5000 && GS.Inst._userData.TotalChips > betCoins && GS.Inst._userData.TotalChips > Min_balance && time > 10)
        {
            betValueList[index] += betCoins;
            totalBetValue += betCoins;
            GS.Inst._userData.TotalChips -= betCoins;
            playSound(SOUNDS.E_Bet);
            glowButtons(betButtonDetails.arrayOfRelatedIndex);
            if (betButtonDetails.ButtonGlowRender != null)
            {
                StartCoroutine(glowButtons(betButtonDetails.ButtonGlowRender));
            }

            updateMinBet();
            betButtonDetails.betUpdate(betValueList[index]);
            updateText();
        }
        else if (betButtonDetails != null)
        {
            if (betValueList[index] + betCoins > 5000)
            {
                updateTexts(TEXTS.E_Msg, 11);
            }
            else if (time > 10)
            {
                updateTexts(TEXTS.E_Msg, 1);
            }
        }
    }

    /// <summary>
    /// Repeat version used by the hold timers, with the same limits as betInputWork. The glow
    /// starts only on the first repeat of a hold (isSetGlow) and stays lit until the hold is
    /// released, instead of flashing on every coin.
    /// </summary>
    void betInputWorkCB(int index, Transform hitTransform)
    {
        RouletteBetButtonDetails betButtonDetails = hitTransform.GetComponent<RouletteBetButtonDetails>();
        if (betButtonDetails != null && betValueList[index] + betCoins <= 5000 && GS.Inst._userData.TotalChips > betCoins && GS.Inst._userData.TotalChips > Min_balance && time > 10)
        {
            playSound(SOUNDS.E_Bet);
            betValueList[index] += betCoins;
            totalBetValue += betCoins;
            GS.Inst._userData.TotalChips -= betCoins;
            if (isSetGlow == false)
            {
                isSetGlow = true;
                StartCoroutine(glowButtonBgCB(betButtonDetails.arrayOfRelatedIndex));
                if (betButtonDetails.ButtonGlowRender != null)
                {
                    StartCoroutine(glowButtonsCB(betButtonDetails.ButtonGlowRender));
                }
            }

            updateMinBet();
            betButtonDetails.betUpdate(betValueList[index]);
            updateText();
        }
        else if (betButtonDetails != null)
        {
            if (betValueList[index] + betCoins > 5000)
            {
                updateTexts(TEXTS.E_Msg, 11);
            }
            else if (time > 10)
            {
                updateTexts(TEXTS.E_Msg, 1);
            }
        }
    }

    /// <summary>
    /// Adds the coin to minBetValue. Reaching minBet (5 by default) starts the bet-OK blink once,
    /// with message 16; below it, message 7 shows the minimum. Example: with 1-chip coins, the
    /// fifth bet reaches 5 and starts the blink.
    /// </summary>
    void updateMinBet()
    {
        minBetValue += betCoins;

        if (minBetValue >= minBet && !isBlinkBetOk)
        {
            isBlinkBetOk = true;
            updateTexts(TEXTS.E_Msg, 16);
            StartCoroutine(blinkBetOkButton());
        }

        if (minBetValue < minBet)
        {
            updateTexts(TEXTS.E_Msg, 7);
        }
    }

    /// <summary>
    /// Refreshes the balance, the table total and the win amount together.
    /// </summary>
    void updateText()
    {
        updateTexts(TEXTS.E_Score, 0);
        updateTexts(TEXTS.E_Bet, 0);
        updateTexts(TEXTS.E_Win, 0);
    }

    /// <summary>
    /// Before the ten-second mark, refunds the whole table to the balance and clears every spot,
    /// both totals and the blink flag.
    /// </summary>
    void updateCancelBetButton()
    {
        if (time > 10)
        {
            StartCoroutine(glowButtonOnClick(cancelButtonRenderer, cancelBtnOriginal, cancelBtnGlow, false));
            GS.Inst._userData.TotalChips += totalBetValue;
            scoreText.text = GS.Inst._userData.TotalChips.ToString("0.00");
            totalBetValue = 0;
            totalBetText.text = "";
            minBetValue = 0;
            isBlinkBetOk = false;
            resetBetArrayToZero();
            resetCharts();
        }
    }

    /// <summary>
    /// Refunds only the spot under currentBetIndex, and removes the keyboard highlight even when
    /// nothing was refunded. Dropping below minBet lets the blink start again on the next bet.
    /// </summary>
    void updateCancelSpecificBetButton()
    {
        if (time > 10)
        {
            if (betValueList[currentBetIndex] > 0)
            {
                StartCoroutine(glowButtonOnClick(cancelSpecificBetButtonRenderer, cancelBtnOriginal, cancelBtnGlow, false));
                GS.Inst._userData.TotalChips += betValueList[currentBetIndex];
                totalBetValue -= betValueList[currentBetIndex];
                minBetValue -= betValueList[currentBetIndex];
                scoreText.text = GS.Inst._userData.TotalChips.ToString("0.00");
                betValueList[currentBetIndex] = 0;
                totalBetText.text = totalBetValue.ToString();
                RouletteBetButtonDetails betButtonDetails = betButtonsList[currentBetIndex].GetComponent<RouletteBetButtonDetails>();
                if (betButtonDetails != null)
                {
                    betButtonDetails.resetBetButton();
                }

                if (minBetValue < minBet)
                {
                    isBlinkBetOk = false;
                }
            }
        }

        glowButtonsBgOnKeyboard(currentBetIndex, false);
    }

    /// <summary>
    /// Mouse version of cancel-specific, active only in E_BetTime with more than 10 seconds left. A
    /// click on the chart area opens the chart as in inputWorkInBetTime. Any other name with '_'
    /// gives the spot index after its last '_', and that spot is refunded like
    /// updateCancelSpecificBetButton does.
    /// </summary>
    void updateCancelSpecificBetOnMouse()
    {
        Transform hitTransform = hit.transform;
        if (time <= 10 || wheelState != WHEEL_STATE.E_BetTime) return;
        switch (hitTransform.name)
        {
            case "BetChartCollider":
                if (chart == CHART.E_None)
                {
                    resetArrayInPrevBetState();
                    if (isWheelZomming)
                    {
                        rouletteCamera.enabled = false;
                    }
                    else
                    {
                        betChartCollider.localPosition = new Vector3(0, 0, 2.0f);
                    }

                    coinGlowObject.parent = currentSelectedCoin;

                    glowButtonsBgOnKeyboard(currentBetIndex, false);
                    playChartZoomAnimations(betChartAnimation, chartZoomIn, CHART.E_SingleBetChartZoomIn);
                }

                break;

            default:
                if (hitTransform.name.Contains("_"))
                {
                    currentBetIndex = Convert.ToInt32(hitTransform.name.Substring(hitTransform.name.LastIndexOf('_') + 1));
                    if (time > 10)
                    {
                        if (betValueList[currentBetIndex] > 0)
                        {
                            GS.Inst._userData.TotalChips += betValueList[currentBetIndex];
                            totalBetValue -= betValueList[currentBetIndex];
                            minBetValue -= betValueList[currentBetIndex];
                            scoreText.text = GS.Inst._userData.TotalChips.ToString("0.00");
                            betValueList[currentBetIndex] = 0;
                            totalBetText.text = totalBetValue.ToString();
                            RouletteBetButtonDetails betButtonDetails = betButtonsList[currentBetIndex].GetComponent<RouletteBetButtonDetails>();
                            if (betButtonDetails != null)
                            {
                                betButtonDetails.resetBetButton();
                            }

                            if (minBetValue < minBet)
                            {
                                isBlinkBetOk = false;
                            }
                        }
                    }
                }

                break;
        }
    }

    /// <summary>
    /// Each frame in BetTime or Counter, turns a zoom-in state into E_Single and a zoom-out state
    /// into E_None once the chart clip has ended; on zoom-out it also re-enables the wheel camera
    /// and detaches the coin glow.
    /// </summary>
    private void chartZoomingAnimation()
    {
        switch (chart)
        {
            case CHART.E_SingleBetChartZoomIn:
                isZoomAnimationsPlay(betChartAnimation, chartZoomIn, CHART.E_Single);
                break;

            case CHART.E_SingleBetChartZoomOut:
                isZoomAnimationsPlay(betChartAnimation, chartZoomOut, CHART.E_None, true);
                break;
        }
    }

    /// <summary>
    /// Plays the clip only when zoom is on, but records the new chart state either way.
    /// </summary>
    private void playChartZoomAnimations(Animation chartAnimation, AnimationClip chartAnimationClip, CHART chartEnum, bool isFromZoomOptn = false)
    {
        if (chartAnimation != null)
        {
            if (isWheelZomming)
            {
                chartAnimation.Play(chartAnimationClip.name);
            }

            chart = chartEnum;
        }
    }

    /// <summary>
    /// Checks whether the clip has finished before settling the state; isDoubleTriple set to true
    /// also re-enables the wheel camera and detaches the coin glow.
    /// </summary>
    private void isZoomAnimationsPlay(Animation chartAnimation, AnimationClip chartAnimationClip, CHART chartEnum, bool isDoubleTriple = false)
    {
        if (!chartAnimation.IsPlaying(chartAnimationClip.name))
        {
            chart = chartEnum;
            if (isDoubleTriple)
            {
                rouletteCamera.enabled = true;
                coinGlowObject.parent = null;
            }
        }
    }

    /// <summary>
    /// Pushes every spot value from betValueList to its button display; used after the array has
    /// been filled in bulk.
    /// </summary>
    void setPreviousBet()
    {
        for (int i = 0; i < betButtonsList.Length; i++)
        {
            RouletteBetButtonDetails betButtonDetails = betButtonsList[i].GetComponent<RouletteBetButtonDetails>();
            if (betButtonDetails != null)
            {
                betButtonDetails.betUpdate(betValueList[i]);
            }
        }
    }

    /// <summary>
    /// Clears every button display and leaves betValueList untouched.
    /// </summary>
    void resetCharts()
    {
        for (int i = 0; i < betButtonsList.Length; i++)
        {
            RouletteBetButtonDetails betButtonDetails = betButtonsList[i].GetComponent<RouletteBetButtonDetails>();
            if (betButtonDetails != null)
            {
                betButtonDetails.resetBetButton();
            }
        }
    }

    /// <summary>
    /// Only one countdown runs at a time: the old coroutine is stopped before the new one starts.
    /// </summary>
    void StartGameTimer()
    {
        if (timerCoroutine != null)
        {
            StopCoroutine(timerCoroutine);
        }

        timerCoroutine = StartCoroutine(mainTimer());
    }

    /// <summary>
    /// Counts time down once a second until it drops below zero. Each pass ticks, shows the current
    /// value, waits one second and then acts on that same value: at 15 it starts the background
    /// blink, at 10 it ends every hold-to-bet repeat and runs timeCounterIsTen, and at 0 it runs
    /// timeCounterIsZero. Example: joining at 12 shows 12, 11 and 10, and the bet lock runs one
    /// second after 10 appears.
    /// </summary>
    IEnumerator mainTimer()
    {
        while (time >= 0)
        {
            playSound(SOUNDS.E_Counter);
            updateTexts(TEXTS.E_Time, 0);
            yield return new WaitForSeconds(1);
            switch (time)
            {
                case 0:
                    timeCounterIsZero();
                    yield return null;
                    break;
                case 10:
                    isContinuousBet = false;
                    isSetGlow = false;
                    CancelInvoke("getInputInContinuousBet");
                    CancelInvoke("getInputInContinuousBetKeyBoard");
                    timeCounterIsTen();
                    break;
                case 15:
                    StartCoroutine(blinkTimerBg());
                    break;
            }

            time--;
        }
    }

    /// <summary>
    /// Closes betting unless a win is being taken or collected. A previous-bet offer that was never
    /// accepted is dropped and the spin becomes a demo. A table below minBet is refunded and also
    /// spun as a demo. A valid table still in E_BetTime is locked and sent; a table already locked
    /// by bet-OK is in E_Counter and is not sent again.
    /// </summary>
    void timeCounterIsTen()
    {
        if (wheelState != WHEEL_STATE.E_CollectingCoins && wheelState != WHEEL_STATE.E_TakeCoins)
        {
            updateTexts(TEXTS.E_Msg, 2);
            if (!isWeelReset)
            {
                resetWeel();
            }

            if (isPreviousBet)
            {
                resetArrayInPrevBetState();
                isDemoSpin = true;
                minBetValue = 0;
                workOnBetOk();
            }
            else if (minBetValue < minBet)
            {
                isDemoSpin = true;
                GS.Inst._userData.TotalChips += totalBetValue;
                minBetValue = totalBetValue = 0;
                updateText();
                resetBetArrayToZero();
                resetCharts();
                workOnBetOk();
            }
            else if (minBetValue >= minBet && wheelState == WHEEL_STATE.E_BetTime)
            {
                workOnBetOk();
                CreateBetData();
            }
        }
    }

    /// <summary>
    /// At zero, an unclaimed win shows message 5, while collection only sets a flag.
    /// </summary>
    void timeCounterIsZero()
    {
        switch (wheelState)
        {
            case WHEEL_STATE.E_TakeCoins:
                updateTexts(TEXTS.E_Msg, 5);
                break;

            case WHEEL_STATE.E_CollectingCoins:
                isNumberInCollectingState = true;
                break;
        }
    }

    /// <summary>
    /// Called before every new bet action: drops the previous-bet offer and clears the last spin's
    /// wheel state and winning flash.
    /// </summary>
    void resetArrayInPrevBetState()
    {
        if (isPreviousBet)
        {
            resetValuesOnZero();
        }

        if (!isWeelReset)
        {
            resetWeel();
        }
    }

    /// <summary>
    /// Leaves previous-bet mode: zeroes both totals, restores the bet-OK sprite, saves the current
    /// spots as the last bet and clears the table.
    /// </summary>
    void resetValuesOnZero()
    {
        minBetValue = 0;
        totalBetValue = 0;
        isPreviousBet = false;
        betOkButtonRender.sprite = btnOriginal;
        copyToLastBetArray();
        resetBetArrayToZero();
    }

    /// <summary>
    /// Both arrays hold 159 entries, so the copy covers every spot.
    /// </summary>
    void copyToLastBetArray()
    {
        resetLastBetArrayToZero();
        Array.Copy(betValueList, betLastValueList, betValueList.Length);
    }

    void copyToBetArray()
    {
        resetBetArrayToZero();
        Array.Copy(betLastValueList, betValueList, betValueList.Length);
    }

    /// <summary>
    /// At most 159 × 5000 = 795000, well inside the int range.
    /// </summary>
    int getTotalBetValue()
    {
        return betValueList.Sum();
    }

    void resetLastBetArrayToZero()
    {
        Array.Clear(betLastValueList, 0, betLastValueList.Length);
    }

    void resetBetArrayToZero()
    {
        Array.Clear(betValueList, 0, betValueList.Length);
    }

    /// <summary>
    /// Locks betting by moving to E_Counter, which inputWork no longer forwards to bet handling; it
    /// also removes the keyboard highlight and closes the chart if it is open.
    /// </summary>
    void workOnBetOk()
    {
        wheelState = WHEEL_STATE.E_Counter;
        glowButtonsBgOnKeyboard(currentBetIndex, false);
        if (chart == CHART.E_Single)
        {
            playChartZoomAnimations(betChartAnimation, chartZoomOut, CHART.E_SingleBetChartZoomOut);
            if (!isWheelZomming)
            {
                betChartCollider.localPosition = new Vector3(0, 0, -2.0f);
            }
        }
    }

    /// <summary>
    /// Ends the finished spin: the ball returns to its start rotation, and isWeelReset stops the
    /// winning flash.
    /// </summary>
    void resetWeel()
    {
        ballClockWise.localRotation = Quaternion.identity;
        isStoped = false;
        isWeelReset = true;
    }

    /// <summary>
    /// After a loss, keeps this round's spots as the last bet, clears the table and displays, and
    /// returns to E_BetTime with the previous-bet offer blinking on the bet-OK button.
    /// </summary>
    void resetOnLose()
    {
        copyToLastBetArray();
        resetBetArrayToZero();
        totalBetValue = minBetValue = 0;
        resetCharts();
        updateText();
        wheelState = WHEEL_STATE.E_BetTime;
        isPreviousBet = true;
        StartCoroutine(blinkPrevBetButton());
    }

    /// <summary>
    /// Prepares a spin. It shows the animated logo, plus the dim background when zoom is on, shows
    /// message 8 and moves to E_ReadyForSpin with the camera zoom-in; gameStateManager starts the
    /// wheel once that clip ends.
    /// </summary>
    void setWeelForRotation()
    {
        isStoped = false;
        if (isWheelZomming)
        {
            transparantBg.SetActive(true);
        }

        animatedLogo.SetActive(true);
        updateTexts(TEXTS.E_Msg, 8);
        isWeelReset = false;
        playWheelAnimation(rouletteCameraAnimation, cameraZoomIn, WHEEL_STATE.E_ReadyForSpin);
    }

    /// <summary>
    /// Runs once, after both the ball and wheel clips have ended. It resets their rotations, swaps
    /// the spin sound for the stop sound, settles the result, adds it to the last five and zooms
    /// back out 1.5 s later.
    /// </summary>
    void isWheelStop()
    {
        if (!RouletteBallAnimation.IsPlaying(BallClockWiseClip.name) && !rouletteWheelAnimation.IsPlaying(WheelAntiClockWiseClip.name) && !isStoped)
        {
            WeelAntiClockWise.localRotation = ballClockWise.localRotation = Quaternion.identity;
            spiningAudioSource.Stop();
            playSound(SOUNDS.E_WheelStop);
            isStoped = true;
            animatedLogo.SetActive(false);
            checkForWiningNumber();
            UpdateLastFiveData();
            StartCoroutine(playZoomOutAnimation());
        }
    }

    /// <summary>
    /// Turns the inner wheel so the result pocket lines up. Each of the 38 pockets is 360/38 ≈ 9.47
    /// degrees, multiplied by angleArray[randomNumber]. Example: randomNumber 0 gives 28 steps,
    /// about 265.3 degrees, and 37 gives 9 steps, about 85.3 degrees. The outer wheel gets a random
    /// whole-degree angle from 0 to 359.
    /// </summary>
    void setWeelOnLastStatus()
    {
        float rotation = 360f / 38f;
        rotation *= angleArray[randomNumber];
        Weel.localRotation = Quaternion.Euler(0, 0, rotation);
        rouletteWheel.localRotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0,360));
        lastPostion = randomNumber;
        isWheelSet = true;
        Debug.Log(lastPostion+"        "+isWheelSet);
    }

    /// <summary>
    /// Delays the zoom-out by 1.5 s after the wheel stops.
    /// </summary>
    IEnumerator playZoomOutAnimation()
    {
        yield return new WaitForSeconds(1.5f);
        playWheelAnimation(rouletteCameraAnimation, cameraZoomOut, WHEEL_STATE.E_AfterSpin);
    }

    /// <summary>
    /// Sets the state even when zoom is off and the clip is skipped, so the next IsPlaying check in
    /// gameStateManager passes at once.
    /// </summary>
    void playWheelAnimation(Animation animationObj, AnimationClip animationClip, WHEEL_STATE state)
    {
        if (animationObj != null && animationClip != null)
        {
            if (isWheelZomming)
            {
                animationObj.Play(animationClip.name);
            }

            wheelState = state;
        }
    }

    void isWheelAnimationPlaying(Animation animationObj, AnimationClip animationClip, WHEEL_STATE state)
    {
        if (animationObj != null && animationClip != null && !animationObj.IsPlaying(animationClip.name))
        {
            wheelState = state;
        }
    }

    /// <summary>
    /// Settles the result. A real round shows the win amount, then either blinks the take button or
    /// runs resetOnLose. A demo spin shows message 7 and leaves demo mode without touching bets or
    /// playing the win or lose sound.
    /// </summary>
    public void checkForWiningNumber()
    {
        fun_calculate_winning();
        if (!isDemoSpin)
        {
            updateTexts(TEXTS.E_Win, 0);
            if (isWinBet == true)
            {
                updateTexts(TEXTS.E_Msg, 3);
                playSound(SOUNDS.E_Win);
                StartCoroutine(blinkTakeBetButton());
            }
            else
            {
                updateTexts(TEXTS.E_Msg, 17);
                playSound(SOUNDS.E_Lose);
                resetOnLose();
            }
        }
        else
        {
            isDemoSpin = false;
            updateTexts(TEXTS.E_Msg, 7);
        }
    }

    /// <summary>
    /// Stores the payout from the "win_amount" field; fun_calculate_winning reads it when the wheel
    /// stops, so it takes effect only if it arrives before then.
    /// </summary>
    internal void SetWinData(JSONObject data)
    {
        winBetValue = int.Parse(data.GetField("win_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
    }

    /// <summary>
    /// Starts the winning-spot flash and marks the round as won whenever there is any payout.
    /// </summary>
    private void fun_calculate_winning()
    {
        StartCoroutine(glowBetOnWin(randomNumber));
        if (winBetValue > 0)
        {
            isWinBet = true;
        }
        else
        {
            isWinBet = false;
        }
    }

    /// <summary>
    /// Sends the whole table as one ROULETTE_PLACE_BET message through SocketHandler, with every
    /// spot keyed by its BetName entry, including spots that hold zero. Nothing is sent while Take
    /// is set.
    /// </summary>
    void CreateBetData()
    {
        if (Take)
            return;
        JSONObject mJSon = new JSONObject();
        JSONObject data = new JSONObject();
        JSONObject card_details = new JSONObject();

        for (int i = 0; i < betValueList.Length; i++)
        {
            card_details.AddField(BetName[i], betValueList[i]);
        }

        if (card_details != null)
        {
            mJSon.AddField("en", "ROULETTE_PLACE_BET");
            mJSon.AddField("_id", GS.Inst._userData.Id);
            data.AddField("card_details", card_details);

            mJSon.AddField("data", data);
            mJSon.AddField("AC", false);

            SocketHandler.Inst.SendData(mJSon);
        }
    }


    /// <summary>
    /// Builds each spot's key from the numbers in arrayOfRelatedIndex joined by '-', writing 37 as
    /// "00"; for example, [0, 37] becomes "0-00" and [1, 2] becomes "1-2". The key is stored at the
    /// index found after the first '_' in the spot's object name. The last 12 buttons in
    /// betButtonsList are skipped, and every other button needs a RouletteBetButtonDetails.
    /// </summary>
    internal void FindBetNames()
    {
        for (int i = 0; i < betButtonsList.Length - 12; i++)
        {
            var betDetails = betButtonsList[i].GetComponent<RouletteBetButtonDetails>();

            var key = betDetails.arrayOfRelatedIndex[0].ToString();
            if (betDetails.arrayOfRelatedIndex[0] == 37)
                key = "00";
            if (betDetails.arrayOfRelatedIndex.Length > 1)
            {
                for (int j = 1; j < betDetails.arrayOfRelatedIndex.Length; j++)
                {
                    if (betDetails.arrayOfRelatedIndex[j] == 37)
                    {
                        key += "-00";
                    }
                    else
                    {

                        key += "-" + betDetails.arrayOfRelatedIndex[j];
                    }
                }
            }

            int index = int.Parse(betDetails.gameObject.name.Split('_')[1]);

            BetName[index] = key;
        }
    }
    /// <summary>
    /// The bet was accepted: resets the no-bet counter and shows message 10.
    /// </summary>
    internal void BetPlaceSuccess()
    {
        mNoBetCounter = 0;
        updateTexts(TEXTS.E_Msg, 10);
    }

    /// <summary>
    /// Requests the claim; the balance changes only when TakeSuccessfully runs.
    /// </summary>
    void CreateTakeData()
    {
        SocketHandler.Inst.SendData(SocketEventManager.Inst.ROULETTE_CLAIM());
    }

    /// <summary>
    /// Takes winBetValue off the balance, then coinTakingOnWin adds it back in thirds, so the
    /// balance shown climbs as the coins come in and ends at the value it had before this call.
    /// </summary>
    internal void TakeSuccessfully()
    {
        GS.Inst._userData.TotalChips -= winBetValue;
        Take = false;
        StartCoroutine(coinTakingOnWin());
    }

    /// <summary>
    /// Applies a full table snapshot from the join data: take flag, timer, wallet, last total bet,
    /// win amount and result card ("00" read as 37). It then restarts the timer, rebuilds the
    /// last-results strip and, if a claim is pending or bets exist, restores the spots. When called
    /// during E_CollectingCoins, it first winds up that round by time: above 10 it resets to a
    /// fresh bet, at 0 it runs the lose reset, and otherwise it clears everything for a demo spin.
    /// </summary>
    internal void JOIN_ROULETTE_GAME(JSONObject data)
    {
        Take = bool.Parse(data.GetField("take").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        time = Convert.ToInt32(data.GetField("timer").ToString().Trim(Casino_Config.Inst.trim_char_arry));

        if (wheelState == WHEEL_STATE.E_CollectingCoins)
        {
            if (time > 10)
            {
                resetOnWin();
                updateTexts(TEXTS.E_Msg, 16);
            }
            else if (time == 0)
            {
                copyToLastBetArray();
                resetValueInTakeZero();
            }
            else
            {
                isDemoSpin = true;
                totalBetValue = minBetValue = 0;
                resetBetChart();
                resetLastBetArrayToZero();
                resetBetArrayToZero();
                resetAllDetails();
            }
        }

        // The wallet from the data overwrites the local balance, including any local debits made
        // earlier.
        GS.Inst._userData.TotalChips = double.Parse(data.GetField("total_wallet").ToString().Trim(Casino_Config.Inst.trim_char_arry));

        if (data.HasField("lastbet"))
        {
            totalBetValue = float.Parse(data.GetField("lastbet").GetField("total_bet_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        }
        else
        {
            totalBetValue = 0;
        }

        winBetValue = int.Parse(data.GetField("win").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        string winCard = data.GetField("win_card").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        Debug.Log("LWN => " + winCard);
        if (winCard == "00")
            randomNumber = 37;
        else
            randomNumber = int.Parse(winCard);
        updateTexts(TEXTS.E_Time, 0);
        StartGameTimer();
        if (minBet == 0)
            minBet = 1;
        DisplayLastData(data);
        if (Take)
        {
            Debug.Log(data);
            SetLastBet(data.GetField("lastbet"));
            SetTakeData(data.GetField("lastbet"));
        }
        else if (totalBetValue > 0)
        {
            SetLastBet(data.GetField("lastbet"));
        }

        updateText();
    }

    /// <summary>
    /// Refills betValueList from the "card_details" map of the last bet, finding each key's spot in
    /// BetName. A key not found in BetName gives -1, and the array access then throws. The table is
    /// locked in E_Counter and both totals are rebuilt from the spots.
    /// </summary>
    void SetLastBet(JSONObject data)
    {
        Debug.Log(data);
        wheelState = WHEEL_STATE.E_Counter;
        var lastBet = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(data.ToString());
        var cardDetails = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, int>>(lastBet["card_details"].ToString());
        foreach (var kvp in cardDetails)
        {
            var index = BetName.FindIndex(x => x == kvp.Key);
            betValueList[index] = kvp.Value;
        }

        // Both totals come from the restored spots, so a restored bet of at least minBet counts as
        // valid.
        totalBetValue = minBetValue = getTotalBetValue();
        setPreviousBet();
        minBetValue = totalBetValue;
        isDemoSpin = false;
        updateTexts(TEXTS.E_Msg, 10);
    }

    /// <summary>
    /// Restores a pending win. It reads the result card, settles it with isWeelReset false so the
    /// winning spot flashes, places the wheel, and moves to E_TakeCoins when there is a payout.
    /// </summary>
    void SetTakeData(JSONObject data)
    {
        if (data.GetField("result_card").ToString().Trim(Casino_Config.Inst.trim_char_arry) == "00")
            randomNumber = 37;
        else
            randomNumber = Convert.ToInt32(data.GetField("result_card").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        updateTexts(TEXTS.E_Win, 0);
        isWeelReset = false;
        isDemoSpin = false;
        totalBetValue = minBetValue = getTotalBetValue();
        checkForWiningNumber();
        setWeelOnLastStatus();
        if (isWinBet == true)
        {
            wheelState = WHEEL_STATE.E_TakeCoins;
        }
    }

    /// <summary>
    /// Begins the spin for a new result. After the third round in a row with no chips it calls
    /// doCloseWork; in every case it reads the result card ("00" as 37), restarts the timer from 60
    /// and prepares the wheel.
    /// </summary>
    internal void StartSpin(JSONObject data)
    {
        if (totalBetValue == 0)
        {
            mNoBetCounter++;
            if (mNoBetCounter >= 3)
            {
                doCloseWork();
            }
        }

        if (data.GetField("win_card").ToString().Trim(Casino_Config.Inst.trim_char_arry) == "00")
            randomNumber = 37;
        else
            randomNumber = Convert.ToInt32(data.GetField("win_card").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        time = 60;
        updateTexts(TEXTS.E_Time, 0);
        setWeelForRotation();
        StartGameTimer();
    }

    /// <summary>
    /// Moves the win into the balance a third at a time (integer division) every 0.1 s, and moves
    /// the last 3 or fewer at once. Example: 100 gives 33, 22, 15, 10, 6, 4, 3, 2, 1, 1 and a final
    /// 3. At the end it hides the take button, ends the winning flash and requests game info.
    /// </summary>
    public IEnumerator coinTakingOnWin()
    {
        yield return new WaitForSeconds(0.1f);
        if (winBetValue > 3)
        {
            GS.Inst._userData.TotalChips += winBetValue / 3;
            winBetValue -= winBetValue / 3;
            playSound(SOUNDS.E_Take);
            StartCoroutine(coinTakingOnWin());
        }
        else
        {
            GS.Inst._userData.TotalChips += winBetValue;
            winBetValue -= winBetValue;
            playSound(SOUNDS.E_Take);
            takeBetButtonRender.enabled = false;
            resetWeel();
            SocketHandler.Inst.SendData(SocketEventManager.Inst.ROULETTE_GAME_INFO());
        }

        updateText();
    }

    /// <summary>
    /// Runs the lose-path reset; with 10 seconds or less left, it also drops the previous-bet
    /// offer.
    /// </summary>
    void resetValueInTakeZero()
    {
        resetOnLose();
        if (time <= 10)
        {
            resetValuesOnZero();
        }
    }

    /// <summary>
    /// Clears the win; with 10 seconds or less left, it also locks betting and saves the spots as
    /// the last bet before clearing them.
    /// </summary>
    void resetAllDetails()
    {
        winBetValue = 0;
        isWinBet = false;
        if (time <= 10)
        {
            wheelState = WHEEL_STATE.E_Counter;
            copyToLastBetArray();
            resetBetArrayToZero();
        }
    }

    void resetOnWin()
    {
        isWinBet = false;
        resetOnLose();
    }

    /// <summary>
    /// Zeroes all 159 spots and their displays; betButtonsList must hold at least 159 entries.
    /// </summary>
    void resetBetChart()
    {
        for (int i = 0; i < 159; i++)
        {
            betValueList[i] = 0;
            RouletteBetButtonDetails betButtonDetails = betButtonsList[i].GetComponent<RouletteBetButtonDetails>();
            if (betButtonDetails != null)
            {
                betButtonDetails.resetBetButton();
            }
        }
    }

    /// <summary>
    /// Keeps at most five results: the oldest is removed before the new one is appended.
    /// </summary>
    void UpdateLastFiveData()
    {
        if (lastFiveDataList.Count == 5)
        {
            lastFiveDataList.RemoveAt(0);
        }

        lastFiveDataList.Add(randomNumber.ToString());
        displayLastFiveData();
    }

    /// <summary>
    /// Shows each stored result and rewrites 37 as "00" in the list itself. Black numbers are drawn
    /// white, red ones red and everything else green, which covers 0 and "00" because
    /// Convert.ToInt32("00") is 0. Needs one TextMesh in lastFiveDataMesh for every list entry.
    /// </summary>
    void displayLastFiveData()
    {
        Debug.Log("displayLastFiveData => " + lastFiveDataList.Count);
        for (int i = 0; i < lastFiveDataList.Count; i++)
        {
            if (lastFiveDataList[i] == "37")
            {
                lastFiveDataList[i] = "00";
            }

            lastFiveDataMesh[i].text = lastFiveDataList[i];

            if (blackNumbers.Contains(Convert.ToInt32(lastFiveDataList[i])))
            {
                lastFiveDataMesh[i].color = Color.white;
            }
            else if (redNumbers.Contains(Convert.ToInt32(lastFiveDataList[i])))
            {
                lastFiveDataMesh[i].color = Color.red;
            }
            else
            {
                lastFiveDataMesh[i].color = Color.green;
            }
        }
    }

    /// <summary>
    /// Lights all related background glows at once and switches them off 0.2 s later.
    /// </summary>
    void glowButtons(int[] indexArray)
    {
        for (int i = 0; i < indexArray.Length; i++)
        {
            buttonBgGlow[indexArray[i]].enabled = true;
        }

        StartCoroutine(glowButtonBg(indexArray));
    }

    /// <summary>
    /// Turns every background glow tied to one spot on or off; used for the keyboard cursor.
    /// </summary>
    void glowButtonsBgOnKeyboard(int index, bool onOff)
    {
        RouletteBetButtonDetails buttonDetails = betButtonsList[index].GetComponent<RouletteBetButtonDetails>();

        for (int i = 0; i < buttonDetails.arrayOfRelatedIndex.Length; i++)
        {
            buttonBgGlow[buttonDetails.arrayOfRelatedIndex[i]].enabled = onOff;
        }
    }

    IEnumerator glowButtonBg(int[] indexArray)
    {
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < indexArray.Length; i++)
        {
            buttonBgGlow[indexArray[i]].enabled = false;
        }
    }

    /// <summary>
    /// Keeps the related glows on for as long as a hold lasts, checking every 0.1 s, and switches
    /// them off once isSetGlow clears.
    /// </summary>
    IEnumerator glowButtonBgCB(int[] indexArray)
    {
        while (isSetGlow)
        {
            for (int i = 0; i < indexArray.Length; i++)
            {
                if (buttonBgGlow[indexArray[i]].enabled == false)
                {
                    buttonBgGlow[indexArray[i]].enabled = true;
                }
            }

            yield return new WaitForSeconds(0.1f);
        }

        if (isSetGlow == false)
        {
            for (int i = 0; i < indexArray.Length; i++)
            {
                buttonBgGlow[indexArray[i]].enabled = false;
            }
        }
    }

    IEnumerator glowButtonsCB(SpriteRenderer spriteRenderer)
    {
        while (isSetGlow)
        {
            spriteRenderer.enabled = true;
            yield return new WaitForSeconds(0.1f);
        }

        if (isSetGlow == false)
        {
            spriteRenderer.enabled = false;
        }
    }

    /// <summary>
    /// Flashes the winning number's background every 0.15 s until resetWeel sets isWeelReset, then
    /// turns it off.
    /// </summary>
    IEnumerator glowBetOnWin(int index)
    {
        while (!isWeelReset)
        {
            yield return new WaitForSeconds(0.15f);
            buttonBgGlow[index].enabled = !buttonBgGlow[index].enabled;
        }

        if (isWeelReset)
        {
            buttonBgGlow[index].enabled = false;
        }
    }

    /// <summary>
    /// Flashes a renderer for 0.2 s; with isExit set, it then closes the game, which is how the
    /// exit button works.
    /// </summary>
    IEnumerator glowButtons(SpriteRenderer spriteRenderer, bool isExit = false)
    {
        spriteRenderer.enabled = true;
        yield return new WaitForSeconds(0.2f);
        spriteRenderer.enabled = false;
        if (isExit)
        {
            doCloseWork();
        }
    }

    /// <summary>
    /// Blinks the timer background every 0.2 s from the 15-second mark until time reaches 10.
    /// </summary>
    IEnumerator blinkTimerBg()
    {
        while (time > 10)
        {
            timerGlowRender.enabled = !timerGlowRender.enabled;
            yield return new WaitForSeconds(0.2f);
        }

        if (time <= 10)
        {
            timerGlowRender.enabled = false;
        }
    }

    /// <summary>
    /// Alternates the bet-OK sprite every 0.2 s while a bet is ready, more than 10 seconds remain
    /// and betting is open. When any of these ends, it restores the normal sprite and clears the
    /// flag so the blink can start again.
    /// </summary>
    IEnumerator blinkBetOkButton()
    {
        while (isBlinkBetOk && time > 10 && wheelState == WHEEL_STATE.E_BetTime)
        {
            yield return new WaitForSeconds(0.2f);
            blinkingRender(ref betOkButtonRender, ref btnGlow, ref btnOriginal);
        }

        betOkButtonRender.sprite = btnOriginal;
        isBlinkBetOk = false;
    }

    /// <summary>
    /// Blinks the take button while a win is unclaimed and leaves it visible afterwards.
    /// </summary>
    IEnumerator blinkTakeBetButton()
    {
        while (isWinBet)
        {
            takeBetButtonRender.enabled = !takeBetButtonRender.enabled;
            yield return new WaitForSeconds(0.2f);
        }

        if (isWinBet == false)
        {
            takeBetButtonRender.enabled = true;
        }
    }

    /// <summary>
    /// Shows the glow sprite for 0.1 s as click feedback.
    /// </summary>
    IEnumerator glowButtonOnClick(SpriteRenderer buttonRender, Sprite originalSprite, Sprite glowSprite, bool isExit = false)
    {
        buttonRender.sprite = glowSprite;
        yield return new WaitForSeconds(0.1f);
        buttonRender.sprite = originalSprite;
        if (isExit)
        {
            doCloseWork();
        }
    }

    /// <summary>
    /// Relabels the bet-OK button with the previous-bet text, blinks it every 0.2 s while the offer
    /// stands, and restores the bet-OK label when the offer ends.
    /// </summary>
    IEnumerator blinkPrevBetButton()
    {
        if (isPreviousBet)
        {
            setBetOKBtnTxt(false);
        }

        while (isPreviousBet)
        {
            yield return new WaitForSeconds(0.2f);
            blinkingRender(ref betOkButtonRender, ref btnOriginal, ref btnGlow);
        }

        if (!isPreviousBet)
        {
            setBetOKBtnTxt(true);
        }
    }

    /// <summary>
    /// The previous-bet label gets a fixed size of 30 in Gujarati; every other case copies the take
    /// button's font size.
    /// </summary>
    void setBetOKBtnTxt(bool isBetOkButtonTxt = true)
    {
        if (isBetOkButtonTxt)
        {
            getLangValue("strBetOk", betOkBtnTxt);
            betOkBtnTxt.fontSize = takeBtnTxn.fontSize;
        }
        else
        {
            getLangValue("strPrevBet", betOkBtnTxt);
            if (GlobalData.strCurrLanguage == "Gujarati")
            {
                betOkBtnTxt.fontSize = 30;
            }
            else
            {
                betOkBtnTxt.fontSize = takeBtnTxn.fontSize;
            }
        }
    }

    /// <summary>
    /// Toggles between two sprites: blink_2 becomes blink_1, and anything else becomes blink_2.
    /// </summary>
    void blinkingRender(ref SpriteRenderer _render, ref Sprite blink_1, ref Sprite blink_2)
    {
        if (_render.sprite == blink_2)
        {
            _render.sprite = blink_1;
        }
        else
        {
            _render.sprite = blink_2;
        }
    }

    public void playSound(SOUNDS soundEnnum)
    {
        switch (soundEnnum)
        {
            case SOUNDS.E_Counter:
                if (wheelState != WHEEL_STATE.E_Spining && wheelState != WHEEL_STATE.E_ReadyForSpin)
                {
                    musicAudioSource.PlayOneShot(timerClip);
                }

                break;

            case SOUNDS.E_Coin:
                musicAudioSource.PlayOneShot(coinClick);
                break;

            case SOUNDS.E_Lose:
                musicAudioSource.PlayOneShot(loseClip);
                break;

            case SOUNDS.E_Take:
                musicAudioSource.PlayOneShot(takeClip);
                break;

            case SOUNDS.E_Win:
                musicAudioSource.PlayOneShot(winClip);
                break;

            case SOUNDS.E_Bet:
                musicAudioSource.PlayOneShot(betClip);
                break;

            case SOUNDS.E_WheelStop:
                musicAudioSource.PlayOneShot(wheelStopClip);
                break;
        }
    }

    /// <summary>
    /// index matters only for E_Msg, where it picks one of the 20 keys in msgDisp; a larger index
    /// throws.
    /// </summary>
    public void updateTexts(TEXTS textEnum, int index = 0)
    {
        switch (textEnum)
        {
            case TEXTS.E_Msg:
                setGameMsgTxt(msgDisp[index]);
                break;

            case TEXTS.E_Score:
                scoreText.text = GS.Inst._userData.TotalChips.ToString("0.00");
                break;

            case TEXTS.E_Time:
                // Shown as "0 : " followed by the seconds, so 7 reads "0 : 7".
                timeText.text = "0 : " + time.ToString();
                break;

            case TEXTS.E_Bet:
                totalBetText.text = totalBetValue.ToString();
                break;

            case TEXTS.E_Win:
                winBetText.text = winBetValue.ToString();
                break;
        }
    }

    /// <summary>
    /// Restores the current round's bets when the text before the first ':' is "GC"; any exception
    /// thrown while parsing or restoring is swallowed.
    /// </summary>
    public void GetLastStatusData(string resultString)
    {
        try
        {
            string[] parts = resultString.Split(':');
            if (parts[0] == "GC")
            {
                funCurrentGame();
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Sets the state from the timer, rebuilds the last-results strip from "last_win_cards" using
    /// the part before each '|', places the wheel on the last result if that has not happened yet
    /// and, inside the last ten seconds, marks a demo spin when the bet is below the minimum.
    /// </summary>
    void DisplayLastData(JSONObject data)
    {
        updateTexts(TEXTS.E_Time, 0);
        setTimer();
        lastFiveDataList.Clear();
        // Walks from the last array element to the first, so element 0 ends up last in the list.
        for (int i = data.GetField("last_win_cards").Count; i > 0; i--)
        {
            string lastWinCard = data.GetField("last_win_cards")[i - 1].ToString().Trim(Casino_Config.Inst.trim_char_arry);
            string[] parts = lastWinCard.Split('|');
            lastFiveDataList.Add(parts[0]);
        }

        displayLastFiveData();
        Debug.Log(lastPostion+"        "+isWheelSet);
        if (!isWheelSet)
        {
            setWeelOnLastStatus();
        }
        updateTexts(TEXTS.E_Msg, 7);
        if (time <= 10)
        {
            updateTexts(TEXTS.E_Msg, 2);
            if (minBetValue < minBet)
            {
                isDemoSpin = true;
                return;
            }

            isDemoSpin = false;
        }
    }

    /// <summary>
    /// More than 10 seconds opens betting; 10 or fewer, including zero or below, puts the table in
    /// E_Counter.
    /// </summary>
    void setTimer()
    {
        if (time > 0 && time <= 10)
        {
            wheelState = WHEEL_STATE.E_Counter;
        }
        else if (time > 10)
        {
            wheelState = WHEEL_STATE.E_BetTime;
        }
        else
        {
            wheelState = WHEEL_STATE.E_Counter;
        }
    }

    /// <summary>
    /// Fills the spots from laststatus: the spot at indexArrayForBets[i] receives laststatus[i +
    /// 7], so the first seven entries are skipped. The totals are rebuilt, the displays redrawn and
    /// betting locked in E_Counter.
    /// </summary>
    void funCurrentGame()
    {

        wheelState = WHEEL_STATE.E_Counter;

        for (int i = 0; i < indexArrayForBets.Count; i++)
        {
            betValueList[indexArrayForBets[i]] = Convert.ToInt32(laststatus[i + 7]);
        }

        totalBetValue = minBetValue = getTotalBetValue();
        setPreviousBet();
        minBetValue = totalBetValue;
        isDemoSpin = false;
        updateTexts(TEXTS.E_Msg, 10);
    }

    /// <summary>
    /// Clears the Alt flag and sends the close-game request.
    /// </summary>
    void doCloseWork()
    {
        GlobalData.isAltPress = false;
        SocketHandler.Inst.SendData(SocketEventManager.Inst.ROULETTE_CLOSE_GAME());
    }

    /// <summary>
    /// Applies the current language's fonts and button labels, then redraws the last message so it
    /// follows the new language.
    /// </summary>
    void changeLanguage()
    {
        changeFont();
        getLangValue("strBetOk", betOkBtnTxt);
        getLangValue("strTake", takeBtnTxn);
        getLangValue("strCancelBet", cancelBetTxt);
        getLangValue("strCancelSpecificBet", cancelSpecificBetTxt);
        getLangValue("strExit", exitBtnText);
        if (isWheelZomming)
        {
            getLangValue("strWheelZoomOn", zoomButtonTxt);
        }
        else
        {
            getLangValue("strWheelZoomOff", zoomButtonTxt);
        }

        setGameMsgTxt(lastMsg);
    }

    void getLangValue(string strName, TextMesh textMesh)
    {
        var txt = LanguageManager.getLanguageValues(strName);
        if (txt != "" || txt != string.Empty)
        {
            textMesh.text = txt;
        }
    }

    /// <summary>
    /// Hindi and Marathi share fontMarathi, Gujarati uses fontGujarati with its own arguments per
    /// label, and any other language keeps the current fonts.
    /// </summary>
    private void changeFont()
    {
        if (GlobalData.strCurrLanguage == "Hindi" || GlobalData.strCurrLanguage == "Marathi")
        {
            fontChangeWithMaterial(ref betOkBtnTxt, ref fontMarathi, 10, false, 0f);
            fontChangeWithMaterial(ref takeBtnTxn, ref fontMarathi, 10, false, 0f);
            fontChangeWithMaterial(ref cancelBetTxt, ref fontMarathi, 10, false, 0f);
            fontChangeWithMaterial(ref cancelSpecificBetTxt, ref fontMarathi, 10, false, 0f);
            fontChangeWithMaterial(ref exitBtnText, ref fontMarathi, 10, false, 0f);
            fontChangeWithMaterial(ref zoomButtonTxt, ref fontMarathi, 10, false, 0f);
            fontChangeWithMaterial(ref MsgText, ref fontMarathi, 10, false, 0f);
        }
        else if (GlobalData.strCurrLanguage == "Gujarati")
        {
            fontChangeWithMaterial(ref betOkBtnTxt, ref fontGujarati, 8, true, -0.03f);
            fontChangeWithMaterial(ref takeBtnTxn, ref fontGujarati, 8, true, -0.05f);
            fontChangeWithMaterial(ref cancelBetTxt, ref fontGujarati, 8, true, -0.03f);
            fontChangeWithMaterial(ref cancelSpecificBetTxt, ref fontGujarati, 8, true, -0.03f);
            fontChangeWithMaterial(ref exitBtnText, ref fontGujarati, 8, false, 0f);
            fontChangeWithMaterial(ref zoomButtonTxt, ref fontGujarati, 5, false, 0f);
            fontChangeWithMaterial(ref MsgText, ref fontGujarati, 5, false, 0f);
        }
    }

    /// <summary>
    /// Looks up the text for a key and appends minBet for "strMsg022" and "strMsg034", in Gujarati
    /// digits when Gujarati is active. Example: "strMsg022" with minBet 5 shows the looked-up text
    /// followed by 5. The key is stored so a language change can redraw it.
    /// </summary>
    void setGameMsgTxt(string txt)
    {
        Debug.Log(txt + " <= GlobalData => " + GlobalData.strCurrLanguage + " <==?> " + LanguageManager.getLanguageValues(txt));
        if (txt == "strMsg022" || txt == "strMsg034")
        {
            if (GlobalData.strCurrLanguage == "Gujarati")
            {
                MsgText.text = LanguageManager.getLanguageValues(txt) + LanguageManager.getNumbersInGujaratiFont(minBet);
            }
            else
            {
                MsgText.text = LanguageManager.getLanguageValues(txt) + minBet.ToString();
            }
        }
        else
        {
            MsgText.text = LanguageManager.getLanguageValues(txt);
        }

        lastMsg = txt;
    }

    /// <summary>
    /// A quit requested while the Alt flag is set is cancelled and the flag cleared, so the next
    /// request goes through unless Alt is detected again.
    /// </summary>
    void OnApplicationQuit()
    {
        if (GlobalData.isAltPress)
        {
            GlobalData.isAltPress = false;
            Application.CancelQuit();
        }
    }
}
