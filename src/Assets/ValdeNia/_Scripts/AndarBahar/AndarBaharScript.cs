/*
 * Runs the client side of an Andar Bahar table. Mouse, touch and keyboard input stake chips on 24
 * bet spots, and socket messages send the bets and deliver the results. A one-second countdown
 * drives each round: betting is open while more than five seconds remain, at five betting closes
 * and a slot animation plays, and at zero timeIsZero acts on the current phase. SpreadMainCards
 * deals the server's cards to the two sides in turn, then checkIsWin either enters the take phase
 * or clears the table. Timer_Take counts a claimed win into the credits in steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class AndarBaharScript : MonoBehaviour {

    /// <summary>
    /// Set in Start to the running component so other scripts can reach it.
    /// </summary>
    public static AndarBaharScript Instance;
    /// <summary>
    /// Last raycast result from inputManager. inputWork, updateBetButton and
    /// updateButtonPressEvents read it afterwards, so they must run right after a raycast that hit
    /// something.
    /// </summary>
    RaycastHit hit;
    private string andarBaharVersion = "R1.0.0.1";
    /// <summary>
    /// Name of the object under the finger when the touch began. A held touch bets only while it
    /// stays on that same object.
    /// </summary>
    string stringOnTouchBegan = string.Empty;   
    public Camera mainCamera;
    /// <summary>
    /// Set once a stationary touch has fired inputWork, so a finger held still does not fire it
    /// again every frame. It is cleared when the touch ends or moves off the object.
    /// </summary>
    bool isContinuousBet = false;
    /// <summary>
    /// Current round phase. It gates every bet, cancel and take action, and changeGameState is the
    /// usual way to move it.
    /// </summary>
    public GAME_STATES gameStates;
    string[] laststatus;
    public GameObject movingCoinObj, cardObj, betCardGlow, chipObj3D, slotGameObj, andarBaharCardGlow, characterWithCards, onWinMoveObj;
    /// <summary>
    /// Each of these arrays holds 52 sprites in the order displayCard expects: four blocks of 13
    /// ranks, one block per suit letter.
    /// </summary>
    public Sprite[] cards = new Sprite[52];
    public Sprite[] cardsSlot = new Sprite[52];
    public Sprite[] cardsLastFive = new Sprite[52];
    public Sprite[] characterSprite;
    public SpriteRenderer betOkGlowRender, takeGlowRender, prevBetRender, cancelBetRender, cancelSpecificBetRender;
    public Sprite chip10Glow, chip25Glow, chip50Glow, chip100Glow, chip500Glow, chip1000Glow, chip5000Glow, chip10000Glow;
    public Sprite chip3D10, chip3D25, chip3D50, chip3D100, chip3D500, chip3D1000, chip3D5000, chip3D10000;
    /// <summary>
    /// Seconds left in the round, counted down by Timer_GameTime. 45 is the full round length,
    /// which updateTimeTexture also uses.
    /// </summary>
    int time = 45;
    public TextMesh txtMessage, txtCredit, txtWin, txtTime, txtTotalBet;
    /// <summary>
    /// maxBet holds the per-spot limit chosen in updateBetButton, and Timer_Bet reuses it. bet is
    /// the selected chip value. currentBetIndex is the spot last staked, used by the
    /// cancel-specific button.
    /// </summary>
    private int maxBet, min_bet = 10, bet, stampId, currentBetIndex;
    private double totalbet, totalWinPts;
    /// <summary>
    /// A bet is accepted only when the balance is above this value and also covers min_bet and the
    /// chip value.
    /// </summary>
    private const double Min_balance = 0.9999999;
    /// <summary>
    /// Per-spot limits: spots 0 and 1 may hold up to 10000 each, every other spot up to 1000.
    /// </summary>
    private const int Max_bet_AB = 10000, Max_bet_Card = 1000;
    /// <summary>
    /// Betting, cancelling and rebetting all need more than this many seconds left. At exactly this
    /// value, timeIsFive closes betting.
    /// </summary>
    private const int minBetTime = 5;
    private int maxServerTry = 3;
    private string drawId = "";
    private string oldDrawId = "";
    /// <summary>
    /// Stake per spot for this round, and the stake kept from the last round for rebetting. Spots 0
    /// and 1 are the two sides (andarBaharTransform), 2 to 14 are the thirteen card spots
    /// (betCardsTransform[index - 2]), and 15 to 23 are the other buttons (otherBetButtonSR[index -
    /// 15]).
    /// </summary>
    [SerializeField]
    private int[] betValue = new int[24], prevBetValue = new int[24];
    /// <summary>
    /// Field name for each spot. SendBetData sends the stakes under these names, and
    /// ShowWinnnerNumber matches them against the winning list.
    /// </summary>
    [SerializeField]
    private string[] betName = new string[24];
    public TextMesh[] betTextmeshArray = new TextMesh[24];
    public Transform[] betCardsTransform = new Transform[13];
    public SpriteRenderer[] otherBetButtonSR = new SpriteRenderer[9];
    public Transform[] andarBaharTransform = new Transform[2];
    public SpriteRenderer[] lastFiveCardSR = new SpriteRenderer[5];
    /// <summary>
    /// Cards from the server's deal_card list, split by position: even positions go to the andar
    /// list, odd positions to the bahar list.
    /// </summary>
    private List<string> andarCardsList = new List<string>();
    private List<string> baharCardsList = new List<string>();
    /// <summary>
    /// Every 3D chip created on the table. All chips of one spot share a name, so destroy3DChipObj
    /// can remove one spot's stack.
    /// </summary>
    private List<GameObject> chipsObj3dList = new List<GameObject>();
    /// <summary>
    /// Up to five main cards, oldest first.
    /// </summary>
    private List<string> lastFiveCards = new List<string>();
    private string ppstr = "YOUR_API_KEY";
    private string[] cardRankArray = { "e", "2", "3", "4", "5", "6", "7", "8", "9", "a", "b", "c", "d" };
    /// <summary>
    /// strMainCard holds the current main card string, set by initializeMainCard.
    /// </summary>
    private string strMainCard = "",  strMainCardSuit = "", strMainCardRank = "";
    /// <summary>
    /// prevbetflag means last round's stake is offered as a rebet on the Bet OK button. isResetGame
    /// makes the next bet or rebet clear the finished round first. isCollectingState marks that the
    /// countdown reached zero during chip collection. isWinPoints keeps the win-glow coroutines
    /// running.
    /// </summary>
    private bool prevbetflag = false, isResetGame = false, isCollectingState = false, isWinPoints;
    /// <summary>
    /// Card objects dealt to each side, in deal order. resetGamePlay destroys them.
    /// </summary>
    private List<Transform> andarCardTransformList = new List<Transform>();
    private List<Transform> baharCardTransformList = new List<Transform>();
    /// <summary>
    /// Table positions where dealt andar and bahar cards come to rest, followed by the start points
    /// of the deal animation.
    /// </summary>
    Vector3 andarCardPos = new Vector3(-15.65f, -2.4f, 25);
    Vector3 baharCardPos = new Vector3(15.65f, -2.4f, 25);
    Vector3 andarSpreadCardPos = new Vector3(-19.65f, -9.46f, 25);
    Vector3 baharSpreadCardPos = new Vector3(-14, -11, 25);
    Vector3 mainSpreadCardPos = new Vector3(-16.81f, -9.46f, 25);
    float ABwinPt = 0, cardWinPt = 0, cardSuitWinPt = 0, colorWinPt = 0, bigSmallWinPt = 0;
    
    Color goldenColor = new Color(0.741f, 0.658f, 0.000f, 1.000f);
    /// <summary>
    /// Guards that keep at most one blink coroutine of each kind running. clockglow is also the
    /// loop condition of Timer_clockGlow.
    /// </summary>
    bool betglow, takeglow, clockglow;

    private string resultString = "", dataString = "";    

    public SpriteRenderer characterRenderer;
    [SerializeField]
    private Transform currentCoinTransform;
    private Transform currentHitCardTransform, currentHitBetButton;
    /// <summary>
    /// Normal sprite of the selected chip, restored when another chip is picked.
    /// </summary>
    Sprite originalChipSprite;
    Vector3 originalCoinSize;
    public Material clockMaterial;
    public SpriteRenderer mainCardSR, animatedCardSR;
    public Sprite cardBg;
    public Animation animatedSpreadCard;
    public AnimationClip mainCardAnimClip, andarCardAnimClip, baharCardAnimClip;
    /// <summary>
    /// Side that receives the next dealt card. displaySpreadCard flips it, and the resets set it
    /// back to false so dealing starts with andar.
    /// </summary>
    bool isAndarTurn = false;
    public AudioSource audioSource, slotAudioSource;
    public AudioClip buttonClip, betClip, cardClip, winClip, loseClip, clockClip, chipClip;
    public TextMesh betOkBtnTxt, takeBtnTxn, cancelBetTxt, cancelSpecificBetTxt, andarTxt, baharTxt, totalBetTxt;
    public Font fontMarathi, fontGujarati;

    /// <summary>
    /// Key of the last message shown, so changeLanguage can redraw it in the new language.
    /// </summary>
    string lastMsg = "";
    private bool isDone;

    private delegate void serviceDelegate(string parameter, ref string result);

    // Use this for initialization
    void Awake()
    {       
        // Forces a fixed width-to-height ratio on the main camera whatever the screen size, and
        // keeps the screen from sleeping.
        mainCamera.aspect = 1.4222223f;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;       
        mNoBetCounter = 0;
    }
    void Start () {
        // Selects the 10 chip and sets up the language and clock. It then applies the join data
        // already held by SocketEventReceiver, which sets the balance, the timer and any restored
        // bets.
        Instance = this;
        bet = 10;
        changeLanguage();
        // The clock's alpha cutoff starts close to zero, showing a full clock face.
        // updateTimeTexture raises it as time runs down.
        clockMaterial.SetFloat("_Cutoff", 0.001f);
        clockMaterial.color = goldenColor;
        initializeGame();
        JOIN_AB_GAME(SocketEventReceiver.Instance.joinData);
    }

    /// <summary>
    /// Selects the 10 chip by default. It swaps in the glow sprite, keeps the normal sprite in
    /// originalChipSprite and starts the chip's pulse animation.
    /// </summary>
    void initializeGame()
    {
        setGameMsgTxt("strMsg001");
        currentCoinTransform = GameObject.Find("Chip_10").transform;       
        originalChipSprite = currentCoinTransform.GetComponent<SpriteRenderer>().sprite;
        currentCoinTransform.GetComponent<SpriteRenderer>().sprite = chip10Glow;
        currentCoinTransform.GetComponent<Animation>().Play();
        originalCoinSize = new Vector3(5.1f, 5.1f, 1);
    }

    // Update is called once per frame
    void Update () {
        inputManager();
        keyboardInputWork();
    }

    void inputManager()
    {
        // Touch input returns early and never reaches the mouse code. A touch that misses every
        // collider is ignored unless it is ending, because an ending touch must still stop repeat
        // betting.
        if (Input.touchCount > 0)
        {
            Touch hitTouch = Input.GetTouch(0);
            if (!Physics.Raycast(Camera.main.ScreenPointToRay(hitTouch.position), out hit) && hitTouch.phase != TouchPhase.Ended)
                return;

            // Began records the target. Stationary on the same target fires inputWork once. Ended,
            // or moving onto another object, stops the Timer_Bet repeat that updateBetButton
            // started.
            switch (hitTouch.phase)
            {
                case TouchPhase.Began:
                    stringOnTouchBegan = hit.transform.name;
                    break;
                case TouchPhase.Ended:
                    isContinuousBet = false;
                    CancelInvoke("Timer_Bet");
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
                        CancelInvoke("Timer_Bet");
                    }
                    break;
            }
            return;
        }// END IF TOUCH COUNT

        // Mouse clicks act at once. A right click during betting removes the whole stake from the
        // clicked spot, subject to the same checks as the cancel button.
        if (Input.GetMouseButtonDown(0))
        {
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {                
                inputWork();               
            }
        }
        if (Input.GetMouseButtonDown(1) && gameStates == GAME_STATES.E_Bet)
        {
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                CancelInvoke("getInputInContinuousBet");
                if (hit.transform.name.StartsWith("BetButton_") && hit.transform != null)
                {
                    // The spot index is the number after the last underscore, e.g. "BetButton_7"
                    // gives 7.
                    currentBetIndex = Convert.ToInt32(hit.transform.name.Substring(hit.transform.name.LastIndexOf('_') + 1));
                    updateCancelSpecificBet(ref currentBetIndex, false);
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            CancelInvoke("Timer_Bet");
        }

        // Any mouse movement stops hold-to-repeat betting, so repeated stakes continue only while
        // the pointer is held still.
        if ((Input.GetAxis("Mouse X") < 0) || (Input.GetAxis("Mouse X") > 0) || (Input.GetAxis("Mouse Y") < 0) || (Input.GetAxis("Mouse Y") > 0))
        {
            CancelInvoke("Timer_Bet");
        }       
    }

    void keyboardInputWork()
    {
        // Enter confirms bets in the betting phase. Space or keypad period claims in the take
        // phase. Escape closes the game in any phase.
        if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return))
        {
            if (gameStates == GAME_STATES.E_Bet)
            {
                UpdateBetOkButton();
            }
        }
        else if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadPeriod))
        {
            if (gameStates == GAME_STATES.E_Take)
            {
                UpdateTakeButton();
            }
        }
        // ESCAPE BUTTON            
        else if (Input.GetKeyDown(KeyCode.Escape))
            doGameCloseWork();
    }

    void inputWork()
    {

        // The hit object's name decides the action. Fixed buttons match by exact name, bet spots
        // by the BetButton_ prefix and chips by the Chip_ prefix. Bet spots and chips react only
        // during betting, and clicking the chip already selected does nothing.
        Transform hitTrans = hit.transform;

        switch (hit.transform.name)
        {
            case "BetOkButton":
                if (gameStates == GAME_STATES.E_Bet)
                {
                    UpdateBetOkButton();
                }
                break;
            case "TakeButton":
                if (gameStates == GAME_STATES.E_Take)
                {
                    UpdateTakeButton();
                }
                break;
            case "CancelBetButton":
                    if (gameStates == GAME_STATES.E_Bet)
                    {
                        updateCancelBetButton();
                    }
                break;
            case "CancelSpecificBetButton":
                if (gameStates == GAME_STATES.E_Bet)
                {
                    updateCancelSpecificBet(ref currentBetIndex, true);
                }
                break;
            case "ExitButton":
                {                    
                    doGameCloseWork();
                    break;
                }
            default:
                if (gameStates == GAME_STATES.E_Bet)
                {                   
                    if (hit.transform.name.StartsWith("BetButton_"))
                    {
                        updateBetButton();
                    }
                    else if (hit.transform.name.StartsWith("Chip_") && (hitTrans != currentCoinTransform))
                    {
                        audioSource.PlayOneShot(chipClip);
                        // The chip value is the text after the first underscore, e.g. "Chip_500"
                        // gives 500.
                        string[] nameParts = hit.transform.name.Split(new char[] { '_' });                        
                        bet = Convert.ToInt32(nameParts[1]);
                        // The old chip's pulse is stopped and its scale reset before the selection
                        // moves, so it does not stay at whatever size the animation reached.
                        currentCoinTransform.GetComponent<Animation>().Stop();
                        changeChipImage(ref currentCoinTransform, ref hitTrans, ref bet);
                        currentCoinTransform.localScale = originalCoinSize;
                        currentCoinTransform = hit.transform;
                        currentCoinTransform.GetComponent<Animation>().Play();
                    }
                }
                break;

        }
    }

    void updateBetButton()
    {
        // Checks the phase and time, then the balance: above Min_balance, at least min_bet and at
        // least the chip value. Every failed check shows the same message key. A new stake first
        // withdraws a pending rebet offer and, after a finished round, clears that round's table.
        if (gameStates == GAME_STATES.E_Bet && time > minBetTime)
        {
            if (GS.Inst._userData.TotalChips > Min_balance)
            {
                if (GS.Inst._userData.TotalChips >= min_bet)
                {
                    if (GS.Inst._userData.TotalChips >= bet)
                    {
                        Transform hitTrans = hit.transform;
                        disablePrevBetOnBet();
                        if (isResetGame)
                        {
                            resetGame();
                            totalbet = 0;
                            txtTotalBet.text = (totalbet).ToString();
                        }
                        if (hitTrans != null)
                        {
                            string[] nameParts = hitTrans.name.Split(new char[] { '_' });
                            int BetIndex = currentBetIndex = Convert.ToInt32(nameParts[nameParts.Length - 1]);
                            // The limit depends on the spot: 10000 for the two sides, 1000 for the
                            // rest. The two sides exclude each other, so a stake on one side while
                            // the other holds chips is refused.
                            maxBet = 0;

                            bool betFlag = true;
                            // A previously raised card spot is lowered when a different spot is
                            // hit.
                            if (currentHitCardTransform != null && currentHitCardTransform != hitTrans)
                            {
                                placeBetCard(currentHitCardTransform, false);
                            }
                            if (BetIndex < 2)
                            {
                                maxBet = Max_bet_AB;
                                if ((BetIndex == 1 && betValue[0] > 0) || (BetIndex == 0 && betValue[1] > 0))
                                {
                                    betFlag = false;
                                }
                            }
                            else
                            {
                                maxBet = Max_bet_Card;
                            }//End if
                            
                            // Example: a 100 chip on card spot 5, which already holds 900, makes
                            // 1000 and is accepted. Another 100 would make 1100 and is refused.
                            if ((betValue[BetIndex] + bet <= maxBet) && (betFlag))
                            {
                                audioSource.PlayOneShot(betClip);
                                updateButtonPressEvents(ref BetIndex);
                                updateBetValues(BetIndex, hitTrans);
                                betMsg(BetIndex);
                                Timer_Betglow();
                                // Starts hold-to-repeat: Timer_Bet adds the same chip every 0.15 s
                                // until input handling cancels it.
                                InvokeRepeating("Timer_Bet", 0.15f, 0.15f);
                            }
                            else
                            {
                                // A refused card spot is still raised, so the touched card stays
                                // marked.
                                if(BetIndex > 1 && BetIndex < 15)
                                {
                                    currentHitCardTransform = hitTrans;                                   
                                    placeBetCard(currentHitCardTransform, true);                                   
                                }
                                if (betFlag)
                                {
                                    // When the chip alone is above the limit, e.g. a 5000 chip on
                                    // a card spot capped at 1000, a different message key is
                                    // shown. A stake refused because the other side holds chips
                                    // shows no message.
                                    if (bet > maxBet)
                                        setGameMsgTxt("strMsg031");
                                    else
                                        setGameMsgTxt("strMsg015");

                                }//End If
                            }//End if
                        }
                    }
                    else
                    {
                        setGameMsgTxt("strMsg015");
                    }
                }
                else
                {
                    setGameMsgTxt("strMsg015");
                }
               
            }
            else
            {
                setGameMsgTxt("strMsg015");
            }
        }
        else
        {
            setGameMsgTxt("strMsg015");
        }
    }

    void betMsg(int index)
    {
        // Chooses a message key by spot group. Spots 0-1, 2-14, 15-18, 19-20 and 22 each get their
        // own key, and spots 21 and 23 share the last key.
        if(index < 2)
        {
            setGameMsgTxt("strMsg052");
        }
        else if(index > 1 && index < 15)
        {
            setGameMsgTxt("strMsg053");
        }
        else if (index > 14 && index < 19)
        {
            setGameMsgTxt("strMsg054");
        }
        else if (index > 18 && index < 21)
        {
            setGameMsgTxt("strMsg055");
        }
        else if (index == 22)
        {
            setGameMsgTxt("strMsg056");
        }
        else
        {
            setGameMsgTxt("strMsg057");
        }
    }
    
    void updateButtonPressEvents(ref int btnIndex)
    {
        // Remembers the spot for Timer_Bet and highlights it. Card spots are raised and get
        // betCardGlow. The other buttons turn on their own sprite. The two sides only hide the
        // card glow.
        currentHitBetButton = hit.transform;
        if (btnIndex > 1 && btnIndex < 15)
        {
            currentHitCardTransform = hit.transform;
            placeBetCard(currentHitCardTransform, true);
            if (!betCardGlow.activeSelf)
                betCardGlow.SetActive(true);

        }
        else if (btnIndex > 14)
        {
            if (betCardGlow.activeSelf)
            {
                betCardGlow.SetActive(false);
            }
            otherBetButtonSR[btnIndex - 15].enabled = true;

        }
        else
        {
            if (betCardGlow.activeSelf)
            {
                betCardGlow.SetActive(false);
            }
        }
    }

    void placeBetCard( Transform cardTrans, bool isAbove )
    {
        // Moves a card spot to z 27 when raised and back to z 28 when lowered. betCardGlow follows
        // it at a z 0.1 greater.
        if(isAbove)
        {
            cardTrans.position = new Vector3(cardTrans.position.x, cardTrans.position.y, 27f);
        }
        else
        {
            cardTrans.position = new Vector3(cardTrans.position.x, cardTrans.position.y, 28f);
        }
        betCardGlow.transform.position = new Vector3(cardTrans.position.x, cardTrans.position.y, cardTrans.position.z + 0.1f);
    }

    void updateBetValues(int _betIndex, Transform _hitTransform)
    {
        // Charges the chip to the balance at once and adds it to the spot total and the round
        // total. A coin then flies from the chip to the spot; for the two sides it flies to the
        // side's table area rather than the button. ObjectMovement receives the new spot total and
        // the spot's text for use on arrival.
        GS.Inst._userData.TotalChips -= bet;
        betValue[_betIndex] += bet;       
        totalbet += bet;
        txtCredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
        txtTotalBet.text = (totalbet).ToString();
        Sprite sprCoin = currentCoinTransform.GetComponent<SpriteRenderer>().sprite;
        if (_betIndex < 2)
        {
                _hitTransform = andarBaharTransform[_betIndex];
        }     
        GameObject movingCoin = Instantiate(movingCoinObj, currentCoinTransform.position, Quaternion.identity);
        ObjectMovement coinMovement = movingCoin.GetComponent<ObjectMovement>();
        if (coinMovement != null)
        {
            coinMovement.initializeObj(sprCoin, currentCoinTransform.position, _hitTransform.position, this, ref _betIndex, betValue[_betIndex], betTextmeshArray[_betIndex], _hitTransform.position);
        }
        cancelBetOnOff();
    }

    void UpdateBetOkButton()
    {
        audioSource.PlayOneShot(buttonClip);
        // Works in two modes. Normally it submits the current bets if the total reaches min_bet.
        // In rebet mode it copies last round's stakes, charges their whole sum at once if the
        // balance covers it and redraws the chips; otherwise it clears them. Example: kept stakes
        // of 100 and 50 with a balance of 120 fail the check, and nothing is charged.
        if (!prevbetflag)
        {
            if (totalbet >= min_bet)
            {
                // Stops hold-to-repeat before betting closes.
                CancelInvoke("Timer_Bet");
                workOnBetOk();
                if (currentHitCardTransform != null)
                {
                    placeBetCard(currentHitCardTransform, false);
                }
                SendBetData();
            }
        }
        else
        {
            // The previous round's dealt cards are cleared before last round's stake is redrawn.
            if (isResetGame)
            {
                resetGamePlay();
            }
            copyPrvToCurrentBet();
            int sumOfAllBet = betValue.Sum();
            if ((sumOfAllBet >= min_bet) && (GS.Inst._userData.TotalChips - sumOfAllBet >= 0))
            {
                totalbet = sumOfAllBet;
                GS.Inst._userData.TotalChips -= sumOfAllBet;
                txtCredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txtTotalBet.text = (totalbet).ToString();
                setOnPreviousBet();
                // After a rebet the button returns to its normal text, so the next press submits.
                prevbetflag = false;
                setBetOKBtnTxt(true);
                prevBetRender.enabled = false;
                Timer_Betglow();
                setGameMsgTxt("strMsg029");
                cancelBetOnOff();
            }
            else
            {
                disablePrevBetOnBet();
                resetGame();
                Array.Clear(betValue, 0, betValue.Length);
                setGameMsgTxt("strMsg017");
            }
        }
    }

    void workOnBetOk()
    {
        // Closes betting: hides the card glow and enters the counter phase, which also hides the
        // cancel buttons.
        betCardGlow.SetActive(false);        
        changeGameState(GAME_STATES.E_CounterState);      
    }

    void setOnPreviousBet()
    {
        // Draws a chip stack and amount text for every spot with a stake, choosing the anchor by
        // spot group. Used after a rebet and for restored bets.
        for (int index = 0; index < betValue.Length; index++)
        {
            if (betValue[index] > 0)
            {
                if (index > 1 && index < 15)
                {
                    place3DChips(ref index, betValue[index], betCardsTransform[(index - 2)].position);
                }
                else if (index > 14)
                {
                    place3DChips(ref index, betValue[index], otherBetButtonSR[(index - 15)].transform.parent.position);
                    otherBetButtonSR[(index - 15)].enabled = true;
                }
                else
                {
                    place3DChips(ref index, betValue[index], andarBaharTransform[index].position);
                }
                betTextmeshArray[index].text = betValue[index].ToString();
            }
        }
    }

    void enablePrevBet()
    {
        // Offers last round's stake as a rebet and reopens betting. This happens only while more
        // than five seconds remain and the kept stake is above zero.
        if (time > minBetTime)
        {
            if (prevBetValue.Sum() > 0)
            {
                prevbetflag = true;
                changeGameState(GAME_STATES.E_Bet);
                setBetOKBtnTxt(false);
                Timer_Betglow();
            }
        }
    }

    void disablePrevBetOnBet()
    {
        // Withdraws a pending rebet offer when the player starts a fresh stake. The kept stakes
        // are discarded, so no rebet remains this round.
        if (time > 0)
        {
            if (prevbetflag)
            {
                prevbetflag = false;
                setBetOKBtnTxt();
                totalbet = 0;
                txtTotalBet.text = (totalbet).ToString();
                clearPrevBetValueArray();
            }
        }
    }

    void updateCancelBetButton()
    {
        // Refunds the whole round total to the balance and clears every spot. It is blocked while
        // a rebet is offered, since nothing has been charged at that point.
        if (time > minBetTime)
        {
            if (!prevbetflag)
            {
                audioSource.PlayOneShot(buttonClip);
                StartCoroutine(Timer_ButtonClick(cancelBetRender));
                // resetAllBets empties both the current and the kept stakes, so no rebet is
                // offered after a full cancel.
                resetAllBets();
                GS.Inst._userData.TotalChips += totalbet;
                totalbet = 0;
                txtCredit.text = GS.Inst._userData.TotalChips.ToString("0.00");
                txtTotalBet.text = (totalbet).ToString();
                betCardGlow.SetActive(false);
                cancelBetOnOff();
            }
        }
    }

    void updateCancelSpecificBet(ref int _betIndex, bool isButtonClick = false)
    {
        // Refunds one spot's stake and removes its chips. It does nothing when the spot is empty
        // or a rebet is offered. The button path passes currentBetIndex, the spot last staked; a
        // right click passes the clicked spot.
        if (time > minBetTime)
        {
            if (!prevbetflag && betValue[_betIndex] > 0)
            {
                audioSource.PlayOneShot(buttonClip);
                if (isButtonClick == true)
                {
                    StartCoroutine(Timer_ButtonClick(cancelSpecificBetRender));
                }
                GS.Inst._userData.TotalChips += betValue[_betIndex];
                txtCredit.text = GS.Inst._userData.TotalChips.ToString("0.00");
                totalbet -= betValue[_betIndex];
                txtTotalBet.text = totalbet.ToString();
                betValue[_betIndex] = 0;
                resetSpecificBet(ref _betIndex);
                cancelBetOnOff();
            }
        }
    }

    void resetSpecificBet(ref int _betIndex)
    {
        // Clears a spot's chips and text. A card spot is also lowered and the card glow hidden;
        // any other button loses its highlight.
        destroy3DChipObj(_betIndex);
        betTextmeshArray[_betIndex].text = "";
                
        if (_betIndex > 1 && _betIndex < 15)
        {
            if(currentHitCardTransform != null)
            {
                placeBetCard(currentHitCardTransform, false);
            }
            betCardGlow.SetActive(false);
        }
        else if (_betIndex > 14)
        {
            otherBetButtonSR[_betIndex - 15].enabled = false;
        }
        destroy3DChipObj(_betIndex);
    }
    void startGame()
    {
        changeGameState(GAME_STATES.E_GameRunning);
    }

    void initializeMainCard(string _cardName)
    {
        // Stores the main card string and clears the rank and suit strings.
        strMainCard = strMainCardRank = strMainCardSuit = "";
        strMainCard = _cardName;
    }

    Sprite displayCard(string cardString, ref Sprite[] cardArray)
    {
        // A card string is a suit letter, a dash and a rank from 1 to 13. The letters l, c, k and
        // f select blocks starting at 0, 13, 26 and 39. Example: "k-4" gives 3 + 26 = 29. Any
        // other letter keeps the offset at 0.
        string[] cardParts = cardString.Split('-');

        string suit = cardParts[0];
        int cardRankValue = (Int32.Parse(cardParts[1]) - 1);
        int spritePosition = 0;
        switch (suit)
        {
            case "l":
                spritePosition = (cardRankValue);
                break;
            case "c":
                spritePosition = (cardRankValue + 13);
                break;
            case "k":
                spritePosition = (cardRankValue + 26);
                break;
            case "f":
                spritePosition = (cardRankValue + 39);
                break;
        }              
        return cardArray[spritePosition];
    }

    internal void SetWinAmount(JSONObject data)
    {
        // Reads the server's total win and winning list. It shows the win minus twice one side's
        // stake, then highlights the winning spots. Example: a win of 300 with 100 on spot 0 and
        // "Under" in the list shows 100. Without "Under", twice the spot 1 stake is taken off only
        // when "Bahar" is listed.
        totalWinPts = double.Parse(data.GetField("win_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        double W_amt = 0;
        // win_card is an array of strings, so the whole message is reparsed with Newtonsoft to
        // read it as a list.
        List<string> winNumbers = JsonConvert.DeserializeObject<List<string>>(JsonConvert.DeserializeObject<Dictionary<string, object>>(data.ToString())["win_card"].ToString());

        if (winNumbers.Contains("Under"))
        {
            Debug.Log("Found 'Under' in the list!");
            W_amt = totalWinPts - (betValue[0] * 2);
            txtWin.text = Convert.ToString(W_amt);
        }
        else
        {
            Debug.Log("'Under' not found.");
            W_amt = totalWinPts - (winNumbers.Contains("Bahar") ? betValue[1] * 2 : 0);
            txtWin.text = Convert.ToString(W_amt);
        }
        ShowWinnnerNumber(winNumbers);
    }

    internal void SpreadMainCards(JSONObject data)
    {
       
        // Starts a fresh 45 second countdown and shows the main card in place of the slot. It adds
        // the card to the history, then splits deal_card by position before dealing. Example: five
        // dealt cards put positions 0, 2 and 4 on andar and 1 and 3 on bahar.
        time = 45;
        StartTimerTexCount();

        if (totalbet > 0)
        {
            setGameMsgTxt("strMsg004");
        }
        else
        {
            setGameMsgTxt("strMsg027");
        }
        
        // The main card string is kept in Win_Number, which SendBetData also saves.
        Win_Number = data.GetField("win_card").ToString().Trim(Casino_Config.Inst.trim_char_arry);

        mainCardSR.sprite =  displayCard(Win_Number, ref cardsSlot);
        
        slotOnOff();
        initializeMainCard(Win_Number);
        slotGameObj.SetActive(false);
        mainCardSR.gameObject.SetActive(true);
        slotAudioSource.Stop();
        updateLastFiveCards();
        andarCardsList.Clear();
        baharCardsList.Clear();
        for (int i = 0; i < data.GetField("deal_card").Count; i++)
        {
            if (i % 2 == 0)
            {
                andarCardsList.Add((data.GetField("deal_card")[i]).ToString().Trim(Casino_Config.Inst.trim_char_arry));
            }
            else
            {
                baharCardsList.Add((data.GetField("deal_card")[i]).ToString().Trim(Casino_Config.Inst.trim_char_arry));
            }

        }
        StartCoroutine(SpreadCards());
    }

    internal void StartTimer(int timeCount)
    {
        // Restarts the countdown from a time given by the caller.
        time = timeCount;
        StartTimerTexCount();
    }

    IEnumerator SpreadCards()
    {
        // Deals every card, alternating sides and starting with andar, because isAndarTurn starts
        // false and displaySpreadCard flips it. With the even/odd split, andar holds as many cards
        // as bahar or one more, so both indexes stay in range. The side that gets the last card is
        // then marked through DisplayABCardOnAfterSpread, which runs checkIsWin.
        int frame = 0;
        int andarCount = 0, baharCount = 0;
        yield return new WaitForSeconds(0.2f);
        int totalCardSpread = andarCardsList.Count + baharCardsList.Count;
	    string card;
		for(int j = 0; j < totalCardSpread; j++) 
		{
			if(!isAndarTurn) 
			{
				card = andarCardsList [andarCount];
				// The andar deal plays dealer frames 1 to 3 and leaves frame at 3. The bahar deal
				// continues from there to the last frame and resets it to 0.
				while (frame < 3) {
					characterRenderer.sprite = characterSprite [++frame];
					yield return new WaitForSeconds (0.025f);
				}
				characterRenderer.sprite = characterSprite [0];
				resetSpreadCard (ref andarSpreadCardPos);
				displaySpreadCard (ref card, ref andarCardAnimClip);
				// Waits for the deal clip to finish before placing the still card.
				while (animatedSpreadCard.IsPlaying (andarCardAnimClip.name)) {
					yield return new WaitForEndOfFrame ();
				}
				FitCards (ref andarCardTransformList, ref andarCardPos);
				showCard (ref andarCardPos, ref andarCardTransformList, ref card);
				yield return new WaitForSeconds (0.025f);
				if (j == (totalCardSpread - 1)) {
					DisplayABCardOnAfterSpread (true, true);
				}
				andarCount++;
			} 
			else 
			{
				card = baharCardsList [baharCount];
				while (frame < characterSprite.Length - 1)
                {
                    characterRenderer.sprite = characterSprite[++frame];
					yield return new WaitForSeconds (0.025f); 				
				}
				frame = 0;
				characterRenderer.sprite = characterSprite [frame];
				resetSpreadCard (ref baharSpreadCardPos);				
				displaySpreadCard (ref card, ref baharCardAnimClip);
				while (animatedSpreadCard.IsPlaying (baharCardAnimClip.name)) {
					yield return new WaitForEndOfFrame ();
				}
				FitCards (ref baharCardTransformList, ref baharCardPos);
				showCard (ref baharCardPos, ref baharCardTransformList, ref card);
				yield return new WaitForSeconds (0.025f);
				if (j == (totalCardSpread - 1))
                {
					DisplayABCardOnAfterSpread (false, true);
				}
				baharCount++;
			}			
			yield return new WaitForSeconds (0.2f);
		}
    }

    void displaySpreadCard(ref string _card, ref AnimationClip animationClip)
    {
        
        // Sets the flying card's face, plays the side's deal clip and passes the turn to the other
        // side.
        audioSource.PlayOneShot(cardClip);
        animatedCardSR.sprite =  displayCard(_card, ref cards);
        
        animatedSpreadCard.Play(animationClip.name);
        isAndarTurn = !isAndarTurn;
    }

           
    void showCard(ref Vector3 pos, ref List<Transform> _list, ref string _card)
    {
        // Each new card gets a z 0.0001 lower than the one before, e.g. the fourth card on a side
        // sits at z 25 - 0.0003.
        GameObject dealtCard = Instantiate(cardObj, new Vector3(pos.x, pos.y, pos.z - (0.0001f * _list.Count)), Quaternion.identity);
        _list.Add(dealtCard.transform);
              
        dealtCard.GetComponent<SpriteRenderer>().sprite =  displayCard(_card, ref cards);

    }

    void showCardLS(ref Vector3 pos, ref List<Transform> _list, ref string _card)
    {
        // Used on rejoin: places a card exactly at the given position, without the stacking
        // offset.
        GameObject dealtCard = Instantiate(cardObj, pos, Quaternion.identity);
        _list.Add(dealtCard.transform);              
            dealtCard.GetComponent<SpriteRenderer>().sprite = displayCard(_card, ref cards);
    }

    void FitCards(ref List<Transform> items, ref Vector3 pos)
    {
        // Runs before the new card is added. It pushes the card just below the current top back to
        // y -2.4 and z 28, so only the current top and the incoming card keep their front
        // positions.
        if (items.Count > 1)
            items[items.Count - 2].position = new Vector3(pos.x, -2.4f, 28);
    }

    void resetSpreadCard(ref Vector3 _position)
    {
        // Resets the animated card to scale 2, no rotation and the side's start point, so each
        // deal clip starts from the same pose.
        animatedSpreadCard.transform.localScale = new Vector3(2, 2, 1);
        animatedSpreadCard.transform.localRotation = Quaternion.Euler(Vector3.zero);
        animatedSpreadCard.transform.position = _position;
    }

    bool isWin(string cardName)
    {
        string cardWinRank = cardName.Substring(1);
        if ((strMainCardRank == cardWinRank))
        {
            return true;
        }
        return false;
    }

    void checkIsWin()
    {
        // Runs after the last card is dealt. A positive win enters the take phase and blinks the
        // Take button. Otherwise the table's chips are removed, the stakes move into prevBetValue
        // and a rebet is offered. Betting reopens only if more than five seconds remain.
        Debug.Log("checkIsWin => " + totalWinPts);
        if (totalWinPts > 0)
        {
            audioSource.PlayOneShot(winClip);
            changeGameState(GAME_STATES.E_Take);
            gameStates = GAME_STATES.E_Take;
            Timer_Takeglow();
            setGameMsgTxt("strMsg013");
        }
        else
        {
            isWinPoints = false;
            audioSource.PlayOneShot(loseClip);
            for (int i = 0; i < betValue.Length; i++)
            {
                if (betValue[i] > 0)
                {
                    destroy3DChipObj(i);
                    betTextmeshArray[i].text = "";
                }
            }
            setGameMsgTxt("strMsg030");
            totalbet = 0;
            txtTotalBet.text = "0";
            // The next bet or rebet will clear the dealt cards first.
            isResetGame = true;
            Debug.Log("GAME_STATES.E_Bet => " + gameStates);
            if (time > minBetTime)
            {
                changeGameState(GAME_STATES.E_Bet);
            }
            else
            {
                changeGameState(GAME_STATES.E_CounterState);
            }
            Debug.Log("checkIsWin => " + totalWinPts);
            clearBetValueArray();
            enablePrevBet();
        }
    }

    void updateLastFiveCards()
    {
        // Example: with five cards already held, the oldest is dropped and the new main card is
        // appended at the end.
        if (lastFiveCards.Count == 5)
        {
            lastFiveCards.RemoveAt(0);
        }
        lastFiveCards.Add(strMainCard);
        displayLastDetails();
    }

    void displayLastDetails()
    {
        // Draws each history card into its slot, oldest in slot 0.
        for (int i = 0; i < lastFiveCards.Count; i++)
        {           
            lastFiveCardSR[i].sprite =  displayCard(lastFiveCards[i], ref cardsLastFive);
        }
    }

    void resetGame()
    {
        // Clears the table after a round: dealt cards, every spot's text, all 3D chips and
        // highlights, the win glow flags and the win text. The current stakes move into the rebet
        // store only while a win is still pending.
        resetGamePlay();
        for (int i = 0; i < betTextmeshArray.Length; i++)
        {
            betTextmeshArray[i].text = "";            
        }
        for (int i = 0; i < chipsObj3dList.Count; i++)
        {
            Destroy(chipsObj3dList[i]);
        }
        for (int i = 0; i < otherBetButtonSR.Length; i++)
        {
            otherBetButtonSR[i].enabled = false;
        }
        Debug.Log("checkIsWin => " + totalWinPts);
        if (totalWinPts > 0)
        {
            clearBetValueArray();
        }
        chipsObj3dList.Clear();
        andarBaharCardGlow.SetActive(false);
        isAndarTurn = false;
        isResetGame = false;
        betCardGlow.SetActive(false);
        totalWinPts = 0f;
        txtWin.text = totalWinPts.ToString();
    }

    void resetGamePlay()
    {
        // Lowers all thirteen card spots and destroys the dealt cards on both sides. The stakes
        // are left as they are.
        for (int i = 0; i < betCardsTransform.Length; i++)
        {
            placeBetCard(betCardsTransform[i], false);
        }
        for (int i = 0; i < andarCardTransformList.Count; i++)
        {
            Destroy(andarCardTransformList[i].gameObject);
        }
        for (int i = 0; i < baharCardTransformList.Count; i++)
        {            
            Destroy(baharCardTransformList[i].gameObject);
        }
        andarCardsList.Clear();
        baharCardsList.Clear();
        andarCardTransformList.Clear();
        baharCardTransformList.Clear();
        andarBaharCardGlow.SetActive(false);
        isAndarTurn = false;
        isResetGame = false;
        betCardGlow.SetActive(false);
    }

    void clearBetValueArray()
    {
        // Moves this round's stakes into prevBetValue and empties betValue, so enablePrevBet can
        // offer them later.
        clearPrevBetValueArray();
        betValue.CopyTo(prevBetValue, 0);
        Array.Clear(betValue, 0, betValue.Length);
    }
    
    void clearPrevBetValueArray()
    {
        Array.Clear(prevBetValue, 0, prevBetValue.Length);
    }

    void copyPrvToCurrentBet()
    {
        // Replaces the current stakes with last round's.
        Array.Clear(betValue, 0, betValue.Length);
        prevBetValue.CopyTo(betValue, 0);
    }

    void resetAllBets()
    {
        // Empties both stake arrays, because clearBetValueArray copies into prevBetValue just
        // before it is cleared. It also removes all chips, texts and highlights.
        Debug.Log("checkIsWin => " + totalWinPts);
        clearBetValueArray();
        clearPrevBetValueArray();
        for (int i = 0; i < betTextmeshArray.Length; i++)
        {
            betTextmeshArray[i].text = "";
        }
        for (int i = 0; i < chipsObj3dList.Count; i++)
        {
            Destroy(chipsObj3dList[i]);
        }
        for (int i = 0; i < otherBetButtonSR.Length; i++)
        {
            otherBetButtonSR[i].enabled = false;
        }
       
    }

    void UpdateTakeButton()
    {
        // Enters the collecting phase at once, so a second press does nothing, then asks the
        // server to pay out. TakeSuccess handles the reply.
        if (gameStates == GAME_STATES.E_Take)
        {
            audioSource.PlayOneShot(buttonClip);
            changeGameState(GAME_STATES.E_CollectingChips);
            gameStates = GAME_STATES.E_CollectingChips;
            StartCoroutine(SendTakeData());
        }
    }

    IEnumerator Timer_Take()
    {
        // Counts the win into the credits one step every 0.1 s, restarting itself as a new
        // coroutine each time. Steps are 10000 above 10000, 1000 above 1000, 100 above 100, 10
        // above 10, 1 from 10 down to 1, and any fraction below 1 at once. Example: 2350 takes two
        // 1000 steps, three 100, four 10, then ten 1 steps.
        if (totalWinPts > 0)
        { 
            changeGameState(GAME_STATES.E_CollectingChips);
            if (totalWinPts > 10000)
            {
                reduceTakeValue(Max_bet_AB);
            }
            else if (totalWinPts <= 10000 && totalWinPts > 1000)
            {
                reduceTakeValue(Max_bet_Card);
            }
            else if (totalWinPts <= 1000 && totalWinPts > 100)
            {
                reduceTakeValue(100);
            }
            else if (totalWinPts <= 100 && totalWinPts > 10)
            {
                reduceTakeValue(10);
            }
            else if (totalWinPts <= 10 && totalWinPts >= 1)
            {
                if (totalWinPts != 0)
                {
                    totalWinPts = totalWinPts - 1;
                    txtWin.text = Convert.ToString((Int32)totalWinPts);
                    GS.Inst._userData.TotalChips = GS.Inst._userData.TotalChips + 1;
                    txtCredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    audioSource.PlayOneShot(chipClip);
                }

            }
            else if (totalWinPts < 1)
            {
                GS.Inst._userData.TotalChips = GS.Inst._userData.TotalChips + totalWinPts;
                totalWinPts = totalWinPts - totalWinPts;
                txtWin.text = Convert.ToString((Int32)totalWinPts);
                txtCredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                audioSource.PlayOneShot(chipClip);
            }
        }
        // Once nothing is left, the win parts are zeroed, the table is reset, the Take glow is
        // turned off and a game-info request goes to the server.
        if (totalWinPts == 0)
        {
            totalWinPts = ABwinPt = cardWinPt = cardSuitWinPt = colorWinPt = bigSmallWinPt = 0f;
            txtWin.text = Convert.ToString((Int32)totalWinPts);
            resetOnTake();
            takeGlowRender.enabled = false;
            isWinPoints = false;
            setGameMsgTxt("strMsg033");
            SocketHandler.Inst.SendData(SocketEventManager.Inst.ANDAR_BAHAR_GAME_INFO());
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(Timer_Take());
        }
    }

    void reduceTakeValue(int value)
    {
        // Moves value from the pending win into the credits and redraws both texts.
        totalWinPts = totalWinPts - value;
        txtWin.text = Convert.ToString((Int32)totalWinPts);
        GS.Inst._userData.TotalChips = GS.Inst._userData.TotalChips + value;
        txtCredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
        audioSource.PlayOneShot(chipClip);
    }

    void resetOnTake()
    {
        // If the countdown reached zero while chips were being collected, the main card and
        // history are updated now, before the table is reset.
        if (isCollectingState)
        {
            isCollectingState = false;            
            mainCardSR.sprite =  displayCard(strMainCard, ref cardsSlot);
            updateLastFiveCards();
        }
        resetGame();        
        resetAfterTake();       
    }

    void resetAfterTake()
    {
        // After a claim, above five seconds a rebet is offered. At zero all stakes are cleared.
        // Between one and five seconds the stakes are cleared, the counter phase starts and the
        // slot animation runs.
        if (time > minBetTime)
        {
            enablePrevBet();
        }
        else if(time <= minBetTime)
        {
            if (time == 0)
            {
               resetValuesInTakeZero();
            }
            else
            {
                totalbet = 0;
                txtTotalBet.text = totalbet.ToString();
                totalWinPts = ABwinPt = cardWinPt = cardSuitWinPt = colorWinPt = bigSmallWinPt = 0f;
                txtWin.text = "0";
                Debug.Log("checkIsWin => " + totalWinPts);
                clearBetValueArray();
                clearPrevBetValueArray();
                changeGameState(GAME_STATES.E_CounterState);
                slotGameObj.SetActive(true);
                mainCardSR.gameObject.SetActive(false);
                slotAudioSource.Stop();
                slotAudioSource.Play();
            }
        }
    }

    void resetValuesInTakeZero()
    {
        // Withdraws the rebet offer and clears the totals and both stake arrays.
        prevbetflag = false;
        setBetOKBtnTxt(true);
        totalWinPts = 0;
        totalbet = 0;
        txtTotalBet.text = totalbet.ToString();
        Debug.Log("checkIsWin => " + totalWinPts);
        clearPrevBetValueArray();
        clearBetValueArray();
    }

    void Timer_Bet()
    {
        // Repeats the last spot's stake while input is held. It cancels itself once betting closes
        // or time falls to five. It shows a message instead when the next chip would pass maxBet
        // or the balance is too low.
        if ((gameStates == GAME_STATES.E_Bet) && (time > minBetTime))
        {
            if (GS.Inst._userData.TotalChips > Min_balance && GS.Inst._userData.TotalChips >= min_bet && GS.Inst._userData.TotalChips >= bet)
            {
                // The spot index comes from the name suffix of the button stored by
                // updateButtonPressEvents.
                int BetIndex = Convert.ToInt32(currentHitBetButton.name.Substring(currentHitBetButton.name.LastIndexOf('_') + 1));
                if ((betValue[BetIndex] + bet <= maxBet))
                {
                    audioSource.PlayOneShot(betClip);
                    updateBetValues(BetIndex, currentHitBetButton);
                }
                else
                {
                    setGameMsgTxt("strMsg015");
                }
            }
            else if (time > minBetTime)
            {
                setGameMsgTxt("strMsg016");
            }
        }
        else
        {
            CancelInvoke("Timer_Bet");
        }
    }
    void Timer_Betglow()
    {
        // Starts the Bet OK blink unless it is already running.
        if (!betglow)
        {
            betglow = true;
            StartCoroutine(Timer_Betglow_Tick());
        }
    }

    void Timer_Takeglow()
    {
        if (!takeglow)
        {
            takeglow = true;
            StartCoroutine(Timer_Takeglow_Tick());
        } 
    }

    IEnumerator Timer_Betglow_Tick()
    {
        // Blinks every 0.2 s while betting is open with a stake or a rebet offer, and leaves the
        // glow off when it ends.
        while (gameStates == GAME_STATES.E_Bet && time > minBetTime && (totalbet > 0 || prevbetflag))
        {
            betOkGlowRender.enabled = !betOkGlowRender.enabled;
            yield return new WaitForSeconds(0.2f);
        }
        betOkGlowRender.enabled = false;
        betglow = false;
    }

    IEnumerator Timer_Takeglow_Tick()
    {
        // Blinks every 0.2 s during the take phase and leaves the glow on afterwards. Timer_Take
        // turns it off after the payout.
        while (gameStates == GAME_STATES.E_Take)
        {
            takeGlowRender.enabled = !takeGlowRender.enabled;
            yield return new WaitForSeconds(0.2f);
        }
        takeGlowRender.enabled = true;
        takeglow = false;
    }

    IEnumerator Timer_clockGlow()
    {
        // Alternates the clock between red and gold every 0.15 s, with red time text, until
        // timeIsFive clears clockglow.
        clockglow = true;
        txtTime.color = Color.red;
        while (clockglow)
        {
            if (clockMaterial.color == Color.red)
            {
                clockMaterial.color = goldenColor;
            }
            else
            {
                clockMaterial.color = Color.red;
            }
            yield return new WaitForSeconds(0.15f);
        }
        clockMaterial.color = goldenColor;
        txtTime.color = Color.white;
    }

    IEnumerator Timer_ButtonClick(SpriteRenderer spriteRenderer)
    {
        // Flashes a button's highlight for 0.2 s.
        spriteRenderer.enabled = true;
        yield return new WaitForSeconds(0.2f);
        spriteRenderer.enabled = false;
    }

    IEnumerator Timer_GlowOnWin(SpriteRenderer sr)
    {
        // While isWinPoints holds, changes the highlight's alpha by 0.1 every 0.025 s, reversing
        // direction at either end. It finishes at full opacity.
        bool fadingOut = true;
        Color tColor = sr.color;
        while (isWinPoints)
        {
            if (fadingOut)
            {
                if(tColor.a <= 0)
                {
                    fadingOut = false;
                }
                tColor.a -= 0.1f;
            }
            else
            {
                if (tColor.a >= 1)
                {
                    fadingOut = true;
                }
                tColor.a += 0.1f;
            }
            sr.color = tColor;
            yield return new WaitForSeconds(0.025f);
        }
        tColor.a = 1;
        sr.color = tColor;
    }

    /// <summary>
    /// Handle of the running countdown, so a restart can stop it first and two never run at once.
    /// </summary>
    Coroutine timerCoroutine;// To StopCoroutine
    void StartTimerTexCount()
    {
        if (timerCoroutine != null)
        {            
            StopCoroutine(timerCoroutine);
        }
        timerCoroutine = StartCoroutine(Timer_GameTime());
    }
   
    IEnumerator Timer_GameTime()
    {
        // Ticks once a second from the current time down to 0, playing a tick sound and updating
        // the text and clock. At 10 the clock flash starts, at 5 betting closes, and at 0
        // timeIsZero runs. The loop ends after the 0 tick, once time drops to -1.
        while (time >= 0)
        {
            audioSource.PlayOneShot(clockClip);
            txtTime.text = "0:" + time.ToString("00");
            updateTimeTexture();
            switch (time)
            {
                case 0:
                    {
                        timeIsZero();
                        break;
                    }
                case 5:
                    {
                        timeIsFive();
                        break;
                    }
                case 10:
                    {
                        StartCoroutine(Timer_clockGlow());
                        break;
                    }
                default:
                    break;
            }

            yield return new WaitForSeconds(1f);
            time = time - 1;
        }
    }

    void timeIsFive()
    {
        // At five seconds the clock flash stops. During betting, a stake that reaches min_bet is
        // submitted, a smaller one is discarded and any rebet offer is withdrawn. Both the betting
        // and counter phases then start the slot animation.
        clockglow = false;
        setGameMsgTxt("strMsg020");
        switch (gameStates)
        {
            case GAME_STATES.E_Bet:
                {
                    if (isResetGame)
                    {
                        resetGame();
                    }

                    if (prevbetflag)
                    {
                        Debug.Log("checkIsWin => " + totalWinPts);
                        clearBetValueArray();
                        clearPrevBetValueArray();
                        workOnBetOk();
                        setBetOKBtnTxt(true);
                        prevbetflag = false;
                    }
                    else
                    {
                        if (totalbet >= min_bet)
                        {
                            workOnBetOk();
                            SendBetData();
                        }
                        else if (totalbet < min_bet)
                        {
                            totalbet = 0;
                            txtTotalBet.text = totalbet.ToString();
                            resetAllBets();
                            workOnBetOk();
                        }
                    }//End If
                    slotGameObj.SetActive(true);
                    mainCardSR.gameObject.SetActive(false);
                    slotAudioSource.Stop();
                    slotAudioSource.Play();
                    break;
                }
            case GAME_STATES.E_CounterState:
                {
                    slotGameObj.SetActive(true);
                    mainCardSR.gameObject.SetActive(false);
                    slotAudioSource.Stop();
                    slotAudioSource.Play();
                    break;
                }
        }
    }

    void timeIsZero()
    {
        // At zero, the counter phase calls getNewDrawIdCards with startGame set. Chip collection
        // also marks isCollectingState, so resetOnTake updates the main card later. An unclaimed
        // win only shows a message.
        switch (gameStates)
        {
            case GAME_STATES.E_CounterState:
                {
                    StartCoroutine(getNewDrawIdCards(true));
                }
                break;
            case GAME_STATES.E_CollectingChips:
                {
                    isCollectingState = true;
                    StartCoroutine(getNewDrawIdCards());
                }
                break;
            case GAME_STATES.E_Take:
                {
                    setGameMsgTxt("strMsg021");
                }
                break;
        }
    }
    void updateTimeTexture()
    {
        // Clock fill is cutoff = 1 - time / 45. For example, 45 s gives 0 (replaced by 0.001), 9 s
        // gives 0.8 and 0 s gives 1.
        float cutoff = 1f - (((float)time / 45));
        if(cutoff == 0)
        {
            cutoff = 0.001f;
        }
        clockMaterial.SetFloat("_Cutoff", cutoff);
    }

    void changeChipImage(ref Transform  coinTransform, ref Transform hitChip,ref int _betValue)
    {
        // Restores the old chip's normal sprite, remembers the new chip's normal sprite and shows
        // its glow version. A value with no glow sprite keeps its current sprite.
        SpriteRenderer currentSprite = hitChip.GetComponent<SpriteRenderer>();
        coinTransform.GetComponent<SpriteRenderer>().sprite = originalChipSprite;
        originalChipSprite = currentSprite.sprite;
        switch (_betValue)
        {
            case 10:
                currentSprite.sprite = chip10Glow;
                break;
            case 25:
                currentSprite.sprite = chip25Glow;
                break;
            case 50:
                currentSprite.sprite = chip50Glow;
                break;
            case 100:
                currentSprite.sprite = chip100Glow;
                break;
            case 500:
                currentSprite.sprite = chip500Glow;
                break;
            case 1000:
                currentSprite.sprite = chip1000Glow;
                break;
            case 5000:
                currentSprite.sprite = chip5000Glow;
                break;
            case 10000:
                currentSprite.sprite = chip10000Glow;
                break;
            default:
                    break;
        }
    }

    public void place3DChips(ref int betIndex, int betValueAmt,Vector3 startPos)
    {
        // Rebuilds a spot's chip stack from its total, largest chips first. A total of exactly
        // 10000 is one chip. Otherwise there is at most one 5000, then 1000, 500, 100, 50, 25 and
        // 10 chips. Example: 1685 gives 1000, 500, 100, 50, 25 and 10.
        string objName = "3DChipObj_" + betIndex.ToString();
        List<GameObject> objList = new List<GameObject>();
        destroy3DChipObj(betIndex);

        if (betValueAmt == Max_bet_AB)
        {
            objList.Add(Instantiate(chipObj3D, startPos, Quaternion.identity));
            objList[(objList.Count - 1)].name = objName;
            objList[(objList.Count - 1)].GetComponent<SpriteRenderer>().sprite = chip3D10000;
        }
        else
        {
            if (betValueAmt >= 5000)
            {               
                objList.Add(Instantiate(chipObj3D, startPos, Quaternion.identity));
                objList[(objList.Count - 1)].name = objName;
                objList[(objList.Count - 1)].GetComponent<SpriteRenderer>().sprite = chip3D5000;
                betValueAmt = betValueAmt - 5000;
            }
            if (betValueAmt >= 1000)
            {
                int bet1K = betValueAmt / 1000;
                for (int count = 0; count < bet1K; count++)
                {
                    update3DChips(ref objList, ref betValueAmt, 1000, ref chip3D1000, startPos, ref objName);
                }
            }

            if (betValueAmt >= 500)
            {
                int bet500 = betValueAmt / 500;
                for (int count = 0; count < bet500; count++)
                {
                    update3DChips(ref objList, ref betValueAmt, 500, ref chip3D500, startPos, ref objName);
                }
            }

            if (betValueAmt >= 100)
            {
                int bet100 = betValueAmt / 100;
                for (int count = 0; count < bet100; count++)
                {
                    update3DChips(ref objList, ref betValueAmt, 100, ref chip3D100, startPos, ref objName);
                }
            }

            if (betValueAmt >= 50)
            {
                int bet50 = betValueAmt / 50;
                for (int count = 0; count < bet50; count++)
                {
                    update3DChips(ref objList, ref betValueAmt, 50, ref chip3D50, startPos, ref objName);
                }
            }

            if (betValueAmt >= 25)
            {
                // The 25 chip is used only when what remains after it is a multiple of 10. For
                // example, 35 gives one 25 and one 10, while 30 skips the 25 and gives three 10s.
                if (((betValueAmt - 25) % 10) == 0)
                {
                    int bet25 = betValueAmt / 25;
                    for (int count = 0; count < bet25; count++)
                    {
                        update3DChips(ref objList, ref betValueAmt, 25, ref chip3D25, startPos, ref objName);
                    }
                }
            }

            if (betValueAmt >= 10)
            {
                int bet10 = betValueAmt / 10;
                for (int count = 0; count < bet10; count++)
                {
                    update3DChips(ref objList, ref betValueAmt, 10, ref chip3D10, startPos, ref objName);
                }
            }
        }
        for (int i = 0; i < objList.Count; i++)
        {
            chipsObj3dList.Add(objList[i]);
        }
    }

    void destroy3DChipObj(int _betIndex)
    {
        // Destroys every chip named for the spot. It also drops list entries already destroyed
        // elsewhere, stepping the index back after each removal.
        string objName = "3DChipObj_" + _betIndex.ToString();
        for (int i = 0; i < chipsObj3dList.Count; i++)
        {
            if(chipsObj3dList[i] == null)
            {
                chipsObj3dList.RemoveAt(i);
                i--;
                continue;
            }
            if (chipsObj3dList[i].name == objName)
            {             
                Destroy(chipsObj3dList[i]);
                chipsObj3dList.RemoveAt(i);
                i--;
            }
        }
    }

    void update3DChips(ref List<GameObject> objList , ref int betAmt, int redValue, ref Sprite imageSp , Vector3 pos,ref string objName)
    {        
        // Adds one chip and subtracts its value from the amount. With an empty list the chip sits
        // at the spot with z reduced by 0.5. Each later chip goes 0.25 above the previous one with
        // z 0.05 lower and a random x shift of up to 0.15.
        Vector3 tempPos = Vector3.zero;
     
        pos.z -= 0.5f ;        
        objList.Add(Instantiate(chipObj3D, pos, Quaternion.identity));
        objList[(objList.Count - 1)].name = objName;
        objList[(objList.Count - 1)].GetComponent<SpriteRenderer>().sprite = imageSp;
        if (objList.Count > 1)
        {
            tempPos = objList[(objList.Count - 2)].transform.position;
            tempPos.x = UnityEngine.Random.Range(tempPos.x - 0.15f,tempPos.x + 0.15f);
            objList[(objList.Count - 1)].transform.position = new Vector3(tempPos.x,tempPos.y + 0.25f,tempPos.z-0.05f);
        }
        betAmt = betAmt - redValue;
    }

    private void SendBetData()
    {
        // Sends nothing while Take is set. Otherwise it sends two maps. bet_details holds every
        // spot under its name, with spot 22 sent as "Only7". card_details leaves out spot 22 and
        // adds its amount to spot 8. Example: 50 on spot 8 and 20 on spot 22 send 70 for spot 8 in
        // card_details. It also resets the no-bet counter and saves the sent data in PlayerPrefs.
        if (Take)
            return;
        mNoBetCounter = 0;
        JSONObject obj = new JSONObject();
        JSONObject inner_data = new JSONObject();
        JSONObject card_details = new JSONObject();
        JSONObject bet_details = new JSONObject();
        for (int i = 0; i < betValue.Length; i++)
        {
            if (i != 22)
            {

                if (i == 8)
                {
                    card_details.AddField(betName[i], (betValue[i] + betValue[22]));
                }
                else
                    card_details.AddField(betName[i], betValue[i]);
            }
            if (i == 22)
            {
                bet_details.AddField("Only7", betValue[i]);
            }
            else
                bet_details.AddField(betName[i], betValue[i]);
        }
        Debug.Log("JSON 3 =>> " + card_details.ToString());
        if (card_details.ToString() != "null")
        {
            obj.AddField("en", "ANDAR_BAHAR_PLACE_BET");
            obj.AddField("_id", GS.Inst._userData.Id);
            inner_data.AddField("card_details", card_details);
            inner_data.AddField("bet_details", bet_details);
            obj.AddField("data", inner_data);
            SocketHandler.Inst.SendData(obj);
            PlayerPrefs.SetString("lastBetUB_data", card_details.ToString());
            PlayerPrefs.SetString("lastWiningUB_Number", Win_Number);
        }
       

    }

    internal void BetPlaceSucces()
    {
        // Server confirmation of a placed bet, shown as a message.
        setGameMsgTxt("strMsg024");
    }

    IEnumerator SendTakeData()
    {
        // The claim is sent only when a win is pending.
        if (totalWinPts > 0)
        {
            SocketHandler.Inst.SendData(SocketEventManager.Inst.ANDAR_BAHAR_CLAIM());
            yield return new WaitForEndOfFrame();
        }
    }
    /// <summary>
    /// Set from the join reply's take field and cleared by TakeSuccess. While true, SendBetData
    /// sends nothing.
    /// </summary>
    public bool Take = false;
    internal void TakeSuccess()
    {      
        // Handles the server's confirmation of a claim. It clears the chips, keeps the stakes for
        // a rebet and reopens betting if time allows. The balance is lowered by the win, so
        // Timer_Take's step-by-step additions end at the balance held before this call.
        isWinPoints = false;
        Take = false;
        for (int i = 0; i < betValue.Length; i++)
        {
            if (betValue[i] > 0)
            {
                destroy3DChipObj(i);
                betTextmeshArray[i].text = "";
            }
        }
        setGameMsgTxt("strMsg030");
        totalbet = 0f;
        txtTotalBet.text = "0";
        isResetGame = true;
        Debug.Log("GAME_STATES.E_Bet => " + gameStates);
        if (time > minBetTime)
        {
            changeGameState(GAME_STATES.E_Bet);
        }
        else
        {
            changeGameState(GAME_STATES.E_CounterState);
        }
        Debug.Log("checkIsWin => " + totalWinPts);
        Debug.Log("checkIsWin => " + GS.Inst._userData.TotalChips);
        clearBetValueArray();
        enablePrevBet();
        GS.Inst._userData.TotalChips = GS.Inst._userData.TotalChips - totalWinPts;
        StartCoroutine( Timer_Take());
    }
    public string gameID = "";
    public string Win_Number = "";
    /// <summary>
    /// Rounds that reached zero with no stake since the last bet was sent. On the third, the game
    /// closes.
    /// </summary>
    int mNoBetCounter = 0;

    IEnumerator getNewDrawIdCards(bool _startGame = false)
    {
        // Counts a round that ended with no stake, closing the game once three are counted. When
        // called from the counter phase, it also calls startGame.
        if (totalbet == 0)
        {
            mNoBetCounter++;
            if(mNoBetCounter >= 3)
            {              
                doGameCloseWork(true);
            }
        }

        if (_startGame)
        {
            startGame();
        }
        yield return null;
    }
   
    public void GetLastStatusData( string currentStatus)
    {
        // Restarts the countdown from the current time and sets the phase through setTimer.
        StartTimerTexCount();
        setTimer();
    }

    void setTimer()
    {
        // Above five seconds betting opens, with the clock flash if ten or fewer remain. Five or
        // fewer, including zero, gives the counter phase. The slot or main card is then shown to
        // match.
        if (time > 0 && time <= minBetTime)
        {
            changeGameState(GAME_STATES.E_CounterState);
        }
        else if (time > minBetTime)
        {
            if(time <= 10)
                StartCoroutine(Timer_clockGlow());             
            changeGameState(GAME_STATES.E_Bet);
        }
        else
        {
            changeGameState(GAME_STATES.E_CounterState);
        }
        slotOnOff();
    }

    void DisplayABCardOnAfterSpread(bool isAndar, bool resetData)
    {
        Debug.Log("DisplayABCardOnAfterSpread => " + isAndar);
        // Andar uses spot 0 and the andar card list; bahar uses spot 1 and the bahar list.
        if (isAndar)
        {
            AndarBaharWinAfterCardSpread(ref andarCardTransformList, 0, resetData);
        }
        else
        {
            AndarBaharWinAfterCardSpread(ref baharCardTransformList, 1, resetData);
        }
    }
    void funCurrentGame()
    {
        // Restores 24 stakes from laststatus positions 7 to 30 into betValue, adds them to the
        // total and redraws the chips, in the counter phase.
        changeGameState(GAME_STATES.E_CounterState);
        int indexValue = 7;
        for (int i = 0; i < 24; i++)
        {
            int amount = Convert.ToInt32(laststatus[indexValue]);
            if (amount > 0)
            {
                betValue[i] = amount;
                totalbet += amount;
            }
            indexValue++;
        }
        setOnPreviousBet();
        txtTotalBet.text = (totalbet).ToString();
        setGameMsgTxt("strMsg024");
    }

    void funGameOver()
    {
        // Shows the message that includes min_bet, replaced by the closed-betting message when
        // five seconds or fewer remain.
        setGameMsgTxt("strMsg022");
        if (time <= minBetTime)
        {
            setGameMsgTxt("strMsg020");
        }
    }

    void funFirstGame()
    {
        setGameMsgTxt("strMsg022");
        if (time <= minBetTime)
        {
            setGameMsgTxt("strMsg020");
        }
    }
    void ShowWinnnerNumber(List<string> winNumber)
    {
        // Runs only when a stake exists. It highlights each staked spot whose name is in the
        // winning list. Card spots move the single betCardGlow onto themselves, so with several
        // winning cards the glow ends on the last one; other buttons light their own sprite.
        // Non-winning spots with no stake lose their chips and text, and non-card buttons lose
        // their highlight.
        Debug.Log("ShowWinnnerNumber ==> "+ winNumber[0]);
        if (totalbet > 0)
        {
        for (int index = 0; index < betValue.Length; index++)
            {
                if (index >= 2 && index <= 14 && betValue[index] > 0 && winNumber.Contains(betName[index]))
                {
                    placeBetCard(betCardsTransform[(index - 2)], true);
                    betCardGlow.SetActive(true);
                    isWinPoints = true;
                    StartCoroutine(Timer_GlowOnWin(betCardGlow.GetComponent<SpriteRenderer>()));
                }
                else if (index >= 15 && index <= 18 && betValue[index] > 0 && winNumber.Contains(betName[index]))
                {
                    otherBetButtonSR[(index - 15)].enabled = true;
                    isWinPoints = true;
                    StartCoroutine(Timer_GlowOnWin(otherBetButtonSR[(index - 15)]));
                }
                else if (index >= 19 && index <= 20 && betValue[index] > 0 && winNumber.Contains(betName[index]))
                {
                    otherBetButtonSR[(index - 15)].enabled = true;
                    isWinPoints = true;
                    StartCoroutine(Timer_GlowOnWin(otherBetButtonSR[(index - 15)]));
                }
                else if (index >= 21 && index <= 23 && betValue[index] > 0 && winNumber.Contains(betName[index]))
                {
                    otherBetButtonSR[(index - 15)].enabled = true;
                    isWinPoints = true;
                    StartCoroutine(Timer_GlowOnWin(otherBetButtonSR[(index - 15)]));
                }
                else
                {
                    if (betValue[index] == 0)
                    {
                        betTextmeshArray[index].text = "";
                        destroy3DChipObj(index);
                    }
                    if (index > 14)
                    {
                        otherBetButtonSR[(index - 15)].enabled = false;                        
                    }
                }
            }
        }
    }

    void AndarBaharWinAfterCardSpread(ref List<Transform> _cardsTransformList, int _index, bool isRestartGame)
    {
        // If the side holds a stake, the blinking side glow goes on the side's top card with z
        // raised by 0.0001. The win is then shown, and after a live deal checkIsWin runs.
        Debug.Log("AndarBaharWinAfterCardSpread => " + _index);
        if (betValue[_index] > 0)
        {
            isWinPoints = true;
            StartCoroutine(Timer_GlowOnWin(andarBaharCardGlow.GetComponent<SpriteRenderer>()));
            if (_cardsTransformList.Count > 0)
            {
                andarBaharCardGlow.SetActive(true);
                andarBaharCardGlow.transform.position = _cardsTransformList[_cardsTransformList.Count - 1].position;
                andarBaharCardGlow.transform.position = new Vector3(andarBaharCardGlow.transform.position.x, andarBaharCardGlow.transform.position.y, andarBaharCardGlow.transform.position.z + 0.0001f);
            }
        }
        txtWin.text = Convert.ToString(totalWinPts);
        if (isRestartGame)
        {
            checkIsWin();
        }
    }

    void slotOnOff()
    {        
        // Five seconds or fewer shows the spinning slot and restarts its sound. Otherwise it shows
        // the main card and stops the sound.
        if (time <= minBetTime)
        {
            slotGameObj.SetActive(true);
            mainCardSR.gameObject.SetActive(false);
            slotAudioSource.Stop();
            slotAudioSource.Play();
        }
        else
        {
            slotAudioSource.Stop();
            slotGameObj.SetActive(false);
            mainCardSR.gameObject.SetActive(true);
        }
    }

    void changeGameState(GAME_STATES _gameState)
    {
        // Does nothing when the state is unchanged. Bet hides the dealer and pulses the chip.
        // Take, collecting and counter hide both cancel buttons, show the dealer and stop the chip
        // pulse. E_GameRunning leaves gameStates as it was.
        if (gameStates != _gameState)
        {
            switch (_gameState)
            {
                case GAME_STATES.E_Bet:
                    {
                        gameStates = _gameState;
                        characterWithCards.SetActive(false);
                        currentCoinTransform.GetComponent<Animation>().Play();
                        break;
                    }
                case GAME_STATES.E_GameRunning:
                    {
                        break;
                    }
                case GAME_STATES.E_Take:
                case GAME_STATES.E_CollectingChips:
                case GAME_STATES.E_CounterState:
                    gameStates = _gameState;
                    cancelBetRender.transform.parent.gameObject.SetActive(false);
                    cancelSpecificBetRender.transform.parent.gameObject.SetActive(false);
                    characterWithCards.SetActive(true);
                    currentCoinTransform.GetComponent<Animation>().Stop();
                    currentCoinTransform.localScale = originalCoinSize;
                          break;

            }
        }

    }

    void cancelBetOnOff()
    {
        // Shows both cancel buttons while a stake exists and hides them at zero. The activeSelf
        // checks skip the call when nothing would change.
        if (totalbet > 0 && !cancelBetRender.transform.parent.gameObject.activeSelf)
        {
            cancelBetRender.transform.parent.gameObject.SetActive(true);
            cancelSpecificBetRender.transform.parent.gameObject.SetActive(true);
        }
        else if(totalbet == 0 && cancelBetRender.transform.parent.gameObject.activeSelf)
        {
            cancelBetRender.transform.parent.gameObject.SetActive(false);
            cancelSpecificBetRender.transform.parent.gameObject.SetActive(false);
        }
        
    }

    void changeLanguage()
    {  
        // Applies the current language's fonts and button texts, then redraws the last message.
        changeFont();
        getLangValue("strBetOk",betOkBtnTxt);
        getLangValue("strTake", takeBtnTxn);
        getLangValue("strCancelBet", cancelBetTxt);
        getLangValue("strCancelSpecificBet", cancelSpecificBetTxt);
        getLangValue("strAndar", andarTxt);
        getLangValue("strBahar", baharTxt);
        getLangValue("strTotalBet", totalBetTxt);
        setGameMsgTxt(lastMsg);
    }

    void getLangValue(string strName, TextMesh textMesh)
    {
        // Keeps the existing text when the language has no value for the key.
        string strValue = LanguageManager.getLanguageValues(strName);
        if (strValue != "" && strValue != string.Empty)
        {
            textMesh.text = strValue;
        }
    }

    void changeFont()
    {
        // Hindi and Marathi share one font and Gujarati uses another, each with its own sizes.
        // Other languages keep the scene fonts.
        if (GlobalData.strCurrLanguage == "Hindi" || GlobalData.strCurrLanguage == "Marathi")
        {
            fontChangeWithMaterial(ref betOkBtnTxt, ref fontMarathi, 20,false);
            fontChangeWithMaterial(ref takeBtnTxn, ref fontMarathi, 20,false);
            fontChangeWithMaterial(ref cancelBetTxt, ref fontMarathi, 15,false);
            fontChangeWithMaterial(ref cancelSpecificBetTxt, ref fontMarathi, 10, false);
            fontChangeWithMaterial(ref andarTxt, ref fontMarathi, 15, false);
            fontChangeWithMaterial(ref baharTxt, ref fontMarathi, 15, false);
            fontChangeWithMaterial(ref totalBetTxt, ref fontMarathi, 15, false);
            fontChangeWithMaterial(ref txtMessage, ref fontMarathi, 10, false);
        }
        else if (GlobalData.strCurrLanguage == "Gujarati")
        {
            fontChangeWithMaterial(ref betOkBtnTxt, ref fontGujarati, 15, false);
            fontChangeWithMaterial(ref takeBtnTxn, ref fontGujarati, 15, false);
            fontChangeWithMaterial(ref cancelBetTxt, ref fontGujarati, 10, false);
            fontChangeWithMaterial(ref cancelSpecificBetTxt, ref fontGujarati, 5, false);
            fontChangeWithMaterial(ref andarTxt, ref fontGujarati, 10, false);
            fontChangeWithMaterial(ref baharTxt, ref fontGujarati, 10, false);
            fontChangeWithMaterial(ref totalBetTxt, ref fontGujarati, 10, false);
            fontChangeWithMaterial(ref txtMessage, ref fontGujarati, 5, false);
        }
    }
    void setGameMsgTxt(string txt)
    {
        // Shows a message by key. Two keys get min_bet appended, in Gujarati digits when that
        // language is active. The key is stored in lastMsg.
        Debug.Log(txt + " <= GlobalData => " + GlobalData.strCurrLanguage + " <==?> " + LanguageManager.getLanguageValues(txt));
        if (txt == "strMsg022" || txt == "strMsg034")
        {
            if (GlobalData.strCurrLanguage == "Gujarati")
            {
                txtMessage.text = LanguageManager.getLanguageValues(txt) + LanguageManager.getNumbersInGujaratiFont(min_bet);
            }
            else
            {
                txtMessage.text = LanguageManager.getLanguageValues(txt) + min_bet;
            }
        }
        else
        {
            txtMessage.text = LanguageManager.getLanguageValues(txt);
        }
        lastMsg = txt;
    }

    void setBetOKBtnTxt(bool isBetOkButtonTxt = true)
    {        
        // true restores the Bet OK text, sized like the Take text. false shows the rebet text, at
        // size 35 in the three listed languages.
        if (isBetOkButtonTxt)
        {
            getLangValue("strBetOk", betOkBtnTxt);
            betOkBtnTxt.fontSize = takeBtnTxn.fontSize;
        }
        else
        {
            getLangValue("strPrevBet", betOkBtnTxt);
            if (GlobalData.strCurrLanguage == "Hindi" || GlobalData.strCurrLanguage == "Marathi" || GlobalData.strCurrLanguage == "Gujarati")
            {
                betOkBtnTxt.fontSize = 35;
            }
        }
    }
    public void doGameCloseWork(bool isExpired = false)
    {        
        // Sends the close-game event to the server. The Escape key, the exit button and three
        // stakeless rounds all lead here.
        SocketHandler.Inst.SendData(SocketEventManager.Inst.ANDAR_BAHAR_CLOSE_GAME());
    }

    void OnApplicationQuit()
    {
        // Calls Application.CancelQuit whenever the application is about to quit.
        Application.CancelQuit();
    }

    #region Join Table Socket Response
    internal void JOIN_AB_GAME(JSONObject data)
    {
        // Applies the join reply: balance, round stake, pending win, take flag and main card. A
        // timer of "0" becomes a full 45 second round. The phase is set from the time, then any
        // earlier stake is restored, and with Take set the last result is restored too.
        string currentStatus = data.GetField("game_state").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        gameID = data.GetField("game_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        Take = bool.Parse(data.GetField("take").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        Win_Number = data.GetField("win_card").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        GS.Inst._userData.TotalChips = double.Parse(data.GetField("total_wallet").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        totalbet = double.Parse(data.GetField("user_total_bet_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        totalWinPts = double.Parse(data.GetField("win").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        txtCredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips); 
        min_bet = 10;
        if (data.GetField("timer").ToString().Trim(Casino_Config.Inst.trim_char_arry) == "0")
        {
            time = 45;
        }
        else
        {
            if (data.GetField("timer").ToString().Trim(Casino_Config.Inst.trim_char_arry) == "0")
                time = 45;
            else
                time = Convert.ToInt32(data.GetField("timer").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        }
        updateTimeTexture();
        GetLastStatusData(currentStatus);        
        txtTime.text = "0:" + time.ToString("00");

        //If Player Has Last Bet
        if (totalbet > 0)
        {
            SetLastBet(data);
        }

        if (Take)
        {
            ShowLast5Cards(data);
            SetLastTakeBet(data);
        }
        else
        {
            ShowLast5Cards(data);
            setGameMsgTxt("strMsg022");
           
            if (time <= minBetTime)
            {
                setGameMsgTxt("strMsg020");
            }
        }

    }

    void SetLastBet(JSONObject data)
    {
        if (data.ToString() != "null")
        {
            // Maps the lastbet entries by position: the first 13 go to card spots 2 to 14, the
            // 14th to spot 0, the 15th to spot 1, and later ones to their own position. The stakes
            // are also copied into prevBetValue for rebetting.
            Dictionary<string, int> Last_bet = JsonConvert.DeserializeObject<Dictionary<string, int>>(data.GetField("lastbet").GetField("bet_details").ToString());
            int j = 0;
            totalbet = 0;
            foreach (KeyValuePair<string, int> spot in Last_bet)
            {
                Debug.Log(spot.Value.ToString());
                if (j < 13)
                {
                    betValue[j+2] = spot.Value;
                }
                else if (j == 13)
                {
                    betValue[0] = spot.Value;
                }
                else if (j == 14)
                {
                    betValue[1] = spot.Value;
                }
                else
                {
                    betValue[j] = spot.Value;
                }
                totalbet += spot.Value;
                j++;
            }
            setOnPreviousBet();
            betValue.CopyTo(prevBetValue, 0);
            txtTotalBet.text = (totalbet).ToString();          
            setGameMsgTxt("strMsg024");
        }
    }

    void SetLastTakeBet(JSONObject data)
    {
        if (data.ToString() != "null")
        {
            // Rebuilds the finished round on rejoin. It restores the stake, shows the main card
            // and the last card of each side, and highlights winners from
            // lastbet.track_info.win_card. If a win is pending, it enters the take phase.
            SetLastBet(data);
            Win_Number = data.GetField("lasttakeresult").GetField("cards").ToString().Trim(Casino_Config.Inst.trim_char_arry);
                initializeMainCard(Win_Number);
                mainCardSR.sprite =  displayCard(Win_Number, ref cardsSlot);
                mainCardSR.gameObject.SetActive(true);
            string Last_Andar = data.GetField("lasttakeresult").GetField("last_andar").ToString().Trim(Casino_Config.Inst.trim_char_arry);
            string Last_Bahar = data.GetField("lasttakeresult").GetField("last_bahar").ToString().Trim(Casino_Config.Inst.trim_char_arry);

            // Only "Bahar" puts the side glow on bahar; any other value marks andar.
            if (data.GetField("lasttakeresult").GetField("last_card_throw").ToString().Trim(Casino_Config.Inst.trim_char_arry) == "Bahar")
            {
                displayABCardOnLastStatus(Last_Andar, Last_Bahar, false);
            }
            else
            {
                displayABCardOnLastStatus(Last_Andar, Last_Bahar, true);
            }
            string Last_Jsonstring = data.GetField("lastbet").ToString();
            Debug.Log(Last_Jsonstring);
            List<string> winNumbers = JsonConvert.DeserializeObject<JObject>(JsonConvert.DeserializeObject<JObject>(Last_Jsonstring)["track_info"].ToString())["win_card"].ToObject<List<string>>();
            ShowWinnnerNumber(winNumbers);
                 txtTotalBet.text = (totalbet).ToString();           
                slotGameObj.SetActive(false);
                mainCardSR.gameObject.SetActive(true);
                slotAudioSource.Stop();


            if (totalWinPts > 0)
            {
                Debug.Log(totalWinPts);
                audioSource.PlayOneShot(winClip);
                changeGameState(GAME_STATES.E_Take);
                gameStates = GAME_STATES.E_Take;
                Timer_Takeglow();
                setGameMsgTxt("strMsg013");
            }
        }
    }

    void displayABCardOnLastStatus(string strAndar, string strBahar,bool isAndarWin)
    {
        // Shows only the final card of each side, then marks the given side without running
        // checkIsWin.
        andarCardsList.Clear();
        baharCardsList.Clear();
        andarCardsList.Add(strAndar);
        showCardLS(ref andarCardPos, ref andarCardTransformList, ref strAndar);
        baharCardsList.Add(strBahar);
        showCardLS(ref baharCardPos, ref baharCardTransformList, ref strBahar);
        if (isAndarWin)
            DisplayABCardOnAfterSpread(true, false);
        else
            DisplayABCardOnAfterSpread(false, false);
    }

    void ShowLast5Cards(JSONObject data)
    {
        // Reads last_win_cards from the end back to the start, keeping the text before the first
        // '|'. The first entry is added last, so it ends up newest in the history and also becomes
        // the current main card. The raw data is saved in PlayerPrefs.
        lastFiveCards.Clear();
        PlayerPrefs.SetString("LastHistUB_Data", data.ToString());
         for (int i = data.GetField("last_win_cards").Count; i>0;i--)
        {
            string card = data.GetField("last_win_cards")[i- 1].ToString().Trim(Casino_Config.Inst.trim_char_arry).Split('|')[0];            
                    lastFiveCards.Add(card);
                if (i == 1)
                    initializeMainCard(card);            
        }
        displayLastDetails();
        mainCardSR.sprite =  displayCard(strMainCard, ref cardsSlot);
    }

    #endregion
}
