/*
 * Runs the client side of a ten-number wheel round (numbers 0–9). Chips are placed by tap, click
 * or digit key during a server-timed countdown, the wheel spins to a server-chosen result, and a
 * win is paid into TotalChips in steps. Server data comes in through JOIN_FT_GAME, StartWheelSpin,
 * SetWinData, BetPlaceSuccess and TakeSuccessfully, and bets, claims and close requests go out
 * through SocketHandler.Inst.SendData. Update drives everything: gameStateManager walks weelState
 * through the spin phases, input is handled only in E_BetTime and E_TakeCoins, and the tCounter
 * coroutine closes betting at 10 seconds. singleBetValue_0_To_9, totalBetValue, minBetValue and
 * TotalChips must move together on every bet, cancel and reset, while blinking coroutines stop on
 * shared flags such as isWeelReset, isWinBet and isPreviousBet.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class FunTargetScript : MonoBehaviour
{
    /// <summary>
    /// Name of the collider under the first touch at TouchPhase.Began; later touch phases compare
    /// against it, so a hold counts only while the finger stays on that same object.
    /// </summary>
    private string stringOnTouchBegan = string.Empty;

    private string funTargetVersion = "T1.0.0.1";

    /// <summary>
    /// Set in Awake; exposes the most recently awakened component through a static field.
    /// </summary>
    public static FunTargetScript instance;

    /// <summary>
    /// Result history shown in lastTenDataMesh. SetLastResults rebuilds it from the server list,
    /// and UpdateLastData appends each new result after a spin.
    /// </summary>
    [SerializeField]
    private List<string> lastTenDataList = new List<string>();

    /// <summary>
    /// Chips on each number for the current round, indexed by the number itself. CreateBetData
    /// sends it, and funCurrentGame and SetLastBet refill it from server data.
    /// </summary>
    [SerializeField]
    private int[] singleBetValue_0_To_9 = new int[10];

    /// <summary>
    /// Keys paired by index with singleBetValue_0_To_9 when the bet request is built; the values
    /// are set in the inspector.
    /// </summary>
    [SerializeField]
    private string[] singleBetValue_0_To_9_String = new string[10];

    /// <summary>
    /// Copy of the previous round's bets, kept for the rebet offer. copyLastBetArray writes it and
    /// copyToBetArray reads it back.
    /// </summary>
    private int[] singleBetLastValue_0_To_9 = new int[10];

    /// <summary>
    /// Upper limit of chips on any single number; updateBetValues refuses a coin that would take a
    /// number above it.
    /// </summary>
    public int betMaxLimit = 5000;

    public Camera mainCamera;

    /// <summary>
    /// Minimum count that minBetValue must reach before Bet OK submits the round. setGameMsgTxt
    /// also appends it to some messages.
    /// </summary>
    private int minBet = 5;

    /// <summary>
    /// Shared raycast result. inputManager writes it, and inputWork, getInputFromString and the
    /// repeating getInputInContinuousBet read it, so each repeat uses the last hit.
    /// </summary>
    private RaycastHit hit;

    private string[] laststatus = new string[20];

    [SerializeField]
    internal WHEEL_STATE weelState;

    /// <summary>
    /// Chips taken from TotalChips for this round. They are refunded on cancel, or when betting
    /// closes while the count is below the minimum.
    /// </summary>
    private int totalBetValue;

    private int winBetValue;

    [SerializeField]
    private int minBetValue;

    /// <summary>
    /// Last number bet on by click or key; the cancel-specific button refunds only this number.
    /// </summary>
    private int currentBetIndex;

    [SerializeField]
    private bool isWinBet;

    [SerializeField]
    private bool isPreviousBet;

    private bool isActivePreviousBet;

    private bool isDemoSpin;

    private bool isBlinkBetOk;

    private bool isNumberInCollectingState;

    private bool isContinuousBet;

    private bool isContinuousKeyboardBet;

    /// <summary>
    /// Seconds left in the round. The value is set from the server and decreased by tCounter, and
    /// 10 is the betting cut-off in every check below.
    /// </summary>
    private int timeCounter;

    [SerializeField]
    private int randomNumber;

    [SerializeField]
    private int logoNumber;

    private int betIndex;

    private string drawId = "";

    private string oldDrawId = "";

    private string dataString = string.Empty;

    /// <summary>
    /// False from setWeelForRotation or SetLastBet until resetWeel runs. While it is false,
    /// blickWinNumber and blickArrow keep blinking.
    /// </summary>
    private bool isWeelReset = true;

    /// <summary>
    /// Makes isWheelStop handle the end of a spin only once.
    /// </summary>
    private bool isStoped = true;

    /// <summary>
    /// Chip value added per bet press; coinInputHandle sets it from the selected coin's name.
    /// </summary>
    private int betCoins = 1;

    private int maxServerTry = 3;

    private string lastMsg = "";

    private string resultString = "";

    /// <summary>
    /// TotalChips must be above this value for updateBetValues to accept a bet.
    /// </summary>
    private double Min_balance = 0.999999;

    public SpriteRenderer exitButtonRender;

    public SpriteRenderer betOkButtonRender;

    public SpriteRenderer takeBetButtonRender;

    public SpriteRenderer timerRender;

    public SpriteRenderer exitRender;

    public SpriteRenderer cancelButtonRenderer;

    public SpriteRenderer cancelSpecificBetButtonRenderer;

    public Sprite BetBtnGlow;

    public Sprite BetBtnOriginal;

    public Sprite takeBetGlow;

    public Sprite takeBetOriginal;

    public Sprite exitGlow;

    public Sprite exitOriginal;

    public Sprite cancelBtnOriginal;

    public Sprite cancelBtnGlow;

    public SpriteRenderer[] coinHighlight;

    public Transform currentHighlighted;

    public TextMesh[] singleBetTextMesh;

    public Transform[] singleBetCollider;

    public Sprite originalsprite;

    public Sprite onBetsprite;

    private SpriteRenderer winNumberRender;

    private int stampId;

    public SpriteRenderer logoSpriteRender;

    public Sprite[] logoList;

    public GameObject animatedLogo;

    public Animation WheelClockwiseAnimation;

    public AnimationClip WheelClockWiseClip;

    public Transform WeelClockWise;

    public Transform Wheel;

    public SpriteRenderer weelArrowRender;

    public Sprite blackSprite;

    public Sprite redSprite;

    public AudioSource musicAudioSource;

    public AudioSource spiningAudioSource;

    public AudioClip timerClip;

    public AudioClip coinClick;

    public AudioClip takeClip;

    public AudioClip loseClip;

    public AudioClip winClip;

    public AudioClip betClip;

    public TextMesh MsgText;

    public TextMesh timeText;

    public TextMesh scoreText;

    public TextMesh totalBetText;

    public TextMesh winBetText;

    public TextMesh lastTenDataMesh;

    public TextMesh betOkBtnTxt;

    public TextMesh takeBtnTxn;

    public TextMesh cancelBetTxt;

    public TextMesh cancelSpecificBetTxt;

    public TextMesh exitBtnText;

    public Font fontMarathi;

    public Font fontGujarati;

    private bool isDone;

    /// <summary>
    /// Language keys chosen by index in updateTexts(TEXTS.E_Msg, index). An index outside 0–19
    /// throws.
    /// </summary>
    private string[] msgDisp = new string[20] { "strMsg019", "strMsg016", "strMsg020", "strMsg013", "strMsg017", "strMsg021", "strMsg007", "strMsg022", "strMsg004", "strMsg023", "strMsg024", "strMsg015", "strMsg025", "strMsg026", "strMsg027", "strMsg028", "strMsg029", "strMsg030", "strMsg031", "strMsg032" };

    /// <summary>
    /// Counts consecutive spins with no chips placed. StartWheelSpin closes the game on the third
    /// one, and BetPlaceSuccess resets the count.
    /// </summary>
    private int mNoBetCounter;

    /// <summary>
    /// Handle to the running countdown, so timerCounter can stop it before starting another.
    /// </summary>
    private Coroutine tCount;

    /// <summary>
    /// Server flag read in JOIN_FT_GAME. While it is true, CreateBetData sends nothing and a
    /// pending win is restored; coinTakingOnWin clears it when the payout starts.
    /// </summary>
    public bool Take;

    public string gameID;

    public string Win_Number;

    string DataCard;

    /// <summary>
    /// Fixes the camera aspect to a constant regardless of screen shape, keeps the device awake,
    /// clears the round values and shows message index 0. This all happens before Start applies the
    /// join data.
    /// </summary>
    void Awake()
    {
        instance = this;

        mainCamera.aspect = 1.4222223f;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        resetValues();
        updateTexts(TEXTS.E_Msg);
        mNoBetCounter = 0;


    }

    /// <summary>
    /// Applies the join data already held by SocketEventReceiver, so the timer, history and any
    /// restored bets are set before the first Update. Localized labels are loaded afterwards.
    /// </summary>
    private void Start()
    {
        JOIN_FT_GAME(SocketEventReceiver.Instance.joinData);
        changeLanguage();
        updateTexts();
    }

    // Update is called once per frame
    void Update()
    {
        // Order within each frame: advance the spin phases, read pointer input, close the game on
        // Escape, then handle keyboard betting.
        gameStateManager();
        inputManager();
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            doCloseWork();
        }
        keyboardInputWork();
    }

    /// <summary>
    /// For touch, holding on one object fires inputWork once, in the Stationary phase. Moving off
    /// the object or lifting the finger stops the 0.1 s repeat started by getInputFromString. For
    /// the mouse, a press fires inputWork and a release stops the repeat.
    /// </summary>
    private void inputManager()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out hit))
            {
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        stringOnTouchBegan = hit.transform.name;
                        break;
                    case TouchPhase.Ended:
                        if (stringOnTouchBegan == hit.transform.name)
                        {
                            isContinuousBet = false;
                            CancelInvoke("getInputInContinuousBet");
                        }
                        break;
                    case TouchPhase.Stationary:
                        if (stringOnTouchBegan == hit.transform.name && !isContinuousBet)
                        {
                            isContinuousBet = true;
                            inputWork();
                        }
                        break;
                    case TouchPhase.Moved:
                        if (stringOnTouchBegan != hit.transform.name)
                        {
                            isContinuousBet = false;
                            CancelInvoke("getInputInContinuousBet");
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        else if (Input.GetMouseButtonDown(0))
        {
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                inputWork();
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            CancelInvoke("getInputInContinuousBet");
        }
        // Applies to the mouse only: any horizontal mouse movement also stops the repeat, so
        // dragging does not keep betting on the number first clicked.
        if (Input.touchCount > 0)
        {
            return;
        }
        if (Input.GetAxis("Mouse X") < 0f)
        {
            CancelInvoke("getInputInContinuousBet");
        }
        if (Input.GetAxis("Mouse X") > 0f)
        {
            CancelInvoke("getInputInContinuousBet");
        }
    }

    private void keyboardInputWork()
    {
        // Holding any Alt key sets GlobalData.isAltPress and skips all keyboard handling for that
        // frame.
        if (Input.GetKey(KeyCode.AltGr) || Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
        {
            GlobalData.isAltPress = true;
            return;
        }
        switch (weelState)
        {
            // Digit keys, on the top row or the keypad, bet on the matching number, and Enter
            // submits. Only one digit is handled per frame, the first in 0–9 order.
            case WHEEL_STATE.E_BetTime:
                if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return))
                {
                    betOkButtonWork();
                }
                else if (Input.GetKeyDown(KeyCode.Alpha0) || Input.GetKeyDown(KeyCode.Keypad0))
                {
                    betOnKeyboard(0);
                }
                else if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
                {
                    betOnKeyboard(1);
                }
                else if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
                {
                    betOnKeyboard(2);
                }
                else if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
                {
                    betOnKeyboard(3);
                }
                else if (Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4))
                {
                    betOnKeyboard(4);
                }
                else if (Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Keypad5))
                {
                    betOnKeyboard(5);
                }
                else if (Input.GetKeyDown(KeyCode.Alpha6) || Input.GetKeyDown(KeyCode.Keypad6))
                {
                    betOnKeyboard(6);
                }
                else if (Input.GetKeyDown(KeyCode.Alpha7) || Input.GetKeyDown(KeyCode.Keypad7))
                {
                    betOnKeyboard(7);
                }
                else if (Input.GetKeyDown(KeyCode.Alpha8) || Input.GetKeyDown(KeyCode.Keypad8))
                {
                    betOnKeyboard(8);
                }
                else if (Input.GetKeyDown(KeyCode.Alpha9) || Input.GetKeyDown(KeyCode.Keypad9))
                {
                    betOnKeyboard(9);
                }
                // Releasing any digit ends the keyboard repeat loop in getKeyboardInContinuousBet,
                // not only releasing the held one.
                if (Input.GetKeyUp(KeyCode.Alpha0) || Input.GetKeyUp(KeyCode.Keypad0))
                {
                    isContinuousKeyboardBet = false;
                }
                else if (Input.GetKeyUp(KeyCode.Alpha1) || Input.GetKeyUp(KeyCode.Keypad1))
                {
                    isContinuousKeyboardBet = false;
                }
                else if (Input.GetKeyUp(KeyCode.Alpha2) || Input.GetKeyUp(KeyCode.Keypad2))
                {
                    isContinuousKeyboardBet = false;
                }
                else if (Input.GetKeyUp(KeyCode.Alpha3) || Input.GetKeyUp(KeyCode.Keypad3))
                {
                    isContinuousKeyboardBet = false;
                }
                else if (Input.GetKeyUp(KeyCode.Alpha4) || Input.GetKeyUp(KeyCode.Keypad4))
                {
                    isContinuousKeyboardBet = false;
                }
                else if (Input.GetKeyUp(KeyCode.Alpha5) || Input.GetKeyUp(KeyCode.Keypad5))
                {
                    isContinuousKeyboardBet = false;
                }
                else if (Input.GetKeyUp(KeyCode.Alpha6) || Input.GetKeyUp(KeyCode.Keypad6))
                {
                    isContinuousKeyboardBet = false;
                }
                else if (Input.GetKeyUp(KeyCode.Alpha7) || Input.GetKeyUp(KeyCode.Keypad7))
                {
                    isContinuousKeyboardBet = false;
                }
                else if (Input.GetKeyUp(KeyCode.Alpha8) || Input.GetKeyUp(KeyCode.Keypad8))
                {
                    isContinuousKeyboardBet = false;
                }
                else if (Input.GetKeyUp(KeyCode.Alpha9) || Input.GetKeyUp(KeyCode.Keypad9))
                {
                    isContinuousKeyboardBet = false;
                }
                break;
            case WHEEL_STATE.E_TakeCoins:
                // After a win, Space or keypad period collects it in the same way as the Take
                // button.
                if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadPeriod))
                {
                    inputWorkAfterWin();
                }
                break;
        }
    }

    /// <summary>
    /// In E_ReadyForSpin the animation starts and the state moves to E_Spining within one frame.
    /// E_Spining polls until the clip ends and then moves to E_AfterSpin, which the next frame
    /// turns into E_TakeCoins on a win or E_BetTime otherwise.
    /// </summary>
    private void gameStateManager()
    {
        switch (weelState)
        {
            case WHEEL_STATE.E_AfterSpin:
                checkForZoomOutAnimation();
                break;
            case WHEEL_STATE.E_ReadyForSpin:
                checkForAnimation();
                break;
            case WHEEL_STATE.E_Spining:
                isWheelStop();
                break;
        }
    }


    /// <summary>
    /// Stopping the old coroutine first keeps only one countdown running. Otherwise a restart from
    /// JOIN_FT_GAME or StartWheelSpin would make time drop twice per second.
    /// </summary>
    private void timerCounter()
    {
        if (tCount != null)
            StopCoroutine(tCount);

        tCount = StartCoroutine(tCounter());
    }

    /// <summary>
    /// Ticks once per second until zero. At 15 the timer background starts blinking, at 10 all
    /// betting repeats stop and timeCounterIsTen closes the round, and at 0 timeCounterIsZero runs.
    /// Example: started at 60, betting closes on the 50th tick.
    /// </summary>
    private IEnumerator tCounter()
    {
        while (timeCounter > 0)
        {
            yield return new WaitForSeconds(1f);
            timeCounter--;
            playSound(SOUNDS.E_Counter);
            updateTexts(TEXTS.E_Time);
            switch (timeCounter)
            {
                case 0:
                    timeCounterIsZero();
                    break;
                case 10:
                    isContinuousBet = false;
                    CancelInvoke("getInputInContinuousBet");
                    isContinuousKeyboardBet = false;
                    timeCounterIsTen();
                    break;
                case 15:
                    StartCoroutine(blinkTimerBg());
                    break;
            }
        }
    }

    private void inputWork()
    {
        // The exit button works in every phase; its glow coroutine calls doCloseWork after 0.1 s.
        if (hit.transform.name == "ExitButton")
        {
            StartCoroutine(glowButtonOnClick(exitRender, exitOriginal, exitGlow, true));
            return;
        }
        switch (weelState)
        {
            case WHEEL_STATE.E_BetTime:
                inputWorkInBetTime();
                break;
            case WHEEL_STATE.E_TakeCoins:
                if (hit.transform.name == "TakeButton")
                {
                    inputWorkAfterWin();
                }
                break;
        }
    }

    /// <summary>
    /// Routes by the hit collider's name. Anything that is not a button goes to getInputFromString,
    /// which handles coins and numbers.
    /// </summary>
    private void inputWorkInBetTime()
    {
        switch (hit.transform.name)
        {
            case "betOkButton":
                betOkButtonWork();
                break;
            case "CancelBetButton":
                updateCancelBetButton();
                break;
            case "CancelSpecificBetButton":
                updateCancelSpecificBetButton();
                break;
            default:
                getInputFromString();
                break;
        }
    }

    /// <summary>
    /// Works in two modes. Normally it submits the round once minBetValue has reached minBet; with
    /// minBet 5, a count of 4 does nothing. While the rebet offer from a lost round is showing, it
    /// instead restores last round's bets without sending them, and a later press submits them.
    /// </summary>
    private void betOkButtonWork()
    {
        if (!isPreviousBet)
        {
            if (minBetValue >= minBet)
            {
                StartCoroutine(glowButtonOnClick(betOkButtonRender, BetBtnOriginal, BetBtnGlow));
                workOnBetOk();
                CreateBetData();
            }
            return;
        }
        copyToBetArray();
        int previousBetTotal = getTotalBetValue();
        // The whole previous total must be affordable. If it is not, the offer is dropped with
        // message index 1 and the restored bets are cleared without touching TotalChips.
        if (GS.Inst._userData.TotalChips - previousBetTotal >= 0.0)
        {
            totalBetValue = previousBetTotal;
            minBetValue = totalBetValue;
            GS.Inst._userData.TotalChips -= previousBetTotal;
            updateTexts();
            setPreviousBet();
            // Clearing isPreviousBet ends blinkPrevBetButton, which puts the Bet OK label back.
            isPreviousBet = false;
            betOkButtonRender.sprite = BetBtnOriginal;
            isContinuousKeyboardBet = false;
            // resetWeel ends the result blinking from the last spin before the restored bets are
            // shown.
            resetWeel();
            isBlinkBetOk = true;
            StartCoroutine(blinkBetOkButton());
        }
        else
        {
            isPreviousBet = false;
            updateTexts(TEXTS.E_Msg, 1);
            resetArrayToZero();
        }
    }

    /// <summary>
    /// Starts the collection. E_CollectingCoins leaves both bet and Take input unhandled, and
    /// coinTakingOnWin starts only when TakeSuccessfully is called.
    /// </summary>
    private void inputWorkAfterWin()
    {

        playSound(SOUNDS.E_Coin);
        weelState = WHEEL_STATE.E_CollectingCoins;
        takeBetButtonRender.sprite = takeBetGlow;
        isWinBet = false;
        SendTakeData();
    }

    /// <summary>
    /// The part of the name before the first underscore picks the action. "Coin" selects a chip
    /// value, and "betNumber" bets on the number after the last underscore, so "betNumber_7" bets
    /// on 7. Other names are ignored.
    /// </summary>
    private void getInputFromString()
    {
        Transform hitTransform = hit.transform;
        if (hitTransform != null)
        {
            string prefix = hitTransform.name.Split('_')[0];
            if (!(prefix == "Coin"))
            {
                if (!(prefix == "betNumber"))
                    return;
            }
            else
            {
                coinInputHandle(hitTransform);
                return;
            }
            resetArrayInPrevBetState();
            handleSingleTableInput(currentBetIndex = Convert.ToInt32(hitTransform.name.Substring(hitTransform.name.LastIndexOf('_') + 1)), hitTransform);
            StartCoroutine(resetToGreen(hitTransform));
            // Repeats the bet every 0.1 s, starting after 0.1 s, until inputManager cancels it on
            // release or move.
            InvokeRepeating("getInputInContinuousBet", 0.1f, 0.1f);
        }
    }

    /// <summary>
    /// Places one bet at once and starts the repeat loop. While a loop runs,
    /// isContinuousKeyboardBet stops another from starting, so a second digit pressed during a hold
    /// only changes currentBetIndex.
    /// </summary>
    private void betOnKeyboard(int betIndex)
    {
        currentBetIndex = betIndex;
        if (!isContinuousKeyboardBet)
        {
            resetArrayInPrevBetState();
            handleSingleTableInput(betIndex, singleBetCollider[betIndex]);
            StartCoroutine(resetToGreen(singleBetCollider[betIndex]));
            isContinuousKeyboardBet = true;
            StartCoroutine(getKeyboardInContinuousBet(betIndex));
        }
    }

    /// <summary>
    /// Waits 0.1 s, then bets every 0.1 s while the key is held, more than 10 seconds remain and
    /// the state is E_BetTime.
    /// </summary>
    private IEnumerator getKeyboardInContinuousBet(int betIndex)
    {
        yield return new WaitForSeconds(0.1f);
        while (isContinuousKeyboardBet && timeCounter > 10 && weelState == WHEEL_STATE.E_BetTime)
        {
            handleSingleTableInput(betIndex, singleBetCollider[betIndex]);
            StartCoroutine(resetToGreen(singleBetCollider[betIndex]));
            yield return new WaitForSeconds(0.1f);
        }
        if (timeCounter <= 10)
        {
            isContinuousKeyboardBet = false;
        }
    }

    /// <summary>
    /// Target of InvokeRepeating. It reuses the last hit, so it bets again only on a betNumber
    /// collider; coin selection is never repeated.
    /// </summary>
    private void getInputInContinuousBet()
    {
        Transform hitTransform = hit.transform;
        if (hitTransform != null)
        {
            string prefix = hitTransform.name.Split('_')[0];
            if (prefix != null && prefix == "betNumber")
            {
                resetArrayInPrevBetState();
                int betIndex = Convert.ToInt32(hitTransform.name.Substring(hitTransform.name.LastIndexOf('_') + 1));
                handleSingleTableInput(betIndex, hitTransform);
                StartCoroutine(resetToGreen(hitTransform));
            }
        }
    }

    /// <summary>
    /// After 0.1 s, if the tapped cell is the blinking result cell, it is set to the bet sprite.
    /// </summary>
    private IEnumerator resetToGreen(Transform hitTransform)
    {
        yield return new WaitForSeconds(0.1f);
        if (winNumberRender != null && hitTransform == winNumberRender.transform)
        {
            int betIndex = Convert.ToInt32(hitTransform.name.Substring(hitTransform.name.LastIndexOf('_') + 1));
            if (singleBetCollider[betIndex].GetComponent<SpriteRenderer>().sprite != onBetsprite)
            {
                singleBetCollider[betIndex].GetComponent<SpriteRenderer>().sprite = onBetsprite;
            }
        }
    }

    private void workOnBetOk()
    {
        weelState = WHEEL_STATE.E_Counter;
    }

    public void updateTexts()
    {
        updateTexts(TEXTS.E_Score);
        updateTexts(TEXTS.E_Bet);
        updateTexts(TEXTS.E_Win);
    }

    /// <summary>
    /// Called after a spin and when a pending win is restored. A demo spin only shows message index
    /// 7. Otherwise isWinBet, set earlier by SetWinData or SetLastBet, decides between blinking
    /// Take and resetting for the next round.
    /// </summary>
    public void checkForWiningNumbers()
    {
        checkForWiningNumber();
        if (!isDemoSpin)
        {
            updateTexts(TEXTS.E_Win);
            if (isWinBet)
            {
                updateTexts(TEXTS.E_Msg, 3);
                updateTexts(TEXTS.E_Win);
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
    /// Takes the win out of TotalChips, then adds it back every 0.13 s: a third of what is left
    /// while more than 3 remains, then the rest. Example with 9: +3, +2, +1, then +3, which totals
    /// 9. The final step resets the wheel and requests game info from the server.
    /// </summary>
    public IEnumerator coinTakingOnWin()
    {
        GS.Inst._userData.TotalChips -= winBetValue;
        Take = false;
        while (winBetValue > 0)
        {
            yield return new WaitForSecondsRealtime(0.13f);
            Debug.Log(winBetValue);
            if (winBetValue > 3)
            {
                GS.Inst._userData.TotalChips += winBetValue / 3;
                winBetValue -= winBetValue / 3;
                playSound(SOUNDS.E_Take);
            }
            else
            {
                GS.Inst._userData.TotalChips += winBetValue;
                winBetValue -= winBetValue;
                playSound(SOUNDS.E_Take);
                takeBetButtonRender.sprite = takeBetOriginal;
                resetWeel();
                SocketHandler.Inst.SendData(SocketEventManager.Inst.FUN_GAME_INFO());
            }
            updateTexts();
        }
    }

    /// <summary>
    /// The Bet OK blink starts once, when the count first reaches minBet; isBlinkBetOk stops later
    /// bets from starting a second blink.
    /// </summary>
    public void updateBetCount()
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
    /// Saves the current bets as the last-round bets, replacing any earlier copy.
    /// </summary>
    private void copyLastBetArray()
    {
        resetLastArrayToZero();
        Array.Copy(singleBetValue_0_To_9, singleBetLastValue_0_To_9, singleBetValue_0_To_9.Length);
    }

    /// <summary>
    /// Restores the last-round bets as the current ones; betOkButtonWork deducts their chips.
    /// </summary>
    private void copyToBetArray()
    {
        resetArrayToZero();
        Array.Copy(singleBetLastValue_0_To_9, singleBetValue_0_To_9, singleBetValue_0_To_9.Length);
    }

    private int getTotalBetValue()
    {
        return singleBetValue_0_To_9.Sum();
    }

    private void resetLastArrayToZero()
    {
        Array.Clear(singleBetLastValue_0_To_9, 0, singleBetLastValue_0_To_9.Length);
    }

    private void resetArrayToZero()
    {
        Array.Clear(singleBetValue_0_To_9, 0, singleBetValue_0_To_9.Length);
    }

    private void resetCharts()
    {
        for (int i = 0; i < singleBetCollider.Length; i++)
        {
            singleBetCollider[i].GetComponent<SpriteRenderer>().sprite = originalsprite;
            singleBetTextMesh[i].text = "";
        }
    }

    /// <summary>
    /// Clears the win. Only when 10 or fewer seconds remain does it also close betting and move the
    /// current bets into the last-round copy.
    /// </summary>
    private void resetAllDetails()
    {
        winBetValue = 0;
        isWinBet = false;
        if (timeCounter <= 10)
        {
            weelState = WHEEL_STATE.E_Counter;
            copyLastBetArray();
            resetArrayToZero();
        }
    }

    /// <summary>
    /// Keeps the round's bets for the rebet offer, clears the board and totals, reopens betting and
    /// starts the rebet blink. The chips stay spent.
    /// </summary>
    private void resetOnLose()
    {
        copyLastBetArray();
        resetArrayToZero();
        totalBetValue = minBetValue = 0;
        resetCharts();
        updateTexts();
        weelState = WHEEL_STATE.E_BetTime;
        isPreviousBet = true;
        StartCoroutine(blinkPrevBetButton());
    }

    private void resetOnWin()
    {
        isWinBet = false;
        resetOnLose();
    }

    /// <summary>
    /// Runs before each new bet. A result still on show is marked reset, which ends its blink
    /// coroutines. A pending rebet offer is dropped, and resetValuesOnZero copies the current bets
    /// over the saved ones.
    /// </summary>
    private void resetArrayInPrevBetState()
    {
        if (!isWeelReset)
        {
            isStoped = false;
            isWeelReset = true;
        }
        if (isPreviousBet)
        {
            resetValuesOnZero();
        }
    }

    private void resetValuesOnZero()
    {
        minBetValue = 0;
        isPreviousBet = false;
        betOkButtonRender.sprite = BetBtnOriginal;
        copyLastBetArray();
        resetArrayToZero();
    }

    /// <summary>
    /// Full reset for a collection that reaches zero time: wheel, bets, win, demo flag, result and
    /// board are all cleared before returning to E_BetTime.
    /// </summary>
    private void resetValueInTakeZero()
    {
        minBetValue = 0;
        resetWeel();
        resetValuesOnZero();
        winBetValue = 0;
        isWinBet = false;
        isDemoSpin = false;
        totalBetValue = 0;
        randomNumber = 0;
        resetCharts();
        updateTexts();
        weelState = WHEEL_STATE.E_BetTime;
    }

    private void setChartOnRebet()
    {
        if (!isWeelReset)
        {
            resetWeel();
            copyLastBetArray();
            resetArrayToZero();
            resetCharts();
        }
    }

    /// <summary>
    /// Closes betting at 10 seconds in every state except the two collecting ones. A pending rebet
    /// offer, or a count below minBet, turns the spin into a demo; below the minimum the placed
    /// chips are refunded, so 3 chips with minBet 5 go back to TotalChips. A valid count still in
    /// E_BetTime is sent automatically.
    /// </summary>
    private void timeCounterIsTen()
    {
        switch (weelState)
        {
            default:
                updateTexts(TEXTS.E_Msg, 2);
                if (!isWeelReset)
                {
                    resetWeel();
                }
                if (isPreviousBet)
                {
                    resetArrayInPrevBetState();
                    isDemoSpin = true;
                    minBetValue = totalBetValue = 0;
                    workOnBetOk();
                }
                else if (minBetValue < minBet)
                {
                    isDemoSpin = true;
                    GS.Inst._userData.TotalChips += totalBetValue;
                    totalBetValue = minBetValue = 0;
                    updateTexts();
                    resetCharts();
                    resetArrayToZero();
                    workOnBetOk();
                }
                else if (minBetValue >= minBet && weelState == WHEEL_STATE.E_BetTime)
                {
                    workOnBetOk();
                    CreateBetData();
                }
                break;
            case WHEEL_STATE.E_TakeCoins:
            case WHEEL_STATE.E_CollectingCoins:
                break;
        }
    }

    /// <summary>
    /// At zero, a collection still running is flagged (JOIN_FT_GAME clears the flag), and an
    /// uncollected win shows message index 5.
    /// </summary>
    private void timeCounterIsZero()
    {
        switch (weelState)
        {
            case WHEEL_STATE.E_CollectingCoins:
                isNumberInCollectingState = true;
                break;
            case WHEEL_STATE.E_TakeCoins:
                updateTexts(TEXTS.E_Msg, 5);
                break;
        }
    }

    /// <summary>
    /// Changes the Bet OK label to the rebet text and blinks the button every 0.2 s while the offer
    /// lasts. When the offer ends, the label and sprite are restored.
    /// </summary>
    private IEnumerator blinkPrevBetButton()
    {
        if (isPreviousBet)
        {
            getLangValue("strPrevBet", betOkBtnTxt);
        }
        while (isPreviousBet)
        {
            yield return new WaitForSeconds(0.2f);
            blinkingRender(ref betOkButtonRender, ref BetBtnOriginal, ref BetBtnGlow);
        }
        if (!isPreviousBet)
        {
            getLangValue("strBetOk", betOkBtnTxt);
            betOkButtonRender.sprite = BetBtnOriginal;
        }
    }

    /// <summary>
    /// Blinks Take every 0.2 s while a win is pending, then leaves it glowing.
    /// </summary>
    private IEnumerator blinkTakeBetButton()
    {
        while (isWinBet)
        {
            yield return new WaitForSeconds(0.2f);
            blinkingRender(ref takeBetButtonRender, ref takeBetOriginal, ref takeBetGlow);
        }
        if (!isWinBet)
        {
            takeBetButtonRender.sprite = takeBetGlow;
        }
    }

    /// <summary>
    /// Stops when the flag drops, betting closes or the state leaves E_BetTime. It always ends on
    /// the plain sprite with the flag cleared, so updateBetCount can start it again.
    /// </summary>
    private IEnumerator blinkBetOkButton()
    {
        while (isBlinkBetOk && timeCounter > 10 && weelState == WHEEL_STATE.E_BetTime)
        {
            yield return new WaitForSeconds(0.2f);
            blinkingRender(ref betOkButtonRender, ref BetBtnOriginal, ref BetBtnGlow);
        }
        betOkButtonRender.sprite = BetBtnOriginal;
        isBlinkBetOk = false;
    }

    /// <summary>
    /// Toggles the timer background every 0.2 s from 15 down to 10 seconds, then hides it.
    /// </summary>
    private IEnumerator blinkTimerBg()
    {
        while (timeCounter > 10)
        {
            timerRender.enabled = !timerRender.enabled;
            yield return new WaitForSeconds(0.2f);
        }
        if (timeCounter <= 10)
        {
            timerRender.enabled = false;
        }
    }

    /// <summary>
    /// Shows blink_1 when blink_2 is showing and blink_2 otherwise, so repeated calls alternate.
    /// </summary>
    private void blinkingRender(ref SpriteRenderer _render, ref Sprite blink_1, ref Sprite blink_2)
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

    /// <summary>
    /// Shows the glow sprite for 0.1 s; for the exit button it then runs doCloseWork.
    /// </summary>
    private IEnumerator glowButtonOnClick(SpriteRenderer buttonRender, Sprite originalSprite, Sprite glowSprite, bool isExit = false)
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
    /// The name must contain an underscore, or Substring throws; only "betNumber" colliders are bet
    /// on.
    /// </summary>
    public void handleSingleTableInput(int index, Transform hitTransform)
    {
        if (hitTransform.name.Substring(0, hitTransform.name.IndexOf('_')) == "betNumber")
        {
            updateBetValues(ref index);
        }
    }

    /// <summary>
    /// Redraws the board from singleBetValue_0_To_9. Numbers with chips get the bet sprite and
    /// their amount, and empty numbers get a blank label but keep their current sprite.
    /// </summary>
    public void setPreviousBet()
    {
        for (int i = 0; i < singleBetTextMesh.Length; i++)
        {
            if (singleBetValue_0_To_9[i] > 0)
            {
                singleBetCollider[i].GetComponent<SpriteRenderer>().sprite = onBetsprite;
                singleBetTextMesh[i].text = singleBetValue_0_To_9[i].ToString();
            }
            else
            {
                singleBetTextMesh[i].text = "";
            }
        }
    }

    /// <summary>
    /// A bet needs an affordable coin, TotalChips above Min_balance and more than 10 seconds left.
    /// Each accepted bet moves betCoins from TotalChips onto the number. Example: with 4990 on a
    /// number, betMaxLimit 5000 and a coin of 20, the new amount would be 5010, so the bet is
    /// refused with message index 11.
    /// </summary>
    private void updateBetValues(ref int betIndex)
    {
        if (betCoins <= GS.Inst._userData.TotalChips && GS.Inst._userData.TotalChips > Min_balance && timeCounter > 10)
        {
            if (singleBetValue_0_To_9[betIndex] + betCoins <= betMaxLimit)
            {
                singleBetValue_0_To_9[betIndex] += betCoins;
                totalBetValue += betCoins;
                GS.Inst._userData.TotalChips -= betCoins;
                playSound(SOUNDS.E_Bet);
                updateBetCount();
                updateTexts();
                if (singleBetCollider[betIndex].GetComponent<SpriteRenderer>().sprite != onBetsprite)
                {
                    singleBetCollider[betIndex].GetComponent<SpriteRenderer>().sprite = onBetsprite;
                }
                singleBetTextMesh[betIndex].text = singleBetValue_0_To_9[betIndex].ToString();
            }
            else
            {
                updateTexts(TEXTS.E_Msg, 11);
            }
        }
        else if (timeCounter > 10)
        {
            // Too few chips while betting is open shows message index 1; after the cut-off nothing
            // happens.
            updateTexts(TEXTS.E_Msg, 1);
        }
    }

    /// <summary>
    /// Points winNumberRender at the result cell, starts its blink and shows the reward logo.
    /// </summary>
    public void checkForWiningNumber()
    {
        winNumberRender = singleBetCollider[randomNumber].GetComponent<SpriteRenderer>();
        StartCoroutine(blickWinNumber());
        showLogoSprite();
    }

    /// <summary>
    /// Toggles the result cell every 0.2 s until resetWeel runs, then leaves it on the plain
    /// sprite.
    /// </summary>
    private IEnumerator blickWinNumber()
    {
        while (!isWeelReset)
        {
            if (winNumberRender != null)
            {
                if (winNumberRender.sprite != originalsprite)
                {
                    winNumberRender.sprite = originalsprite;
                }
                else
                {
                    winNumberRender.sprite = onBetsprite;
                }
            }
            yield return new WaitForSeconds(0.2f);
        }
        if (isWeelReset)
        {
            winNumberRender.sprite = originalsprite;
        }
    }

    /// <summary>
    /// While betting is open, refunds the whole round's chips and clears the board. The last-round
    /// copy is left unchanged.
    /// </summary>
    private void updateCancelBetButton()
    {
        if (timeCounter > 10)
        {
            StartCoroutine(glowButtonOnClick(cancelButtonRenderer, cancelBtnOriginal, cancelBtnGlow));
            resetArrayToZero();
            GS.Inst._userData.TotalChips += totalBetValue;
            scoreText.text = GS.Inst._userData.TotalChips.ToString("0.00");
            totalBetValue = 0;
            totalBetText.text = "";
            minBetValue = 0;
            isBlinkBetOk = false;
            resetCharts();
        }
    }

    /// <summary>
    /// Refunds only the last number bet on. For example, three 10-chip bets on 7 return 30. The Bet
    /// OK blink is dropped if the count falls below minBet.
    /// </summary>
    private void updateCancelSpecificBetButton()
    {
        if (timeCounter > 10 && singleBetValue_0_To_9[currentBetIndex] > 0)
        {
            StartCoroutine(glowButtonOnClick(cancelSpecificBetButtonRenderer, cancelBtnOriginal, cancelBtnGlow));
            GS.Inst._userData.TotalChips += singleBetValue_0_To_9[currentBetIndex];
            totalBetValue -= singleBetValue_0_To_9[currentBetIndex];
            minBetValue -= singleBetValue_0_To_9[currentBetIndex];
            scoreText.text = GS.Inst._userData.TotalChips.ToString("0.00");
            singleBetValue_0_To_9[currentBetIndex] = 0;
            totalBetText.text = totalBetValue.ToString();
            singleBetCollider[currentBetIndex].GetComponent<SpriteRenderer>().sprite = originalsprite;
            singleBetTextMesh[currentBetIndex].text = "";
            if (minBetValue < minBet)
            {
                isBlinkBetOk = false;
            }
        }
    }

    /// <summary>
    /// Gives the same refund as updateCancelSpecificBetButton, but for the number named in the
    /// current hit, and it also sets currentBetIndex to that number.
    /// </summary>
    private void updateCancelSpecificBetOnMouse()
    {
        if (timeCounter > 10 && weelState == WHEEL_STATE.E_BetTime)
        {
            Transform hitTransform = hit.transform;
            if (hitTransform.name.Contains("_"))
            {
                int betIndex = (currentBetIndex = Convert.ToInt32(hitTransform.name.Substring(hitTransform.name.LastIndexOf('_') + 1)));
                if (timeCounter > 10 && singleBetValue_0_To_9[currentBetIndex] > 0)
                {
                    GS.Inst._userData.TotalChips += singleBetValue_0_To_9[currentBetIndex];
                    totalBetValue -= singleBetValue_0_To_9[currentBetIndex];
                    minBetValue -= singleBetValue_0_To_9[currentBetIndex];
                    scoreText.text = GS.Inst._userData.TotalChips.ToString("0.00");
                    singleBetValue_0_To_9[currentBetIndex] = 0;
                    totalBetText.text = totalBetValue.ToString();
                    singleBetCollider[betIndex].GetComponent<SpriteRenderer>().sprite = originalsprite;
                    singleBetTextMesh[betIndex].text = "";
                    if (minBetValue < minBet)
                    {
                        isBlinkBetOk = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Switches the selected coin. It hides the old highlight, shows the clicked coin's first child
    /// and sets betCoins from the name suffix, so "Coin_50" gives 50.
    /// </summary>
    public void coinInputHandle(Transform hitTransform)
    {
        if (hitTransform != currentHighlighted)
        {
            if (currentHighlighted != null)
            {
                currentHighlighted.GetComponent<SpriteRenderer>().enabled = false;
            }
            currentHighlighted = hitTransform.GetChild(0);
            playSound(SOUNDS.E_Coin);
            betCoins = Convert.ToInt32(hitTransform.name.Substring(hitTransform.name.LastIndexOf('_') + 1));
            currentHighlighted.GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    /// <summary>
    /// Arms the spin; the next frame starts the animation. Setting isWeelReset to false keeps the
    /// result blinks running after the spin until resetWeel.
    /// </summary>
    public void setWeelForRotation()
    {
        weelState = WHEEL_STATE.E_ReadyForSpin;
        isStoped = false;
        animatedLogo.SetActive(true);
        updateTexts(TEXTS.E_Msg, 8);
        isWeelReset = false;
    }

    /// <summary>
    /// Wheel is set to the result angle before the clip starts. The state change means this runs
    /// for a single frame.
    /// </summary>
    public void checkForAnimation()
    {
        setWeelOnLastStatus();
        WheelClockwiseAnimation.Play(WheelClockWiseClip.name);
        spiningAudioSource.Play();
        weelState = WHEEL_STATE.E_Spining;
    }

    public void checkForZoomOutAnimation()
    {
        if (isWinBet)
        {
            weelState = WHEEL_STATE.E_TakeCoins;
        }
        else
        {
            weelState = WHEEL_STATE.E_BetTime;
        }
    }

    /// <summary>
    /// Runs every frame while spinning but acts only once, after the clip ends: it stops the sound,
    /// resets WeelClockWise, settles the result, records history and blinks the arrow.
    /// </summary>
    private void isWheelStop()
    {
        if (!WheelClockwiseAnimation.IsPlaying(WheelClockWiseClip.name) && !isStoped)
        {
            spiningAudioSource.Stop();
            isStoped = true;
            WeelClockWise.localRotation = Quaternion.identity;
            animatedLogo.SetActive(false);
            // checkForWiningNumbers can set E_BetTime through resetOnLose. The next line overrides
            // that, and gameStateManager settles the phase on the following frame.
            checkForWiningNumbers();           
            weelState = WHEEL_STATE.E_AfterSpin;
            UpdateLastData();
            StartCoroutine(blickArrow());
        }
    }

    /// <summary>
    /// Setting isWeelReset ends blickWinNumber and blickArrow at their next check, and clearing
    /// isStoped lets the next spin be detected as stopped.
    /// </summary>
    public void resetWeel()
    {
        isStoped = false;
        isWeelReset = true;
    }

    /// <summary>
    /// Alternates the arrow between black and red every 0.2 s until reset, then leaves it black.
    /// </summary>
    private IEnumerator blickArrow()
    {
        while (!isWeelReset)
        {
            yield return new WaitForSeconds(0.2f);
            if (weelArrowRender != null)
            {
                if (weelArrowRender.sprite != blackSprite)
                {
                    weelArrowRender.sprite = blackSprite;
                }
                else
                {
                    weelArrowRender.sprite = redSprite;
                }
            }
        }
        if (isWeelReset)
        {
            weelArrowRender.sprite = blackSprite;
        }
    }

    /// <summary>
    /// Server event that starts a spin. A round with no chips adds to mNoBetCounter, and the third
    /// such round in a row closes the game. The result and reward come from "win_card" and "reward"
    /// after trimming, and a new 60-second round starts, shown as "1 : 00".
    /// </summary>
    internal void StartWheelSpin(JSONObject data)
    {
        if (totalBetValue == 0)
        {
            mNoBetCounter++;
            if (mNoBetCounter >= 3)
                doCloseWork(true);
        }

        Win_Number = data.GetField("win_card").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        string logoNum = data.GetField("reward").ToString().Trim(Casino_Config.Inst.trim_char_arry);

        randomNumber = Convert.ToInt32(Win_Number);
        logoNumber = Convert.ToInt32(logoNum);
        timeCounter = 60;
        updateTexts(TEXTS.E_Time);
        setWeelForRotation();
        timerCounter();
    }

    private void setWeelOnLastStatus()
    {
        // Turns the wheel 36 degrees per number, so 7 gives 252 degrees and ten numbers make one
        // full turn.
        Wheel.localRotation = Quaternion.Euler(0f, 0f, randomNumber * 36);
        showLogoSprite();
        updateTexts();
    }

    /// <summary>
    /// The logo index is the reward minus one, and 0 shares the first sprite; for example, 3 shows
    /// logoList[2].
    /// </summary>
    void showLogoSprite()
    {
        if (logoNumber == 0)
        {
            logoSpriteRender.sprite = logoList[0];
        }
        else
        {
            logoSpriteRender.sprite = logoList[logoNumber - 1];
        }
    }

    /// <summary>
    /// Sends the board as "card_details", with one field per number keyed by
    /// singleBetValue_0_To_9_String, under event "SINGLE_CHANCE_3D_ONE_PLACE_BET" along with the
    /// user id. Nothing is sent while Take is set. The current Win_Number is stored in PlayerPrefs.
    /// </summary>
    private void CreateBetData()
    {
        if (!Take)
        {
            JSONObject request = new JSONObject();
            JSONObject data = new JSONObject();
            JSONObject cardDetails = new JSONObject();
            for (int i = 0; i < singleBetValue_0_To_9_String.Length; i++)
            {
                cardDetails.AddField(singleBetValue_0_To_9_String[i], singleBetValue_0_To_9[i]);
            }
            if (cardDetails.ToString() != "null")
            {
                request.AddField("en", "SINGLE_CHANCE_3D_ONE_PLACE_BET");
                request.AddField("_id", GS.Inst._userData.Id);
                data.AddField("card_details", cardDetails);
                request.AddField("data", data);
                request.AddField("AC", false);
                SocketHandler.Inst.SendData(request);
                PlayerPrefs.SetString("lastWiningfun_Number", Win_Number);
            }
        }
    }

    /// <summary>
    /// Server confirmation of a bet: resets the no-bet count and shows message index 10.
    /// </summary>
    internal void BetPlaceSuccess()
    {
        mNoBetCounter = 0;
        updateTexts(TEXTS.E_Msg, 10);
    }

    /// <summary>
    /// Sends the claim request.
    /// </summary>
    private void SendTakeData()
    {
        SocketHandler.Inst.SendData(SocketEventManager.Inst.FUN_CLAIM());
    }

    internal void TakeSuccessfully()
    {
        StartCoroutine(coinTakingOnWin());
    }

    /// <summary>
    /// Appends the result, dropping the oldest entry when the list already holds ten.
    /// </summary>
    private void UpdateLastData()
    {
        if (lastTenDataList.Count == 10)
        {
            lastTenDataList.RemoveAt(0);
        }
        lastTenDataList.Add(randomNumber.ToString());
        updateLastTenData();
    }

    /// <summary>
    /// Joins the entries with two spaces between them, in list order.
    /// </summary>
    private void updateLastTenData()
    {
        string history = "";
        for (int i = 0; i < lastTenDataList.Count; i++)
        {
            history = history + lastTenDataList[i] + "  ";
        }
        lastTenDataMesh.text = history;
    }

    /// <summary>
    /// The countdown tick is muted while the wheel is starting or spinning.
    /// </summary>
    public void playSound(SOUNDS soundEnnum)
    {
        switch (soundEnnum)
        {
            case SOUNDS.E_Counter:
                if (weelState != WHEEL_STATE.E_Spining && weelState != WHEEL_STATE.E_ReadyForSpin)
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
        }
    }

    /// <summary>
    /// Time is shown as minutes and two-digit seconds, so 75 gives "1 : 15". The score uses the
    /// default number format.
    /// </summary>
    public void updateTexts(TEXTS textEnum, int index = 0)
    {
        switch (textEnum)
        {
            case TEXTS.E_Msg:
                setGameMsgTxt(msgDisp[index]);
                break;
            case TEXTS.E_Score:
                scoreText.text = GS.Inst._userData.TotalChips.ToString();
                break;
            case TEXTS.E_Time:
                int minutes = timeCounter / 60;
                int seconds = timeCounter % 60;
                timeText.text = minutes + " : " + seconds.ToString("00");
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
    /// Starting round values: no result shown, coin value 1 and all totals zero.
    /// </summary>
    private void resetValues()
    {
        isWeelReset = true;
        totalBetValue = 0;
        winBetValue = 0;
        randomNumber = 0;
        betCoins = 1;
        minBetValue = 0;
    }

    /// <summary>
    /// Server win amount for the spin, parsed as an integer. The isWinBet flag decides the outcome
    /// in checkForWiningNumbers.
    /// </summary>
    internal void SetWinData(JSONObject data)
    {
        string value = data.GetField("win_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        winBetValue = int.Parse(value);
        isWinBet = true;
    }

    /// <summary>
    /// Applies a server snapshot of the round. A collection in progress is settled first by the
    /// time left: over 10 reopens betting, exactly 0 resets everything, and 1–10 clears the board
    /// as a demo round. It then reads the wallet, history and timer, and restores either a pending
    /// win or the bets already placed this round.
    /// </summary>
    internal void JOIN_FT_GAME(JSONObject data)
    {
        int time = int.Parse(data.GetField("timer").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        if (weelState == WHEEL_STATE.E_CollectingCoins)
        {
            if (isNumberInCollectingState)
            {
                isNumberInCollectingState = false;
            }
            if (time > 10)
            {
                resetOnWin();
                updateTexts(TEXTS.E_Msg, 16);
            }
            else if (time == 0)
            {
                copyLastBetArray();
                resetValueInTakeZero();
            }
            else
            {
                isDemoSpin = true;
                totalBetValue = minBetValue = 0;
                resetCharts();
                resetArrayToZero();
                resetLastArrayToZero();
                resetAllDetails();
            }
        }
        // Each field is read as JSON text, trimmed with Casino_Config.Inst.trim_char_arry and then
        // parsed; a value that does not parse throws.
        Take = bool.Parse(data.GetField("take").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        gameID = data.GetField("game_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        Win_Number = data.GetField("win_card").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        GS.Inst._userData.TotalChips = double.Parse(data.GetField("total_wallet").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        if (data.HasField("user_total_bet"))
        {
            totalBetValue = int.Parse(data.GetField("user_total_bet").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        }
        winBetValue = int.Parse(data.GetField("win").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        winBetText.text = winBetValue.ToString();
        SetLastResults(data);
        DisplayLastData(time);
        // Keeps the minimum at 1 or more.
        if (minBet == 0)
        {
            minBet = 1;
        }
        // When there are chips and take is set, the last round's bets and the Take state are
        // restored. A zero bet amount leaves the board empty. Otherwise the bets already placed
        // this round are restored.
        if (totalBetValue > 0 && Take)
        {
            Win_Number = data.GetField("lastbet").GetField("result_card").ToString().Trim(Casino_Config.Inst.trim_char_arry);
            SetLastBet(data);
        }
        else if (float.Parse(data.GetField("user_total_bet_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry)) == 0)
        {
            return;
        }
        else
        {
            funCurrentGame(data);
        }
    }

    /// <summary>
    /// Restores this round's bets from "total_bet_on_cards", an object keyed by number; each key
    /// must parse to 0–9. Betting is closed for this client (E_Counter), and minBetValue is set to
    /// the restored total.
    /// </summary>
    private void funCurrentGame(JSONObject data)
    {
        weelState = WHEEL_STATE.E_Counter;

        // The snapshot is re-read with Json.NET to get the nested object as a dictionary of
        // integers.
        Dictionary<string, int> detailsData = JsonConvert.DeserializeObject<Dictionary<string, int>>(JsonConvert.DeserializeObject<Dictionary<string, object>>(data.ToString())["total_bet_on_cards"].ToString());
        totalBetValue = 0;

        foreach (var item in detailsData)
        {
            Debug.Log("Card: " + item.Key + ", Amount: " + item.Value);
            // Only positive amounts add to the total, but every amount is written into its
            // number's slot.
            if (item.Value > 0)
            {
                totalBetValue += item.Value;
            }
            singleBetValue_0_To_9[int.Parse(item.Key)] = item.Value;
        }
        setPreviousBet();
        minBetValue = totalBetValue;
        isDemoSpin = false;
        updateTexts(TEXTS.E_Msg, 10);
    }

    /// <summary>
    /// Rebuilds the board from "lastbet.card_details" in the same way and marks the result as still
    /// showing. With Take set, it moves to E_TakeCoins with the win pending.
    /// </summary>
    private void SetLastBet(JSONObject data)
    {
        updateTexts(TEXTS.E_Win);
        Debug.Log(data.ToString());
        Dictionary<string, int> detailsData = JsonConvert.DeserializeObject<Dictionary<string, int>>(
    JsonConvert.DeserializeObject<Dictionary<string, object>>(
        JsonConvert.DeserializeObject<Dictionary<string, object>>(data.ToString())["lastbet"].ToString()
    )["card_details"].ToString()
);

        totalBetValue = 0;

        foreach (var item in detailsData)
        {
            Debug.Log("Card: " + item.Key + ", Amount: " + item.Value);
            if (item.Value > 0)
            {
                totalBetValue += item.Value;
            }
            singleBetValue_0_To_9[int.Parse(item.Key)] = item.Value;
        }
        setPreviousBet();
        // A false isWeelReset keeps the result blink started by checkForWiningNumbers running
        // until the next reset.
        isWeelReset = false;
        isDemoSpin = false;
        minBetValue = totalBetValue;

        if (Take)
        {
            isWinBet = true;
            weelState = WHEEL_STATE.E_TakeCoins;
            checkForWiningNumbers();
        }
        updateTexts();
    }

    /// <summary>
    /// Rebuilds the history from "last_win_cards", whose entries have the form "card|reward". It
    /// walks from the last entry to the first, so the first entry ends up last in the list; that
    /// entry also sets the result and logo, and the wheel is turned to it. The raw snapshot is
    /// stored in PlayerPrefs.
    /// </summary>
    private void SetLastResults(JSONObject data)
    {
        lastTenDataList.Clear();
        PlayerPrefs.SetString("LastHistfun_Data", data.ToString());
        for (int i = data.GetField("last_win_cards").Count; i > 0; i--)
        {
            DataCard = data.GetField("last_win_cards")[i - 1].ToString().Trim(Casino_Config.Inst.trim_char_arry);
            string[] parts = DataCard.Split('|');

            string winCard = parts[0];
            string reward = parts[1];

            lastTenDataList.Add(winCard);
            if (i == 1)
            {
                randomNumber = int.Parse(winCard);
                logoNumber = int.Parse(reward);
            }
        }
        setWeelOnLastStatus();
    }

    /// <summary>
    /// Starts the countdown from the server time and sets the phase. With 10 or fewer seconds left,
    /// the round is a demo unless minBetValue already reaches minBet.
    /// </summary>
    private void DisplayLastData(int time)
    {
        timeCounter = time;
        updateTexts(TEXTS.E_Time);
        setTimer();
        updateLastTenData();
        timerCounter();
        updateTexts(TEXTS.E_Msg, 7);
        if (timeCounter <= 10)
        {
            updateTexts(TEXTS.E_Msg, 2);
            if (minBetValue < minBet)
            {
                isDemoSpin = true;
            }
            else
            {
                isDemoSpin = false;
            }
        }
    }

    /// <summary>
    /// More than 10 seconds opens betting; anything else, including zero, gives E_Counter.
    /// </summary>
    private void setTimer()
    {
        if (timeCounter > 0 && timeCounter <= 10)
        {
            weelState = WHEEL_STATE.E_Counter;
        }
        else if (timeCounter > 10)
        {
            weelState = WHEEL_STATE.E_BetTime;
        }
        else
        {
            weelState = WHEEL_STATE.E_Counter;
        }
    }

    /// <summary>
    /// Reapplies the font and the button labels for the current language, then redraws the last
    /// message in it.
    /// </summary>
    private void changeLanguage()
    {
        changeFont();
        getLangValue("strBetOk", betOkBtnTxt);
        getLangValue("strTake", takeBtnTxn);
        getLangValue("strCancelBet", cancelBetTxt);
        getLangValue("strCancelSpecificBet", cancelSpecificBetTxt);
        getLangValue("strExit", exitBtnText);
        setGameMsgTxt(lastMsg);
    }

    private void getLangValue(string strName, TextMesh textMesh)
    {
        string languageValues = LanguageManager.getLanguageValues(strName);
        if (languageValues != "" || languageValues != string.Empty)
        {
            textMesh.text = languageValues;
        }
    }

    /// <summary>
    /// Hindi and Marathi share fontMarathi, Gujarati uses fontGujarati, and any other language
    /// keeps the current font.
    /// </summary>
    private void changeFont()
    {
        if (GlobalData.strCurrLanguage == "Hindi" || GlobalData.strCurrLanguage == "Marathi")
        {
            fontChangeWithMaterial(ref betOkBtnTxt, ref fontMarathi, 10, false);
            fontChangeWithMaterial(ref takeBtnTxn, ref fontMarathi, 10, false);
            fontChangeWithMaterial(ref cancelBetTxt, ref fontMarathi, 10, false);
            fontChangeWithMaterial(ref cancelSpecificBetTxt, ref fontMarathi, 10, false);
            fontChangeWithMaterial(ref exitBtnText, ref fontMarathi, 10, false);
            fontChangeWithMaterial(ref MsgText, ref fontMarathi, 10, false);
        }
        else if (GlobalData.strCurrLanguage == "Gujarati")
        {
            fontChangeWithMaterial(ref betOkBtnTxt, ref fontGujarati, 5, false);
            fontChangeWithMaterial(ref takeBtnTxn, ref fontGujarati, 5, false);
            fontChangeWithMaterial(ref cancelBetTxt, ref fontGujarati, 5, false);
            fontChangeWithMaterial(ref cancelSpecificBetTxt, ref fontGujarati, 5, false);
            fontChangeWithMaterial(ref exitBtnText, ref fontGujarati, 5, false);
            fontChangeWithMaterial(ref MsgText, ref fontGujarati, 5, false);
        }
    }

    /// <summary>
    /// For "strMsg022" and "strMsg034" the minimum bet is appended, in Gujarati digits when that
    /// language is active. lastMsg lets changeLanguage redraw the message.
    /// </summary>
    private void setGameMsgTxt(string txt)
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
                MsgText.text = LanguageManager.getLanguageValues(txt) + minBet;
            }
        }
        else
        {
            MsgText.text = LanguageManager.getLanguageValues(txt);
        }
        lastMsg = txt;
    }

    /// <summary>
    /// Sends the close-game event. The Escape key, the exit button and the third no-bet spin all
    /// lead here.
    /// </summary>
    private void doCloseWork(bool isExpired = false)
    {
        SocketHandler.Inst.SendData(SocketEventManager.Inst.FUN_CLOSE_GAME());
    }

    /// <summary>
    /// Cancels the application's quit request.
    /// </summary>
    void OnApplicationQuit()
    {
        Application.CancelQuit();
    }
}
