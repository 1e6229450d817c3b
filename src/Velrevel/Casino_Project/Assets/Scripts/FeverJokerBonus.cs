/*
 * Runs one seat of a five-card draw poker game with a joker bonus, a fever-suit bonus that lasts
 * seven rounds, and a big/small double-up. Touch, mouse and keyboard input all feed the same
 * Update* handlers, and each handler guards itself with state flags. Bets are counted up locally,
 * and the deal and draw are sent over SocketHandler. The replies (SetFirstPlaceBetResponce,
 * SetPlaceBetResponce, BigAndSmallBetResponce, TakeSuccessfully) reveal cards on staggered Invoke
 * timers and score the hand from the shared sort grid. A round runs bet, first deal, hold toggles,
 * draw, then either a close after a loss or take/double-up after a win, and DisplayCloseCard
 * resets everything for the next bet. JOIN_FJB_GAME rebuilds any of these states from the join
 * data, and many InvokeRepeating timers blink buttons and payouts, so each state change cancels
 * the timers it no longer wants.
 */
using System;
using System.Collections;
using System.Globalization;
using Newtonsoft.Json;
using UnityEngine;

public partial class FeverJokerBonus : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake to the component that woke last, so other code reaches this scene's game
    /// through FeverJokerBonus.Instance.
    /// </summary>
    public static FeverJokerBonus Instance;
    /// <summary>
    /// Suit indexes 0..3 are the first index of sort and the digit that SortCard parses from each
    /// card code. NOSUIT (4) is outside that range, so BlinkPayment writes it into unused slots of
    /// cards and they never match a dealt card.
    /// </summary>
    private enum CardSuit
    {
        HEART,
        DIAMOND,
        SPADE,
        CLUB,
        NOSUIT
    }

    /// <summary>
    /// Values count on from JACK = 11, giving QUEEN 12, KING 13, ACE 14 and NORANK 15. These are
    /// face values as stored in cardData.rank (sort index plus 2, so 2..14). NORANK is one past the
    /// ace, so a blanked slot never equals a real card.
    /// </summary>
    private enum CardRank
    {
        JACK = 11,
        QUEEN,
        KING,
        ACE,
        NORANK
    }

    /// <summary>
    /// Hand categories that BlinkPayment returns, best first. Values 1 to 10 are paying hands:
    /// JOIN_FJB_GAME gets them as winIndex plus 1, and pno_firstdeal, IsJoker and the payout code
    /// compare against them. Values 11 to 18 pay nothing; they only fill cards, so AutoHeld knows
    /// which cards to keep after the first deal.
    /// </summary>
    private enum PaymentNo
    {
        GAMEKING = 1,
        ROYALFLUSH,
        STRAIGHTFLUSH,
        FOUROFKIND,
        FULLHOUSE,
        FLUSH,
        STRAIGHT,
        THREEOFKIND,
        TWOPAIR,
        HIGHPAIR,
        FOURTOROYAL,
        FOURTOFLUSH,
        FOURTOSTRAIGHT,
        THREETOFLUSH,
        THREETOSTRAIGH,
        LOWPAIR,
        HIGHCARDS,
        STONES
    }

    /// <summary>
    /// One card of a recognised combination. suit is 0..3 and rank is the face value 2..14, not the
    /// 0..12 index used by sort, HandRank and rankarray. AutoHeld adds 2 to the index before it
    /// compares the two.
    /// </summary>
    private struct cardData
    {
        public int suit;
        public int rank;
    }

    private delegate void serviceDelegate(string parameter, ref string result);

    /// <summary>
    /// Last raycast result. InputWorkHandle switches on hit.transform.name, so it acts on whatever
    /// object inputManager's most recent Raycast wrote here.
    /// </summary>
    private RaycastHit hit;
    /// <summary>
    /// Name of the collider under the finger when a touch began. The Stationary and Moved phases
    /// compare against it to tell whether the finger is still on the same button.
    /// </summary>
    private string stringOnTouchBegan = string.Empty;
    public Sprite[] spCardNumber;
    public Sprite spClosedCard;
    /// <summary>
    /// Card renderers by position 0..4. Start allocates the array and InitializeCards fills it from
    /// card1..card5, so WhichCardToDisplay and the reveal code can address a card by index.
    /// </summary>
    private SpriteRenderer[] imgcard;
    /// <summary>
    /// Per-card fever point badges. Initialize_nobox_notext overwrites the first five slots with
    /// img_nocard1..5, so the inspector array must have at least five entries, and txt_nobox must
    /// match it by index.
    /// </summary>
    public SpriteRenderer[] img_nobox;
    public SpriteRenderer card1;
    public SpriteRenderer card2;
    public SpriteRenderer card3;
    public SpriteRenderer card4;
    public SpriteRenderer card5;
    /// <summary>
    /// Fever counter lamps, seven per suit. The fever display switches use the C lamps for suit 3,
    /// D for suit 1, H for suit 0 and S for suit 2. Lamp n is lit while n or more fever rounds
    /// remain for that suit.
    /// </summary>
    public SpriteRenderer img_flashC1;
    public SpriteRenderer img_flashC2;
    public SpriteRenderer img_flashC3;
    public SpriteRenderer img_flashC4;
    public SpriteRenderer img_flashC5;
    public SpriteRenderer img_flashC6;
    public SpriteRenderer img_flashC7;
    public SpriteRenderer img_flashD1;
    public SpriteRenderer img_flashD2;
    public SpriteRenderer img_flashD3;
    public SpriteRenderer img_flashD4;
    public SpriteRenderer img_flashD5;
    public SpriteRenderer img_flashD6;
    public SpriteRenderer img_flashD7;
    public SpriteRenderer img_flashH1;
    public SpriteRenderer img_flashH2;
    public SpriteRenderer img_flashH3;
    public SpriteRenderer img_flashH4;
    public SpriteRenderer img_flashH5;
    public SpriteRenderer img_flashH6;
    public SpriteRenderer img_flashH7;
    public SpriteRenderer img_flashS1;
    public SpriteRenderer img_flashS2;
    public SpriteRenderer img_flashS3;
    public SpriteRenderer img_flashS4;
    public SpriteRenderer img_flashS5;
    public SpriteRenderer img_flashS6;
    public SpriteRenderer img_flashS7;
    public SpriteRenderer btn_take;
    public SpriteRenderer btn_big;
    public SpriteRenderer btn_small;
    public SpriteRenderer btn_dup;
    public SpriteRenderer btn_cancel;
    public SpriteRenderer btn_deal;
    public SpriteRenderer btn_bet;
    public SpriteRenderer btn_exit;
    /// <summary>
    /// Held markers drawn over kept cards. They are active exactly where replace[i] is false
    /// whenever the hold toggles, LastStatusSortCard or Timer_Card5_Tick set them, and
    /// DisplayCloseCardForDraw and DoubleUpScreenOn hide them.
    /// </summary>
    public SpriteRenderer img_held1;
    public SpriteRenderer img_held2;
    public SpriteRenderer img_held3;
    public SpriteRenderer img_held4;
    public SpriteRenderer img_held5;
    /// <summary>
    /// Two sprites that Timer_HeldGlow_Tick swaps on the hold buttons imgheld1..imgheld5 every 0.2
    /// s to make them blink. UpdateDealButton puts imgheld back when the blinking stops.
    /// </summary>
    public Sprite imgheldglow;
    public Sprite imgheld;
    public SpriteRenderer imgheld1;
    public SpriteRenderer imgheld2;
    public SpriteRenderer imgheld3;
    public SpriteRenderer imgheld4;
    public SpriteRenderer imgheld5;
    public SpriteRenderer img_joker1;
    public SpriteRenderer img_joker2;
    public SpriteRenderer img_joker3;
    public SpriteRenderer img_joker4;
    public SpriteRenderer img_joker5;
    public SpriteRenderer img_nocard1;
    public SpriteRenderer img_nocard2;
    public SpriteRenderer img_nocard3;
    public SpriteRenderer img_nocard4;
    public SpriteRenderer img_nocard5;
    public SpriteRenderer logo;
    public TextMesh txt_bet;
    public TextMesh txt_score;
    public TextMesh txt_message;
    public TextMesh[] txt_nobox;
    public TextMesh txt_gk;
    public TextMesh txt_rf;
    public TextMesh txt_sf;
    public TextMesh txt_4ok;
    public TextMesh txt_fh;
    public TextMesh txt_fl;
    public TextMesh txt_st;
    public TextMesh txt_3ok;
    public TextMesh txt_2p;
    public TextMesh txt_jb;
    public TextMesh dup_msg1;
    public TextMesh dup_msg2;
    public TextMesh dup_msg3;
    public AudioClip media_cancel;
    public AudioClip media_bet;
    public AudioClip media_loading;
    public AudioClip media_dup;
    public AudioClip media_dup_lose;
    public AudioClip media_big_small;
    public AudioClip media_take;
    public AudioClip media_exit;
    public AudioClip media_card;
    public AudioSource audioSource;
    /// <summary>
    /// Loop condition for GlowWinPayment. While it stays true, the coroutine keeps toggling the
    /// text it was given.
    /// </summary>
    private bool m_bGlowPayment;
    public GameObject dupScreen;
    /// <summary>
    /// Five card codes for the current hand. Each code is one suit digit followed by a hexadecimal
    /// face value, as parsed by SortCard, so "2C" means suit 2 and face value 12.
    /// </summary>
    private string[] dll_fdcard = new string[11];
    private string[] dll_sdcard = new string[12];
    private string[] Card = new string[5];
    /// <summary>
    /// One flag per position: true means the card is dealt again on the draw. It starts all true.
    /// AutoHeld, the HoldCard toggles and a JOIN restore change it, CreateBetData sends it with the
    /// draw, and DisplayCloseCard sets it back to all true.
    /// </summary>
    private bool[] replace = new bool[5]
    {
        true,
        true,
        true,
        true,
        true
    };

    /// <summary>
    /// HandSuit and HandRank hold each position's suit and rank index (0..12) from the last
    /// SortCard or LastStatusSortCard. AutoHeld compares them with cards to decide what to keep.
    /// </summary>
    private int[] HandSuit = new int[5];
    private int[] HandRank = new int[5];
    /// <summary>
    /// Card grid [suit, rank index]. An entry is true where the hand holds that card. Every payment
    /// check reads only this grid, so SortCard must rebuild it from Card before any check runs.
    /// </summary>
    private bool[,] sort = new bool[SUITS, RANKS];
    /// <summary>
    /// Set on the first Stationary frame of a touch so that a finger resting on a button fires
    /// InputWorkHandle once instead of every frame. It is cleared when the touch ends.
    /// </summary>
    private bool g_bBetStart;
    private const int SUITS = 4;
    private const int RANKS = 13;
    private const int HAND = 5;
    /// <summary>
    /// Number of rounds a new fever row starts with. FlushFever writes it into column 1 of
    /// flushArr, and HandleAllFlushFever counts it down once per finished round.
    /// </summary>
    private const int FEVER = 7;
    /// <summary>
    /// Fever rows with three columns: 0 is the suit, 1 is the rounds left, and 2 is betamt when the
    /// row was created, which caps bets during that fever. flushCnt is the newest row, ROW is the
    /// row in play, and the array has room for 20 rows.
    /// </summary>
    private int[,] flushArr = new int[20, 3];
    private int ROW;
    /// <summary>
    /// Category from the last CalculateWinningPayment, made after the draw. A value of 6 (FLUSH)
    /// makes SetPlaceBetResponce open a new fever row.
    /// </summary>
    private int payment = -1;
    /// <summary>
    /// Index of the newest fever row, or -1 when there is none. It is incremented before each
    /// write, so the first row is 0.
    /// </summary>
    private int flushCnt = -1;
    /// <summary>
    /// Suit of the last flush that FlushPayment found. SetPlaceBetResponce passes it to FlushFever
    /// as the new fever suit.
    /// </summary>
    private int CurrentSuit = -1;
    /// <summary>
    /// Counts fever rows whose rounds have run out. When it reaches flushCnt, HandleAllFlushFever
    /// ends the fever and resets the row bookkeeping to -1 and 0.
    /// </summary>
    private int completeFlush = -1;
    /// <summary>
    /// True while any fever row is active. It switches on the fever point badges, the bet cap in
    /// UpdateBetButton and the fever-suit hold in AutoHeld.
    /// </summary>
    private bool FeverFlush;
    /// <summary>
    /// Combination found by the last payment check. Suit is 0..3 and rank is the face value 2..14,
    /// and unused slots stay NOSUIT/NORANK. AutoHeld keeps every hand card that appears here.
    /// </summary>
    private cardData[] cards = new cardData[5];
    /// <summary>
    /// Pay multipliers per unit bet, from index 0 (jacks or better) up to index 9 (game king). The
    /// chart code multiplies each one by betamt.
    /// </summary>
    private int[] originalpmt_amt = new int[10];
    /// <summary>
    /// Suit and rank index per position, used for drawing and fever checks. Slot 0 is also reused
    /// for the double-up card by SeparateBigSmallData.
    /// </summary>
    private int[] suitarray = new int[5];
    private int[] rankarray = new int[5];
    /// <summary>
    /// Joker marker per position, as sent with each deal. If any entry is true, IsJoker,
    /// LastStatusIsJoker and CalculateWinningPtXml double the win of the pno_firstdeal category.
    /// </summary>
    private bool[] Joker = new bool[5];
    private string dup_card = string.Empty;
    private string ppstr = "<passphrase>";
    private string mem_id = string.Empty;
    private string mem_type = "N";
    private string dmemtype = "N";
    private string datapwd = "<password>";
    private string prad_str = string.Empty;
    private string pradtake_str = string.Empty;
    private string lastMsg = string.Empty;
    /// <summary>
    /// Amount placed by the first bet press of a round. Fjb_Loaded sets it to 5, and setGameMsgTxt
    /// appends it to two message keys.
    /// </summary>
    private int min_bet = 1;
    private const int pmemhglimit = 4;
    /// <summary>
    /// A bet press or bet tick needs the balance to be above this, so a balance of 1.0 allows a
    /// one-chip step and 0.5 does not.
    /// </summary>
    private const double Min_balance = 0.9999999;
    /// <summary>
    /// betamt must be at most this before an increment, so the highest reachable bet is 2000.
    /// Reaching 2000 deals automatically.
    /// </summary>
    private const int Max_bet = 1999;
    /// <summary>
    /// A win of at least this amount skips the take/double-up choice and is claimed at once through
    /// UpdateTakeButton.
    /// </summary>
    private const int AUTO_TAKE_LIMIT = 100000;
    private int betamt;
    /// <summary>
    /// Last bet placed. UpdateCreditPoints places it again when a deal is pressed with betamt at 0
    /// after a round close.
    /// </summary>
    private int betprev;
    private int spmem_amt;
    /// <summary>
    /// Category of the current hand. AutoHeld sets it after the first deal, CalculateWinningPayment
    /// overwrites it after the draw, and a join sets it from winIndex + 1. The joker doubling and
    /// winning_point_xml read it.
    /// </summary>
    private int pno_firstdeal = -1;
    private int dup_spamt;
    /// <summary>
    /// UpdateMemberType acts only once spzm_gamecnt, which each first-deal reply increments, has
    /// reached this value.
    /// </summary>
    private int db_delay;
    private long spzm_gamecnt;
    private int pmemhgcnt;
    /// <summary>
    /// Chart amounts for each category. UpdatePaymentChart sets them to multiplier times bet, joker
    /// and double-up wins double them, and Timer_Take_Tick drains the winning one into the balance.
    /// </summary>
    private int GameKingAmt;
    private int RoyalFlushAmt;
    private int StrFlushAmt;
    private int FourofakindAmt;
    private int FullHouseAmt;
    private int FlushAmt;
    private int StraightAmt;
    private int ThreeofkindAmt;
    private int TwopairAmt;
    private int JacksOrBetterAmt;
    /// <summary>
    /// 1 between the first deal and the draw, when the hold toggles are live. 0 once the draw was
    /// sent, which tells Timer_Card5_Tick to score the final hand.
    /// </summary>
    private int dealcount;
    /// <summary>
    /// mainX from the join or first-deal reply. When it is 1, the logo shows and every chart amount
    /// is doubled.
    /// </summary>
    private int DoubleBonus;
    /// <summary>
    /// Double-up result amount: 2 times the winning category's amount when the guess wins, and 0
    /// when it loses.
    /// </summary>
    private int dup_winningpoint_xml;
    private int flushsuit = -1;
    /// <summary>
    /// Rank index and suit of the double-up card. Big wins on indexes 6..11 (values 8..13). Small
    /// wins on 0..4 (values 2..6) and on 12 (the ace). Index 5 (value 7) loses both ways.
    /// </summary>
    private int BigSmallRank = -1;
    private int BigSmallSuit = -1;
    /// <summary>
    /// Accepts bet presses and bet ticks. It is cleared while a hand is dealt and set again by
    /// DisplayCloseCard.
    /// </summary>
    private bool betflag;
    [SerializeField]
    private bool dealing;
    private bool takeflag;
    private bool dupflag;
    private bool bigflag;
    private bool smallflag;
    private bool deal_button_enable;
    private bool erase_cardflag;
    /// <summary>
    /// True while the first-deal cards are being revealed. It blocks the hold toggles and cancel,
    /// and it pauses the category blink ticks.
    /// </summary>
    private bool DisplayingCardsFlag;
    private bool show_dupcard;
    private int[] FeverFlushPtCard = new int[5];
    /// <summary>
    /// Category flags that the resets in Fjb_Loaded, StopPaymentBlinking and DisplayCloseCard set
    /// back to true.
    /// </summary>
    private bool JacksOrBetterFlag = true;
    private bool TwoPairFlag = true;
    private bool ThreeOfAKindFlag = true;
    private bool StraightFlag = true;
    private bool FlushFlag = true;
    private bool FullHouseFlag = true;
    private bool FourOfAKindFlag = true;
    private bool StraightFlushFlag = true;
    private bool RoyalFlushFlag = true;
    private bool GameKingFlag = true;
    [SerializeField]
    private bool CalculateJacksOrBetterFlag;
    [SerializeField]
    private bool CalculateTwoPairFlag;
    [SerializeField]
    private bool CalculateThreeOfAKindFlag;
    [SerializeField]
    private bool CalculateStraightFlag;
    [SerializeField]
    private bool CalculateFlushFlag;
    [SerializeField]
    private bool CalculateFullHouseFlag;
    [SerializeField]
    private bool CalculateFourOfAKindFlag;
    [SerializeField]
    private bool CalculateStraightFlushFlag;
    [SerializeField]
    private bool CalculateRoyalFlushFlag;
    [SerializeField]
    private bool CalculateGameKingFlag;
    /// <summary>
    /// Fever points still to pay per card position. DisplayFevPointsCards loads betamt into each
    /// fever-suit card, and Timer_FevPoint_Tick counts them into the balance from left to right.
    /// </summary>
    private bool[] FeverFlushCardFlag = new bool[5];
    /// <summary>
    /// Fever points per position for accounting. CalculateWinningPtXml sets betamt on each
    /// fever-suit card, and UpdateFevPointMemStatus subtracts the total from masamt.
    /// </summary>
    private int[] ColorPtsCard = new int[5];
    private bool bet_buttonglow;
    private bool deal_buttonglow;
    private bool cancel_buttonglow;
    private bool held_buttonglow;
    private bool dup_buttonglow;
    private bool big_buttonglow;
    private bool small_buttonglow;
    private bool take_buttonglow;
    private bool ExitFlag;
    /// <summary>
    /// Set when a hand scores four of a kind or better. DisplayCloseCard then counts a round for a
    /// "P" member, and after two such rounds that member goes back to "N".
    /// </summary>
    private bool PmemPaycnt;
    /// <summary>
    /// The first bet press of a round places min_bet. Later presses add one chip each and start the
    /// hold-to-repeat timer.
    /// </summary>
    private bool firsttime_bet;
    private int stamp_id;
    private int session_id;
    /// <summary>
    /// Amount credited for the current hand. It is doubled for jokers and after a double-up win,
    /// zeroed after a loss, and subtracted from masamt on take.
    /// </summary>
    private int winning_point_xml;
    private int flushcntxml;
    private int suitfeverxml;
    private int masamt;
    public TextMesh[] heldTxt;
    public TextMesh[] txtPmtsTitle;
    public TextMesh txtBetBtn;
    public TextMesh txtDealBtn;
    public TextMesh txtCancelBtn;
    public TextMesh txtDupBtn;
    public TextMesh txtTakeBtn;
    public TextMesh txtBigBtn;
    public TextMesh txtSmallBtn;
    public TextMesh txtExitBtn;
    public Font fontMarathi;
    public Font fontGujarati;
    private bool isDoneMT;
    private bool isDone;
    [SerializeField]
    private string lastTicketId;
    [SerializeField]
    private string[] array;
    private string resultStringMT = string.Empty;
    /// <summary>
    /// Set to "1" by JOIN_FJB_GAME. The deal, take, big and small handlers do nothing until then.
    /// </summary>
    private string resultString = string.Empty;

    private void Awake()
    {
        Instance = this;
        // Fixes the main camera's aspect ratio so the table layout does not change with the window
        // shape.
        Camera.main.aspect = 1.42222225f;
    }

    private void Start()
    {
        // Fills button and title text before the game state loads. imgcard is allocated before
        // Fjb_Loaded because InitializeCards writes into it and a join restore may draw cards at
        // once.
        changeLanguage();
        imgcard = new SpriteRenderer[5];
        Fjb_Loaded();
        audioSource.PlayOneShot(media_loading);
    }

    private void Update()
    {
        // Polls pointer and keyboard input every frame. Both paths call the same handlers, so a
        // click and its matching key act alike.
        inputManager();
        KeyBoardInputWork();
    }

    /// <summary>
    /// Toggles the given text on and off every 0.3 s while m_bGlowPayment is true. After the flag
    /// is cleared, the loop ends at its next check and the final SetActive(true) keeps the text
    /// from being left hidden.
    /// </summary>
    private IEnumerator GlowWinPayment(TextMesh paymentObj)
    {
        while (m_bGlowPayment)
        {
            paymentObj.gameObject.SetActive(!paymentObj.gameObject.activeSelf);
            yield return new WaitForSeconds(0.3f);
        }
        if (!m_bGlowPayment)
        {
            paymentObj.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Touch takes priority over the mouse: with any finger down, only the first touch is handled
    /// and the method returns before the mouse checks. Releasing, or moving off the button, cancels
    /// the hold-to-repeat bet timers that UpdateBetButton starts.
    /// </summary>
    private void inputManager()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            // Returns when the ray misses anything, except on Ended, so lifting a finger anywhere
            // still cancels the bet timers.
            if (!Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out hit) && touch.phase != TouchPhase.Ended)
            {
                return;
            }
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    {
                        stringOnTouchBegan = hit.transform.name;
                        break;
                    }
                // The finger is up, so stop repeated betting and allow the next touch to fire once
                // again.
                case TouchPhase.Ended:
                    {
                        CancelInvoke("Timer_Bet_Tick");
                        CancelInvoke("Timer_BetFever_Tick");
                        g_bBetStart = false;
                        break;
                    }
                // Fires the button only if the finger is still on the object where it began, and
                // only once per touch. Any repeat timer UpdateBetButton starts keeps adding bets
                // until Ended or Moved stops it.
                case TouchPhase.Stationary:
                    {
                        if (!(stringOnTouchBegan == hit.transform.name) || g_bBetStart)
                        {
                            break;
                        }
                        g_bBetStart = true;
                        InputWorkHandle();
                        break;
                    }
                // Sliding off the starting object stops repeated betting. Staying on it changes
                // nothing.
                case TouchPhase.Moved:
                    {
                        if (stringOnTouchBegan != hit.transform.name)
                        {
                            CancelInvoke("Timer_Bet_Tick");
                            CancelInvoke("Timer_BetFever_Tick");
                        }
                        break;
                    }
            }
            return;
        }
        // Mouse down on a collider acts at once. Mouse up stops a repeat bet started by the press.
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
            CancelInvoke("Timer_BetFever_Tick");
        }
        // Any horizontal mouse movement also cancels the repeat bet timers, so holding the bet
        // button only keeps counting while the pointer is still.
        if (Input.GetAxis("Mouse X") < 0f)
        {
            CancelInvoke("Timer_Bet_Tick");
            CancelInvoke("Timer_BetFever_Tick");
        }
        if (Input.GetAxis("Mouse X") > 0f)
        {
            CancelInvoke("Timer_Bet_Tick");
            CancelInvoke("Timer_BetFever_Tick");
        }
    }

    /// <summary>
    /// Maps collider object names to handlers. "HeldN" and "Card-N" both toggle hold on position N,
    /// and names not listed are ignored.
    /// </summary>
    private void InputWorkHandle()
    {
        switch (hit.transform.name)
        {
            case "BetButton":
                UpdateBetButton();
                break;
            case "DealButton":
                UpdateDealButton();
                break;
            case "CancelButton":
                UpdateCancelButton();
                break;
            case "DupButton":
                UpdateDupButton();
                break;
            case "SmallButton":
                UpdateSmallButton();
                break;
            case "BigButton":
                UpdateBigButton();
                break;
            case "TakeButton":
                UpdateTakeButton();
                break;
            case "Held1":
            case "Card-1":
                HoldCard1();
                break;
            case "Held2":
            case "Card-2":
                HoldCard2();
                break;
            case "Held3":
            case "Card-3":
                HoldCard3();
                break;
            case "Held4":
            case "Card-4":
                HoldCard4();
                break;
            case "Held5":
            case "Card-5":
                HoldCard5();
                break;
            case "ExitButton":
                CloseGame();
                break;
        }
    }

    /// <summary>
    /// Reads the session and member, wires the card and badge arrays, resets every round flag and
    /// counter, and then restores the table from the join data. The order matters: the card arrays
    /// and multipliers must exist before JOIN_FJB_GAME draws cards and recomputes the chart.
    /// </summary>
    private void Fjb_Loaded()
    {
        // Convert.ToInt32 throws a FormatException if sessionId is not a whole number.
        session_id = Convert.ToInt32(GlobalData.sessionId);
        mem_id = GlobalData.memberId;
        InitializeCards();
        InitializePayments();
        Initialize_pmt_amt();
        Initialize_nobox_notext();
        betflag = false;
        takeflag = false;
        dealing = false;
        dupflag = false;
        bigflag = false;
        smallflag = false;
        deal_button_enable = false;
        erase_cardflag = false;
        DisplayingCardsFlag = false;
        show_dupcard = false;
        firsttime_bet = true;
        JacksOrBetterFlag = true;
        TwoPairFlag = true;
        ThreeOfAKindFlag = true;
        StraightFlag = true;
        FlushFlag = true;
        FullHouseFlag = true;
        FourOfAKindFlag = true;
        StraightFlushFlag = true;
        RoyalFlushFlag = true;
        GameKingFlag = true;
        CalculateJacksOrBetterFlag = false;
        CalculateTwoPairFlag = false;
        CalculateThreeOfAKindFlag = false;
        CalculateStraightFlag = false;
        CalculateFlushFlag = false;
        CalculateFullHouseFlag = false;
        CalculateFourOfAKindFlag = false;
        CalculateStraightFlushFlag = false;
        CalculateRoyalFlushFlag = false;
        CalculateGameKingFlag = false;
        bet_buttonglow = false;
        deal_buttonglow = false;
        cancel_buttonglow = false;
        held_buttonglow = false;
        dup_buttonglow = false;
        big_buttonglow = false;
        small_buttonglow = false;
        take_buttonglow = false;
        ExitFlag = false;
        PmemPaycnt = false;
        dealcount = 0;
        DoubleBonus = 0;
        pno_firstdeal = -1;
        flushsuit = -1;
        BigSmallRank = -1;
        BigSmallSuit = -1;
        dup_winningpoint_xml = 0;
        dup_card = "";
        mem_type = "N";
        dmemtype = "N";
        spmem_amt = 0;
        dup_spamt = 0;
        pmemhgcnt = 0;
        db_delay = 0;
        spzm_gamecnt = 0L;
        stamp_id = 0;
        winning_point_xml = 0;
        flushcntxml = 0;
        suitfeverxml = 0;
        prad_str = "";
        pradtake_str = "";
        for (int i = 0; i < 5; i++)
        {
            Joker[i] = false;
            FeverFlushCardFlag[i] = false;
            FeverFlushPtCard[i] = 0;
            ColorPtsCard[i] = 0;
        }
        // Balance always shows with two decimals, matching every later update of txt_score.
        txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
        txt_bet.text = betamt.ToString();
        // The bet button blinks until a bet is placed. JOIN_FJB_GAME cancels this blink when it
        // restores a hand in progress.
        InvokeRepeating("Timer_BetGlow_Tick", 0.2f, 0.2f);
        setGameMsgTxt("strMsg014");
        // Set before the join so that later bet presses and the min_bet messages use 5.
        min_bet = 5;
        JOIN_FJB_GAME(SocketEventReceiver.Instance.joinData);
    }

    private void InitializeCards()
    {
        imgcard[0] = card1;
        imgcard[1] = card2;
        imgcard[2] = card3;
        imgcard[3] = card4;
        imgcard[4] = card5;
    }

    /// <summary>
    /// Restores the table from the join data. It reads the balance, bet, bonus flag, ticket and
    /// last result, then picks one of four states: hand dealt and awaiting draw (iscontinue), win
    /// awaiting take/double-up, double-up card pending (isdup), or no pending hand. Each branch
    /// rebuilds the matching flags, timers and pictures.
    /// </summary>
    internal void JOIN_FJB_GAME(JSONObject data)
    {
        // Unlocks the deal, take, big and small handlers, which all require resultString to be
        // "1".
        resultString = "1";
        betflag = true;
        Debug.Log(data.ToString());
        // Fields are read through ToString and trimmed with the configured characters before
        // parsing. double.Parse uses the current culture's decimal separator.
        GS.Inst._userData.TotalChips = double.Parse(data.GetField("total_wallet").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
        // Parses the whole object with Newtonsoft, takes the "bets" entry as text and parses that
        // again into a dictionary. If several entries exist, the loop leaves betamt at the last
        // value.
        var bets = JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, object>>(JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, object>>(data.ToString())["bets"].ToString());
        foreach (var entry in bets)
        {
            Debug.Log("Bets : " + entry.Key + ", Amount: " + entry.Value);
            betamt = Convert.ToInt32(entry.Value);
        }
        betprev = betamt;
        txt_bet.text = betamt.ToString();
        Debug.Log(data.GetField("mainX").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        DoubleBonus = Convert.ToInt32(data.GetField("mainX").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        Debug.Log(data.GetField("ticket_id").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        lastTicketId = data.GetField("ticket_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        Debug.Log(data.GetField("winIndex").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        // winIndex is zero-based, so 0 becomes 1 (GAMEKING) and 9 becomes 10 (HIGHPAIR). The same
        // value goes into pno_firstdeal for the joker doubling.
        int paymentNo = pno_firstdeal = Convert.ToInt32(data.GetField("winIndex").ToString().Trim(Casino_Config.Inst.trim_char_arry)) + 1;
        Debug.Log(data.GetField("winAmount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        int winAmount = Convert.ToInt32(data.GetField("winAmount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        Debug.Log(bool.Parse(data.GetField("isdup").ToString().Trim(Casino_Config.Inst.trim_char_arry)));
        bool isDup = bool.Parse(data.GetField("isdup").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        Debug.Log(bool.Parse(data.GetField("iscontinue").ToString().Trim(Casino_Config.Inst.trim_char_arry)));
        bool isContinue = bool.Parse(data.GetField("iscontinue").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        string sg_suittemp_local_xml = data.GetField("feverSuit").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        string sg_flushcounttemp_local_xml = data.GetField("feverCount").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        int feverSuit = Convert.ToInt32(sg_suittemp_local_xml);
        int feverCount = Convert.ToInt32(sg_flushcounttemp_local_xml);
        // State 1: the first deal is on the table and the draw has not been sent. Holds, cancel
        // and deal become live again.
        if (!isDup && isContinue)
        {
            // Opens a fever row (FlushFever writes 7 and the bet), then overwrites its count with
            // the restored feverCount, lights that many lamps and counts the row down once. For
            // example, feverCount 4 on suit 2 lights S1..S4 and leaves 3 in the row.
            if (feverCount > 0 && feverSuit >= 0 && feverSuit <= 3)
            {
                FeverFlush = true;
                flushCnt++;
                ROW = flushCnt;
                FlushFever(flushCnt, feverSuit);
                flushArr[ROW, 0] = feverSuit;
                flushArr[ROW, 1] = feverCount;
                flushsuit = flushArr[ROW, 0];
                LastStatusFeverImageDisplay(flushArr[ROW, 0], flushArr[ROW, 1]);
                flushArr[ROW, 1]--;
            }
            Debug.Log(data.GetField("updatewinnumber").ToString().Trim(Casino_Config.Inst.trim_char_arry));
            // Each entry is "code-replace-joker" with 0/1 integers, so "2C-0-1" restores card 2C
            // as held (replace false) and as a joker.
            string[] entries = data.GetField("updatewinnumber").ToString().Trim(Casino_Config.Inst.trim_char_arry).Split('|');
            for (int i = 0; i < 5; i++)
            {
                string[] parts = entries[i].Split('-');
                Card[i] = parts[0];
                replace[i] = Convert.ToBoolean(Convert.ToInt32(parts[1]));
                Joker[i] = Convert.ToBoolean(Convert.ToInt32(parts[2]));
            }
            // Cards first, then the chart from betamt, then IsJoker. IsJoker must come last
            // because it doubles the amount the chart has just written, and the chart would
            // otherwise overwrite the doubled value.
            LastStatusSortCard();
            LastStatusRedraPaymentChart();
            IsJoker();
            // Puts the game back into the hold phase, so Hold/Cancel work and the next deal press
            // sends the draw.
            dealcount = 1;
            betflag = false;
            DisplayingCardsFlag = false;
            CancelInvoke("Timer_BetGlow_Tick");
            bet_buttonglow = false;
            btn_bet.enabled = false;
            InvokeRepeating("Timer_HeldGlow_Tick", 0.2f, 0.2f);
            InvokeRepeating("Timer_CancelGlow_Tick", 0.2f, 0.2f);
            InvokeRepeating("Timer_DealGlow_Tick", 0.2f, 0.2f);
            // Blinks the category the restored hand already scores.
            if (paymentNo == 1)
            {
                InvokeRepeating("Timer_GKBLINK_Tick", 0.2f, 0.2f);
            }
            if (paymentNo == 2)
            {
                InvokeRepeating("Timer_RFBLINK_Tick", 0.2f, 0.2f);
            }
            if (paymentNo == 3)
            {
                InvokeRepeating("Timer_STRFLUSHBLINK_Tick", 0.2f, 0.2f);
            }
            if (paymentNo == 4)
            {
                InvokeRepeating("Timer_FKBLINK_Tick", 0.2f, 0.2f);
            }
            if (paymentNo == 5)
            {
                InvokeRepeating("Timer_FHBLINK_Tick", 0.2f, 0.2f);
            }
            if (paymentNo == 6)
            {
                InvokeRepeating("Timer_FLUSHBLINK_Tick", 0.2f, 0.2f);
            }
            if (paymentNo == 7)
            {
                InvokeRepeating("Timer_STRBLINK_Tick", 0.2f, 0.2f);
            }
            if (paymentNo == 8)
            {
                InvokeRepeating("Timer_TKBLINK_Tick", 0.2f, 0.2f);
            }
            if (paymentNo == 9)
            {
                InvokeRepeating("Timer_TPBLINK_Tick", 0.2f, 0.2f);
            }
            if (paymentNo == 10)
            {
                InvokeRepeating("Timer_JBBLINK_Tick", 0.2f, 0.2f);
            }
            deal_button_enable = true;
            setGameMsgTxt("strMsg005");
        }
        else if (winAmount > 0 && !isDup && !isContinue)
        {
            Debug.Log(data.GetField("updatewinnumber").ToString().Trim(Casino_Config.Inst.trim_char_arry));
            string[] entries = data.GetField("updatewinnumber").ToString().Trim(Casino_Config.Inst.trim_char_arry).Split('|');
            for (int j = 0; j < 5; j++)
            {
                string[] parts = entries[j].Split('-');
                Card[j] = parts[0];
                // Only the code and joker parts are read here. replace keeps its current values.
                Joker[j] = Convert.ToBoolean(Convert.ToInt32(parts[2]));
            }
            LastStatusSortCard();
            LastStatusRedraPaymentChart();
            // Applies the joker doubling to the chart amount and sets winning_point_xml from it.
            LastStatusIsJoker();
            betflag = false;
            deal_button_enable = false;
            dealing = false;
            DisplayingCardsFlag = false;
            CancelInvoke("Timer_BetGlow_Tick");
            bet_buttonglow = false;
            btn_bet.enabled = false;
            if (paymentNo == 1)
            {
                InvokeRepeating("Timer_GKBLINK_Tick", 0.2f, 0.2f);
                CalculateGameKingFlag = true;
            }
            if (paymentNo == 2)
            {
                InvokeRepeating("Timer_RFBLINK_Tick", 0.2f, 0.2f);
                CalculateRoyalFlushFlag = true;
            }
            if (paymentNo == 3)
            {
                InvokeRepeating("Timer_STRFLUSHBLINK_Tick", 0.2f, 0.2f);
                CalculateStraightFlushFlag = true;
            }
            if (paymentNo == 4)
            {
                InvokeRepeating("Timer_FKBLINK_Tick", 0.2f, 0.2f);
                CalculateFourOfAKindFlag = true;
            }
            if (paymentNo == 5)
            {
                InvokeRepeating("Timer_FHBLINK_Tick", 0.2f, 0.2f);
                CalculateFullHouseFlag = true;
            }
            if (paymentNo == 6)
            {
                InvokeRepeating("Timer_FLUSHBLINK_Tick", 0.2f, 0.2f);
                CalculateFlushFlag = true;
            }
            if (paymentNo == 7)
            {
                InvokeRepeating("Timer_STRBLINK_Tick", 0.2f, 0.2f);
                CalculateStraightFlag = true;
            }
            if (paymentNo == 8)
            {
                InvokeRepeating("Timer_TKBLINK_Tick", 0.2f, 0.2f);
                CalculateThreeOfAKindFlag = true;
            }
            if (paymentNo == 9)
            {
                InvokeRepeating("Timer_TPBLINK_Tick", 0.2f, 0.2f);
                CalculateTwoPairFlag = true;
            }
            if (paymentNo == 10)
            {
                InvokeRepeating("Timer_JBBLINK_Tick", 0.2f, 0.2f);
                CalculateJacksOrBetterFlag = true;
            }
            InvokeRepeating("Timer_TakeGlow_Tick", 0.2f, 0.2f);
            InvokeRepeating("Timer_DupGlow_Tick", 0.2f, 0.2f);
            takeflag = true;
            dupflag = true;
            setGameMsgTxt("strMsg006");
        }
        else if (winAmount > 0 && isDup && !isContinue)
        {
            if (feverCount > 0 && feverSuit >= 0 && feverSuit <= 3)
            {
                FeverFlush = true;
                flushCnt++;
                ROW = flushCnt;
                FlushFever(flushCnt, feverSuit);
                flushArr[ROW, 0] = feverSuit;
                flushArr[ROW, 1] = feverCount;
                if (paymentNo != 6)
                {
                    LastStatusFeverImageDisplay(flushArr[ROW, 0], flushArr[ROW, 1] + 1);
                }
            }
            Debug.Log(data.GetField("dupWinNumber").ToString().Trim(Casino_Config.Inst.trim_char_arry));
            string dll = data.GetField("dupWinNumber").ToString().Trim(Casino_Config.Inst.trim_char_arry);
            // dupWinNumber is one card code. It is parsed into slot 0 of suitarray/rankarray and
            // into BigSmallRank/BigSmallSuit.
            SeparateBigSmallData(dll);
            JokerCollapsed();
            DisplayCloseDupCard();
            getLangValue("strFJBMsg1", dup_msg1);
            getLangValue("strFJBMsg2", dup_msg2);
            getLangValue("strFJBMsg3", dup_msg3);
            // Only the first card position shows the double-up card face up. The other four stay
            // hidden after DisplayCloseCardForDraw's reset.
            imgcard[0].enabled = true;
            show_dupcard = true;
            WhichCardToDisplay(suitarray[0], rankarray[0], 0, show_dupcard);
            // The chart is recomputed from the bet first, and the paymentNo blocks below then
            // replace the winning category's amount with winAmount from the reply.
            LastStatusRedraPaymentChart();
            setGameMsgTxt("strMsg006");
            betflag = false;
            deal_button_enable = false;
            dealing = false;
            DisplayingCardsFlag = false;
            CancelInvoke("Timer_BetGlow_Tick");
            bet_buttonglow = false;
            btn_bet.enabled = false;
            if (paymentNo == 1)
            {
                InvokeRepeating("Timer_GKBLINK_Tick", 0.2f, 0.2f);
                CalculateGameKingFlag = true;
                GameKingAmt = winAmount;
                winning_point_xml = winAmount;
                txt_gk.text = Convert.ToString(GameKingAmt);
            }
            if (paymentNo == 2)
            {
                InvokeRepeating("Timer_RFBLINK_Tick", 0.2f, 0.2f);
                CalculateRoyalFlushFlag = true;
                RoyalFlushAmt = winAmount;
                winning_point_xml = winAmount;
                txt_rf.text = Convert.ToString(RoyalFlushAmt);
            }
            if (paymentNo == 3)
            {
                InvokeRepeating("Timer_STRFLUSHBLINK_Tick", 0.2f, 0.2f);
                CalculateStraightFlushFlag = true;
                StrFlushAmt = winAmount;
                winning_point_xml = winAmount;
                txt_sf.text = Convert.ToString(StrFlushAmt);
            }
            if (paymentNo == 4)
            {
                InvokeRepeating("Timer_FKBLINK_Tick", 0.2f, 0.2f);
                CalculateFourOfAKindFlag = true;
                FourofakindAmt = winAmount;
                winning_point_xml = winAmount;
                txt_4ok.text = Convert.ToString(FourofakindAmt);
            }
            if (paymentNo == 5)
            {
                InvokeRepeating("Timer_FHBLINK_Tick", 0.2f, 0.2f);
                CalculateFullHouseFlag = true;
                FullHouseAmt = winAmount;
                winning_point_xml = winAmount;
                txt_fh.text = Convert.ToString(FullHouseAmt);
            }
            if (paymentNo == 6)
            {
                InvokeRepeating("Timer_FLUSHBLINK_Tick", 0.2f, 0.2f);
                CalculateFlushFlag = true;
                FlushAmt = winAmount;
                winning_point_xml = winAmount;
                txt_fl.text = Convert.ToString(FlushAmt);
            }
            if (paymentNo == 7)
            {
                InvokeRepeating("Timer_STRBLINK_Tick", 0.2f, 0.2f);
                CalculateStraightFlag = true;
                StraightAmt = winAmount;
                winning_point_xml = winAmount;
                txt_st.text = Convert.ToString(StraightAmt);
            }
            if (paymentNo == 8)
            {
                InvokeRepeating("Timer_TKBLINK_Tick", 0.2f, 0.2f);
                CalculateThreeOfAKindFlag = true;
                ThreeofkindAmt = winAmount;
                winning_point_xml = winAmount;
                txt_3ok.text = Convert.ToString(ThreeofkindAmt);
            }
            if (paymentNo == 9)
            {
                InvokeRepeating("Timer_TPBLINK_Tick", 0.2f, 0.2f);
                CalculateTwoPairFlag = true;
                TwopairAmt = winAmount;
                winning_point_xml = winAmount;
                txt_2p.text = Convert.ToString(TwopairAmt);
            }
            if (paymentNo == 10)
            {
                InvokeRepeating("Timer_JBBLINK_Tick", 0.2f, 0.2f);
                CalculateJacksOrBetterFlag = true;
                JacksOrBetterAmt = winAmount;
                winning_point_xml = winAmount;
                txt_jb.text = Convert.ToString(JacksOrBetterAmt);
            }
            InvokeRepeating("Timer_TakeGlow_Tick", 0.2f, 0.2f);
            InvokeRepeating("Timer_DupGlow_Tick", 0.2f, 0.2f);
            takeflag = true;
            dupflag = true;
            setGameMsgTxt("strMsg006");
        }
        else
        {
            if (feverCount > 0 && feverSuit >= 0 && feverSuit <= 3)
            {
                FeverFlush = true;
                flushCnt++;
                ROW = flushCnt;
                FlushFever(flushCnt, feverSuit);
                flushArr[ROW, 0] = feverSuit;
                flushArr[ROW, 1] = feverCount;
                flushsuit = flushArr[ROW, 0];
                flushcntxml = flushArr[ROW, 1];
                suitfeverxml = flushArr[ROW, 0];
                LastStatusFeverImageDisplay(flushArr[ROW, 0], flushArr[ROW, 1]);
                flushArr[ROW, 1]--;
            }
            betamt = 0;
            betprev = 0;
            txt_bet.text = betamt.ToString();
        }
    }

    /// <summary>
    /// Each glow tick flips its flag and shows or hides the button sprite, so a 0.2 s repeat gives
    /// a 0.4 s blink. CancelInvoke stops it, and the caller then sets the sprite state it wants.
    /// </summary>
    private void Timer_TakeGlow_Tick()
    {
        take_buttonglow = !take_buttonglow;
        if (take_buttonglow)
        {
            btn_take.enabled = true;
        }
        else
        {
            btn_take.enabled = false;
        }
    }

    private void Timer_SmallGlow_Tick()
    {
        small_buttonglow = !small_buttonglow;
        if (small_buttonglow)
        {
            btn_small.enabled = true;
        }
        else
        {
            btn_small.enabled = false;
        }
    }

    private void Timer_BigGlow_Tick()
    {
        big_buttonglow = !big_buttonglow;
        if (big_buttonglow)
        {
            btn_big.enabled = true;
        }
        else
        {
            btn_big.enabled = false;
        }
    }

    private void Timer_DupGlow_Tick()
    {
        dup_buttonglow = !dup_buttonglow;
        if (dup_buttonglow)
        {
            btn_dup.enabled = true;
        }
        else
        {
            btn_dup.enabled = false;
        }
    }

    private void Timer_CancelGlow_Tick()
    {
        cancel_buttonglow = !cancel_buttonglow;
        if (cancel_buttonglow)
        {
            btn_cancel.enabled = true;
        }
        else
        {
            btn_cancel.enabled = false;
        }
    }

    /// <summary>
    /// Sprites are laid out suit by suit, 13 per suit: index = suit * 13 + rank index. For example,
    /// suit 2 with rank index 12 gives 38, so spCardNumber needs at least 52 entries. When the flag
    /// is false, nothing is changed.
    /// </summary>
    private void WhichCardToDisplay(int type_suit, int type_rank, int cardno, bool erase_cardflag)
    {
        int cardIndex = type_suit * RANKS + type_rank;
        if (erase_cardflag)
        {
            imgcard[cardno].sprite = spCardNumber[cardIndex];
            imgcard[cardno].enabled = true;
        }
    }

    /// <summary>
    /// Hides every card face and the five hold buttons ahead of the double-up screen.
    /// </summary>
    private void DisplayCloseDupCard()
    {
        imgcard[0].enabled = false;
        imgcard[1].enabled = false;
        imgcard[2].enabled = false;
        imgcard[3].enabled = false;
        imgcard[4].enabled = false;
        imgheld1.gameObject.SetActive(false);
        imgheld2.gameObject.SetActive(false);
        imgheld3.gameObject.SetActive(false);
        imgheld4.gameObject.SetActive(false);
        imgheld5.gameObject.SetActive(false);
    }

    private void JokerCollapsed()
    {
        img_joker1.enabled = false;
        img_joker2.enabled = false;
        img_joker3.enabled = false;
        img_joker4.enabled = false;
        img_joker5.enabled = false;
    }

    /// <summary>
    /// Parses a double-up card code: the first character is the suit digit and the rest is a
    /// hexadecimal value, reduced by 2. For example, "3A" gives suit 3 and rank index 8, which is
    /// face value 10.
    /// </summary>
    private void SeparateBigSmallData(string dupcard_dll)
    {
        string suitCode = dupcard_dll.Substring(0, 1);
        string rankCode = dupcard_dll.Substring(1);
        suitarray[0] = Convert.ToInt32(suitCode);
        BigSmallSuit = Convert.ToInt32(suitCode);
        BigSmallRank = int.Parse(rankCode, NumberStyles.HexNumber);
        BigSmallRank -= 2;
        rankarray[0] = BigSmallRank;
    }

    /// <summary>
    /// Restore-time scoring for a finished hand. If any card is a joker, the pno_firstdeal category
    /// amount is doubled, shown and used as winning_point_xml. Without a joker, winning_point_xml
    /// takes the chart amount unchanged. Categories above 10 leave it at 0.
    /// </summary>
    private void LastStatusIsJoker()
    {
        winning_point_xml = 0;
        if (Joker[0] || Joker[1] || Joker[2] || Joker[3] || Joker[4])
        {
            if (pno_firstdeal == 10)
            {
                JacksOrBetterAmt *= 2;
                winning_point_xml = JacksOrBetterAmt;
                txt_jb.text = Convert.ToString(JacksOrBetterAmt);
            }
            else if (pno_firstdeal == 9)
            {
                TwopairAmt *= 2;
                winning_point_xml = TwopairAmt;
                txt_2p.text = Convert.ToString(TwopairAmt);
            }
            else if (pno_firstdeal == 8)
            {
                ThreeofkindAmt *= 2;
                winning_point_xml = ThreeofkindAmt;
                txt_3ok.text = Convert.ToString(ThreeofkindAmt);
            }
            else if (pno_firstdeal == 7)
            {
                StraightAmt *= 2;
                winning_point_xml = StraightAmt;
                txt_st.text = Convert.ToString(StraightAmt);
            }
            else if (pno_firstdeal == 6)
            {
                FlushAmt *= 2;
                winning_point_xml = FlushAmt;
                txt_fl.text = Convert.ToString(FlushAmt);
            }
            else if (pno_firstdeal == 5)
            {
                FullHouseAmt *= 2;
                winning_point_xml = FullHouseAmt;
                txt_fh.text = Convert.ToString(FullHouseAmt);
            }
            else if (pno_firstdeal == 4)
            {
                FourofakindAmt *= 2;
                winning_point_xml = FourofakindAmt;
                txt_4ok.text = Convert.ToString(FourofakindAmt);
            }
            else if (pno_firstdeal == 3)
            {
                StrFlushAmt *= 2;
                winning_point_xml = StrFlushAmt;
                txt_sf.text = Convert.ToString(StrFlushAmt);
            }
            else if (pno_firstdeal == 2)
            {
                RoyalFlushAmt *= 2;
                winning_point_xml = RoyalFlushAmt;
                txt_rf.text = Convert.ToString(RoyalFlushAmt);
            }
            else if (pno_firstdeal == 1)
            {
                GameKingAmt *= 2;
                winning_point_xml = GameKingAmt;
                txt_gk.text = Convert.ToString(GameKingAmt);
            }
            return;
        }
        if (pno_firstdeal == 10)
        {
            winning_point_xml = JacksOrBetterAmt;
        }
        else if (pno_firstdeal == 9)
        {
            winning_point_xml = TwopairAmt;
        }
        else if (pno_firstdeal == 8)
        {
            winning_point_xml = ThreeofkindAmt;
        }
        else if (pno_firstdeal == 7)
        {
            winning_point_xml = StraightAmt;
        }
        else if (pno_firstdeal == 6)
        {
            winning_point_xml = FlushAmt;
        }
        else if (pno_firstdeal == 5)
        {
            winning_point_xml = FullHouseAmt;
        }
        else if (pno_firstdeal == 4)
        {
            winning_point_xml = FourofakindAmt;
        }
        else if (pno_firstdeal == 3)
        {
            winning_point_xml = StrFlushAmt;
        }
        else if (pno_firstdeal == 2)
        {
            winning_point_xml = RoyalFlushAmt;
        }
        else if (pno_firstdeal == 1)
        {
            winning_point_xml = GameKingAmt;
        }
    }

    /// <summary>
    /// Blinks the bet button while bets are being accepted: Fjb_Loaded and DisplayCloseCard start
    /// it, and the deal or a restore stops it.
    /// </summary>
    private void Timer_BetGlow_Tick()
    {
        bet_buttonglow = !bet_buttonglow;
        if (bet_buttonglow)
        {
            btn_bet.enabled = true;
        }
        else
        {
            btn_bet.enabled = false;
        }
    }

    /// <summary>
    /// Doubles the amount of the pno_firstdeal category in place when any card is a joker. Each
    /// call doubles again, so it runs once per reveal. UpdateDealButton recomputes the chart before
    /// the draw, so the first-deal doubling does not carry into the draw.
    /// </summary>
    private void IsJoker()
    {
        if (Joker[0] || Joker[1] || Joker[2] || Joker[3] || Joker[4])
        {
            if (pno_firstdeal == 10)
            {
                JacksOrBetterAmt *= 2;
                txt_jb.text = Convert.ToString(JacksOrBetterAmt);
            }
            else if (pno_firstdeal == 9)
            {
                TwopairAmt *= 2;
                txt_2p.text = Convert.ToString(TwopairAmt);
            }
            else if (pno_firstdeal == 8)
            {
                ThreeofkindAmt *= 2;
                txt_3ok.text = Convert.ToString(ThreeofkindAmt);
            }
            else if (pno_firstdeal == 7)
            {
                StraightAmt *= 2;
                txt_st.text = Convert.ToString(StraightAmt);
            }
            else if (pno_firstdeal == 6)
            {
                FlushAmt *= 2;
                txt_fl.text = Convert.ToString(FlushAmt);
            }
            else if (pno_firstdeal == 5)
            {
                FullHouseAmt *= 2;
                txt_fh.text = Convert.ToString(FullHouseAmt);
            }
            else if (pno_firstdeal == 4)
            {
                FourofakindAmt *= 2;
                txt_4ok.text = Convert.ToString(FourofakindAmt);
            }
            else if (pno_firstdeal == 3)
            {
                StrFlushAmt *= 2;
                txt_sf.text = Convert.ToString(StrFlushAmt);
            }
            else if (pno_firstdeal == 2)
            {
                RoyalFlushAmt *= 2;
                txt_rf.text = Convert.ToString(RoyalFlushAmt);
            }
            else if (pno_firstdeal == 1)
            {
                GameKingAmt *= 2;
                txt_gk.text = Convert.ToString(GameKingAmt);
            }
        }
    }

    /// <summary>
    /// Rebuilds the whole chart from originalpmt_amt and betamt, doubled when DoubleBonus is 1.
    /// With a bet of 10 and no bonus, this gives JB 10, 2P 20, 3K 30, ST 50, FL 70, FH 100, 4K
    /// 1000, SF 1500, RF 5000 and GK 10000.
    /// </summary>
    private void LastStatusRedraPaymentChart()
    {
        if (DoubleBonus == 1)
        {
            logo.enabled = true;
            GameKingAmt = 2 * (originalpmt_amt[9] * betamt);
            RoyalFlushAmt = 2 * (originalpmt_amt[8] * betamt);
            StrFlushAmt = 2 * (originalpmt_amt[7] * betamt);
            FourofakindAmt = 2 * (originalpmt_amt[6] * betamt);
            FullHouseAmt = 2 * (originalpmt_amt[5] * betamt);
            FlushAmt = 2 * (originalpmt_amt[4] * betamt);
            StraightAmt = 2 * (originalpmt_amt[3] * betamt);
            ThreeofkindAmt = 2 * (originalpmt_amt[2] * betamt);
            TwopairAmt = 2 * (originalpmt_amt[1] * betamt);
            JacksOrBetterAmt = 2 * (originalpmt_amt[0] * betamt);
            txt_jb.text = Convert.ToString(JacksOrBetterAmt);
            txt_2p.text = Convert.ToString(TwopairAmt);
            txt_3ok.text = Convert.ToString(ThreeofkindAmt);
            txt_st.text = Convert.ToString(StraightAmt);
            txt_fl.text = Convert.ToString(FlushAmt);
            txt_fh.text = Convert.ToString(FullHouseAmt);
            txt_4ok.text = Convert.ToString(FourofakindAmt);
            txt_sf.text = Convert.ToString(StrFlushAmt);
            txt_rf.text = Convert.ToString(RoyalFlushAmt);
            txt_gk.text = Convert.ToString(GameKingAmt);
        }
        else
        {
            GameKingAmt = originalpmt_amt[9] * betamt;
            RoyalFlushAmt = originalpmt_amt[8] * betamt;
            StrFlushAmt = originalpmt_amt[7] * betamt;
            FourofakindAmt = originalpmt_amt[6] * betamt;
            FullHouseAmt = originalpmt_amt[5] * betamt;
            FlushAmt = originalpmt_amt[4] * betamt;
            StraightAmt = originalpmt_amt[3] * betamt;
            ThreeofkindAmt = originalpmt_amt[2] * betamt;
            TwopairAmt = originalpmt_amt[1] * betamt;
            JacksOrBetterAmt = originalpmt_amt[0] * betamt;
            txt_jb.text = Convert.ToString(JacksOrBetterAmt);
            txt_2p.text = Convert.ToString(TwopairAmt);
            txt_3ok.text = Convert.ToString(ThreeofkindAmt);
            txt_st.text = Convert.ToString(StraightAmt);
            txt_fl.text = Convert.ToString(FlushAmt);
            txt_fh.text = Convert.ToString(FullHouseAmt);
            txt_4ok.text = Convert.ToString(FourofakindAmt);
            txt_sf.text = Convert.ToString(StrFlushAmt);
            txt_rf.text = Convert.ToString(RoyalFlushAmt);
            txt_gk.text = Convert.ToString(GameKingAmt);
        }
    }

    /// <summary>
    /// Same parsing as SortCard, and it also draws each card at once with its held marker, joker
    /// badge and fever badge, since a restore has no reveal timers.
    /// </summary>
    private void LastStatusSortCard()
    {
        for (int i = 0; i < SUITS; i++)
        {
            for (int j = 0; j < RANKS; j++)
            {
                sort[i, j] = false;
            }
        }
        for (int k = 0; k < 5; k++)
        {
            string suitCode = Card[k].Substring(0, 1);
            string rankCode = Card[k].Substring(1);
            int suit = Convert.ToInt32(suitCode);
            int rank = int.Parse(rankCode, NumberStyles.HexNumber);
            rank -= 2;
            sort[suit, rank] = true;
            HandSuit[k] = suit;
            HandRank[k] = rank;
            suitarray[k] = suit;
            rankarray[k] = rank;
            erase_cardflag = true;
            if (k == 0)
            {
                card1.enabled = true;
                WhichCardToDisplay(suitarray[0], rankarray[0], 0, erase_cardflag);
                if (!replace[0])
                {
                    img_held1.gameObject.SetActive(true);
                }
            }
            if (k == 1)
            {
                card2.enabled = true;
                WhichCardToDisplay(suitarray[1], rankarray[1], 1, erase_cardflag);
                if (!replace[1])
                {
                    img_held2.gameObject.SetActive(true);
                }
            }
            if (k == 2)
            {
                card3.enabled = true;
                WhichCardToDisplay(suitarray[2], rankarray[2], 2, erase_cardflag);
                if (!replace[2])
                {
                    img_held3.gameObject.SetActive(true);
                }
            }
            if (k == 3)
            {
                card4.enabled = true;
                WhichCardToDisplay(suitarray[3], rankarray[3], 3, erase_cardflag);
                if (!replace[3])
                {
                    img_held4.gameObject.SetActive(true);
                }
            }
            if (k == 4)
            {
                card5.enabled = true;
                WhichCardToDisplay(suitarray[4], rankarray[4], 4, erase_cardflag);
                if (!replace[4])
                {
                    img_held5.gameObject.SetActive(true);
                }
            }
            if (Joker[k])
            {
                JokerDisplayFunction(k);
            }
            DisplayFevPointsCards(k);
        }
    }

    /// <summary>
    /// If a fever is running and this card is of the fever suit, the card gets betamt pending
    /// points, shown in its badge. FeverPointTransfer later pays these out.
    /// </summary>
    private void DisplayFevPointsCards(int pos_card)
    {
        if (FeverFlush && suitarray[pos_card] == flushsuit)
        {
            FeverFlushCardFlag[pos_card] = true;
            FeverFlushPtCard[pos_card] = betamt;
            img_nobox[pos_card].enabled = true;
            txt_nobox[pos_card].text = Convert.ToString(betamt);
        }
    }

    private void JokerDisplayFunction(int joker_pos)
    {
        switch (joker_pos)
        {
            case 0:
                img_joker1.enabled = true;
                break;
            case 1:
                img_joker2.enabled = true;
                break;
            case 2:
                img_joker3.enabled = true;
                break;
            case 3:
                img_joker4.enabled = true;
                break;
            case 4:
                img_joker5.enabled = true;
                break;
        }
    }

    private void InitializePayments()
    {
    }

    /// <summary>
    /// Loads the per-unit pay multipliers and shows them raw in the chart until the first bet
    /// scales them by betamt.
    /// </summary>
    private void Initialize_pmt_amt()
    {
        originalpmt_amt[0] = 1;
        originalpmt_amt[1] = 2;
        originalpmt_amt[2] = 3;
        originalpmt_amt[3] = 5;
        originalpmt_amt[4] = 7;
        originalpmt_amt[5] = 10;
        originalpmt_amt[6] = 100;
        originalpmt_amt[7] = 150;
        originalpmt_amt[8] = 500;
        originalpmt_amt[9] = 1000;
        txt_jb.text = originalpmt_amt[0].ToString();
        txt_2p.text = originalpmt_amt[1].ToString();
        txt_3ok.text = originalpmt_amt[2].ToString();
        txt_st.text = originalpmt_amt[3].ToString();
        txt_fl.text = originalpmt_amt[4].ToString();
        txt_fh.text = originalpmt_amt[5].ToString();
        txt_4ok.text = originalpmt_amt[6].ToString();
        txt_sf.text = originalpmt_amt[7].ToString();
        txt_rf.text = originalpmt_amt[8].ToString();
        txt_gk.text = originalpmt_amt[9].ToString();
    }

    /// <summary>
    /// Copies the five single badge renderers into img_nobox so fever code can index badges by card
    /// position.
    /// </summary>
    private void Initialize_nobox_notext()
    {
        img_nobox[0] = img_nocard1;
        img_nobox[1] = img_nocard2;
        img_nobox[2] = img_nocard3;
        img_nobox[3] = img_nocard4;
        img_nobox[4] = img_nocard5;
    }

    /// <summary>
    /// Starts fever row FlushCount with the suit, 7 remaining rounds and the current bet as the
    /// row's bet cap.
    /// </summary>
    private void FlushFever(int FlushCount, int FEVERSUIT)
    {
        int column = 0;
        flushArr[FlushCount, column] = FEVERSUIT;
        column++;
        flushArr[FlushCount, column] = FEVER;
        column++;
        flushArr[FlushCount, column] = betamt;
    }

    /// <summary>
    /// Lights the first feverGamecount lamps of the suit in one go, for a restore. At 7 it also
    /// turns off lamp 1 of the other three suits. Counts outside 1..7 and suits outside 0..3 change
    /// nothing.
    /// </summary>
    private void LastStatusFeverImageDisplay(int suit, int feverGamecount)
    {
        switch (suit)
        {
            case 0:
                switch (feverGamecount)
                {
                    case 1:
                        img_flashH1.enabled = true;
                        break;
                    case 2:
                        img_flashH1.enabled = true;
                        img_flashH2.enabled = true;
                        break;
                    case 3:
                        img_flashH1.enabled = true;
                        img_flashH2.enabled = true;
                        img_flashH3.enabled = true;
                        break;
                    case 4:
                        img_flashH1.enabled = true;
                        img_flashH2.enabled = true;
                        img_flashH3.enabled = true;
                        img_flashH4.enabled = true;
                        break;
                    case 5:
                        img_flashH1.enabled = true;
                        img_flashH2.enabled = true;
                        img_flashH3.enabled = true;
                        img_flashH4.enabled = true;
                        img_flashH5.enabled = true;
                        break;
                    case 6:
                        img_flashH1.enabled = true;
                        img_flashH2.enabled = true;
                        img_flashH3.enabled = true;
                        img_flashH4.enabled = true;
                        img_flashH5.enabled = true;
                        img_flashH6.enabled = true;
                        break;
                    case 7:
                        img_flashH1.enabled = true;
                        img_flashH2.enabled = true;
                        img_flashH3.enabled = true;
                        img_flashH4.enabled = true;
                        img_flashH5.enabled = true;
                        img_flashH6.enabled = true;
                        img_flashH7.enabled = true;
                        img_flashD1.enabled = false;
                        img_flashS1.enabled = false;
                        img_flashC1.enabled = false;
                        break;
                }
                break;
            case 1:
                switch (feverGamecount)
                {
                    case 1:
                        img_flashD1.enabled = true;
                        break;
                    case 2:
                        img_flashD1.enabled = true;
                        img_flashD2.enabled = true;
                        break;
                    case 3:
                        img_flashD1.enabled = true;
                        img_flashD2.enabled = true;
                        img_flashD3.enabled = true;
                        break;
                    case 4:
                        img_flashD1.enabled = true;
                        img_flashD2.enabled = true;
                        img_flashD3.enabled = true;
                        img_flashD4.enabled = true;
                        break;
                    case 5:
                        img_flashD1.enabled = true;
                        img_flashD2.enabled = true;
                        img_flashD3.enabled = true;
                        img_flashD4.enabled = true;
                        img_flashD5.enabled = true;
                        break;
                    case 6:
                        img_flashD1.enabled = true;
                        img_flashD2.enabled = true;
                        img_flashD3.enabled = true;
                        img_flashD4.enabled = true;
                        img_flashD5.enabled = true;
                        img_flashD6.enabled = true;
                        break;
                    case 7:
                        img_flashD1.enabled = true;
                        img_flashD2.enabled = true;
                        img_flashD3.enabled = true;
                        img_flashD4.enabled = true;
                        img_flashD5.enabled = true;
                        img_flashD6.enabled = true;
                        img_flashD7.enabled = true;
                        img_flashH1.enabled = false;
                        img_flashS1.enabled = false;
                        img_flashC1.enabled = false;
                        break;
                }
                break;
            case 2:
                switch (feverGamecount)
                {
                    case 1:
                        img_flashS1.enabled = true;
                        break;
                    case 2:
                        img_flashS1.enabled = true;
                        img_flashS2.enabled = true;
                        break;
                    case 3:
                        img_flashS1.enabled = true;
                        img_flashS2.enabled = true;
                        img_flashS3.enabled = true;
                        break;
                    case 4:
                        img_flashS1.enabled = true;
                        img_flashS2.enabled = true;
                        img_flashS3.enabled = true;
                        img_flashS4.enabled = true;
                        break;
                    case 5:
                        img_flashS1.enabled = true;
                        img_flashS2.enabled = true;
                        img_flashS3.enabled = true;
                        img_flashS4.enabled = true;
                        img_flashS5.enabled = true;
                        break;
                    case 6:
                        img_flashS1.enabled = true;
                        img_flashS2.enabled = true;
                        img_flashS3.enabled = true;
                        img_flashS4.enabled = true;
                        img_flashS5.enabled = true;
                        img_flashS6.enabled = true;
                        break;
                    case 7:
                        img_flashS1.enabled = true;
                        img_flashS2.enabled = true;
                        img_flashS3.enabled = true;
                        img_flashS4.enabled = true;
                        img_flashS5.enabled = true;
                        img_flashS6.enabled = true;
                        img_flashS7.enabled = true;
                        img_flashH1.enabled = false;
                        img_flashD1.enabled = false;
                        img_flashC1.enabled = false;
                        break;
                }
                break;
            case 3:
                switch (feverGamecount)
                {
                    case 1:
                        img_flashC1.enabled = true;
                        break;
                    case 2:
                        img_flashC1.enabled = true;
                        img_flashC2.enabled = true;
                        break;
                    case 3:
                        img_flashC1.enabled = true;
                        img_flashC2.enabled = true;
                        img_flashC3.enabled = true;
                        break;
                    case 4:
                        img_flashC1.enabled = true;
                        img_flashC2.enabled = true;
                        img_flashC3.enabled = true;
                        img_flashC4.enabled = true;
                        break;
                    case 5:
                        img_flashC1.enabled = true;
                        img_flashC2.enabled = true;
                        img_flashC3.enabled = true;
                        img_flashC4.enabled = true;
                        img_flashC5.enabled = true;
                        break;
                    case 6:
                        img_flashC1.enabled = true;
                        img_flashC2.enabled = true;
                        img_flashC3.enabled = true;
                        img_flashC4.enabled = true;
                        img_flashC5.enabled = true;
                        img_flashC6.enabled = true;
                        break;
                    case 7:
                        img_flashC1.enabled = true;
                        img_flashC2.enabled = true;
                        img_flashC3.enabled = true;
                        img_flashC4.enabled = true;
                        img_flashC5.enabled = true;
                        img_flashC6.enabled = true;
                        img_flashC7.enabled = true;
                        img_flashH1.enabled = false;
                        img_flashD1.enabled = false;
                        img_flashS1.enabled = false;
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Handles a bet press. The first press of a round places min_bet. Each later press adds one
    /// chip and starts a repeat timer that keeps adding while the button is held. During a fever,
    /// bets stop at the fever row's bet, and reaching 2000 deals at once.
    /// </summary>
    private void UpdateBetButton()
    {
        // Needs bets open, more than Min_balance in chips, and a bet no higher than 1999, so one
        // more step can reach at most 2000.
        if (!betflag || GS.Inst._userData.TotalChips <= Min_balance || betamt > Max_bet)
        {
            return;
        }
        if (betflag && firsttime_bet)
        {
            if (FeverFlush)
            {
                // In a fever, the first bet is placed only when the fever row's bet is at least
                // min_bet and the balance covers it. Otherwise betting is closed for this round.
                if (flushArr[ROW, 2] >= min_bet && GS.Inst._userData.TotalChips >= min_bet)
                {
                    GS.Inst._userData.TotalChips -= min_bet;
                    betamt = min_bet;
                    betprev = betamt;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_bet.text = betamt.ToString();
                    // The chart always follows betamt, so every bet step recomputes all ten
                    // amounts.
                    UpdatePaymentChart();
                    firsttime_bet = false;
                    dealing = true;
                    deal_button_enable = true;
                    CancelInvoke("Timer_DealGlow_Tick");
                    // Cancelling before InvokeRepeating keeps only one deal-glow schedule running.
                    // Two schedules would flip the sprite twice per period.
                    InvokeRepeating("Timer_DealGlow_Tick", 0.2f, 0.2f);
                    audioSource.PlayOneShot(media_bet);
                    setGameMsgTxt("strMsg002");
                }
                else
                {
                    // Closes betting when the first bet cannot be placed. The guard above then
                    // ignores further presses until DisplayCloseCard reopens betting.
                    betflag = false;
                }
            }
            else if (GS.Inst._userData.TotalChips >= min_bet)
            {
                GS.Inst._userData.TotalChips -= min_bet;
                betamt = min_bet;
                betprev = betamt;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_bet.text = betamt.ToString();
                UpdatePaymentChart();
                firsttime_bet = false;
                dealing = true;
                deal_button_enable = true;
                CancelInvoke("Timer_DealGlow_Tick");
                InvokeRepeating("Timer_DealGlow_Tick", 0.2f, 0.2f);
                audioSource.PlayOneShot(media_bet);
                setGameMsgTxt("strMsg002");
            }
            else
            {
                betflag = false;
            }
            return;
        }
        if (FeverFlush)
        {
            // Fever cap: a step is allowed only while betamt differs from the row's bet. For
            // example, with a row bet of 20 and a bet of 20, presses do nothing.
            // Timer_BetFever_Tick repeats the same capped step while held.
            if (betamt != flushArr[ROW, 2])
            {
                GS.Inst._userData.TotalChips -= 1;
                betamt++;
                betprev = betamt;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_bet.text = betamt.ToString();
                UpdatePaymentChart();
                dealing = true;
                deal_button_enable = true;
                CancelInvoke("Timer_DealGlow_Tick");
                InvokeRepeating("Timer_BetFever_Tick", 0.2f, 0.2f);
                InvokeRepeating("Timer_DealGlow_Tick", 0.2f, 0.2f);
                // The top bet deals automatically instead of waiting for the deal button.
                if (betamt == 2000)
                {
                    UpdateDealButton();
                }
                setGameMsgTxt("strMsg002");
                audioSource.PlayOneShot(media_bet);
            }
        }
        else
        {
            GS.Inst._userData.TotalChips -= 1;
            betamt++;
            betprev = betamt;
            txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
            txt_bet.text = betamt.ToString();
            UpdatePaymentChart();
            dealing = true;
            deal_button_enable = true;
            // Repeats a one-chip step every 0.15 s while the button is held. inputManager and
            // KeyUpFunction cancel it on release.
            InvokeRepeating("Timer_Bet_Tick", 0.15f, 0.15f);
            if (betamt <= min_bet)
            {
                CancelInvoke("Timer_DealGlow_Tick");
                InvokeRepeating("Timer_DealGlow_Tick", 0.2f, 0.2f);
            }
            if (betamt == 2000)
            {
                UpdateDealButton();
            }
            setGameMsgTxt("strMsg002");
            audioSource.PlayOneShot(media_bet);
        }
    }

    /// <summary>
    /// Repeat step for a held bet button. It checks the same limits as a press, and at 2000 it
    /// stops itself and deals.
    /// </summary>
    private void Timer_Bet_Tick()
    {
        if (betflag && GS.Inst._userData.TotalChips > Min_balance && betamt <= Max_bet)
        {
            GS.Inst._userData.TotalChips -= 1;
            betamt++;
            betprev = betamt;
            txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
            txt_bet.text = betamt.ToString();
            UpdatePaymentChart();
            dealing = true;
            deal_button_enable = true;
            if (betamt == 2000)
            {
                CancelInvoke("Timer_Bet_Tick");
                UpdateDealButton();
            }
            audioSource.PlayOneShot(media_bet);
        }
    }

    /// <summary>
    /// Deal button. The first press after a bet sends the first deal (dealing is true). The next
    /// press, after the cards are shown, sends the draw with the hold choices. It also stops the
    /// bet and hold blinking, places the previous bet again if none is set, and stops category
    /// blinking.
    /// </summary>
    private void UpdateDealButton()
    {
        Debug.Log(deal_button_enable);
        if (!(resultString == "1") || !deal_button_enable)
        {
            return;
        }
        // Cleared at once so a second press before the reply does nothing. Timer_SDelay_Tick sets
        // it again after the first deal is revealed.
        deal_button_enable = false;
        CancelInvoke("Timer_Bet_Tick");
        CancelInvoke("Timer_BetFever_Tick");
        CancelInvoke("Timer_DealGlow_Tick");
        CancelInvoke("Timer_BetGlow_Tick");
        CancelInvoke("Timer_CancelGlow_Tick");
        CancelInvoke("Timer_HeldGlow_Tick");
        deal_buttonglow = false;
        bet_buttonglow = false;
        cancel_buttonglow = false;
        held_buttonglow = false;
        btn_bet.enabled = false;
        btn_deal.enabled = false;
        btn_cancel.enabled = false;
        imgheld1.sprite = imgheld;
        imgheld2.sprite = imgheld;
        imgheld3.sprite = imgheld;
        imgheld4.sprite = imgheld;
        imgheld5.sprite = imgheld;
        // After a round close, betamt is 0 and dealing is true, so this places betprev again
        // before the checks below.
        UpdateCreditPoints();
        StopPaymentBlinking();
        setGameMsgTxt("strMsg100");
        // First deal. Only the bet goes out, and SetFirstPlaceBetResponce handles the reply.
        if (dealing && betamt != 0)
        {
            PmemPaycnt = false;
            dealing = false;
            betflag = false;
            DisplayingCardsFlag = true;
            dealcount = 1;
            ExitFlag = true;
            setGameMsgTxt("strMsg004");
            CreateFirstBetData();
        }
        else if (betamt != 0)
        {
            setGameMsgTxt("strMsg004");
            dealcount = 0;
            DisplayingCardsFlag = true;
            if (DoubleBonus == 1)
            {
                UpdatePaymentChartDouble();
            }
            else
            {
                UpdatePaymentChart();
            }
            DisplayCloseCardForDraw();
            CreateBetData();
        }
    }

    /// <summary>
    /// Handles the draw result. It reads the five final cards, scores them, records the win and
    /// fever points, opens a fever row on a flush, and then reveals the replaced cards one after
    /// another. Scoring must come first, because CalculateWinningPtXml and the member updates read
    /// pno_firstdeal and winning_point_xml.
    /// </summary>
    internal void SetPlaceBetResponce(JSONObject data)
    {
        Debug.Log(data.GetField("winNumber1").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        array = (data.GetField("winNumber1").ToString().Trim(Casino_Config.Inst.trim_char_arry)).Split('|');
        for (int i = 0; i < 5; i++)
        {
            // Entries here are "code-joker", with no replace part.
            string[] parts = array[i].Split('-');
            Card[i] = parts[0];
            Joker[i] = Convert.ToBoolean(Convert.ToInt32(parts[1]));
        }
        CalculateWinningPayment();
        CalculateWinningPtXml();
        UpdateMemberStatus();
        UpdateFevPointMemStatus();
        // A flush opens a new fever row with the flush suit. During a running fever, ROW stays on
        // the current row, so the new row waits until HandleAllFlushFever reaches it.
        if (payment == 6)
        {
            flushCnt++;
            if (!FeverFlush)
            {
                ROW = flushCnt;
            }
            FeverFlush = true;
            FlushFever(flushCnt, CurrentSuit);
        }
        FeverCountForXml();
        // Only replaced cards get reveal timers, each 0.2 s after the previous one, so replace
        // {T,F,T,F,F} reveals card 1 at 0.2 s, card 3 at 0.4 s and card 5 at 0.6 s. Card 5 is
        // always scheduled last, because its tick finishes the round.
        float delay = 0f;
        if (replace[0])
        {
            Invoke("Timer_Card1_Tick", 0.2f + delay);
            delay = 0.2f + delay;
        }
        if (replace[1])
        {
            Invoke("Timer_Card2_Tick", 0.2f + delay);
            delay = 0.2f + delay;
        }
        if (replace[2])
        {
            Invoke("Timer_Card3_Tick", 0.2f + delay);
            delay = 0.2f + delay;
        }
        if (replace[3])
        {
            Invoke("Timer_Card4_Tick", 0.2f + delay);
            delay = 0.2f + delay;
        }
        Invoke("Timer_Card5_Tick", 0.2f + delay);
    }

    /// <summary>
    /// Handles the first-deal result. It stores the ticket and bonus flag, counts a game, reads the
    /// five cards, marks cards to keep with AutoHeld, and reveals the cards at 0.2 s intervals.
    /// Timer_Card5_Tick then opens the hold phase because dealcount is 1.
    /// </summary>
    internal void SetFirstPlaceBetResponce(JSONObject data)
    {
        Debug.Log(data.GetField("winNumber1").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        array = (data.GetField("winNumber1").ToString().Trim(Casino_Config.Inst.trim_char_arry)).Split('|');
        Debug.Log(data.GetField("ticket_id").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        lastTicketId = data.GetField("ticket_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        Debug.Log(data.GetField("mainX").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        DoubleBonus = Convert.ToInt32(data.GetField("mainX").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        spzm_gamecnt++;
        for (int i = 0; i < 5; i++)
        {
            string[] parts = array[i].Split('-');
            Card[i] = parts[0];
            Joker[i] = Convert.ToBoolean(Convert.ToInt32(parts[1]));
        }
        // With the bonus, the chart is shown doubled. UpdateDealButton's draw branch uses the same
        // doubled chart.
        if (DoubleBonus == 1)
        {
            logo.enabled = true;
            UpdatePaymentChartDouble();
        }
        else
        {
            logo.enabled = false;
        }
        // AutoHeld scores the hand and sets pno_firstdeal, which CalculateWinningPtXml then reads,
        // so the order must stay.
        AutoHeld();
        CalculateWinningPtXml();
        Invoke("Timer_Card1_Tick", 0.2f);
        Invoke("Timer_Card2_Tick", 0.4f);
        Invoke("Timer_Card3_Tick", 0.6f);
        Invoke("Timer_Card4_Tick", 0.8f);
        Invoke("Timer_Card5_Tick", 1f);
    }

    /// <summary>
    /// Sends the first-deal request carrying only the bet, as card_details {"0": bet}.
    /// </summary>
    private void CreateFirstBetData()
    {
        JSONObject request = new JSONObject();
        JSONObject data = new JSONObject();
        JSONObject fieldJObject = new JSONObject();
        fieldJObject.AddField("0", betamt.ToString());
        if (fieldJObject.ToString() != "null")
        {
            request.AddField("en", "FEVER_J_BONUS_FIRST_BET");
            request.AddField("_id", GS.Inst._userData.Id);
            data.AddField("card_details", fieldJObject);
            request.AddField("data", data);
            request.AddField("AC", false);
            SocketHandler.Inst.SendData(request);
        }
    }

    /// <summary>
    /// Sends the draw request with the ticket and one replace flag per position, keyed "0".."4".
    /// true means that card is dealt again.
    /// </summary>
    private void CreateBetData()
    {
        JSONObject request = new JSONObject();
        JSONObject data = new JSONObject();
        JSONObject fieldJObject = new JSONObject();
        int cardNo = 0;
        foreach (bool value in replace)
        {
            fieldJObject.AddField(cardNo.ToString(), value);
            cardNo++;
        }
        if (fieldJObject.ToString() != "null")
        {
            request.AddField("en", "FEVER_J_BONUS_PLACE_BET");
            request.AddField("_id", GS.Inst._userData.Id);
            data.AddField("cards", fieldJObject);
            data.AddField("ticket_id", lastTicketId);
            request.AddField("data", data);
            request.AddField("AC", false);
            SocketHandler.Inst.SendData(request);
        }
    }

    /// <summary>
    /// Scores the hand in Card from best to worst. It blanks cards, rebuilds sort, and returns the
    /// first category that matches. Each paying category also starts its blink timer, and four of a
    /// kind or better sets PmemPaycnt. The check that matches leaves the cards that make it in
    /// cards.
    /// </summary>
    private int BlinkPayment()
    {
        for (int i = 0; i < 5; i++)
        {
            cards[i].suit = (int)CardSuit.NOSUIT;
            cards[i].rank = (int)CardRank.NORANK;
        }
        SortCard();
        if (GameKingPayment())
        {
            InvokeRepeating("Timer_GKBLINK_Tick", 0.2f, 0.2f);
            PmemPaycnt = true;
            return (int)PaymentNo.GAMEKING;
        }
        if (RoyalFlushPayment())
        {
            InvokeRepeating("Timer_RFBLINK_Tick", 0.2f, 0.2f);
            PmemPaycnt = true;
            return (int)PaymentNo.ROYALFLUSH;
        }
        if (StraightFlushPayment())
        {
            InvokeRepeating("Timer_STRFLUSHBLINK_Tick", 0.2f, 0.2f);
            PmemPaycnt = true;
            return (int)PaymentNo.STRAIGHTFLUSH;
        }
        if (FourofKindPayment())
        {
            InvokeRepeating("Timer_FKBLINK_Tick", 0.2f, 0.2f);
            PmemPaycnt = true;
            return (int)PaymentNo.FOUROFKIND;
        }
        if (FullHousePayment())
        {
            InvokeRepeating("Timer_FHBLINK_Tick", 0.2f, 0.2f);
            return (int)PaymentNo.FULLHOUSE;
        }
        if (FlushPayment())
        {
            InvokeRepeating("Timer_FLUSHBLINK_Tick", 0.2f, 0.2f);
            return (int)PaymentNo.FLUSH;
        }
        if (StraightPayment())
        {
            InvokeRepeating("Timer_STRBLINK_Tick", 0.2f, 0.2f);
            return (int)PaymentNo.STRAIGHT;
        }
        if (ThreeofKindPayment())
        {
            InvokeRepeating("Timer_TKBLINK_Tick", 0.2f, 0.2f);
            return (int)PaymentNo.THREEOFKIND;
        }
        if (TwoPairPayment())
        {
            InvokeRepeating("Timer_TPBLINK_Tick", 0.2f, 0.2f);
            return (int)PaymentNo.TWOPAIR;
        }
        if (JacksBetterPayment())
        {
            InvokeRepeating("Timer_JBBLINK_Tick", 0.2f, 0.2f);
            return (int)PaymentNo.HIGHPAIR;
        }
        if (isFourToRoyal())
        {
            return (int)PaymentNo.FOURTOROYAL;
        }
        if (isFourToFlush())
        {
            return (int)PaymentNo.FOURTOFLUSH;
        }
        if (isFourToStraight())
        {
            return (int)PaymentNo.FOURTOSTRAIGHT;
        }
        if (isThreeToFlush())
        {
            return (int)PaymentNo.THREETOFLUSH;
        }
        if (isPair())
        {
            return (int)PaymentNo.LOWPAIR;
        }
        if (anyHighCards())
        {
            return (int)PaymentNo.HIGHCARDS;
        }
        return (int)PaymentNo.STONES;
    }

    /// <summary>
    /// Looks only at suit index 2 and counts face values 10..A in that suit. Five of them is a game
    /// king, so that suit's royal flush is reported here before RoyalFlushPayment sees it.
    /// </summary>
    private bool GameKingPayment()
    {
        int count = 0;
        for (int i = 2; i < 3; i++)
        {
            count = 0;
            for (int j = 8; j < RANKS; j++)
            {
                if (sort[i, j])
                {
                    count++;
                }
            }
            if (count == 5)
            {
                int rank = 10;
                for (int k = 0; k < 5; k++)
                {
                    cards[k].suit = i;
                    cards[k].rank = rank;
                    rank++;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Looks for a royal flush: all five values 10..A in one suit. It fills cards with values 10 to
    /// 14.
    /// </summary>
    private bool RoyalFlushPayment()
    {
        for (int i = 0; i < SUITS; i++)
        {
            int count = 0;
            for (int j = 8; j <= 12; j++)
            {
                if (sort[i, j])
                {
                    count++;
                }
            }
            if (count == 5)
            {
                int rank = 10;
                for (int k = 0; k < 5; k++)
                {
                    cards[k].suit = i;
                    cards[k].rank = rank;
                    rank++;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The first pass handles the ace-low straight flush: the suit has the ace and values 2..5. The
    /// second pass slides a five-rank window from index 0 to 8 (values 2..6 up to 10..A) and
    /// returns the first suit where all five are present.
    /// </summary>
    private bool StraightFlushPayment()
    {
        int count = 0;
        for (int i = 0; i < SUITS; i++)
        {
            if (sort[i, 12])
            {
                for (int j = 0; j < 1; j++)
                {
                    count = 0;
                    for (int k = 0; k < 4; k++)
                    {
                        if (sort[i, j + k])
                        {
                            count++;
                        }
                    }
                    if (count == 4)
                    {
                        int cardNo = 0;
                        for (int l = 0; l < 5; l++)
                        {
                            if (sort[i, j + l])
                            {
                                cards[cardNo].suit = i;
                                cards[cardNo++].rank = j + l + 2;
                            }
                            else if (sort[i, 12])
                            {
                                // Stores the ace as face value 14 in the slot that follows the
                                // four low cards.
                                j = 12;
                                cards[cardNo].suit = i;
                                cards[cardNo++].rank = j + 2;
                            }
                        }
                        return true;
                    }
                }
            }
        }
        for (int i = 0; i < SUITS; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                count = 0;
                for (int k = 0; k < 5; k++)
                {
                    if (sort[i, j + k])
                    {
                        count++;
                    }
                }
                if (count == 5)
                {
                    for (int l = 0; l < 5; l++)
                    {
                        cards[l].suit = i;
                        cards[l].rank = j + l + 2;
                    }
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Looks for a rank held in all four suits and fills cards with those four. The fifth card is
    /// not kept.
    /// </summary>
    private bool FourofKindPayment()
    {
        for (int i = 0; i < RANKS; i++)
        {
            int count = 0;
            for (int j = 0; j < SUITS; j++)
            {
                if (sort[j, i])
                {
                    count++;
                }
            }
            if (count == 4)
            {
                int cardNo = 0;
                for (int k = 0; k < SUITS; k++)
                {
                    if (sort[k, i])
                    {
                        cards[cardNo].suit = k;
                        cards[cardNo++].rank = i + 2;
                    }
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Walks the ranks in order and collects every held card into hand as it goes. Once one
    /// three-of-a-kind and one pair have both been seen, hand holds the whole five-card hand sorted
    /// by rank, and it is copied into cards.
    /// </summary>
    private bool FullHousePayment()
    {
        int threes = 0;
        int pairs = 0;
        int cardNo = 0;
        cardData[] hand = new cardData[5];
        for (int i = 0; i < RANKS; i++)
        {
            int count = 0;
            for (int j = 0; j < SUITS; j++)
            {
                if (sort[j, i])
                {
                    count++;
                    hand[cardNo].suit = j;
                    hand[cardNo].rank = i + 2;
                    cardNo++;
                }
            }
            if (count == 3)
            {
                threes++;
            }
            if (count == 2)
            {
                pairs++;
            }
            if (threes == 1 && pairs == 1)
            {
                for (int k = 0; k < 5; k++)
                {
                    cards[k] = hand[k];
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Looks for a suit with all five cards. It stores them in rank order and records the suit in
    /// CurrentSuit for the fever row.
    /// </summary>
    private bool FlushPayment()
    {
        for (int i = 0; i < SUITS; i++)
        {
            int count = 0;
            for (int j = 0; j < RANKS; j++)
            {
                if (sort[i, j])
                {
                    count++;
                }
            }
            if (count == 5)
            {
                int cardNo = 0;
                for (int k = 0; k < RANKS; k++)
                {
                    if (sort[i, k])
                    {
                        cards[cardNo].suit = i;
                        cards[cardNo++].rank = k + 2;
                    }
                }
                CurrentSuit = i;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Straight of any suits. Each window takes the first suit found for each rank. In the ace-low
    /// pass, values 2..5 must all be present, and the ace of the suit being checked is added as
    /// value 14. The main pass needs all five ranks of a window, for example indexes 1..5 for
    /// values 3..7.
    /// </summary>
    private bool StraightPayment()
    {
        cardData[] hand = new cardData[5];
        int count = 0;
        for (int i = 0; i < SUITS; i++)
        {
            if (sort[i, 12])
            {
                for (int j = 0; j < 1; j++)
                {
                    count = 0;
                    for (int k = 0; k < 4; k++)
                    {
                        for (int l = 0; l < SUITS; l++)
                        {
                            if (sort[l, j + k])
                            {
                                hand[count].suit = l;
                                hand[count].rank = j + k + 2;
                                count++;
                                break;
                            }
                        }
                    }
                    if (count != 4)
                    {
                        continue;
                    }
                    for (int m = 0; m < 4; m++)
                    {
                        cards[m] = hand[m];
                    }
                    if (sort[i, 12])
                    {
                        j = 12;
                        cards[4].suit = i;
                        cards[4].rank = j + 2;
                    }
                    return true;
                }
            }
        }
        for (int j = 0; j < 9; j++)
        {
            count = 0;
            for (int k = 0; k < 5; k++)
            {
                for (int l = 0; l < SUITS; l++)
                {
                    if (sort[l, j + k])
                    {
                        hand[count].suit = l;
                        hand[count].rank = j + k + 2;
                        count++;
                        break;
                    }
                }
            }
            if (count == 5)
            {
                for (int n = 0; n < 5; n++)
                {
                    cards[n] = hand[n];
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Looks for a rank held in exactly three suits and fills cards with those three.
    /// </summary>
    private bool ThreeofKindPayment()
    {
        for (int i = 0; i < RANKS; i++)
        {
            int count = 0;
            for (int j = 0; j < SUITS; j++)
            {
                if (sort[j, i])
                {
                    count++;
                }
            }
            if (count == 3)
            {
                int cardNo = 0;
                for (int suit = 0; suit < 4; suit++)
                {
                    if (sort[suit, i])
                    {
                        cards[cardNo].suit = suit;
                        cards[cardNo].rank = i + 2;
                        cardNo++;
                    }
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Collects both pairs in rank order. It returns when the second pair is found and copies only
    /// their four cards.
    /// </summary>
    private bool TwoPairPayment()
    {
        int cardNo = 0;
        int pairs = 0;
        cardData[] hand = new cardData[5];
        for (int i = 0; i < RANKS; i++)
        {
            int count = 0;
            for (int j = 0; j < SUITS; j++)
            {
                if (sort[j, i])
                {
                    count++;
                }
            }
            if (count == 2)
            {
                for (int j = 0; j < SUITS; j++)
                {
                    if (sort[j, i])
                    {
                        hand[cardNo].suit = j;
                        hand[cardNo].rank = i + 2;
                        cardNo++;
                    }
                }
                pairs++;
            }
            if (pairs != 2)
            {
                continue;
            }
            for (int j = 0; j < 4; j++)
            {
                cards[j] = hand[j];
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Looks for a pair among rank indexes 9..12, which are face values J to A. Lower pairs fall
    /// through to isPair.
    /// </summary>
    private bool JacksBetterPayment()
    {
        int count = 0;
        int cardNo = 0;
        for (int i = 9; i < RANKS; i++)
        {
            count = 0;
            for (int j = 0; j < SUITS; j++)
            {
                if (sort[j, i])
                {
                    count++;
                }
            }
            if (count == 2)
            {
                for (int k = 0; k < SUITS; k++)
                {
                    if (sort[k, i])
                    {
                        cards[cardNo].suit = k;
                        cards[cardNo].rank = i + 2;
                        cardNo++;
                    }
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Four of the five royal values 10..A in one suit. Those four go into cards for AutoHeld.
    /// </summary>
    private bool isFourToRoyal()
    {
        for (int i = 0; i < SUITS; i++)
        {
            int count = 0;
            for (int j = 8; j <= 12; j++)
            {
                if (sort[i, j])
                {
                    count++;
                }
            }
            if (count == 4)
            {
                int cardNo = 0;
                for (int k = 8; k < RANKS; k++)
                {
                    if (sort[i, k])
                    {
                        cards[cardNo].suit = i;
                        cards[cardNo].rank = k + 2;
                        cardNo++;
                    }
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Four cards of one suit, kept for the draw.
    /// </summary>
    private bool isFourToFlush()
    {
        int cardNo = 0;
        for (int i = 0; i < SUITS; i++)
        {
            int count = 0;
            for (int j = 0; j < RANKS; j++)
            {
                if (sort[i, j])
                {
                    count++;
                }
            }
            if (count == 4)
            {
                for (int j = 0; j < RANKS; j++)
                {
                    if (sort[i, j])
                    {
                        cards[cardNo].suit = i;
                        cards[cardNo].rank = j + 2;
                        cardNo++;
                    }
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Open or inside four-card straight. The main pass accepts a five-rank window with four ranks
    /// present, for example values 5,6,8,9 in the window 5..9. The ace-low pass counts present
    /// ranks among values 2..5 and adds the ace.
    /// </summary>
    private bool isFourToStraight()
    {
        cardData[] hand = new cardData[5];
        int count = 0;
        for (int i = 0; i < SUITS; i++)
        {
            if (sort[i, 12])
            {
                for (int j = 0; j < 1; j++)
                {
                    count = 0;
                    for (int k = 0; k < 4; k++)
                    {
                        for (int l = 0; l < SUITS; l++)
                        {
                            if (sort[l, j + k])
                            {
                                hand[count].suit = l;
                                hand[count].rank = j + k + 2;
                                count++;
                                break;
                            }
                        }
                    }
                    if (count != 3)
                    {
                        continue;
                    }
                    for (int m = 0; m < 3; m++)
                    {
                        cards[m] = hand[m];
                    }
                    if (sort[i, 12])
                    {
                        j = 12;
                        cards[3].suit = i;
                        cards[3].rank = j + 2;
                    }
                    return true;
                }
            }
        }
        for (int j = 0; j < 9; j++)
        {
            count = 0;
            for (int k = 0; k < 5; k++)
            {
                for (int l = 0; l < SUITS; l++)
                {
                    if (sort[l, j + k])
                    {
                        hand[count].suit = l;
                        hand[count].rank = j + k + 2;
                        count++;
                        break;
                    }
                }
            }
            if (count == 4)
            {
                for (int n = 0; n < 4; n++)
                {
                    cards[n] = hand[n];
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same window logic as isFourToStraight, but it counts three ranks in a window (two plus the
    /// ace in the ace-low pass).
    /// </summary>
    private bool isThreeStraight()
    {
        cardData[] hand = new cardData[5];
        int count = 0;
        for (int i = 0; i < SUITS; i++)
        {
            if (sort[i, 12])
            {
                for (int j = 0; j < 1; j++)
                {
                    count = 0;
                    for (int k = 0; k < 4; k++)
                    {
                        for (int l = 0; l < SUITS; l++)
                        {
                            if (sort[l, j + k])
                            {
                                hand[count].suit = l;
                                hand[count].rank = j + k + 2;
                                count++;
                                break;
                            }
                        }
                    }
                    if (count != 2)
                    {
                        continue;
                    }
                    for (int m = 0; m < 2; m++)
                    {
                        cards[m] = hand[m];
                    }
                    if (sort[i, 12])
                    {
                        j = 12;
                        cards[2].suit = i;
                        cards[2].rank = j + 2;
                    }
                    return true;
                }
            }
        }
        for (int j = 0; j < 9; j++)
        {
            count = 0;
            for (int k = 0; k < 5; k++)
            {
                for (int l = 0; l < SUITS; l++)
                {
                    if (sort[l, j + k])
                    {
                        hand[count].suit = l;
                        hand[count].rank = j + k + 2;
                        count++;
                        break;
                    }
                }
            }
            if (count == 3)
            {
                for (int n = 0; n < 3; n++)
                {
                    cards[n] = hand[n];
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Three cards of one suit, kept for the draw.
    /// </summary>
    private bool isThreeToFlush()
    {
        int cardNo = 0;
        for (int i = 0; i < SUITS; i++)
        {
            int count = 0;
            for (int j = 0; j < RANKS; j++)
            {
                if (sort[i, j])
                {
                    count++;
                }
            }
            if (count == 3)
            {
                for (int j = 0; j < RANKS; j++)
                {
                    if (sort[i, j])
                    {
                        cards[cardNo].suit = i;
                        cards[cardNo].rank = j + 2;
                        cardNo++;
                    }
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Any pair, lowest rank first. Reached only when no paying combination matched, so it is a
    /// pair below jacks.
    /// </summary>
    private bool isPair()
    {
        int cardNo = 0;
        for (int i = 0; i < RANKS; i++)
        {
            int count = 0;
            for (int j = 0; j < SUITS; j++)
            {
                if (sort[j, i])
                {
                    count++;
                }
            }
            if (count == 2)
            {
                for (int j = 0; j < SUITS; j++)
                {
                    if (sort[j, i])
                    {
                        cards[cardNo].suit = j;
                        cards[cardNo].rank = i + 2;
                        cardNo++;
                    }
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Collects every jack, queen, king or ace. The hand has five cards, so count stays within the
    /// array.
    /// </summary>
    private bool anyHighCards()
    {
        int count = 0;
        for (int i = 9; i < RANKS; i++)
        {
            for (int j = 0; j < SUITS; j++)
            {
                if (sort[j, i])
                {
                    cards[count].suit = j;
                    cards[count].rank = i + 2;
                    count++;
                }
            }
        }
        if (count != 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Clears the grid and marks each card in Card. Every code is one suit digit plus a hexadecimal
    /// face value. For example, "1E" sets sort[1, 12] (face value 14) and stores suit 1 and rank
    /// index 12 for that position.
    /// </summary>
    private void SortCard()
    {
        for (int i = 0; i < SUITS; i++)
        {
            for (int j = 0; j < RANKS; j++)
            {
                sort[i, j] = false;
            }
        }
        for (int k = 0; k < 5; k++)
        {
            string suitCode = Card[k].Substring(0, 1);
            string rankCode = Card[k].Substring(1);
            int suit = Convert.ToInt32(suitCode);
            int rank = int.Parse(rankCode, NumberStyles.HexNumber);
            rank -= 2;
            sort[suit, rank] = true;
            HandSuit[k] = suit;
            HandRank[k] = rank;
            suitarray[k] = suit;
            rankarray[k] = rank;
        }
    }

    /// <summary>
    /// Lets "S" and "P" members fall back to "N" through Smemlevel and Pmemlevel, once enough games
    /// have been played.
    /// </summary>
    private void UpdateMemberType()
    {
        if (spzm_gamecnt >= db_delay)
        {
            if (mem_type == "S")
            {
                Smemlevel();
            }
            if (mem_type == "P")
            {
                Pmemlevel();
            }
        }
    }

    /// <summary>
    /// An "S" member with a positive spmem_amt stays as is. Otherwise the member is reset to "N"
    /// with 0.
    /// </summary>
    private bool Smemlevel()
    {
        if (mem_type == "S" && spmem_amt > 0)
        {
            return true;
        }
        spmem_amt = 0;
        mem_type = "N";
        return true;
    }

    /// <summary>
    /// A "P" member whose spmem_amt has dropped to 0 or below goes back to "N" with 0.
    /// </summary>
    private bool Pmemlevel()
    {
        if (spmem_amt <= 0)
        {
            mem_type = "N";
            spmem_amt = 0;
        }
        return true;
    }

    /// <summary>
    /// Copies the row in play into the xml fields after each draw while a fever runs.
    /// </summary>
    private void FeverCountForXml()
    {
        if (FeverFlush)
        {
            flushcntxml = flushArr[ROW, 1];
            suitfeverxml = flushArr[ROW, 0];
        }
    }

    /// <summary>
    /// Applies this hand's fever points, the sum of ColorPtsCard: subtracted from spmem_amt for
    /// "P", added for "S", and always subtracted from masamt.
    /// </summary>
    private void UpdateFevPointMemStatus()
    {
        if (mem_type == "P")
        {
            spmem_amt -= ColorPtsCard[0] + ColorPtsCard[1] + ColorPtsCard[2] + ColorPtsCard[3] + ColorPtsCard[4];
        }
        if (mem_type == "S")
        {
            spmem_amt += ColorPtsCard[0] + ColorPtsCard[1] + ColorPtsCard[2] + ColorPtsCard[3] + ColorPtsCard[4];
        }
        masamt -= ColorPtsCard[0] + ColorPtsCard[1] + ColorPtsCard[2] + ColorPtsCard[3] + ColorPtsCard[4];
        UpdateMemberType();
    }

    /// <summary>
    /// Applies winning_point_xml to spmem_amt the opposite way for "P" (subtract) and "S" (add).
    /// </summary>
    private void UpdateMemberStatus()
    {
        if (mem_type == "P")
        {
            spmem_amt -= winning_point_xml;
        }
        if (mem_type == "S")
        {
            spmem_amt += winning_point_xml;
        }
        UpdateMemberType();
    }

    /// <summary>
    /// Scores the final hand and raises the Calculate flag of its category, which enables take and
    /// double-up. The result is kept both as payment (for the fever check) and as pno_firstdeal
    /// (for the joker doubling and win points).
    /// </summary>
    private void CalculateWinningPayment()
    {
        int paymentNo;
        switch (paymentNo = BlinkPayment())
        {
            case 1:
                CalculateGameKingFlag = true;
                PmemPaycnt = true;
                break;
            case 2:
                CalculateRoyalFlushFlag = true;
                PmemPaycnt = true;
                break;
            case 3:
                CalculateStraightFlushFlag = true;
                PmemPaycnt = true;
                break;
            case 4:
                CalculateFourOfAKindFlag = true;
                PmemPaycnt = true;
                break;
            case 5:
                CalculateFullHouseFlag = true;
                break;
            case 6:
                CalculateFlushFlag = true;
                break;
            case 7:
                CalculateStraightFlag = true;
                break;
            case 8:
                CalculateThreeOfAKindFlag = true;
                break;
            case 9:
                CalculateTwoPairFlag = true;
                break;
            case 10:
                CalculateJacksOrBetterFlag = true;
                break;
        }
        payment = paymentNo;
        pno_firstdeal = payment;
    }

    /// <summary>
    /// Before the draw, each card to be replaced turns face down and loses its joker and fever
    /// badge. Kept cards stay face up, but their held markers are hidden during the deal.
    /// </summary>
    private void DisplayCloseCardForDraw()
    {
        bool showCard = false;
        if (replace[0])
        {
            imgcard[0].sprite = spClosedCard;
            card1.enabled = true;
            img_joker1.enabled = false;
            WhichCardToDisplay(suitarray[0], rankarray[0], 0, showCard);
            if (FeverFlush)
            {
                FeverFlushPtCard[0] = 0;
                FeverFlushCardFlag[0] = false;
                img_nobox[0].enabled = false;
                txt_nobox[0].text = "";
            }
        }
        else
        {
            img_held1.gameObject.SetActive(false);
        }
        if (replace[1])
        {
            imgcard[1].sprite = spClosedCard;
            card2.enabled = true;
            img_joker2.enabled = false;
            WhichCardToDisplay(suitarray[1], rankarray[1], 1, showCard);
            if (FeverFlush)
            {
                FeverFlushPtCard[1] = 0;
                FeverFlushCardFlag[1] = false;
                img_nobox[1].enabled = false;
                txt_nobox[1].text = "";
            }
        }
        else
        {
            img_held2.gameObject.SetActive(false);
        }
        if (replace[2])
        {
            imgcard[2].sprite = spClosedCard;
            card3.enabled = true;
            img_joker3.enabled = false;
            WhichCardToDisplay(suitarray[2], rankarray[2], 2, showCard);
            if (FeverFlush)
            {
                FeverFlushPtCard[2] = 0;
                FeverFlushCardFlag[2] = false;
                img_nobox[2].enabled = false;
                txt_nobox[2].text = "";
            }
        }
        else
        {
            img_held3.gameObject.SetActive(false);
        }
        if (replace[3])
        {
            imgcard[3].sprite = spClosedCard;
            card4.enabled = true;
            img_joker4.enabled = false;
            WhichCardToDisplay(suitarray[3], rankarray[3], 3, showCard);
            if (FeverFlush)
            {
                FeverFlushPtCard[3] = 0;
                FeverFlushCardFlag[3] = false;
                img_nobox[3].enabled = false;
                txt_nobox[3].text = "";
            }
        }
        else
        {
            img_held4.gameObject.SetActive(false);
        }
        if (replace[4])
        {
            imgcard[4].sprite = spClosedCard;
            card5.enabled = true;
            img_joker5.enabled = false;
            WhichCardToDisplay(suitarray[4], rankarray[4], 4, showCard);
            if (FeverFlush)
            {
                FeverFlushPtCard[4] = 0;
                FeverFlushCardFlag[4] = false;
                img_nobox[4].enabled = false;
                txt_nobox[4].text = "";
            }
        }
        else
        {
            img_held5.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Last reveal tick. It draws card 5 and clears DisplayingCardsFlag. After the first deal
    /// (dealcount 1), it shows the held markers, applies the joker doubling, starts the
    /// hold/cancel/deal blinking and re-enables deal after 0.2 s. After the draw (dealcount 0), it
    /// applies the joker doubling and moves on to payout.
    /// </summary>
    private void Timer_Card5_Tick()
    {
        card5.enabled = false;
        erase_cardflag = true;
        WhichCardToDisplay(suitarray[4], rankarray[4], 4, erase_cardflag);
        if (Joker[4])
        {
            JokerDisplayFunction(4);
        }
        DisplayFevPointsCards(4);
        DisplayingCardsFlag = false;
        if (dealcount == 1 && !DisplayingCardsFlag)
        {
            if (!replace[0])
            {
                img_held1.gameObject.SetActive(true);
            }
            if (!replace[1])
            {
                img_held2.gameObject.SetActive(true);
            }
            if (!replace[2])
            {
                img_held3.gameObject.SetActive(true);
            }
            if (!replace[3])
            {
                img_held4.gameObject.SetActive(true);
            }
            if (!replace[4])
            {
                img_held5.gameObject.SetActive(true);
            }
            IsJoker();
            Invoke("Timer_SDelay_Tick", 0.2f);
            InvokeRepeating("Timer_HeldGlow_Tick", 0.2f, 0.2f);
            InvokeRepeating("Timer_CancelGlow_Tick", 0.2f, 0.2f);
            InvokeRepeating("Timer_DealGlow_Tick", 0.2f, 0.2f);
            setGameMsgTxt("strMsg005");
        }
        if (dealcount == 0)
        {
            IsJoker();
            FeverPointTransfer();
        }
        audioSource.PlayOneShot(media_card);
    }

    /// <summary>
    /// After the draw: during a fever, the fever points are paid first, and Timer_FevPoint_Tick
    /// makes the same win decision afterwards. A win at or above AUTO_TAKE_LIMIT is claimed at
    /// once. A smaller win offers take or double-up. No win closes the cards after 2 s.
    /// </summary>
    private void FeverPointTransfer()
    {
        if (FeverFlush)
        {
            InvokeRepeating("Timer_FevPoint_Tick", 0.1f, 0.1f);
            return;
        }
        if (CalculateGameKingFlag || CalculateRoyalFlushFlag || CalculateStraightFlushFlag || CalculateStraightFlag || CalculateFlushFlag || CalculateFourOfAKindFlag || CalculateFullHouseFlag || CalculateThreeOfAKindFlag || CalculateTwoPairFlag || CalculateJacksOrBetterFlag)
        {
            if (AutoTakeFunction())
            {
                takeflag = true;
                UpdateTakeButton();
                return;
            }
            takeflag = true;
            dupflag = true;
            bigflag = false;
            smallflag = false;
            betflag = false;
            deal_button_enable = false;
            InvokeRepeating("Timer_TakeGlow_Tick", 0.2f, 0.2f);
            InvokeRepeating("Timer_DupGlow_Tick", 0.2f, 0.2f);
            setGameMsgTxt("strMsg006");
        }
        else
        {
            Invoke("Timer_CloseCards_Tick", 2f);
            setGameMsgTxt("strMsg007");
        }
    }

    /// <summary>
    /// Claims the win. It clears every choice flag so nothing else can act, sends the claim with
    /// the ticket, and updates masamt. The payout animation starts only in TakeSuccessfully.
    /// </summary>
    private void UpdateTakeButton()
    {
        Debug.Log(takeflag);
        if (!(resultString == "1") || !takeflag)
        {
            return;
        }
        if (CalculateGameKingFlag || CalculateRoyalFlushFlag || CalculateStraightFlushFlag || CalculateStraightFlag || CalculateFlushFlag || CalculateFourOfAKindFlag || CalculateFullHouseFlag || CalculateThreeOfAKindFlag || CalculateTwoPairFlag || CalculateJacksOrBetterFlag)
        {
            takeflag = false;
            dupflag = false;
            bigflag = false;
            smallflag = false;
            betflag = false;
            deal_button_enable = false;
            SocketHandler.Inst.SendData(SocketEventManager.Inst.FEVER_J_BONUS_CLAIM(lastTicketId));
            UpdateMemMasAmt();
        }
    }

    /// <summary>
    /// Starts counting the claimed win into the balance with Timer_Take_Tick every 0.1 s, and
    /// leaves the take button lit while the other choices go dark.
    /// </summary>
    internal void TakeSuccessfully()
    {
        StopPaymentBlinking();
        InvokeRepeating("Timer_Take_Tick", 0.1f, 0.1f);
        CancelInvoke("Timer_TakeGlow_Tick");
        CancelInvoke("Timer_BigGlow_Tick");
        CancelInvoke("Timer_SmallGlow_Tick");
        CancelInvoke("Timer_DupGlow_Tick");
        take_buttonglow = true;
        small_buttonglow = false;
        big_buttonglow = false;
        dup_buttonglow = false;
        btn_take.enabled = true;
        btn_big.enabled = false;
        btn_small.enabled = false;
        btn_dup.enabled = false;
        setGameMsgTxt("strMsg013");
    }

    /// <summary>
    /// Starts a double-up. It needs a pending win and no guess already open. It hides the hand,
    /// shows one face-down card on the double-up screen, and sets bigflag and smallflag, which
    /// UpdateBigButton and UpdateSmallButton both require.
    /// </summary>
    private void UpdateDupButton()
    {
        if (dupflag && !bigflag && !smallflag && (CalculateJacksOrBetterFlag || CalculateTwoPairFlag || CalculateThreeOfAKindFlag || CalculateFullHouseFlag || CalculateFourOfAKindFlag || CalculateFlushFlag || CalculateStraightFlag || CalculateStraightFlushFlag || CalculateRoyalFlushFlag || CalculateGameKingFlag))
        {
            dupflag = false;
            bigflag = true;
            smallflag = true;
            betflag = false;
            deal_button_enable = false;
            show_dupcard = false;
            JokerCollapsed();
            DisplayCloseDupCard();
            WhichCardToDisplay(suitarray[0], rankarray[0], 0, show_dupcard);
            DoubleUpScreenOn();
            InvokeRepeating("Timer_BigGlow_Tick", 0.2f, 0.2f);
            InvokeRepeating("Timer_SmallGlow_Tick", 0.2f, 0.2f);
            CancelInvoke("Timer_DupGlow_Tick");
            dup_buttonglow = false;
            btn_dup.enabled = false;
            setGameMsgTxt("strMsg008");
            audioSource.PlayOneShot(media_dup);
        }
    }

    /// <summary>
    /// Shows the double-up layout: card 1 face down, the other cards and all markers and hold
    /// buttons hidden, and the three instruction lines filled from the language table.
    /// </summary>
    private void DoubleUpScreenOn()
    {
        card1.sprite = spClosedCard;
        card1.enabled = true;
        card2.enabled = false;
        card3.enabled = false;
        card4.enabled = false;
        card5.enabled = false;
        img_held1.gameObject.SetActive(false);
        img_held2.gameObject.SetActive(false);
        img_held3.gameObject.SetActive(false);
        img_held4.gameObject.SetActive(false);
        img_held5.gameObject.SetActive(false);
        imgheld1.gameObject.SetActive(false);
        imgheld2.gameObject.SetActive(false);
        imgheld3.gameObject.SetActive(false);
        imgheld4.gameObject.SetActive(false);
        imgheld5.gameObject.SetActive(false);
        dupScreen.SetActive(true);
        getLangValue("strFJBMsg1", dup_msg1);
        getLangValue("strFJBMsg2", dup_msg2);
        getLangValue("strFJBMsg3", dup_msg3);
        dup_msg1.gameObject.SetActive(true);
        dup_msg2.gameObject.SetActive(true);
        dup_msg3.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the double-up screen and clears its three instruction lines. DisplayCloseCard calls it
    /// at every round end.
    /// </summary>
    private void DoubleUpScreenOff()
    {
        dupScreen.SetActive(false);
        dup_msg1.text = "";
        dup_msg2.text = "";
        dup_msg3.text = "";
        dup_msg1.gameObject.SetActive(false);
        dup_msg2.gameObject.SetActive(false);
        dup_msg3.gameObject.SetActive(false);
    }

    /// <summary>
    /// Performs the same steps as TakeSuccessfully: count the win out and leave only the take
    /// button lit.
    /// </summary>
    private void SendTakeData()
    {
        StopPaymentBlinking();
        InvokeRepeating("Timer_Take_Tick", 0.1f, 0.1f);
        CancelInvoke("Timer_TakeGlow_Tick");
        CancelInvoke("Timer_BigGlow_Tick");
        CancelInvoke("Timer_SmallGlow_Tick");
        CancelInvoke("Timer_DupGlow_Tick");
        take_buttonglow = true;
        small_buttonglow = false;
        big_buttonglow = false;
        dup_buttonglow = false;
        btn_take.enabled = true;
        btn_big.enabled = false;
        btn_small.enabled = false;
        btn_dup.enabled = false;
        setGameMsgTxt("strMsg013");
    }

    /// <summary>
    /// Moves the win into the balance in shrinking steps: 1000 while above 1000, then 100 while
    /// above 100, 10 while above 10, then 1. For example, 1250 goes 250, 150, 50, 40, 30, 20, 10, 9
    /// ... 0. The tick after an amount hits 0 clears its flag.
    /// </summary>
    private void Timer_Take_Tick()
    {
        audioSource.PlayOneShot(media_take);
        if (CalculateJacksOrBetterFlag)
        {
            if (JacksOrBetterAmt > 1000)
            {
                if (JacksOrBetterAmt != 0)
                {
                    JacksOrBetterAmt -= 1000;
                    GS.Inst._userData.TotalChips += 1000.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_jb.text = Convert.ToString(JacksOrBetterAmt);
                }
            }
            else if (JacksOrBetterAmt <= 1000 && JacksOrBetterAmt > 100)
            {
                if (JacksOrBetterAmt != 0)
                {
                    JacksOrBetterAmt -= 100;
                    GS.Inst._userData.TotalChips += 100.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_jb.text = Convert.ToString(JacksOrBetterAmt);
                }
            }
            else if (JacksOrBetterAmt <= 100 && JacksOrBetterAmt > 10)
            {
                if (JacksOrBetterAmt != 0)
                {
                    JacksOrBetterAmt -= 10;
                    GS.Inst._userData.TotalChips += 10.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_jb.text = Convert.ToString(JacksOrBetterAmt);
                }
            }
            else if (JacksOrBetterAmt <= 10 && JacksOrBetterAmt != 0)
            {
                JacksOrBetterAmt--;
                GS.Inst._userData.TotalChips += 1.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_jb.text = Convert.ToString(JacksOrBetterAmt);
            }
            else
            {
                CalculateJacksOrBetterFlag = false;
            }
        }
        if (CalculateTwoPairFlag)
        {
            if (TwopairAmt > 1000)
            {
                if (TwopairAmt != 0)
                {
                    TwopairAmt -= 1000;
                    GS.Inst._userData.TotalChips += 1000.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_2p.text = Convert.ToString(TwopairAmt);
                }
            }
            else if (TwopairAmt <= 1000 && TwopairAmt > 100)
            {
                if (TwopairAmt != 0)
                {
                    TwopairAmt -= 100;
                    GS.Inst._userData.TotalChips += 100.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_2p.text = Convert.ToString(TwopairAmt);
                }
            }
            else if (TwopairAmt <= 100 && TwopairAmt > 10)
            {
                if (TwopairAmt != 0)
                {
                    TwopairAmt -= 10;
                    GS.Inst._userData.TotalChips += 10.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_2p.text = Convert.ToString(TwopairAmt);
                }
            }
            else if (TwopairAmt <= 10 && TwopairAmt != 0)
            {
                TwopairAmt--;
                GS.Inst._userData.TotalChips += 1.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_2p.text = Convert.ToString(TwopairAmt);
            }
            else
            {
                CalculateTwoPairFlag = false;
            }
        }
        if (CalculateThreeOfAKindFlag)
        {
            if (ThreeofkindAmt > 1000)
            {
                if (ThreeofkindAmt != 0)
                {
                    ThreeofkindAmt -= 1000;
                    GS.Inst._userData.TotalChips += 1000.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_3ok.text = Convert.ToString(ThreeofkindAmt);
                }
            }
            else if (ThreeofkindAmt <= 1000 && ThreeofkindAmt > 100)
            {
                if (ThreeofkindAmt != 0)
                {
                    ThreeofkindAmt -= 100;
                    GS.Inst._userData.TotalChips += 100.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_3ok.text = Convert.ToString(ThreeofkindAmt);
                }
            }
            else if (ThreeofkindAmt <= 100 && ThreeofkindAmt > 10)
            {
                if (ThreeofkindAmt != 0)
                {
                    ThreeofkindAmt -= 10;
                    GS.Inst._userData.TotalChips += 10.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_3ok.text = Convert.ToString(ThreeofkindAmt);
                }
            }
            else if (ThreeofkindAmt <= 10 && ThreeofkindAmt != 0)
            {
                ThreeofkindAmt--;
                GS.Inst._userData.TotalChips += 1.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_3ok.text = Convert.ToString(ThreeofkindAmt);
            }
            else
            {
                CalculateThreeOfAKindFlag = false;
            }
        }
        if (CalculateStraightFlag)
        {
            if (StraightAmt > 1000)
            {
                if (StraightAmt != 0)
                {
                    StraightAmt -= 1000;
                    GS.Inst._userData.TotalChips += 1000.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_st.text = Convert.ToString(StraightAmt);
                }
            }
            else if (StraightAmt <= 1000 && StraightAmt > 100)
            {
                if (StraightAmt != 0)
                {
                    StraightAmt -= 100;
                    GS.Inst._userData.TotalChips += 100.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_st.text = Convert.ToString(StraightAmt);
                }
            }
            else if (StraightAmt <= 100 && StraightAmt > 10)
            {
                if (StraightAmt != 0)
                {
                    StraightAmt -= 10;
                    GS.Inst._userData.TotalChips += 10.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_st.text = Convert.ToString(StraightAmt);
                }
            }
            else if (StraightAmt <= 10 && StraightAmt != 0)
            {
                StraightAmt--;
                GS.Inst._userData.TotalChips += 1.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_st.text = Convert.ToString(StraightAmt);
            }
            else
            {
                CalculateStraightFlag = false;
            }
        }
        if (CalculateFlushFlag)
        {
            if (FlushAmt > 1000)
            {
                if (FlushAmt != 0)
                {
                    FlushAmt -= 1000;
                    GS.Inst._userData.TotalChips += 1000.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_fl.text = Convert.ToString(FlushAmt);
                }
            }
            else if (FlushAmt <= 1000 && FlushAmt > 100)
            {
                if (FlushAmt != 0)
                {
                    FlushAmt -= 100;
                    GS.Inst._userData.TotalChips += 100.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_fl.text = Convert.ToString(FlushAmt);
                }
            }
            else if (FlushAmt <= 100 && FlushAmt > 10)
            {
                if (FlushAmt != 0)
                {
                    FlushAmt -= 10;
                    GS.Inst._userData.TotalChips += 10.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_fl.text = Convert.ToString(FlushAmt);
                }
            }
            else if (FlushAmt <= 10 && FlushAmt != 0)
            {
                FlushAmt--;
                GS.Inst._userData.TotalChips += 1.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_fl.text = Convert.ToString(FlushAmt);
            }
            else
            {
                CalculateFlushFlag = false;
            }
        }
        if (CalculateFullHouseFlag)
        {
            if (FullHouseAmt > 1000)
            {
                if (FullHouseAmt != 0)
                {
                    FullHouseAmt -= 1000;
                    GS.Inst._userData.TotalChips += 1000.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_fh.text = Convert.ToString(FullHouseAmt);
                }
            }
            else if (FullHouseAmt <= 1000 && FullHouseAmt > 100)
            {
                if (FullHouseAmt != 0)
                {
                    FullHouseAmt -= 100;
                    GS.Inst._userData.TotalChips += 100.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_fh.text = Convert.ToString(FullHouseAmt);
                }
            }
            else if (FullHouseAmt <= 100 && FullHouseAmt > 10)
            {
                if (FullHouseAmt != 0)
                {
                    FullHouseAmt -= 10;
                    GS.Inst._userData.TotalChips += 10.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_fh.text = Convert.ToString(FullHouseAmt);
                }
            }
            else if (FullHouseAmt <= 10 && FullHouseAmt != 0)
            {
                FullHouseAmt--;
                GS.Inst._userData.TotalChips += 1.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_fh.text = Convert.ToString(FullHouseAmt);
            }
            else
            {
                CalculateFullHouseFlag = false;
            }
        }
        if (CalculateFourOfAKindFlag)
        {
            if (FourofakindAmt > 1000)
            {
                if (FourofakindAmt != 0)
                {
                    FourofakindAmt -= 1000;
                    GS.Inst._userData.TotalChips += 1000.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_4ok.text = Convert.ToString(FourofakindAmt);
                }
            }
            else if (FourofakindAmt <= 1000 && FourofakindAmt > 100)
            {
                if (FourofakindAmt != 0)
                {
                    FourofakindAmt -= 100;
                    GS.Inst._userData.TotalChips += 100.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_4ok.text = Convert.ToString(FourofakindAmt);
                }
            }
            else if (FourofakindAmt <= 100 && FourofakindAmt > 10)
            {
                if (FourofakindAmt != 0)
                {
                    FourofakindAmt -= 10;
                    GS.Inst._userData.TotalChips += 10.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_4ok.text = Convert.ToString(FourofakindAmt);
                }
            }
            else if (FourofakindAmt <= 10 && FourofakindAmt != 0)
            {
                FourofakindAmt--;
                GS.Inst._userData.TotalChips += 1.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_4ok.text = Convert.ToString(FourofakindAmt);
            }
            else
            {
                CalculateFourOfAKindFlag = false;
            }
        }
        if (CalculateStraightFlushFlag)
        {
            if (StrFlushAmt > 1000)
            {
                if (StrFlushAmt != 0)
                {
                    StrFlushAmt -= 1000;
                    GS.Inst._userData.TotalChips += 1000.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_sf.text = Convert.ToString(StrFlushAmt);
                }
            }
            else if (StrFlushAmt <= 1000 && StrFlushAmt > 100)
            {
                if (StrFlushAmt != 0)
                {
                    StrFlushAmt -= 100;
                    GS.Inst._userData.TotalChips += 100.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_sf.text = Convert.ToString(StrFlushAmt);
                }
            }
            else if (StrFlushAmt <= 100 && StrFlushAmt > 10)
            {
                if (StrFlushAmt != 0)
                {
                    StrFlushAmt -= 10;
                    GS.Inst._userData.TotalChips += 10.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_sf.text = Convert.ToString(StrFlushAmt);
                }
            }
            else if (StrFlushAmt <= 10 && StrFlushAmt != 0)
            {
                StrFlushAmt--;
                GS.Inst._userData.TotalChips += 1.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_sf.text = Convert.ToString(StrFlushAmt);
            }
            else
            {
                CalculateStraightFlushFlag = false;
            }
        }
        if (CalculateRoyalFlushFlag)
        {
            if (RoyalFlushAmt > 1000)
            {
                if (RoyalFlushAmt != 0)
                {
                    RoyalFlushAmt -= 1000;
                    GS.Inst._userData.TotalChips += 1000.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_rf.text = Convert.ToString(RoyalFlushAmt);
                }
            }
            else if (RoyalFlushAmt <= 1000 && RoyalFlushAmt > 100)
            {
                if (RoyalFlushAmt != 0)
                {
                    RoyalFlushAmt -= 100;
                    GS.Inst._userData.TotalChips += 100.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_rf.text = Convert.ToString(RoyalFlushAmt);
                }
            }
            else if (RoyalFlushAmt <= 100 && RoyalFlushAmt > 10)
            {
                if (RoyalFlushAmt != 0)
                {
                    RoyalFlushAmt -= 10;
                    GS.Inst._userData.TotalChips += 10.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_rf.text = Convert.ToString(RoyalFlushAmt);
                }
            }
            else if (RoyalFlushAmt <= 10 && RoyalFlushAmt != 0)
            {
                RoyalFlushAmt--;
                GS.Inst._userData.TotalChips += 1.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_rf.text = Convert.ToString(RoyalFlushAmt);
            }
            else
            {
                CalculateRoyalFlushFlag = false;
            }
        }
        if (CalculateGameKingFlag)
        {
            if (GameKingAmt > 1000)
            {
                if (GameKingAmt != 0)
                {
                    GameKingAmt -= 1000;
                    GS.Inst._userData.TotalChips += 1000.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_gk.text = Convert.ToString(GameKingAmt);
                }
            }
            else if (GameKingAmt <= 1000 && GameKingAmt > 100)
            {
                if (GameKingAmt != 0)
                {
                    GameKingAmt -= 100;
                    GS.Inst._userData.TotalChips += 100.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_gk.text = Convert.ToString(GameKingAmt);
                }
            }
            else if (GameKingAmt <= 100 && GameKingAmt > 10)
            {
                if (GameKingAmt != 0)
                {
                    GameKingAmt -= 10;
                    GS.Inst._userData.TotalChips += 10.0;
                    txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txt_gk.text = Convert.ToString(GameKingAmt);
                }
            }
            else if (GameKingAmt <= 10 && GameKingAmt != 0)
            {
                GameKingAmt--;
                GS.Inst._userData.TotalChips += 1.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_gk.text = Convert.ToString(GameKingAmt);
            }
            else
            {
                CalculateGameKingFlag = false;
            }
        }
        // When every category has been paid out, the ticking stops and the table resets for the
        // next bet.
        if (!CalculateGameKingFlag && !CalculateRoyalFlushFlag && !CalculateStraightFlushFlag && !CalculateFourOfAKindFlag && !CalculateFullHouseFlag && !CalculateFlushFlag && !CalculateStraightFlag && !CalculateThreeOfAKindFlag && !CalculateTwoPairFlag && !CalculateJacksOrBetterFlag)
        {
            CancelInvoke("Timer_Take_Tick");
            DoubleUpScreenOff();
            DisplayCloseCard();
        }
    }

    private string ReqToGigps()
    {
        return string.Empty;
    }

    /// <summary>
    /// Takes the current win off masamt when it is claimed.
    /// </summary>
    private void UpdateMemMasAmt()
    {
        masamt -= winning_point_xml;
    }

    /// <summary>
    /// Picks the amount of the winning category. If several flags were set, the later checks
    /// override the earlier ones. A win of AUTO_TAKE_LIMIT (100000) or more returns true, so the
    /// caller claims it without offering a double-up.
    /// </summary>
    private bool AutoTakeFunction()
    {
        int winAmount = 0;
        if (CalculateGameKingFlag)
        {
            winAmount = GameKingAmt;
        }
        if (CalculateRoyalFlushFlag)
        {
            winAmount = RoyalFlushAmt;
        }
        if (CalculateStraightFlushFlag)
        {
            winAmount = StrFlushAmt;
        }
        if (CalculateFourOfAKindFlag)
        {
            winAmount = FourofakindAmt;
        }
        if (CalculateFullHouseFlag)
        {
            winAmount = FullHouseAmt;
        }
        if (CalculateFlushFlag)
        {
            winAmount = FlushAmt;
        }
        if (CalculateStraightFlag)
        {
            winAmount = StraightAmt;
        }
        if (CalculateThreeOfAKindFlag)
        {
            winAmount = ThreeofkindAmt;
        }
        if (CalculateTwoPairFlag)
        {
            winAmount = TwopairAmt;
        }
        if (CalculateJacksOrBetterFlag)
        {
            winAmount = JacksOrBetterAmt;
        }
        if (winAmount >= AUTO_TAKE_LIMIT)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Pays fever points one card at a time from left to right: each card's block waits until every
    /// earlier card is empty. The steps are 100, then 10, then 1, so 250 points go 150, 50, 40, 30,
    /// 20, 10, 9 ... 0. When every card is empty, the same win-or-close decision as
    /// FeverPointTransfer runs.
    /// </summary>
    private void Timer_FevPoint_Tick()
    {
        audioSource.PlayOneShot(media_take);
        if (FeverFlushCardFlag[0])
        {
            if (FeverFlushPtCard[0] > 100)
            {
                FeverFlushPtCard[0] -= 100;
                GS.Inst._userData.TotalChips += 100.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_nobox[0].text = Convert.ToString(FeverFlushPtCard[0]);
            }
            else if (FeverFlushPtCard[0] <= 100 && FeverFlushPtCard[0] > 10)
            {
                FeverFlushPtCard[0] -= 10;
                GS.Inst._userData.TotalChips += 10.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_nobox[0].text = Convert.ToString(FeverFlushPtCard[0]);
            }
            else if (FeverFlushPtCard[0] <= 10 && FeverFlushPtCard[0] != 0)
            {
                FeverFlushPtCard[0]--;
                GS.Inst._userData.TotalChips += 1.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_nobox[0].text = Convert.ToString(FeverFlushPtCard[0]);
            }
            if (FeverFlushPtCard[0] == 0)
            {
                FeverFlushCardFlag[0] = false;
                img_nobox[0].enabled = false;
                txt_nobox[0].text = "";
            }
        }
        if (!FeverFlushCardFlag[0] && FeverFlushCardFlag[1])
        {
            if (FeverFlushPtCard[1] > 100)
            {
                FeverFlushPtCard[1] -= 100;
                GS.Inst._userData.TotalChips += 100.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_nobox[1].text = Convert.ToString(FeverFlushPtCard[1]);
            }
            else if (FeverFlushPtCard[1] <= 100 && FeverFlushPtCard[1] > 10)
            {
                FeverFlushPtCard[1] -= 10;
                GS.Inst._userData.TotalChips += 10.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_nobox[1].text = Convert.ToString(FeverFlushPtCard[1]);
            }
            else if (FeverFlushPtCard[1] <= 10 && FeverFlushPtCard[1] != 0)
            {
                FeverFlushPtCard[1]--;
                GS.Inst._userData.TotalChips += 1.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_nobox[1].text = Convert.ToString(FeverFlushPtCard[1]);
            }
            if (FeverFlushPtCard[1] == 0)
            {
                FeverFlushCardFlag[1] = false;
                img_nobox[1].enabled = false;
                txt_nobox[1].text = "";
            }
        }
        if (!FeverFlushCardFlag[0] && !FeverFlushCardFlag[1] && FeverFlushCardFlag[2])
        {
            if (FeverFlushPtCard[2] > 100)
            {
                FeverFlushPtCard[2] -= 100;
                GS.Inst._userData.TotalChips += 100.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_nobox[2].text = Convert.ToString(FeverFlushPtCard[2]);
            }
            else if (FeverFlushPtCard[2] <= 100 && FeverFlushPtCard[2] > 10)
            {
                FeverFlushPtCard[2] -= 10;
                GS.Inst._userData.TotalChips += 10.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_nobox[2].text = Convert.ToString(FeverFlushPtCard[2]);
            }
            else if (FeverFlushPtCard[2] <= 10 && FeverFlushPtCard[2] != 0)
            {
                FeverFlushPtCard[2]--;
                GS.Inst._userData.TotalChips += 1.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_nobox[2].text = Convert.ToString(FeverFlushPtCard[2]);
            }
            if (FeverFlushPtCard[2] == 0)
            {
                FeverFlushCardFlag[2] = false;
                img_nobox[2].enabled = false;
                txt_nobox[2].text = "";
            }
        }
        if (!FeverFlushCardFlag[0] && !FeverFlushCardFlag[1] && !FeverFlushCardFlag[2] && FeverFlushCardFlag[3])
        {
            if (FeverFlushPtCard[3] > 100)
            {
                FeverFlushPtCard[3] -= 100;
                GS.Inst._userData.TotalChips += 100.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_nobox[3].text = Convert.ToString(FeverFlushPtCard[3]);
            }
            else if (FeverFlushPtCard[3] <= 100 && FeverFlushPtCard[3] > 10)
            {
                FeverFlushPtCard[3] -= 10;
                GS.Inst._userData.TotalChips += 10.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_nobox[3].text = Convert.ToString(FeverFlushPtCard[3]);
            }
            else if (FeverFlushPtCard[3] <= 10 && FeverFlushPtCard[3] != 0)
            {
                FeverFlushPtCard[3]--;
                GS.Inst._userData.TotalChips += 1.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_nobox[3].text = Convert.ToString(FeverFlushPtCard[3]);
            }
            if (FeverFlushPtCard[3] == 0)
            {
                FeverFlushCardFlag[3] = false;
                img_nobox[3].enabled = false;
                txt_nobox[3].text = "";
            }
        }
        if (!FeverFlushCardFlag[0] && !FeverFlushCardFlag[1] && !FeverFlushCardFlag[2] && !FeverFlushCardFlag[3] && FeverFlushCardFlag[4])
        {
            if (FeverFlushPtCard[4] > 100)
            {
                FeverFlushPtCard[4] -= 100;
                GS.Inst._userData.TotalChips += 100.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_nobox[4].text = Convert.ToString(FeverFlushPtCard[4]);
            }
            else if (FeverFlushPtCard[4] <= 100 && FeverFlushPtCard[4] > 10)
            {
                FeverFlushPtCard[4] -= 10;
                GS.Inst._userData.TotalChips += 10.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_nobox[4].text = Convert.ToString(FeverFlushPtCard[4]);
            }
            else if (FeverFlushPtCard[4] <= 10 && FeverFlushPtCard[4] != 0)
            {
                FeverFlushPtCard[4]--;
                GS.Inst._userData.TotalChips += 1.0;
                txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                txt_nobox[4].text = Convert.ToString(FeverFlushPtCard[4]);
            }
            if (FeverFlushPtCard[4] == 0)
            {
                FeverFlushCardFlag[4] = false;
                img_nobox[4].enabled = false;
                txt_nobox[4].text = "";
            }
        }
        if (FeverFlushCardFlag[0] || FeverFlushCardFlag[1] || FeverFlushCardFlag[2] || FeverFlushCardFlag[3] || FeverFlushCardFlag[4])
        {
            return;
        }
        CancelInvoke("Timer_FevPoint_Tick");
        if (CalculateGameKingFlag || CalculateRoyalFlushFlag || CalculateStraightFlushFlag || CalculateStraightFlag || CalculateFlushFlag || CalculateFourOfAKindFlag || CalculateFullHouseFlag || CalculateThreeOfAKindFlag || CalculateTwoPairFlag || CalculateJacksOrBetterFlag)
        {
            if (AutoTakeFunction())
            {
                takeflag = true;
                UpdateTakeButton();
                return;
            }
            takeflag = true;
            dupflag = true;
            bigflag = false;
            smallflag = false;
            betflag = false;
            deal_button_enable = false;
            InvokeRepeating("Timer_TakeGlow_Tick", 0.2f, 0.2f);
            InvokeRepeating("Timer_DupGlow_Tick", 0.2f, 0.2f);
            setGameMsgTxt("strMsg006");
        }
        else
        {
            Invoke("Timer_CloseCards_Tick", 2f);
            setGameMsgTxt("strMsg007");
        }
    }

    /// <summary>
    /// Delayed close used after a loss, so the last cards stay visible for a moment.
    /// </summary>
    private void Timer_CloseCards_Tick()
    {
        DisplayCloseCard();
    }

    /// <summary>
    /// Ends a round and prepares the next. It hides the double-up screen, turns all cards face
    /// down, clears jokers, fever badges and holds, settles member balances with the bet, moves the
    /// fever on one round, and reopens betting with betamt at 0. dealing stays true, so a plain
    /// deal press places betprev again through UpdateCreditPoints.
    /// </summary>
    private void DisplayCloseCard()
    {
        DoubleUpScreenOff();
        imgheld1.gameObject.SetActive(true);
        imgheld2.gameObject.SetActive(true);
        imgheld3.gameObject.SetActive(true);
        imgheld4.gameObject.SetActive(true);
        imgheld5.gameObject.SetActive(true);
        logo.enabled = false;
        card1.sprite = spClosedCard;
        card2.sprite = spClosedCard;
        card3.sprite = spClosedCard;
        card4.sprite = spClosedCard;
        card5.sprite = spClosedCard;
        card1.enabled = true;
        card2.enabled = true;
        card3.enabled = true;
        card4.enabled = true;
        card5.enabled = true;
        img_joker1.enabled = false;
        img_joker2.enabled = false;
        img_joker3.enabled = false;
        img_joker4.enabled = false;
        img_joker5.enabled = false;
        for (int i = 0; i < 5; i++)
        {
            Joker[i] = false;
            replace[i] = true;
            if (FeverFlush)
            {
                FeverFlushPtCard[i] = 0;
                FeverFlushCardFlag[i] = false;
                img_nobox[i].enabled = false;
                txt_nobox[i].text = "";
            }
        }
        // An "S" member pays the bet out of spmem_amt, and a "P" member gets it added. After
        // enough games, a "P" round that hit four of a kind or better counts toward pmemhgcnt.
        if (mem_type == "S")
        {
            spmem_amt -= betamt;
        }
        if (mem_type == "P")
        {
            spmem_amt += betamt;
            if (spzm_gamecnt >= db_delay && PmemPaycnt)
            {
                pmemhgcnt++;
            }
        }
        masamt += betamt;
        UpdateMemberType();
        JacksOrBetterFlag = true;
        TwoPairFlag = true;
        ThreeOfAKindFlag = true;
        StraightFlag = true;
        FlushFlag = true;
        FullHouseFlag = true;
        FourOfAKindFlag = true;
        StraightFlushFlag = true;
        RoyalFlushFlag = true;
        GameKingFlag = true;
        dupflag = false;
        bigflag = false;
        smallflag = false;
        takeflag = false;
        PmemPaycnt = false;
        firsttime_bet = true;
        CalculateJacksOrBetterFlag = false;
        CalculateTwoPairFlag = false;
        CalculateThreeOfAKindFlag = false;
        CalculateStraightFlag = false;
        CalculateFlushFlag = false;
        CalculateFullHouseFlag = false;
        CalculateFourOfAKindFlag = false;
        CalculateStraightFlushFlag = false;
        CalculateRoyalFlushFlag = false;
        CalculateGameKingFlag = false;
        // Counts the fever down once per finished round. Any flush that just opened a row gets its
        // seven lamps here.
        HandleAllFlushFever();
        betamt = 0;
        txt_bet.text = betamt.ToString();
        InvokeRepeating("Timer_BetGlow_Tick", 0.2f, 0.2f);
        InvokeRepeating("Timer_DealGlow_Tick", 0.2f, 0.2f);
        take_buttonglow = false;
        small_buttonglow = false;
        big_buttonglow = false;
        btn_big.enabled = false;
        btn_small.enabled = false;
        btn_take.enabled = false;
        // After two counted rounds, a "P" member goes back to "N".
        if (mem_type == "P" && pmemhgcnt >= 2)
        {
            mem_type = "N";
        }
        setGameMsgTxt("strMsg002");
        deal_button_enable = true;
        dealing = true;
        betflag = true;
        ExitFlag = false;
    }

    /// <summary>
    /// Moves the fever one round on. While the row in play has rounds left, its lamp display is
    /// updated and its count reduced. For example, a new row {suit 1, 7} lights D1..D7 and drops to
    /// 6, later rounds put out D7, D6 ... D2, and at 0 the next queued row starts or, if none is
    /// left, the fever ends and the first lamps go out.
    /// </summary>
    private void HandleAllFlushFever()
    {
        if (!FeverFlush)
        {
            return;
        }
        if (flushArr[ROW, 1] != 0)
        {
            flushcntxml = flushArr[ROW, 1];
            suitfeverxml = flushArr[ROW, 0];
            flushsuit = flushArr[ROW, 0];
            Feverimagedisplay(flushArr[ROW, 0], flushArr[ROW, 1]);
            flushArr[ROW, 1]--;
            return;
        }
        completeFlush++;
        // Every opened row has run out, so all fever state goes back to its idle values.
        if (completeFlush == flushCnt)
        {
            FeverFlush = false;
            completeFlush = -1;
            flushCnt = -1;
            flushsuit = -1;
            ROW = 0;
            flushcntxml = 0;
            suitfeverxml = 0;
            img_flashH1.enabled = false;
            img_flashD1.enabled = false;
            img_flashS1.enabled = false;
            img_flashC1.enabled = false;
        }
        else
        {
            ROW++;
            Feverimagedisplay(flushArr[ROW, 0], flushArr[ROW, 1]);
            flushcntxml = flushArr[ROW, 1];
            suitfeverxml = flushArr[ROW, 0];
            flushArr[ROW, 1]--;
            flushsuit = flushArr[ROW, 0];
        }
    }

    /// <summary>
    /// Updates one suit's lamps for the given rounds left. At 7 it lights all seven and turns off
    /// lamp 1 of the other suits. At 1..6 it turns off only lamp n + 1, since lamps above it were
    /// already off from earlier rounds.
    /// </summary>
    private void Feverimagedisplay(int suit, int feverGamecount)
    {
        switch (suit)
        {
            case 0:
                switch (feverGamecount)
                {
                    case 1:
                        img_flashH2.enabled = false;
                        break;
                    case 2:
                        img_flashH3.enabled = false;
                        break;
                    case 3:
                        img_flashH4.enabled = false;
                        break;
                    case 4:
                        img_flashH5.enabled = false;
                        break;
                    case 5:
                        img_flashH6.enabled = false;
                        break;
                    case 6:
                        img_flashH7.enabled = false;
                        break;
                    case 7:
                        img_flashH1.enabled = true;
                        img_flashH2.enabled = true;
                        img_flashH3.enabled = true;
                        img_flashH4.enabled = true;
                        img_flashH5.enabled = true;
                        img_flashH6.enabled = true;
                        img_flashH7.enabled = true;
                        img_flashD1.enabled = false;
                        img_flashS1.enabled = false;
                        img_flashC1.enabled = false;
                        break;
                }
                break;
            case 1:
                switch (feverGamecount)
                {
                    case 1:
                        img_flashD2.enabled = false;
                        break;
                    case 2:
                        img_flashD3.enabled = false;
                        break;
                    case 3:
                        img_flashD4.enabled = false;
                        break;
                    case 4:
                        img_flashD5.enabled = false;
                        break;
                    case 5:
                        img_flashD6.enabled = false;
                        break;
                    case 6:
                        img_flashD7.enabled = false;
                        break;
                    case 7:
                        img_flashD1.enabled = true;
                        img_flashD2.enabled = true;
                        img_flashD3.enabled = true;
                        img_flashD4.enabled = true;
                        img_flashD5.enabled = true;
                        img_flashD6.enabled = true;
                        img_flashD7.enabled = true;
                        img_flashH1.enabled = false;
                        img_flashS1.enabled = false;
                        img_flashC1.enabled = false;
                        break;
                }
                break;
            case 2:
                switch (feverGamecount)
                {
                    case 1:
                        img_flashS2.enabled = false;
                        break;
                    case 2:
                        img_flashS3.enabled = false;
                        break;
                    case 3:
                        img_flashS4.enabled = false;
                        break;
                    case 4:
                        img_flashS5.enabled = false;
                        break;
                    case 5:
                        img_flashS6.enabled = false;
                        break;
                    case 6:
                        img_flashS7.enabled = false;
                        break;
                    case 7:
                        img_flashS1.enabled = true;
                        img_flashS2.enabled = true;
                        img_flashS3.enabled = true;
                        img_flashS4.enabled = true;
                        img_flashS5.enabled = true;
                        img_flashS6.enabled = true;
                        img_flashS7.enabled = true;
                        img_flashH1.enabled = false;
                        img_flashD1.enabled = false;
                        img_flashC1.enabled = false;
                        break;
                }
                break;
            case 3:
                switch (feverGamecount)
                {
                    case 1:
                        img_flashC2.enabled = false;
                        break;
                    case 2:
                        img_flashC3.enabled = false;
                        break;
                    case 3:
                        img_flashC4.enabled = false;
                        break;
                    case 4:
                        img_flashC5.enabled = false;
                        break;
                    case 5:
                        img_flashC6.enabled = false;
                        break;
                    case 6:
                        img_flashC7.enabled = false;
                        break;
                    case 7:
                        img_flashC1.enabled = true;
                        img_flashC2.enabled = true;
                        img_flashC3.enabled = true;
                        img_flashC4.enabled = true;
                        img_flashC5.enabled = true;
                        img_flashC6.enabled = true;
                        img_flashC7.enabled = true;
                        img_flashH1.enabled = false;
                        img_flashD1.enabled = false;
                        img_flashS1.enabled = false;
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Alternates the hold buttons between the glow and normal sprites every tick during the hold
    /// phase, and keeps them active.
    /// </summary>
    private void Timer_HeldGlow_Tick()
    {
        held_buttonglow = !held_buttonglow;
        if (held_buttonglow)
        {
            imgheld1.sprite = imgheldglow;
            imgheld2.sprite = imgheldglow;
            imgheld3.sprite = imgheldglow;
            imgheld4.sprite = imgheldglow;
            imgheld5.sprite = imgheldglow;
            imgheld1.gameObject.SetActive(true);
            imgheld2.gameObject.SetActive(true);
            imgheld3.gameObject.SetActive(true);
            imgheld4.gameObject.SetActive(true);
            imgheld5.gameObject.SetActive(true);
            return;
        }
        imgheld1.sprite = imgheld;
        imgheld2.sprite = imgheld;
        imgheld3.sprite = imgheld;
        imgheld4.sprite = imgheld;
        imgheld5.sprite = imgheld;
        imgheld1.gameObject.SetActive(true);
        imgheld2.gameObject.SetActive(true);
        imgheld3.gameObject.SetActive(true);
        imgheld4.gameObject.SetActive(true);
        imgheld5.gameObject.SetActive(true);
    }

    /// <summary>
    /// Re-enables the deal button 0.2 s after the first deal finishes, so the draw cannot be sent
    /// while cards are still being revealed.
    /// </summary>
    private void Timer_SDelay_Tick()
    {
        deal_button_enable = true;
    }

    /// <summary>
    /// Reveals one card with its joker and fever badges. Card ticks 1 to 4 differ only by position.
    /// </summary>
    private void Timer_Card4_Tick()
    {
        card4.enabled = true;
        erase_cardflag = true;
        WhichCardToDisplay(suitarray[3], rankarray[3], 3, erase_cardflag);
        if (Joker[3])
        {
            JokerDisplayFunction(3);
        }
        DisplayFevPointsCards(3);
        audioSource.PlayOneShot(media_card);
    }

    private void Timer_Card3_Tick()
    {
        card3.enabled = true;
        erase_cardflag = true;
        WhichCardToDisplay(suitarray[2], rankarray[2], 2, erase_cardflag);
        if (Joker[2])
        {
            JokerDisplayFunction(2);
        }
        DisplayFevPointsCards(2);
        audioSource.PlayOneShot(media_card);
    }

    private void Timer_Card2_Tick()
    {
        card2.enabled = true;
        erase_cardflag = true;
        WhichCardToDisplay(suitarray[1], rankarray[1], 1, erase_cardflag);
        if (Joker[1])
        {
            JokerDisplayFunction(1);
        }
        DisplayFevPointsCards(1);
        audioSource.PlayOneShot(media_card);
    }

    private void Timer_Card1_Tick()
    {
        card1.enabled = true;
        erase_cardflag = true;
        WhichCardToDisplay(suitarray[0], rankarray[0], 0, erase_cardflag);
        if (Joker[0])
        {
            JokerDisplayFunction(0);
        }
        DisplayFevPointsCards(0);
        audioSource.PlayOneShot(media_card);
    }

    /// <summary>
    /// Computes the amount this hand will pay, before any joker doubling of the chart: the
    /// pno_firstdeal category amount, or twice it when any card is a joker. During a fever, each
    /// card of the fever suit also earns betamt points in ColorPtsCard.
    /// </summary>
    private void CalculateWinningPtXml()
    {
        winning_point_xml = 0;
        for (int i = 0; i < 5; i++)
        {
            ColorPtsCard[i] = 0;
        }
        if (Joker[0] || Joker[1] || Joker[2] || Joker[3] || Joker[4])
        {
            if (pno_firstdeal == (int)PaymentNo.HIGHPAIR)
            {
                winning_point_xml = 2 * JacksOrBetterAmt;
            }
            else if (pno_firstdeal == (int)PaymentNo.TWOPAIR)
            {
                winning_point_xml = 2 * TwopairAmt;
            }
            else if (pno_firstdeal == (int)PaymentNo.THREEOFKIND)
            {
                winning_point_xml = 2 * ThreeofkindAmt;
            }
            else if (pno_firstdeal == (int)PaymentNo.STRAIGHT)
            {
                winning_point_xml = 2 * StraightAmt;
            }
            else if (pno_firstdeal == (int)PaymentNo.FLUSH)
            {
                winning_point_xml = 2 * FlushAmt;
            }
            else if (pno_firstdeal == (int)PaymentNo.FULLHOUSE)
            {
                winning_point_xml = 2 * FullHouseAmt;
            }
            else if (pno_firstdeal == (int)PaymentNo.FOUROFKIND)
            {
                winning_point_xml = 2 * FourofakindAmt;
            }
            else if (pno_firstdeal == (int)PaymentNo.STRAIGHTFLUSH)
            {
                winning_point_xml = 2 * StrFlushAmt;
            }
            else if (pno_firstdeal == (int)PaymentNo.ROYALFLUSH)
            {
                winning_point_xml = 2 * RoyalFlushAmt;
            }
            else if (pno_firstdeal == (int)PaymentNo.GAMEKING)
            {
                winning_point_xml = 2 * GameKingAmt;
            }
        }
        else if (pno_firstdeal == (int)PaymentNo.HIGHPAIR)
        {
            winning_point_xml = JacksOrBetterAmt;
        }
        else if (pno_firstdeal == (int)PaymentNo.TWOPAIR)
        {
            winning_point_xml = TwopairAmt;
        }
        else if (pno_firstdeal == (int)PaymentNo.THREEOFKIND)
        {
            winning_point_xml = ThreeofkindAmt;
        }
        else if (pno_firstdeal == (int)PaymentNo.STRAIGHT)
        {
            winning_point_xml = StraightAmt;
        }
        else if (pno_firstdeal == (int)PaymentNo.FLUSH)
        {
            winning_point_xml = FlushAmt;
        }
        else if (pno_firstdeal == (int)PaymentNo.FULLHOUSE)
        {
            winning_point_xml = FullHouseAmt;
        }
        else if (pno_firstdeal == (int)PaymentNo.FOUROFKIND)
        {
            winning_point_xml = FourofakindAmt;
        }
        else if (pno_firstdeal == (int)PaymentNo.STRAIGHTFLUSH)
        {
            winning_point_xml = StrFlushAmt;
        }
        else if (pno_firstdeal == (int)PaymentNo.ROYALFLUSH)
        {
            winning_point_xml = RoyalFlushAmt;
        }
        else if (pno_firstdeal == (int)PaymentNo.GAMEKING)
        {
            winning_point_xml = GameKingAmt;
        }
        if (FeverFlush)
        {
            if (suitarray[0] == flushsuit)
            {
                ColorPtsCard[0] = betamt;
            }
            if (suitarray[1] == flushsuit)
            {
                ColorPtsCard[1] = betamt;
            }
            if (suitarray[2] == flushsuit)
            {
                ColorPtsCard[2] = betamt;
            }
            if (suitarray[3] == flushsuit)
            {
                ColorPtsCard[3] = betamt;
            }
            if (suitarray[4] == flushsuit)
            {
                ColorPtsCard[4] = betamt;
            }
        }
    }

    /// <summary>
    /// Chooses holds after the first deal. A card is kept if it is part of the combination
    /// BlinkPayment found, or if a fever is running and it is of the fever suit. For example, a
    /// pair of kings keeps both kings, and with a fever on suit 3 every suit-3 card is kept too.
    /// </summary>
    private void AutoHeld()
    {
        pno_firstdeal = BlinkPayment();
        for (int i = 0; i < 5; i++)
        {
            replace[i] = true;
            for (int j = 0; j < 5; j++)
            {
                int suit = HandSuit[i];
                // HandRank is a 0..12 index, while cards holds face values, hence the + 2.
                if (HandRank[i] + 2 == cards[j].rank && suit == cards[j].suit)
                {
                    replace[i] = false;
                    break;
                }
                if (FeverFlush && suit == flushArr[ROW, 0])
                {
                    replace[i] = false;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Same chart as UpdatePaymentChart with every amount doubled. A bet of 10 gives JB 20 up to GK
    /// 20000.
    /// </summary>
    private void UpdatePaymentChartDouble()
    {
        GameKingAmt = 2 * (originalpmt_amt[9] * betamt);
        RoyalFlushAmt = 2 * (originalpmt_amt[8] * betamt);
        StrFlushAmt = 2 * (originalpmt_amt[7] * betamt);
        FourofakindAmt = 2 * (originalpmt_amt[6] * betamt);
        FullHouseAmt = 2 * (originalpmt_amt[5] * betamt);
        FlushAmt = 2 * (originalpmt_amt[4] * betamt);
        StraightAmt = 2 * (originalpmt_amt[3] * betamt);
        ThreeofkindAmt = 2 * (originalpmt_amt[2] * betamt);
        TwopairAmt = 2 * (originalpmt_amt[1] * betamt);
        JacksOrBetterAmt = 2 * (originalpmt_amt[0] * betamt);
        txt_jb.text = Convert.ToString(JacksOrBetterAmt);
        txt_2p.text = Convert.ToString(TwopairAmt);
        txt_3ok.text = Convert.ToString(ThreeofkindAmt);
        txt_st.text = Convert.ToString(StraightAmt);
        txt_fl.text = Convert.ToString(FlushAmt);
        txt_fh.text = Convert.ToString(FullHouseAmt);
        txt_4ok.text = Convert.ToString(FourofakindAmt);
        txt_sf.text = Convert.ToString(StrFlushAmt);
        txt_rf.text = Convert.ToString(RoyalFlushAmt);
        txt_gk.text = Convert.ToString(GameKingAmt);
    }

    /// <summary>
    /// Cancels all ten category blink timers and shows all ten amounts again, since a blink could
    /// have left one hidden.
    /// </summary>
    private void StopPaymentBlinking()
    {
        CancelInvoke("Timer_JBBLINK_Tick");
        CancelInvoke("Timer_TPBLINK_Tick");
        CancelInvoke("Timer_TKBLINK_Tick");
        CancelInvoke("Timer_STRBLINK_Tick");
        CancelInvoke("Timer_FLUSHBLINK_Tick");
        CancelInvoke("Timer_FHBLINK_Tick");
        CancelInvoke("Timer_FKBLINK_Tick");
        CancelInvoke("Timer_STRFLUSHBLINK_Tick");
        CancelInvoke("Timer_RFBLINK_Tick");
        CancelInvoke("Timer_GKBLINK_Tick");
        JacksOrBetterFlag = true;
        TwoPairFlag = true;
        ThreeOfAKindFlag = true;
        StraightFlag = true;
        FlushFlag = true;
        FullHouseFlag = true;
        FourOfAKindFlag = true;
        StraightFlushFlag = true;
        RoyalFlushFlag = true;
        GameKingFlag = true;
        txt_gk.gameObject.SetActive(true);
        txt_rf.gameObject.SetActive(true);
        txt_sf.gameObject.SetActive(true);
        txt_4ok.gameObject.SetActive(true);
        txt_fh.gameObject.SetActive(true);
        txt_fl.gameObject.SetActive(true);
        txt_st.gameObject.SetActive(true);
        txt_3ok.gameObject.SetActive(true);
        txt_2p.gameObject.SetActive(true);
        txt_jb.gameObject.SetActive(true);
    }

    /// <summary>
    /// Places the previous bet again when a deal is pressed with no bet after a round close. It
    /// needs betprev to be at least min_bet and covered by the balance. For example, betprev 20
    /// with 100 chips leaves 80 chips and bets 20.
    /// </summary>
    private void UpdateCreditPoints()
    {
        if (dealing && betamt == 0 && betprev != 0 && betprev <= GS.Inst._userData.TotalChips && betprev >= min_bet)
        {
            betamt = betprev;
            GS.Inst._userData.TotalChips -= betamt;
            txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
            txt_bet.text = betamt.ToString();
            UpdatePaymentChart();
        }
    }

    /// <summary>
    /// Repeat step during a fever. It has the same limits as Timer_Bet_Tick, and also stops adding
    /// once betamt equals the fever row's bet.
    /// </summary>
    private void Timer_BetFever_Tick()
    {
        if (betflag && GS.Inst._userData.TotalChips > Min_balance && betamt <= Max_bet && betamt != flushArr[ROW, 2])
        {
            GS.Inst._userData.TotalChips -= 1;
            betamt++;
            betprev = betamt;
            txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
            txt_bet.text = betamt.ToString();
            UpdatePaymentChart();
            dealing = true;
            deal_button_enable = true;
            if (betamt == 2000)
            {
                CancelInvoke("Timer_BetFever_Tick");
                UpdateDealButton();
            }
            audioSource.PlayOneShot(media_bet);
        }
    }

    /// <summary>
    /// Sets each chart amount to its multiplier times betamt and shows it, without the double
    /// bonus.
    /// </summary>
    private void UpdatePaymentChart()
    {
        GameKingAmt = originalpmt_amt[9] * betamt;
        RoyalFlushAmt = originalpmt_amt[8] * betamt;
        StrFlushAmt = originalpmt_amt[7] * betamt;
        FourofakindAmt = originalpmt_amt[6] * betamt;
        FullHouseAmt = originalpmt_amt[5] * betamt;
        FlushAmt = originalpmt_amt[4] * betamt;
        StraightAmt = originalpmt_amt[3] * betamt;
        ThreeofkindAmt = originalpmt_amt[2] * betamt;
        TwopairAmt = originalpmt_amt[1] * betamt;
        JacksOrBetterAmt = originalpmt_amt[0] * betamt;
        txt_jb.text = Convert.ToString(JacksOrBetterAmt);
        txt_2p.text = Convert.ToString(TwopairAmt);
        txt_3ok.text = Convert.ToString(ThreeofkindAmt);
        txt_st.text = Convert.ToString(StraightAmt);
        txt_fl.text = Convert.ToString(FlushAmt);
        txt_fh.text = Convert.ToString(FullHouseAmt);
        txt_4ok.text = Convert.ToString(FourofakindAmt);
        txt_sf.text = Convert.ToString(StrFlushAmt);
        txt_rf.text = Convert.ToString(RoyalFlushAmt);
        txt_gk.text = Convert.ToString(GameKingAmt);
    }

    private void Timer_DealGlow_Tick()
    {
        deal_buttonglow = !deal_buttonglow;
        if (deal_buttonglow)
        {
            btn_deal.enabled = true;
        }
        else
        {
            btn_deal.enabled = false;
        }
    }

    /// <summary>
    /// Category blink ticks pause while cards are being revealed, so the amount stays steady during
    /// the deal.
    /// </summary>
    private void Timer_GKBLINK_Tick()
    {
        if (!DisplayingCardsFlag)
        {
            txt_gk.gameObject.SetActive(!txt_gk.gameObject.activeSelf);
        }
    }

    private void Timer_RFBLINK_Tick()
    {
        if (!DisplayingCardsFlag)
        {
            txt_rf.gameObject.SetActive(!txt_rf.gameObject.activeSelf);
        }
    }

    private void Timer_STRFLUSHBLINK_Tick()
    {
        if (!DisplayingCardsFlag)
        {
            txt_sf.gameObject.SetActive(!txt_sf.gameObject.activeSelf);
        }
    }

    private void Timer_FKBLINK_Tick()
    {
        if (!DisplayingCardsFlag)
        {
            txt_4ok.gameObject.SetActive(!txt_4ok.gameObject.activeSelf);
        }
    }

    private void Timer_FHBLINK_Tick()
    {
        if (!DisplayingCardsFlag)
        {
            txt_fh.gameObject.SetActive(!txt_fh.gameObject.activeSelf);
        }
    }

    private void Timer_FLUSHBLINK_Tick()
    {
        if (!DisplayingCardsFlag)
        {
            txt_fl.gameObject.SetActive(!txt_fl.gameObject.activeSelf);
        }
    }

    private void Timer_STRBLINK_Tick()
    {
        if (!DisplayingCardsFlag)
        {
            txt_st.gameObject.SetActive(!txt_st.gameObject.activeSelf);
        }
    }

    private void Timer_TKBLINK_Tick()
    {
        if (!DisplayingCardsFlag)
        {
            txt_3ok.gameObject.SetActive(!txt_3ok.gameObject.activeSelf);
        }
    }

    private void Timer_TPBLINK_Tick()
    {
        if (!DisplayingCardsFlag)
        {
            txt_2p.gameObject.SetActive(!txt_2p.gameObject.activeSelf);
        }
    }

    private void Timer_JBBLINK_Tick()
    {
        if (!DisplayingCardsFlag)
        {
            txt_jb.gameObject.SetActive(!txt_jb.gameObject.activeSelf);
        }
    }

    /// <summary>
    /// Releases every held card by toggling each kept position back to replace, during the hold
    /// phase only.
    /// </summary>
    private void UpdateCancelButton()
    {
        if (dealcount == 1 && !DisplayingCardsFlag)
        {
            if (!replace[0])
            {
                HoldCard1();
            }
            if (!replace[1])
            {
                HoldCard2();
            }
            if (!replace[2])
            {
                HoldCard3();
            }
            if (!replace[3])
            {
                HoldCard4();
            }
            if (!replace[4])
            {
                HoldCard5();
            }
        }
    }

    /// <summary>
    /// Toggles hold on one position during the hold phase: kept cards show the held marker and are
    /// not replaced in the draw. HoldCard2..5 repeat this for their positions.
    /// </summary>
    private void HoldCard1()
    {
        if (dealcount == 1 && !DisplayingCardsFlag)
        {
            if (replace[0])
            {
                replace[0] = false;
                img_held1.gameObject.SetActive(true);
            }
            else
            {
                replace[0] = true;
                img_held1.gameObject.SetActive(false);
            }
            audioSource.PlayOneShot(media_cancel);
        }
    }

    private void HoldCard2()
    {
        if (dealcount == 1 && !DisplayingCardsFlag)
        {
            if (replace[1])
            {
                replace[1] = false;
                img_held2.gameObject.SetActive(true);
            }
            else
            {
                replace[1] = true;
                img_held2.gameObject.SetActive(false);
            }
            audioSource.PlayOneShot(media_cancel);
        }
    }

    private void HoldCard3()
    {
        if (dealcount == 1 && !DisplayingCardsFlag)
        {
            if (replace[2])
            {
                replace[2] = false;
                img_held3.gameObject.SetActive(true);
            }
            else
            {
                replace[2] = true;
                img_held3.gameObject.SetActive(false);
            }
            audioSource.PlayOneShot(media_cancel);
        }
    }

    private void HoldCard4()
    {
        if (dealcount == 1 && !DisplayingCardsFlag)
        {
            if (replace[3])
            {
                replace[3] = false;
                img_held4.gameObject.SetActive(true);
            }
            else
            {
                replace[3] = true;
                img_held4.gameObject.SetActive(false);
            }
            audioSource.PlayOneShot(media_cancel);
        }
    }

    private void HoldCard5()
    {
        if (dealcount == 1 && !DisplayingCardsFlag)
        {
            if (replace[4])
            {
                replace[4] = false;
                img_held5.gameObject.SetActive(true);
            }
            else
            {
                replace[4] = true;
                img_held5.gameObject.SetActive(false);
            }
            audioSource.PlayOneShot(media_cancel);
        }
    }

    /// <summary>
    /// Clears the Alt marker so that the quit which follows is not cancelled by OnApplicationQuit,
    /// and asks to close the game.
    /// </summary>
    private void CloseGame()
    {
        GlobalData.isAltPress = false;
        SocketHandler.Inst.SendData(SocketEventManager.Inst.FEVER_J_BONUS_CLOSE_GAME());
    }

    /// <summary>
    /// Guesses big and sends the choice as "2" with the ticket. Both guess flags are cleared first,
    /// so a second press or key does nothing until BigAndSmallBetResponce runs.
    /// </summary>
    private void UpdateBigButton()
    {
        if (!(resultString == "1") || !bigflag || !smallflag)
        {
            return;
        }
        bigflag = false;
        smallflag = false;
        dupflag = false;
        takeflag = false;
        SocketHandler.Inst.SendData(SocketEventManager.Inst.FEVER_J_BONUS_SMALL_BIG(lastTicketId, "2"));
    }

    /// <summary>
    /// Guesses small and sends "1". The guard and flag clearing are the same as in UpdateBigButton.
    /// </summary>
    private void UpdateSmallButton()
    {
        if (!(resultString == "1") || !smallflag || !bigflag)
        {
            return;
        }
        bigflag = false;
        smallflag = false;
        dupflag = false;
        takeflag = false;
        SocketHandler.Inst.SendData(SocketEventManager.Inst.FEVER_J_BONUS_SMALL_BIG(lastTicketId, "1"));
    }

    /// <summary>
    /// Stores the double-up card and lets the reply's isBigg field choose which result path runs.
    /// </summary>
    internal void BigAndSmallBetResponce(JSONObject data)
    {
        Debug.Log("dup_card ==> " + data.GetField("dupWinNumber").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        dup_card = data.GetField("dupWinNumber").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        if (bool.Parse(data.GetField("isBigg").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
        {
            BigData();
        }
        else
        {
            SmallData();
        }
    }

    /// <summary>
    /// Big result: the card is shown face up, and rank indexes 6..11 (values 8..13) win. A win
    /// doubles the amount, then auto-claims it or offers take and double-up again. A loss zeroes
    /// the amount, keeps the big button lit and closes the table after 1.5 s.
    /// </summary>
    private void BigData()
    {
        SeparateBigSmallData(dup_card);
        CalculateBigWinAmtXml();
        card1.enabled = true;
        show_dupcard = true;
        WhichCardToDisplay(suitarray[0], rankarray[0], 0, show_dupcard);
        if (BigSmallRank > 5 && BigSmallRank != 12)
        {
            CalculateDupWinPoint();
            if (AutoTakeFunction())
            {
                dupflag = false;
                takeflag = true;
                UpdateTakeButton();
            }
            else
            {
                dupflag = true;
                takeflag = true;
                CancelInvoke("Timer_DupGlow_Tick");
                CancelInvoke("Timer_TakeGlow_Tick");
                InvokeRepeating("Timer_DupGlow_Tick", 0.2f, 0.2f);
                InvokeRepeating("Timer_TakeGlow_Tick", 0.2f, 0.2f);
            }
            CancelInvoke("Timer_BigGlow_Tick");
            CancelInvoke("Timer_SmallGlow_Tick");
            small_buttonglow = false;
            big_buttonglow = false;
            btn_big.enabled = false;
            btn_small.enabled = false;
            setGameMsgTxt("strMsg009");
            audioSource.PlayOneShot(media_big_small);
        }
        else
        {
            dupflag = false;
            takeflag = false;
            CalculateDupLossPoint();
            StopPaymentBlinking();
            Invoke("Timer_CloseCards_Tick", 1.5f);
            CancelInvoke("Timer_BigGlow_Tick");
            CancelInvoke("Timer_SmallGlow_Tick");
            CancelInvoke("Timer_TakeGlow_Tick");
            small_buttonglow = false;
            big_buttonglow = true;
            take_buttonglow = false;
            btn_big.enabled = true;
            btn_small.enabled = false;
            btn_take.enabled = false;
            setGameMsgTxt("strMsg010");
            audioSource.PlayOneShot(media_dup_lose);
        }
    }

    /// <summary>
    /// Small result: rank indexes 0..4 (values 2..6) or the ace win. For example, a "3A" card (rank
    /// index 8) loses. The win and loss handling mirrors BigData, with the small button lit on a
    /// loss.
    /// </summary>
    private void SmallData()
    {
        SeparateBigSmallData(dup_card);
        CalculateSmallWinAmtXml();
        card1.enabled = true;
        show_dupcard = true;
        WhichCardToDisplay(suitarray[0], rankarray[0], 0, show_dupcard);
        if (BigSmallRank < 5 || BigSmallRank == 12)
        {
            CalculateDupWinPoint();
            if (AutoTakeFunction())
            {
                dupflag = false;
                takeflag = true;
                UpdateTakeButton();
            }
            else
            {
                dupflag = true;
                takeflag = true;
                CancelInvoke("Timer_DupGlow_Tick");
                CancelInvoke("Timer_TakeGlow_Tick");
                InvokeRepeating("Timer_DupGlow_Tick", 0.2f, 0.2f);
                InvokeRepeating("Timer_TakeGlow_Tick", 0.2f, 0.2f);
            }
            CancelInvoke("Timer_BigGlow_Tick");
            CancelInvoke("Timer_SmallGlow_Tick");
            small_buttonglow = false;
            big_buttonglow = false;
            btn_big.enabled = false;
            btn_small.enabled = false;
            setGameMsgTxt("strMsg011");
            audioSource.PlayOneShot(media_big_small);
        }
        else
        {
            dupflag = false;
            takeflag = false;
            CalculateDupLossPoint();
            StopPaymentBlinking();
            Invoke("Timer_CloseCards_Tick", 1.5f);
            CancelInvoke("Timer_BigGlow_Tick");
            CancelInvoke("Timer_SmallGlow_Tick");
            CancelInvoke("Timer_TakeGlow_Tick");
            small_buttonglow = true;
            big_buttonglow = false;
            take_buttonglow = false;
            btn_big.enabled = false;
            btn_small.enabled = true;
            btn_take.enabled = false;
            setGameMsgTxt("strMsg012");
            audioSource.PlayOneShot(media_dup_lose);
        }
    }

    /// <summary>
    /// Records twice the winning amount as the double-up result when small wins, and 0 otherwise.
    /// It runs before CalculateDupWinPoint doubles the amount itself.
    /// </summary>
    private void CalculateSmallWinAmtXml()
    {
        if (BigSmallRank < 5 || BigSmallRank == 12)
        {
            if (CalculateJacksOrBetterFlag)
            {
                dup_winningpoint_xml = 2 * JacksOrBetterAmt;
            }
            if (CalculateTwoPairFlag)
            {
                dup_winningpoint_xml = 2 * TwopairAmt;
            }
            if (CalculateThreeOfAKindFlag)
            {
                dup_winningpoint_xml = 2 * ThreeofkindAmt;
            }
            if (CalculateStraightFlag)
            {
                dup_winningpoint_xml = 2 * StraightAmt;
            }
            if (CalculateFlushFlag)
            {
                dup_winningpoint_xml = 2 * FlushAmt;
            }
            if (CalculateFullHouseFlag)
            {
                dup_winningpoint_xml = 2 * FullHouseAmt;
            }
            if (CalculateFourOfAKindFlag)
            {
                dup_winningpoint_xml = 2 * FourofakindAmt;
            }
            if (CalculateStraightFlushFlag)
            {
                dup_winningpoint_xml = 2 * StrFlushAmt;
            }
            if (CalculateRoyalFlushFlag)
            {
                dup_winningpoint_xml = 2 * RoyalFlushAmt;
            }
            if (CalculateGameKingFlag)
            {
                dup_winningpoint_xml = 2 * GameKingAmt;
            }
        }
        else if (BigSmallRank >= 5 && BigSmallRank != 12)
        {
            dup_winningpoint_xml = 0;
        }
    }

    /// <summary>
    /// Same as CalculateSmallWinAmtXml for the big range: rank indexes 6..11 win.
    /// </summary>
    private void CalculateBigWinAmtXml()
    {
        if (BigSmallRank > 5 && BigSmallRank != 12)
        {
            if (CalculateJacksOrBetterFlag)
            {
                dup_winningpoint_xml = 2 * JacksOrBetterAmt;
            }
            if (CalculateTwoPairFlag)
            {
                dup_winningpoint_xml = 2 * TwopairAmt;
            }
            if (CalculateThreeOfAKindFlag)
            {
                dup_winningpoint_xml = 2 * ThreeofkindAmt;
            }
            if (CalculateStraightFlag)
            {
                dup_winningpoint_xml = 2 * StraightAmt;
            }
            if (CalculateFlushFlag)
            {
                dup_winningpoint_xml = 2 * FlushAmt;
            }
            if (CalculateFullHouseFlag)
            {
                dup_winningpoint_xml = 2 * FullHouseAmt;
            }
            if (CalculateFourOfAKindFlag)
            {
                dup_winningpoint_xml = 2 * FourofakindAmt;
            }
            if (CalculateStraightFlushFlag)
            {
                dup_winningpoint_xml = 2 * StrFlushAmt;
            }
            if (CalculateRoyalFlushFlag)
            {
                dup_winningpoint_xml = 2 * RoyalFlushAmt;
            }
            if (CalculateGameKingFlag)
            {
                dup_winningpoint_xml = 2 * GameKingAmt;
            }
        }
        else if (BigSmallRank <= 5 || BigSmallRank == 12)
        {
            dup_winningpoint_xml = 0;
        }
    }

    /// <summary>
    /// Doubles the winning category's amount after a double-up win and makes it the new
    /// winning_point_xml. A second double-up doubles it again, for example 30 → 60 → 120.
    /// </summary>
    private void CalculateDupWinPoint()
    {
        if (CalculateJacksOrBetterFlag)
        {
            JacksOrBetterAmt *= 2;
            txt_jb.text = Convert.ToString(JacksOrBetterAmt);
            winning_point_xml = JacksOrBetterAmt;
        }
        if (CalculateTwoPairFlag)
        {
            TwopairAmt *= 2;
            txt_2p.text = Convert.ToString(TwopairAmt);
            winning_point_xml = TwopairAmt;
        }
        if (CalculateThreeOfAKindFlag)
        {
            ThreeofkindAmt *= 2;
            txt_3ok.text = Convert.ToString(ThreeofkindAmt);
            winning_point_xml = ThreeofkindAmt;
        }
        if (CalculateStraightFlag)
        {
            StraightAmt *= 2;
            txt_st.text = Convert.ToString(StraightAmt);
            winning_point_xml = StraightAmt;
        }
        if (CalculateFlushFlag)
        {
            FlushAmt *= 2;
            txt_fl.text = Convert.ToString(FlushAmt);
            winning_point_xml = FlushAmt;
        }
        if (CalculateFullHouseFlag)
        {
            FullHouseAmt *= 2;
            txt_fh.text = Convert.ToString(FullHouseAmt);
            winning_point_xml = FullHouseAmt;
        }
        if (CalculateFourOfAKindFlag)
        {
            FourofakindAmt *= 2;
            txt_4ok.text = Convert.ToString(FourofakindAmt);
            winning_point_xml = FourofakindAmt;
        }
        if (CalculateStraightFlushFlag)
        {
            StrFlushAmt *= 2;
            txt_sf.text = Convert.ToString(StrFlushAmt);
            winning_point_xml = StrFlushAmt;
        }
        if (CalculateRoyalFlushFlag)
        {
            RoyalFlushAmt *= 2;
            txt_rf.text = Convert.ToString(RoyalFlushAmt);
            winning_point_xml = RoyalFlushAmt;
        }
        if (CalculateGameKingFlag)
        {
            GameKingAmt *= 2;
            txt_gk.text = Convert.ToString(GameKingAmt);
            winning_point_xml = GameKingAmt;
        }
    }

    /// <summary>
    /// After a double-up loss, the winning category's amount and winning_point_xml drop to 0. The
    /// Calculate flag stays set, and Timer_Take_Tick is not started on this path.
    /// </summary>
    private void CalculateDupLossPoint()
    {
        if (CalculateJacksOrBetterFlag)
        {
            JacksOrBetterAmt = 0;
            txt_jb.text = Convert.ToString(JacksOrBetterAmt);
            winning_point_xml = 0;
        }
        if (CalculateTwoPairFlag)
        {
            TwopairAmt = 0;
            txt_2p.text = Convert.ToString(TwopairAmt);
            winning_point_xml = 0;
        }
        if (CalculateThreeOfAKindFlag)
        {
            ThreeofkindAmt = 0;
            txt_3ok.text = Convert.ToString(ThreeofkindAmt);
            winning_point_xml = 0;
        }
        if (CalculateStraightFlag)
        {
            StraightAmt = 0;
            txt_st.text = Convert.ToString(StraightAmt);
            winning_point_xml = 0;
        }
        if (CalculateFlushFlag)
        {
            FlushAmt = 0;
            txt_fl.text = Convert.ToString(FlushAmt);
            winning_point_xml = 0;
        }
        if (CalculateFullHouseFlag)
        {
            FullHouseAmt = 0;
            txt_fh.text = Convert.ToString(FullHouseAmt);
            winning_point_xml = 0;
        }
        if (CalculateFourOfAKindFlag)
        {
            FourofakindAmt = 0;
            txt_4ok.text = Convert.ToString(FourofakindAmt);
            winning_point_xml = 0;
        }
        if (CalculateStraightFlushFlag)
        {
            StrFlushAmt = 0;
            txt_sf.text = Convert.ToString(StrFlushAmt);
            winning_point_xml = 0;
        }
        if (CalculateRoyalFlushFlag)
        {
            RoyalFlushAmt = 0;
            txt_rf.text = Convert.ToString(RoyalFlushAmt);
            winning_point_xml = 0;
        }
        if (CalculateGameKingFlag)
        {
            GameKingAmt = 0;
            txt_gk.text = Convert.ToString(GameKingAmt);
            winning_point_xml = 0;
        }
    }

    private void KeyBoardInputWork()
    {
        KeyDownFunction();
        KeyUpFunction();
    }

    /// <summary>
    /// Keyboard shortcuts, one action per frame. While an Alt key is held, only the Alt marker is
    /// set and no key acts. B drives both bet and big, and each handler's own flags make only the
    /// one that fits the state act.
    /// </summary>
    private void KeyDownFunction()
    {
        if (Input.GetKey(KeyCode.AltGr) || Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
        {
            GlobalData.isAltPress = true;
            return;
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            UpdateBetButton();
            UpdateBigButton();
            return;
        }
        if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return))
        {
            UpdateDealButton();
            return;
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            UpdateCancelButton();
            return;
        }
        if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
        {
            HoldCard1();
            return;
        }
        if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
        {
            HoldCard2();
            return;
        }
        if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
        {
            HoldCard3();
            return;
        }
        if (Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4))
        {
            HoldCard4();
            return;
        }
        if (Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Keypad5))
        {
            HoldCard5();
            return;
        }
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadPeriod))
        {
            UpdateTakeButton();
            return;
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            UpdateDupButton();
            return;
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            UpdateSmallButton();
            return;
        }
        if (Input.GetKeyDown(KeyCode.Q))
        {
            HoldCard1();
            return;
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            HoldCard2();
            return;
        }
        if (Input.GetKeyDown(KeyCode.P))
        {
            HoldCard3();
            return;
        }
        if (Input.GetKeyDown(KeyCode.U))
        {
            HoldCard4();
            return;
        }
        if (Input.GetKeyDown(KeyCode.I))
        {
            HoldCard5();
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            CloseGame();
        }
    }

    /// <summary>
    /// Releasing B stops any repeated betting the key started.
    /// </summary>
    private void KeyUpFunction()
    {
        if (Input.GetKeyUp(KeyCode.B))
        {
            CancelInvoke("Timer_Bet_Tick");
            CancelInvoke("Timer_BetFever_Tick");
        }
    }

    /// <summary>
    /// Shows a message by language key. Two keys also append min_bet, in Gujarati numerals when
    /// that language is active. The key is kept so changeLanguage can show it again in a new
    /// language.
    /// </summary>
    private void setGameMsgTxt(string txt)
    {
        if (txt == "strMsg022" || txt == "strMsg034")
        {
            if (GlobalData.strCurrLanguage == "Gujarati")
            {
                txt_message.text = LanguageManager.getLanguageValues(txt) + LanguageManager.getNumbersInGujaratiFont(min_bet);
            }
            else
            {
                txt_message.text = LanguageManager.getLanguageValues(txt) + min_bet.ToString();
            }
        }
        else
        {
            txt_message.text = LanguageManager.getLanguageValues(txt);
        }
        lastMsg = txt;
    }

    /// <summary>
    /// Applies fonts, then rewrites every button, chart title and hold label, and shows the last
    /// message again in the current language.
    /// </summary>
    private void changeLanguage()
    {
        changeFont();
        getLangValue("strBet", txtBetBtn);
        getLangValue("strDeal", txtDealBtn);
        getLangValue("strCancel", txtCancelBtn);
        getLangValue("strDup", txtDupBtn);
        getLangValue("strTake", txtTakeBtn);
        getLangValue("strBig", txtBigBtn);
        getLangValue("strSmall", txtSmallBtn);
        getLangValue("strExit", txtExitBtn);
        getLangValue("strGameKing", txtPmtsTitle[0]);
        getLangValue("strRoyalFlush", txtPmtsTitle[1]);
        getLangValue("strStarFlush", txtPmtsTitle[2]);
        getLangValue("str4ofaKind", txtPmtsTitle[3]);
        getLangValue("strFullHouse", txtPmtsTitle[4]);
        getLangValue("strFlush", txtPmtsTitle[5]);
        getLangValue("strStraight", txtPmtsTitle[6]);
        getLangValue("str3ofaKind", txtPmtsTitle[7]);
        getLangValue("str2Pairs", txtPmtsTitle[8]);
        getLangValue("strJackesBetter", txtPmtsTitle[9]);
        setGameMsgTxt(lastMsg);
        for (int i = 0; i < heldTxt.Length; i++)
        {
            getLangValue("strHold", heldTxt[i]);
        }
    }

    /// <summary>
    /// Looks up strName in the language table and writes it to the text, upper-cased when isCapital
    /// is true.
    /// </summary>
    private void getLangValue(string strName, TextMesh textMesh, bool isGameKing = false, bool isCapital = false)
    {
        string langValue = LanguageManager.getLanguageValues(strName);
        if (isCapital)
        {
            textMesh.text = langValue.ToUpper();
        }
        else
        {
            textMesh.text = langValue;
        }
    }

    /// <summary>
    /// Switches the labels to the Marathi font for Hindi or Marathi and to the Gujarati font for
    /// Gujarati, each with its own fixed settings per label. Any other language keeps the inspector
    /// fonts.
    /// </summary>
    private void changeFont()
    {
        if (GlobalData.strCurrLanguage == "Hindi" || GlobalData.strCurrLanguage == "Marathi")
        {
            fontChangeWithMaterial(ref txtBetBtn, ref fontMarathi, 5, false, 0f);
            fontChangeWithMaterial(ref txtDealBtn, ref fontMarathi, 5, false, 0f);
            fontChangeWithMaterial(ref txtCancelBtn, ref fontMarathi, 5, false, 0f);
            fontChangeWithMaterial(ref txtDupBtn, ref fontMarathi, 5, false, 0f);
            fontChangeWithMaterial(ref txtTakeBtn, ref fontMarathi, 5, false, 0f);
            fontChangeWithMaterial(ref txtBigBtn, ref fontMarathi, 5, false, 0f);
            fontChangeWithMaterial(ref txtSmallBtn, ref fontMarathi, 5, false, 0f);
            fontChangeWithMaterial(ref txtExitBtn, ref fontMarathi, 5, false, 0f);
            fontChangeWithMaterial(ref txt_message, ref fontMarathi, 5, true, 0.02f);
            for (int i = 0; i < txtPmtsTitle.Length; i++)
            {
                fontChangeWithMaterial(ref txtPmtsTitle[i], ref fontMarathi, 5, false, 0f);
            }
            for (int j = 0; j < heldTxt.Length; j++)
            {
                fontChangeWithMaterial(ref heldTxt[j], ref fontMarathi, 5, true, 0f);
            }
            fontChangeWithMaterial(ref dup_msg1, ref fontMarathi, 5, false, 0f);
            fontChangeWithMaterial(ref dup_msg2, ref fontMarathi, 5, false, 0f);
            fontChangeWithMaterial(ref dup_msg3, ref fontMarathi, 5, false, 0f);
        }
        else if (GlobalData.strCurrLanguage == "Gujarati")
        {
            fontChangeWithMaterial(ref txtBetBtn, ref fontGujarati, 4, false, 0f);
            fontChangeWithMaterial(ref txtDealBtn, ref fontGujarati, 4, false, 0f);
            fontChangeWithMaterial(ref txtCancelBtn, ref fontGujarati, 4, false, 0f);
            fontChangeWithMaterial(ref txtDupBtn, ref fontGujarati, 4, false, 0f);
            fontChangeWithMaterial(ref txtTakeBtn, ref fontGujarati, 4, false, 0f);
            fontChangeWithMaterial(ref txtBigBtn, ref fontGujarati, 4, false, 0f);
            fontChangeWithMaterial(ref txtSmallBtn, ref fontGujarati, 4, false, 0f);
            fontChangeWithMaterial(ref txtExitBtn, ref fontGujarati, 0, false, 0f);
            fontChangeWithMaterial(ref txt_message, ref fontGujarati, 3, true, -0.05f);
            for (int k = 0; k < txtPmtsTitle.Length; k++)
            {
                fontChangeWithMaterial(ref txtPmtsTitle[k], ref fontGujarati, 3, false, 0f);
            }
            for (int l = 0; l < heldTxt.Length; l++)
            {
                fontChangeWithMaterial(ref heldTxt[l], ref fontGujarati, 0, true, 0f);
            }
            fontChangeWithMaterial(ref dup_msg1, ref fontGujarati, 0, false, 0f);
            fontChangeWithMaterial(ref dup_msg2, ref fontGujarati, 0, false, 0f);
            fontChangeWithMaterial(ref dup_msg3, ref fontGujarati, 0, false, 0f);
        }
    }

    /// <summary>
    /// If Alt is held when the application is asked to quit, that quit is cancelled once and the
    /// marker is cleared.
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
