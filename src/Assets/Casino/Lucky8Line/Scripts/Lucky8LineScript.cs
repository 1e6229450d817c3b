/*
 * Runs the client side of a nine-slot, eight-line betting game with a double-up card round, driven
 * by touch, mouse and keyboard input plus server socket messages. On join, JOIN_L8L_GAME restores
 * the wallet, the line bets and the last result, and may resume a pending win. Betting adds chips
 * to the lines until Start sends the bets. SetPlaceBetResponce then takes the server's nine
 * symbols, works out every line and board payout locally and runs the reel animation. When the
 * animation ends, CheckBlinkPayment either ends the round or offers Take and Double Up. Big and
 * Small each send a request whose reply doubles or clears the win, and Take claims it and counts
 * it into the credit display.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

public partial class Lucky8LineScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other code can reach the live instance through this static field.
    /// </summary>
    public static Lucky8LineScript Instance;
    /// <summary>
    /// Holds the name of the collider hit when a touch began; the later touch phases compare
    /// against it to tell a hold from a drag onto another object.
    /// </summary>
    private string stringOnTouchBegan = string.Empty;
    private RaycastHit hit;
    public Camera mainCamera;
    /// <summary>
    /// Becomes true once a stationary touch has fired inputWork, so a held finger triggers the
    /// button only once; it is cleared when the touch ends or moves off the object.
    /// </summary>
    private bool isContinuousBet;
    public GameObject[] betbox = new GameObject[8];
    public TextMesh[] txt_bet = new TextMesh[8];
    /// <summary>
    /// Indexes 0 to 7 show each line's win; index 8 shows the whole-board payment that
    /// capPaymentCalMethod writes.
    /// </summary>
    public TextMesh[] txt_pmt = new TextMesh[9];
    public SpriteRenderer[] lineno = new SpriteRenderer[8];
    public SpriteRenderer betButtonRender, startButtonRender, chartButtonRender, doubleUpButtonRender, bigButtonRender, smallButtonRender, takeButtonRender,
        exitButtonRender, dUpTakeButtonRender;
    /// <summary>
    /// Indexes 0 to 7 are the per-line win boxes that Timer_payboxglow blinks; index 8 is the box
    /// CheckBlinkPayment shows when CapPayFlag is set.
    /// </summary>
    public SpriteRenderer[] pmtbox = new SpriteRenderer[9];
    /// <summary>
    /// The strip of up to five past double-up cards, filled from the left and shifted left once
    /// full.
    /// </summary>
    public SpriteRenderer[] last5card = new SpriteRenderer[5];
    public Sprite btnOriginal, btnGlow;
    public TextMesh txt_message, txtcredit, txttotalbet, txtwinner;
    /// <summary>
    /// The ten double-up card positions; card_to_open selects the active one, so a double-up run
    /// can show at most ten cards.
    /// </summary>
    public SpriteRenderer[] cardbg = new SpriteRenderer[10];
    public GameObject pChart;
    public Sprite pmtOriginal, pmtGLow;
    /// <summary>
    /// Pay-table entries 0 to 9; Timer_paymentglow swaps each one between imgpmtOriginal and
    /// imgpmtGlow while its flagpayment entry is set.
    /// </summary>
    public SpriteRenderer[] imgpmtglow = new SpriteRenderer[10];
    public Sprite[] imgpmtOriginal, imgpmtGlow;
    public SpriteRenderer[] linepmt = new SpriteRenderer[8];
    public GameObject dupbg;
    /// <summary>
    /// Entries 0 to 8 highlight single slots for the count-of-ones payment; entry 9 is the
    /// full-board highlight.
    /// </summary>
    public GameObject[] rectglow = new GameObject[10];
    int[] noofround = new int[9];
    /// <summary>
    /// Looked up by DisplayCardSprite as suit * 13 + rank, with entry 52 used for any card of suit
    /// 4.
    /// </summary>
    public Sprite[] cards = new Sprite[55];
    public Sprite orignalCardBg, glowCard;
    public GameObject[] slotRotation = new GameObject[9];
    public Animation[] storyboard = new Animation[9];
    public SpriteRenderer[] storyboardRenderer = new SpriteRenderer[9];
    /// <summary>
    /// Entries 0 to 8 show symbols 1 to 9 (symbol s uses s - 1); entries 9 to 17 show symbol 0,
    /// with a different sprite for each slot position.
    /// </summary>
    public Sprite[] imgLSUrl = new Sprite[18];
    public Sprite TJoker;

    private int[] txtbet_left = new int[8];
    private int[] txtpmt_left = new int[9];
    int[] betval = new int[8];
    [SerializeField]
    private int[] output = new int[9];
    private int[] topclip = new int[9];
    const int MAX_SLOT = 9;
    /// <summary>
    /// Cap on the total bet; AutoStart deals automatically when the eight line bets add up to
    /// exactly this value.
    /// </summary>
    const int Max_bet = 8000;
    private int min_bet = 1;

    const int MAX_BETBOX = 8;
    /// <summary>
    /// Balance checks use "greater than" this value, so a balance of 1 or more passes and anything
    /// below 1 fails.
    /// </summary>
    const double Min_balance = 0.9999999;
    /// <summary>
    /// A win at or above this value is claimed at once instead of offering the double-up round.
    /// </summary>
    const int AUTO_TAKE_LIMIT = 100000;

    /// <summary>
    /// Per-line win totals shown in txt_pmt; only GameOverFuntion clears them, so they must be
    /// reset before the next result is scored.
    /// </summary>
    int[] m_iLineWin = new int[8];
    /// <summary>
    /// Current round win: zeroed by CheckFullHousePayment, increased by the line and board checks,
    /// doubled or zeroed in double-up, and counted down to zero by Timer_take.
    /// </summary>
    int winningvalue = 0;
    /// <summary>
    /// Sum of all line bets for the round; it rises chip by chip in updateBetText and is charged
    /// again in full by UpdateCreditPoint on a repeat bet.
    /// </summary>
    int m_iTotalBet = 0;
    /// <summary>
    /// Floor for a repeat bet: UpdateCreditPoint only charges the total bet when the balance minus
    /// that bet is at least this value.
    /// </summary>
    int min_balance_allowedEx = 0;
    int m_iSPPayment = 0;
    string prad_datastr = "";
    /// <summary>
    /// memtype starts as "N", and UpdateSPMemStatus adjusts spmem_amt only when it is "S" or "P".
    /// </summary>
    private string memtype = "N", memgametype = "A", mem_id = "";
    private string dmemtype = "N";
    [SerializeField]
    private string[] tmp_LastDataCard = new string[5];
    private string dup_card = "";

    int stamp_id = 0, session_id = 0;
    string prad_takestr = "";
    /// <summary>
    /// Index of the active double-up card in cardbg and open_joker; it starts at 0 and rises by one
    /// per double-up win, and AutoTake forces a claim once it reaches MAX_SLOT.
    /// </summary>
    int card_to_open = 0;
    /// <summary>
    /// Suit and rank parsed from the current double-up card; suit 4 wins for both Big and Small.
    /// </summary>
    int BigSmallSuit = 0, BigSmallRank = 0;
    /// <summary>
    /// How many last5card slots are filled; it stays between 0 and MAX once the strip is full.
    /// </summary>
    int last5cardcount = 0;
    int win_pointxml = 0;
    int[] payno_xml = new int[9];
    /// <summary>
    /// Number of entries in tmp_LastDataCard; CreateLastFiveCardData appends while it is below MAX
    /// and shifts once it equals MAX.
    /// </summary>
    int lmi = 0;
    int spmem_amt = 0;
    private string ppstr = "YOUR_DECRYPTION_KEY";
    private string datapwd = "YOUR_DATA_PASSWORD";

    int db_delay = 0;
    /// <summary>
    /// Entries 0 to 7 flag three-in-a-line wins for symbols 2 to 9, entry 8 flags the two-nines
    /// line win, entry 9 the single-nine line win, entry 10 the count-of-ones board payment and
    /// entry 11 the full-board match.
    /// </summary>
    bool[] flagpayment = new bool[12];
    /// <summary>
    /// Per-line win flags set by the line payment methods; they drive the line, box and colour
    /// blinking and are cleared in GameOverFuntion.
    /// </summary>
    bool[] flagpmtno = new bool[8];
    /// <summary>
    /// Marks double-up positions that show the TJoker sprite; BigData and SmallData skip the glow
    /// sprite on those positions.
    /// </summary>
    bool[] open_joker = new bool[10];

    const int MAX = 5;
    int[] dllret_output = new int[13];
    int masamtl8l = 0;
    int spzm_gamecnt = 0;
    int dup_spamt = 0;
    /// <summary>
    /// Filled with the level-data response by other code; GetL8lData waits until this is non-empty
    /// and isDoneMT is set.
    /// </summary>
    string resultStringMT = "";
    int lastgamecat = 0;
    int pmemhgcnt = 0;
    /// <summary>
    /// Set to "1" by JOIN_L8L_GAME; Start, Big, Small and Take all do nothing until then.
    /// </summary>
    string resultString = "";

    [SerializeField]
    private bool BetFlag = false;
    private bool StartFlag = false, TakeFlag = false, DupFlag = false, BigFlag = false, SmallFlag = false;
    private bool startbuttonglow = false, flagbetglow = false, displaycardglow = false, flagbigsmalltake = false, flagduptake = false,
        flagbgglow = false, already_start = false, firstGameCompleted = false, flagpaymentglow, flaglineglow, flagpmtamtglow;

    private bool CapPayFlag, CardglowFlag = false, flagtitleglow, DupGameFlag, lineflagbetglow = false, linebetglow = false, g_bSlotRunning = false, lastdupgame = false,
        chktaketransfer = false;
    public AudioSource audioSource;
    public AudioClip gameloading, bet, win, lose, mediaslot, take, takestop, dupload, dupwin, duplose;
    public TextMesh txtBetBtn, txtStartBtn, txtChartBtn, txtDupBtn, txtTakeBtn, txtTakeDupBtn, txtBigBtn, txtSmallBtn, txtExitBtn, txtTotalBet;
    public Color txtGlow, txtOriginal;
    private bool isWinPmt = false, isLastSlotAnimationRun = false;
    Color pinkColor = new Color(1, 0, 1, 1), skyBlue = new Color(0, 1, 1, 1);
    public Font fontMarathi, fontGujarati;
    private bool isDoneMT = false;
    private bool isDone;
    [SerializeField]
    private string lastTicketId;

    /// <summary>
    /// Fixes the camera aspect ratio and keeps the screen awake; because it registers Instance
    /// before any Start runs, other objects can find the instance from their own Start.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        mainCamera.aspect = 1.4222223f;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    /// <summary>
    /// Language labels and fonts are applied before joining, so the messages that JOIN_L8L_GAME
    /// sets appear in the chosen language.
    /// </summary>
    private void Start()
    {
        changeLanguage();
        initialize();
    }

    /// <summary>
    /// Plays the loading sound and resets the take and bet flags, then restores the session from
    /// the join data already received. g_bSlotRunning is set so the pay chart can open while idle.
    /// </summary>
    private void initialize()
    {
        audioSource.PlayOneShot(gameloading);
        chktaketransfer = false;
        BetFlag = false;
        g_bSlotRunning = true;
        JOIN_L8L_GAME(SocketEventReceiver.Instance.joinData);
    }

    /// <summary>
    /// Polls for level data every 30 seconds, starting 30 seconds after the call.
    /// </summary>
    private void StartL8LLevelTimer()
    {
        InvokeRepeating("GetL8LData_1", 30f, 30f);
    }

    private void GetL8LData_1()
    {
        StartCoroutine(GetL8lData());
    }

    /// <summary>
    /// Waits frame by frame until a non-empty response has arrived and isDoneMT is set. A reply
    /// starting with "OK" is passed on without its first three characters and ends the loop. Each
    /// other reply counts as a failure; the loop clears the buffer and waits for the next reply. On
    /// the third failure it closes the game and exits.
    /// </summary>
    IEnumerator GetL8lData()
    {
        int numcnt = 0;
        string lvl0block = string.Empty;
        bool isRepeat = false;
        do
        {
            resultStringMT = "";
            isDoneMT = false;
            while (!isDoneMT || resultStringMT == "")
            {
                yield return new WaitForEndOfFrame();
            }

            resultStringMT.Trim();
            string respStr = resultStringMT;
            if (respStr.Trim().StartsWith("OK"))
            {
                respStr = respStr.Remove(0, 3);
                Lucy8LineLevelData(respStr);
                break;
            }
            else
            {
                numcnt++;
                if (numcnt >= 3)
                {
                    isRepeat = true;
                    doCloseGameWork();
                }
            }
        } while (!isRepeat);
    }

    /// <summary>
    /// Any exception while decrypting or splitting the level data closes the game. Decrypt itself
    /// returns "ERROR" instead of throwing.
    /// </summary>
    private void Lucy8LineLevelData(string encdata)
    {
        try
        {
            string str = Convert.ToString(Decrypt(encdata, ppstr));
            string[] cardArray = new string[4];

            string[] array2 = str.Split(new char[] { '-' });
        }
        catch (Exception ex)
        {
            doCloseGameWork();
        }
    }

    /// <summary>
    /// Decrypts Base64 text with AES (Rijndael with 128-bit block and key) in CBC mode with PKCS7
    /// padding. The key bytes are the UTF-8 bytes of the key string, cut to 16 bytes or padded with
    /// zero bytes; a 10-byte string fills bytes 0 to 9 and leaves 10 to 15 zero. The same 16 bytes
    /// serve as the IV. Bad Base64, a wrong key or bad padding return the text "ERROR".
    /// </summary>
    public string Decrypt(string textToDecrypt, string key)
    {
        try
        {
            RijndaelManaged rijndaelCipher = new RijndaelManaged();
            rijndaelCipher.Mode = CipherMode.CBC;
            rijndaelCipher.Padding = PaddingMode.PKCS7;

            rijndaelCipher.KeySize = 0x80;
            rijndaelCipher.BlockSize = 0x80;
            byte[] encryptedData = Convert.FromBase64String(textToDecrypt);
            byte[] pwdBytes = Encoding.UTF8.GetBytes(key);
            byte[] keyBytes = new byte[0x10];
            int len = pwdBytes.Length;
            if (len > keyBytes.Length)
            {
                len = keyBytes.Length;
            }
            Array.Copy(pwdBytes, keyBytes, len);
            rijndaelCipher.Key = keyBytes;
            rijndaelCipher.IV = keyBytes;
            byte[] plainText = rijndaelCipher.CreateDecryptor().TransformFinalBlock(encryptedData, 0, encryptedData.Length);
            return Encoding.UTF8.GetString(plainText);
        }
        catch (Exception ex)
        {
            return "ERROR";
        }
    }

    /// <summary>
    /// Polls the last reel's animation each frame; once it has stopped, it schedules the payout
    /// check only once, because the flag is cleared on the same frame.
    /// </summary>
    private void Update()
    {
        if (isLastSlotAnimationRun == true)
        {
            if (storyboard[8].isPlaying == false)
            {
                StartCoroutine(Timer_Delay());
                isLastSlotAnimationRun = false;
            }
        }

        inputManager();
    }

    /// <summary>
    /// Touch input takes priority over the mouse. A stationary touch fires the button once, and
    /// lifting or dragging off it stops repeated betting. The mouse fires on press and stops on
    /// release. Any mouse movement with no touches also closes the chart and stops Timer_Bet, so a
    /// held mouse button keeps betting only while the pointer is still. Keyboard input is checked
    /// every frame as well.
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
                    // The name recorded here decides whether later phases count as the same
                    // button.
                    case TouchPhase.Began:
                        stringOnTouchBegan = hit.transform.name;
                        break;
                    case TouchPhase.Ended:
                        if (stringOnTouchBegan == hit.transform.name)
                        {
                            isContinuousBet = false;
                            CancelInvoke("Timer_Bet");
                        }
                        closePChart();
                        break;
                    // Stationary repeats every frame while the finger is held, so isContinuousBet
                    // lets inputWork run once; Timer_Bet, started by UpdateBetButton, then repeats
                    // the bet.
                    case TouchPhase.Stationary:
                        if (stringOnTouchBegan == hit.transform.name && isContinuousBet == false)
                        {
                            isContinuousBet = true;
                            inputWork();
                        }
                        break;
                    case TouchPhase.Moved:
                        if (stringOnTouchBegan != hit.transform.name)
                        {
                            closePChart();
                            isContinuousBet = false;
                            CancelInvoke("Timer_Bet");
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
            closePChart();
            CancelInvoke("Timer_Bet");
        }
        if (Input.touchCount == 0 && (Input.GetAxis("Mouse X") < 0 || Input.GetAxis("Mouse X") > 0 || Input.GetAxis("Mouse Y") > 0 || Input.GetAxis("Mouse Y") < 0))
        {
            closePChart();
            CancelInvoke("Timer_Bet");
        }
        keyboardInputWork();
    }

    /// <summary>
    /// While any Alt key is held, only isAltPress is set and the method returns early, so no other
    /// key, including the key-up handling, is processed that frame. OnApplicationQuit reads the
    /// flag to cancel a quit.
    /// </summary>
    private void keyboardInputWork()
    {
        if (Input.GetKey(KeyCode.AltGr) || Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
        {
            GlobalData.isAltPress = true;
            return;
        }
        else if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return))
        {
            UpdateDealButton();
        }
        else if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadPeriod))
        {
            UpdateTakeButton();
        }
        else if (Input.GetKeyDown(KeyCode.B))
        {
            UpdateBetButton();
            UpdateBigButton();
        }
        else if (Input.GetKeyDown(KeyCode.C))
        {
            DisplayPayChart();
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            UpdateDupButton();
        }
        else if (Input.GetKeyDown(KeyCode.S))
        {
            UpdateSmallButton();
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            doCloseGameWork();
        }
        // Releasing B stops the repeating bet that UpdateBetButton started, matching the touch and
        // mouse release paths.
        if (Input.GetKeyUp(KeyCode.B))
        {
            CancelInvoke("Timer_Bet");
        }
        if (Input.GetKeyUp(KeyCode.C))
        {
            closePChart();
        }
    }

    /// <summary>
    /// Maps the collider name from the last raycast to its button action; names not listed do
    /// nothing.
    /// </summary>
    private void inputWork()
    {
        string buttonName = hit.transform.name;
        switch (buttonName)
        {
            case "BetButton":
                UpdateBetButton();
                break;
            case "StartButton":
                UpdateDealButton();
                break;
            case "ChartButton":
                DisplayPayChart();
                break;
            case "DoubleUpButton":
                UpdateDupButton();
                break;
            case "BigButton":
                UpdateBigButton();
                break;
            case "SmallButton":
                UpdateSmallButton();
                break;
            case "TakeButton":
                UpdateTakeButton();
                break;
            case "ExitButton":
                doCloseGameWork();
                break;
        }
    }

    /// <summary>
    /// Runs every 0.1 s while a bet button is held, adding another round of chips and dealing
    /// automatically at the cap. When betting is no longer allowed, the balance is too low or the
    /// cap is reached, it stops every coroutine on this object, including the blink loops, resets
    /// the bet glow state and cancels itself.
    /// </summary>
    private void Timer_Bet()
    {
        if (BetFlag == true && GS.Inst._userData.TotalChips > Min_balance && m_iTotalBet < Max_bet)
        {
            BetFunction();
            AutoStart();
        }
        else
        {
            flagbetglow = false;
            startbuttonglow = false;
            linebetglow = false;
            StopAllCoroutines();
            betButtonRender.sprite = btnOriginal;
            CancelInvoke("Timer_Bet");
        }
    }

    /// <summary>
    /// Starts a new bet set if the last round has finished, places one round of chips and starts
    /// the 0.1 s repeat. The first press, which brings the total to between 1 and 8, also starts
    /// the line and Start blinking. Once the balance falls below 1 or the total reaches Max_bet, it
    /// only clears the glows.
    /// </summary>
    private void UpdateBetButton()
    {
        if (BetFlag == false)
        {
            return;
        }
        UpdateAllLineBet();
        if (GS.Inst._userData.TotalChips > Min_balance && m_iTotalBet < Max_bet)
        {
            BetFunction();
            StartFlag = true;
            InvokeRepeating("Timer_Bet", 0.1f, 0.1f);
            if (m_iTotalBet >= 1 && m_iTotalBet <= 8)
            {
                Timer_linebetglow();
                Timer_startglow();
                setGameMsgTxt("strMsg037");
            }
            AutoStart();
        }
        else
        {
            flagbetglow = false;
            startbuttonglow = false;
            linebetglow = false;
            StopAllCoroutines();
            betButtonRender.sprite = btnOriginal;
        }
    }

    /// <summary>
    /// Deals as soon as the line bets total exactly Max_bet, which is 1000 on each of the eight
    /// lines.
    /// </summary>
    private void AutoStart()
    {
        int lineBetSum = 0;
        for (int i = 0; i < MAX_BETBOX; i++)
        {
            lineBetSum += betval[i];
        }
        if (lineBetSum == Max_bet)
        {
            UpdateDealButton();
        }
    }

    private void BetFunction()
    {
        if (GS.Inst._userData.TotalChips >= 8)
        {
            updateBetText(8);
        }
        else if (GS.Inst._userData.TotalChips >= 7)
        {
            updateBetText(7);
        }
        else if (GS.Inst._userData.TotalChips >= 6)
        {
            updateBetText(6);
        }
        else if (GS.Inst._userData.TotalChips >= 5)
        {
            updateBetText(5);
        }
        else if (GS.Inst._userData.TotalChips >= 4)
        {
            updateBetText(4);
        }
        else if (GS.Inst._userData.TotalChips >= 3)
        {
            updateBetText(3);
        }
        else if (GS.Inst._userData.TotalChips >= 2)
        {
            updateBetText(2);
        }
        else if (GS.Inst._userData.TotalChips >= 1)
        {
            updateBetText(1);
        }
    }

    /// <summary>
    /// Charges the chips at once and adds one chip to each of the first value lines, so the
    /// lower-numbered lines always hold at least as much as the higher ones.
    /// </summary>
    private void updateBetText(int value)
    {
        audioSource.PlayOneShot(bet);
        GS.Inst._userData.TotalChips -= value;
        m_iTotalBet += value;
        txtcredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
        txttotalbet.text = Convert.ToString(m_iTotalBet);
        for (int i = 0; i < value; i++)
        {
            betval[i]++;
            txt_bet[i].text = Convert.ToString(betval[i]);
            betbox[i].SetActive(true);
        }
    }

    /// <summary>
    /// After a finished round (already_start), the first bet press clears all line bets and the
    /// total, and also clears firstGameCompleted, so UpdateCreditPoint will not charge this fresh
    /// set a second time.
    /// </summary>
    private void UpdateAllLineBet()
    {
        if (already_start)
        {
            m_iTotalBet = 0;
            already_start = false;
            StartFlag = false;
            firstGameCompleted = false;
            for (int i = 0; i < MAX_BETBOX; i++)
            {
                betval[i] = 0;
                txt_bet[i].text = Convert.ToString(betval[i]);
                betbox[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Start is handled only after the join has set resultString. UpdateCreditPoint runs first and
    /// may clear StartFlag when a repeat bet cannot be paid. Otherwise betting is locked, the chart
    /// is disabled through g_bSlotRunning, the line numbers are hidden and the bets are sent.
    /// </summary>
    private void UpdateDealButton()
    {
        if (resultString == "1")
        {
            CancelInvoke("Timer_Bet");
            UpdateCreditPoint();
            if (StartFlag == true)
            {
                StartFlag = false;
                BetFlag = false;
                g_bSlotRunning = false;
                lastdupgame = false;

                setGameMsgTxt("strMsg100");

                linebetglow = false;

                for (int i = 0; i < MAX_BETBOX; i++)
                {
                    lineno[i].enabled = false;
                }

                CreateBetData();
            }
        }
    }

    /// <summary>
    /// Sends each line's bet under the keys "0" to "7" as strings, for example {"0":"3", ...,
    /// "7":"3"}, in a LUCKY_8_LINE_PLACE_BET event. The send is skipped when the bet object
    /// serializes to the text null.
    /// </summary>
    private void CreateBetData()
    {
        JSONObject emitData = new JSONObject();
        JSONObject data = new JSONObject();
        JSONObject betCards = new JSONObject();

        for (int i = 0; i < betval.Length; i++)
        {
            betCards.AddField(i.ToString(), betval[i].ToString());
        }

        if (betCards.ToString() != "null")
        {
            emitData.AddField("en", "LUCKY_8_LINE_PLACE_BET");
            emitData.AddField("_id", GS.Inst._userData.Id);
            data.AddField("card_details", betCards);
            emitData.AddField("data", data);
            emitData.AddField("AC", false);

            SocketHandler.Inst.SendData(emitData);
        }
    }

    /// <summary>
    /// Handles the bet reply. It stores the ticket for later double-up and claim messages, parses
    /// the nine symbols and scores them. A full-board match excludes every other payment.
    /// UpdateSPMemStatus must run after scoring because it reads winningvalue, and the reels start
    /// last; CheckBlinkPayment runs only after the last reel stops.
    /// </summary>
    internal void SetPlaceBetResponce(JSONObject data)
    {
        lastTicketId = data.GetField("ticket_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        SeprateDllOutputput(data);
        InitializeOutput();

        if (CheckFullHousePayment())
        {
            flagpayment[11] = true;
        }
        else
        {
            if (ThreeinaLinePayment(2, 100))
            {
                flagpayment[0] = true;
            }
            if (ThreeinaLinePayment(3, 50))
            {
                flagpayment[1] = true;
            }
            if (ThreeinaLinePayment(4, 25))
            {
                flagpayment[2] = true;
            }
            if (ThreeinaLinePayment(5, 20))
            {
                flagpayment[3] = true;
            }
            if (ThreeinaLinePayment(6, 14))
            {
                flagpayment[4] = true;
            }
            if (ThreeinaLinePayment(7, 12))
            {
                flagpayment[5] = true;
            }
            if (ThreeinaLinePayment(8, 10))
            {
                flagpayment[6] = true;
            }
            if (ThreeinaLinePayment(9, 8))
            {
                flagpayment[7] = true;
            }
            if (CHERRYANYPayment())
            {
                flagpayment[8] = true;
            }
            if (CHERRYANYANYPayment())
            {
                flagpayment[9] = true;
            }
            if (CapPayment())
            {
                flagpayment[10] = true;
            }
        }
        UpdateSPMemStatus();
        StartMarqueeing();
        setGameMsgTxt("strMsg004");
    }

    private int[] GetRandomSlot()
    {
        int[] slot = new int[13];
        for (int i = 0; i < MAX_SLOT; i++)
        {
            slot[i] = UnityEngine.Random.Range(0, 10);
        }

        slot[9] = 0;
        slot[10] = 0;
        slot[11] = 0;
        slot[12] = 0;

        return slot;
    }

    /// <summary>
    /// Turns each character of result_card into one slot symbol. If all nine are 0, the board is
    /// replaced with 0,9,2,3,4,5,6,7,8. That board still holds one 0 in slot 0, so the all-zero
    /// full-board case is never scored from this path.
    /// </summary>
    private void SeprateDllOutputput(JSONObject data)
    {
        var zerocnt = 0;

        Debug.Log("result_card ==>  " + data.GetField("result_card").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        Debug.Log("total_win_amount ==>  " + data.GetField("total_win_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry));

        string[] temp_char = new string[9];
        for (int x = 0; x < data.GetField("result_card").ToString().Trim(Casino_Config.Inst.trim_char_arry).Length; x++)
        {
            temp_char[x] = data.GetField("result_card").ToString().Trim(Casino_Config.Inst.trim_char_arry).Substring(x, 1);
            output[x] = Convert.ToInt32(temp_char[x]);
            if (output[x] == 0)
            {
                zerocnt++;
            }
        }

        if (zerocnt == MAX_SLOT)
        {
            for (int x = 0; x < MAX_SLOT; x++)
            {
                if (x == 1)
                {
                    output[x] = 9;
                }
                else
                {
                    output[x] = x;
                }
            }
        }
    }

    /// <summary>
    /// Maps each symbol to a fixed offset in topclip: 0 gives 0, 1 gives 108, and so on up to 9,
    /// which gives 964, about 107 per step. Values outside 0 to 9 leave the old entry unchanged.
    /// </summary>
    private void InitializeOutput()
    {
        for (int x = 0; x < MAX_SLOT; x++)
        {
            switch (output[x])
            {
                case 0: topclip[x] = 0; break;
                case 1: topclip[x] = 108; break;
                case 2: topclip[x] = 214; break;
                case 3: topclip[x] = 321; break;
                case 4: topclip[x] = 428; break;
                case 5: topclip[x] = 536; break;
                case 6: topclip[x] = 643; break;
                case 7: topclip[x] = 749; break;
                case 8: topclip[x] = 856; break;
                case 9: topclip[x] = 964; break;
            }
        }
    }

    public void StartMarqueeing()
    {
        for (int i = 0; i < MAX_SLOT; i++)
        {
            storyboard[i].gameObject.SetActive(false);
            storyboard[i].Stop();
            slotRotation[i].SetActive(true);
            if(output[i] == 0)
            {
                switch(i)
                {
                    case 0:
                        storyboardRenderer[i].sprite = imgLSUrl[12];
                        break;
                    case 1:
                        storyboardRenderer[i].sprite = imgLSUrl[13];
                        break;
                    case 2:
                        storyboardRenderer[i].sprite = imgLSUrl[14];
                        break;
                    case 3:
                        storyboardRenderer[i].sprite = imgLSUrl[9];
                        break;
                    case 4:
                        storyboardRenderer[i].sprite = imgLSUrl[10];
                        break;
                    case 5:
                        storyboardRenderer[i].sprite = imgLSUrl[11];
                        break;
                    case 6:
                        storyboardRenderer[i].sprite = imgLSUrl[15];
                        break;
                    case 7:
                        storyboardRenderer[i].sprite = imgLSUrl[16];
                        break;
                    case 8:
                        storyboardRenderer[i].sprite = imgLSUrl[17];
                        break;
                    default:
                        break;
                }
            }
            else
            {
                storyboardRenderer[i].sprite = imgLSUrl[output[i] - 1];
            }
        }
        StartCoroutine(stopSlotAnimation());
    }

    /// <summary>
    /// Stops the reels one by one: 0.9 s after the spin sound, each reel starts its stop animation
    /// 0.299 s after the one before, so the last one starts about 3.3 s in. Only the last reel sets
    /// the flag that Update watches.
    /// </summary>
    IEnumerator stopSlotAnimation()
    {
        audioSource.PlayOneShot(mediaslot);
        yield return new WaitForSeconds(0.9f);
        for (int i = 0; i < MAX_SLOT; i++)
        {
            storyboard[i].gameObject.SetActive(true);
            storyboard[i].Play();
            slotRotation[i].SetActive(false);
            if(i==(MAX_SLOT-1))
            {
                isLastSlotAnimationRun = true;
            }
            else
            {
                yield return new WaitForSeconds(0.299f);
            }
        }
    }

    /// <summary>
    /// Waits 0.3 s after the last reel animation ends, then starts the payout display.
    /// </summary>
    IEnumerator Timer_Delay()
    {
        yield return new WaitForSeconds(0.3f);
        CheckBlinkPayment();
    }

    /// <summary>
    /// masamtl8l accumulates every round's total bet. For memtype "S" the balance falls by the bet
    /// and rises by the win, and "P" does the opposite. A balance at or below 0, or "P" with
    /// pmemhgcnt of at least 2, resets the type to "N" and the amount to 0.
    /// </summary>
    private void UpdateSPMemStatus()
    {
        masamtl8l += m_iTotalBet;
        if (memtype == "S")
        {
            spmem_amt -= m_iTotalBet;
            spmem_amt += winningvalue;
        }
        if (memtype == "P")
        {
            spmem_amt += m_iTotalBet;
            spmem_amt -= winningvalue;
        }
        if (spmem_amt <= 0)
        {
            memtype = "N";
            spmem_amt = 0;
        }
        if (memtype == "P" && pmemhgcnt >= 2)
        {
            memtype = "N";
            spmem_amt = 0;
        }
    }

    /// <summary>
    /// On a win it shows the amount, starts the pay-table blinking if any flagpayment entry is set,
    /// and starts the line and box blinking if any line won. It then claims at once if AutoTake
    /// allows; otherwise it enables Take, and also Double Up unless lastdupgame is set. On a loss
    /// it ends the round: with at least 1 credit it re-enables betting and Start, and otherwise it
    /// clears all bets.
    /// </summary>
    private void CheckBlinkPayment()
    {
        if (winningvalue > 0)
        {
            audioSource.PlayOneShot(win);
            isWinPmt = true;
            txtwinner.text = Convert.ToString(winningvalue);
            for (int i = 0; i < 12; i++)
            {
                if (flagpayment[i])
                {
                    StartCoroutine(Timer_paymentglow());
                    break;
                }
            }
            for (int i = 0; i < MAX_BETBOX; i++)
            {
                if (flagpmtno[i])
                {
                    StartCoroutine(Timer_line());
                    StartCoroutine(Timer_payboxglow());
                    break;
                }
            }
            if (CapPayFlag)
            {
                pmtbox[8].gameObject.SetActive(true);
            }
            if (AutoTake())
            {
                TakeFlag = true;
                UpdateTakeButton();
            }
            else
            {
                TakeFlag = true;
                if(!lastdupgame)
                {
                    DupFlag = true;
                    Timer_duptakeglow();
                    setGameMsgTxt("strMsg006");
                }
            }
        }
        else
        {
            audioSource.PlayOneShot(lose);
            already_start = true;
            firstGameCompleted = true;
            g_bSlotRunning = true;
            if (GS.Inst._userData.TotalChips > Min_balance)
            {
                StartFlag = true;
                BetFlag = true;
                Timer_startglow();
                Timer_betbuttonglow();
                Timer_linebetglow();
                setGameMsgTxt("strMsg037");
            }
            else
            {
                m_iTotalBet = 0;
                txttotalbet.text = Convert.ToString(m_iTotalBet);
                for (int i = 0; i < MAX_BETBOX; i++)
                {
                    betval[i] = 0;
                    txt_bet[i].text = Convert.ToString(betval[i]);
                    betbox[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// True when the win has reached AUTO_TAKE_LIMIT or the double-up has used positions up to
    /// MAX_SLOT. Checked before card_to_open advances, so it keeps the next card index within the
    /// ten cardbg entries.
    /// </summary>
    private bool AutoTake()
    {
        if (winningvalue >= AUTO_TAKE_LIMIT || card_to_open >= MAX_SLOT)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Charges a repeat round. It applies only when Start follows a finished round without a new
    /// bet press. All eight lines must hold a bet, and the balance after paying must stay at or
    /// above min_balance_allowedEx; otherwise StartFlag is cleared and the deal is refused. For
    /// example, with 10 on each line and a balance of 75, 75 - 80 is below 0, so the deal is
    /// refused.
    /// </summary>
    private void UpdateCreditPoint()
    {
        if (StartFlag && firstGameCompleted)
        {
            if (CheckAllBetSelected())
            {
                if (GS.Inst._userData.TotalChips - m_iTotalBet >= min_balance_allowedEx)
                {
                    GS.Inst._userData.TotalChips -= m_iTotalBet;
                    txtcredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    txttotalbet.text = Convert.ToString(m_iTotalBet);
                }
                else
                {
                    StartFlag = false;
                }
            }
            else
            {
                StartFlag = false;
            }
        }
    }

    /// <summary>
    /// True only if every one of the eight lines has a bet above zero.
    /// </summary>
    private bool CheckAllBetSelected()
    {
        int cnt = 0;
        for (int i = 0; i < MAX_BETBOX; i++)
        {
            if (betval[i] > 0)
            {
                cnt++;
            }
        }
        if (cnt == MAX_BETBOX)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Resets winningvalue and m_iSPPayment, so it must run first in each scoring pass. It counts
    /// each symbol over the nine slots and pays total bet times a fixed multiple when all nine
    /// match: 2000 for symbol 0 down to 50 for symbol 9. With a total of 8 and all ones, the win is
    /// 8000. The matching code goes in payno_xml[MAX_BETBOX].
    /// </summary>
    private bool CheckFullHousePayment()
    {
        winningvalue = 0;
        m_iSPPayment = 0;
        int zerocnt = 0,
            onecnt = 0,
            twocnt = 0,
            threecnt = 0,
            fourcnt = 0,
            fivecnt = 0,
            sixcnt = 0,
            sevencnt = 0,
            eightcnt = 0,
            jokercnt = 0;
        for (int x = 0; x < MAX_SLOT; x++)
        {
            switch (output[x])
            {
                case 0:
                    zerocnt++;
                    break;
                case 1:
                    onecnt++;
                    break;
                case 2:
                    twocnt++;
                    break;
                case 3:
                    threecnt++;
                    break;
                case 4:
                    fourcnt++;
                    break;
                case 5:
                    fivecnt++;
                    break;
                case 6:
                    sixcnt++;
                    break;
                case 7:
                    sevencnt++;
                    break;
                case 8:
                    eightcnt++;
                    break;
                case 9:
                    jokercnt++;
                    break;
            }
        }
        if (zerocnt == MAX_SLOT)
        {
            winningvalue = m_iTotalBet * 2000;
            m_iSPPayment = m_iTotalBet * 2000;
            payno_xml[MAX_BETBOX] = 1;
            return true;
        }
        if (onecnt == MAX_SLOT)
        {
            winningvalue = m_iTotalBet * 1000;
            m_iSPPayment = m_iTotalBet * 1000;
            payno_xml[MAX_BETBOX] = 2;
            return true;
        }
        if (twocnt == MAX_SLOT)
        {
            winningvalue = m_iTotalBet * 750;
            m_iSPPayment = m_iTotalBet * 750;
            payno_xml[MAX_BETBOX] = 3;
            return true;
        }
        if (threecnt == MAX_SLOT)
        {
            winningvalue = m_iTotalBet * 600;
            m_iSPPayment = m_iTotalBet * 600;
            payno_xml[MAX_BETBOX] = 4;
            return true;
        }
        if (fourcnt == MAX_SLOT)
        {
            winningvalue = m_iTotalBet * 500;
            m_iSPPayment = m_iTotalBet * 500;
            payno_xml[MAX_BETBOX] = 5;
            return true;
        }
        if (fivecnt == MAX_SLOT)
        {
            winningvalue = m_iTotalBet * 400;
            m_iSPPayment = m_iTotalBet * 400;
            payno_xml[MAX_BETBOX] = 7;
            return true;
        }
        if (sixcnt == MAX_SLOT)
        {
            winningvalue = m_iTotalBet * 300;
            m_iSPPayment = m_iTotalBet * 300;
            payno_xml[MAX_BETBOX] = 8;
            return true;
        }
        if (sevencnt == MAX_SLOT)
        {
            winningvalue = m_iTotalBet * 200;
            m_iSPPayment = m_iTotalBet * 200;
            payno_xml[MAX_BETBOX] = 9;
            return true;
        }
        if (eightcnt == MAX_SLOT)
        {
            winningvalue = m_iTotalBet * 100;
            m_iSPPayment = m_iTotalBet * 100;
            payno_xml[MAX_BETBOX] = 11;
            return true;
        }
        if (jokercnt == MAX_SLOT)
        {
            winningvalue = m_iTotalBet * 50;
            m_iSPPayment = m_iTotalBet * 50;
            payno_xml[MAX_BETBOX] = 13;
            return true;
        }
        return false;
    }

    private bool ThreeinaLinePayment(int symbol, int paymentval)
    {
        int counter = 0;

        if (output[0] == symbol && output[1] == symbol && output[2] == symbol && betval[0] > 0)
        {
            ThreeinaLinePaymentCalculation(0, ref symbol, ref paymentval, ref counter);
        }

        if (output[3] == symbol && output[4] == symbol && output[5] == symbol && betval[1] > 0)
        {
            ThreeinaLinePaymentCalculation(1, ref symbol, ref paymentval, ref counter);
        }

        if (output[6] == symbol && output[7] == symbol && output[8] == symbol && betval[2] > 0)
        {
            ThreeinaLinePaymentCalculation(2, ref symbol, ref paymentval, ref counter);
        }

        if (output[3] == symbol && output[1] == symbol && output[8] == symbol && betval[3] > 0)
        {
            ThreeinaLinePaymentCalculation(3, ref symbol, ref paymentval, ref counter);
        }

        if (output[6] == symbol && output[1] == symbol && output[5] == symbol && betval[4] > 0)
        {
            ThreeinaLinePaymentCalculation(4, ref symbol, ref paymentval, ref counter);
        }

        if (output[3] == symbol && output[0] == symbol && output[6] == symbol && betval[5] > 0)
        {
            ThreeinaLinePaymentCalculation(5, ref symbol, ref paymentval, ref counter);
        }

        if (output[4] == symbol && output[1] == symbol && output[7] == symbol && betval[6] > 0)
        {
            ThreeinaLinePaymentCalculation(6, ref symbol, ref paymentval, ref counter);
        }

        if (output[5] == symbol && output[2] == symbol && output[8] == symbol && betval[7] > 0)
        {
            ThreeinaLinePaymentCalculation(7, ref symbol, ref paymentval, ref counter);
        }

        paymentval = 0;
        symbol = -1;
        if (counter > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Adds the line win to both the round total and the line's own total, flags the line for
    /// blinking and records its payout code.
    /// </summary>
    private void ThreeinaLinePaymentCalculation(int index, ref int symbol, ref int paymentval, ref int counter)
    {
        winningvalue += betval[index] * paymentval;
        m_iLineWin[index] += betval[index] * paymentval;
        txt_pmt[index].text = Convert.ToString(m_iLineWin[index]);
        counter += 1;
        flagpmtno[index] = true;
        CalculatePayXml(index, symbol);
    }

    /// <summary>
    /// Stores the payout code for a three-in-a-line win: symbols 2 to 9 map to 16, 17, 19, 20, 22,
    /// 23, 24 and 25. Other symbols leave the entry unchanged.
    /// </summary>
    private void CalculatePayXml(int rowcoldigonal, int slotrandno)
    {
        switch (slotrandno)
        {
            case 2:
                payno_xml[rowcoldigonal] = 16;
                break;
            case 3:
                payno_xml[rowcoldigonal] = 17;
                break;
            case 4:
                payno_xml[rowcoldigonal] = 19;
                break;
            case 5:
                payno_xml[rowcoldigonal] = 20;
                break;
            case 6:
                payno_xml[rowcoldigonal] = 22;
                break;
            case 7:
                payno_xml[rowcoldigonal] = 23;
                break;
            case 8:
                payno_xml[rowcoldigonal] = 24;
                break;
            case 9:
                payno_xml[rowcoldigonal] = 25;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Pays 5 per chip on each bet line whose first two slots show 9 and whose third does not. The
    /// line order follows the triples used in ThreeinaLinePayment. Because the third slot must
    /// differ, this never overlaps with three 9s, which pays 8 per chip.
    /// </summary>
    private bool CHERRYANYPayment()
    {
        int counter = 0;

        if (output[0] == 9 && output[1] == 9 && output[2] != 9 && betval[0] > 0)
        {
            CHERRYANYPaymentCalculation(0, ref counter);
        }

        if (output[3] == 9 && output[4] == 9 && output[5] != 9 && betval[1] > 0)
        {
            CHERRYANYPaymentCalculation(1, ref counter);
        }

        if (output[6] == 9 && output[7] == 9 && output[8] != 9 && betval[2] > 0)
        {
            CHERRYANYPaymentCalculation(2, ref counter);
        }

        if (output[3] == 9 && output[0] == 9 && output[6] != 9 && betval[5] > 0)
        {
            CHERRYANYPaymentCalculation(5, ref counter);
        }

        if (output[4] == 9 && output[1] == 9 && output[7] != 9 && betval[6] > 0)
        {
            CHERRYANYPaymentCalculation(6, ref counter);
        }

        if (output[5] == 9 && output[2] == 9 && output[8] != 9 && betval[7] > 0)
        {
            CHERRYANYPaymentCalculation(7, ref counter);
        }

        if (output[3] == 9 && output[1] == 9 && output[8] != 9 && betval[3] > 0)
        {
            CHERRYANYPaymentCalculation(3, ref counter);
        }

        if (output[6] == 9 && output[1] == 9 && output[5] != 9 && betval[4] > 0)
        {
            CHERRYANYPaymentCalculation(4, ref counter);
        }


        if (counter > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Adds five times the line bet and sets payout code 27 for the line.
    /// </summary>
    private void CHERRYANYPaymentCalculation(int index, ref int counter)
    {
        winningvalue += betval[index] * 5;
        m_iLineWin[index] += betval[index] * 5;
        txt_pmt[index].text = Convert.ToString(m_iLineWin[index]);
        counter += 1;
        flagpmtno[index] = true;
        payno_xml[index] = 27;
    }

    /// <summary>
    /// Pays 2 per chip on each bet line whose first slot is 9 and second is not. Together with the
    /// two-nines and three-nines rules, at most one symbol-9 payment applies to any line.
    /// </summary>
    private bool CHERRYANYANYPayment()
    {
        int counter = 0;
        if (output[0] == 9 && output[1] != 9 && betval[0] > 0)
        {
            CHERRYANYANYPaymentCalculation(0, ref counter);
        }

        if (output[3] == 9 && output[4] != 9 && betval[1] > 0)
        {
            CHERRYANYANYPaymentCalculation(1, ref counter);
        }

        if (output[6] == 9 && output[7] != 9 && betval[2] > 0)
        {
            CHERRYANYANYPaymentCalculation(2, ref counter);
        }

        if (output[3] == 9 && output[0] != 9 && betval[5] > 0)
        {
            CHERRYANYANYPaymentCalculation(5, ref counter);
        }

        if (output[4] == 9 && output[1] != 9 && betval[6] > 0)
        {
            CHERRYANYANYPaymentCalculation(6, ref counter);
        }

        if (output[5] == 9 && output[2] != 9 && betval[7] > 0)
        {
            CHERRYANYANYPaymentCalculation(7, ref counter);
        }

        if (output[3] == 9 && output[1] != 9 && betval[3] > 0)
        {
            CHERRYANYANYPaymentCalculation(3, ref counter);
        }

        if (output[6] == 9 && output[1] != 9 && betval[4] > 0)
        {
            CHERRYANYANYPaymentCalculation(4, ref counter);
        }

        if (counter > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Adds twice the line bet and sets payout code 28 for the line.
    /// </summary>
    private void CHERRYANYANYPaymentCalculation(int index, ref int counter)
    {
        winningvalue += betval[index] * 2;
        m_iLineWin[index] += betval[index] * 2;
        txt_pmt[index].text = Convert.ToString(m_iLineWin[index]);
        counter += 1;
        flagpmtno[index] = true;
        payno_xml[index] = 28;
    }

    /// <summary>
    /// Counts the 1s anywhere on the board and pays total bet times a multiple: 1 for one slot, 2,
    /// 5, 20, 50, 100, 200 and 500 for eight slots. Three 1s with a total bet of 8 add 40. Nine 1s
    /// never reach here, because the full-board check pays them first.
    /// </summary>
    private bool CapPayment()
    {
        int counter = 0;
        m_iSPPayment = 0;
        CapPayFlag = false;

        for (int i = 0; i < MAX_SLOT; i++)
        {
            if (output[i] == 1)
            {
                counter++;
            }
        }
        switch (counter)
        {
            case 8: capPaymentCalMethod(500, 6); break;
            case 7: capPaymentCalMethod(200, 10); break;
            case 6: capPaymentCalMethod(100, 12); break;
            case 5: capPaymentCalMethod(50, 14); break;
            case 4: capPaymentCalMethod(20, 15); break;
            case 3: capPaymentCalMethod(5, 18); break;
            case 2: capPaymentCalMethod(2, 21); break;
            case 1: capPaymentCalMethod(1, 26); break;
        }

        if (counter > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Adds to winningvalue but sets m_iSPPayment, which txt_pmt[8] shows, instead of adding to it.
    /// It also sets CapPayFlag so CheckBlinkPayment shows the board-payment box.
    /// </summary>
    private void capPaymentCalMethod(int multiplyer, int paynoXmlValue)
    {
        winningvalue += m_iTotalBet * multiplyer;
        m_iSPPayment = m_iTotalBet * multiplyer;
        txt_pmt[MAX_BETBOX].text = Convert.ToString(m_iSPPayment);
        CapPayFlag = true;
        payno_xml[MAX_BETBOX] = paynoXmlValue;
    }

    /// <summary>
    /// Opens the pay chart only while no round is in progress (g_bSlotRunning) and the chart is
    /// closed; closePChart reverses this when the input is released.
    /// </summary>
    private void DisplayPayChart()
    {
        if (g_bSlotRunning && pChart.activeInHierarchy == false)
        {
            pChart.SetActive(true);
            chartButtonRender.sprite = btnGlow;
            txtChartBtn.color = txtGlow;
        }
    }

    private void closePChart()
    {
        if (g_bSlotRunning && pChart.activeInHierarchy)
        {
            pChart.SetActive(false);
            chartButtonRender.sprite = btnOriginal;
            txtChartBtn.color = txtOriginal;
        }
    }

    /// <summary>
    /// Enters double-up only from a pending win offer. It locks betting, shows the card area with
    /// any joker positions, makes card 0 the active glowing card and enables Big and Small. A
    /// failure while showing the jokers closes the game.
    /// </summary>
    private void UpdateDupButton()
    {
        if (DupFlag && winningvalue > 0)
        {
            DupFlag = false;
            BetFlag = false;
            StartFlag = false;
            DupGameFlag = true;
            audioSource.PlayOneShot(dupload);
            Timer_bigsmalltakeglow();
            card_to_open = 0;
            dupbg.SetActive(true);
            try
            {
                DisplayOpenJoker();
            }
            catch (Exception ex)
            {
                doCloseGameWork();
            }
            cardbg[0].sprite = glowCard;
            displaycardglow = true;
            Timer_cardglow();
            BigFlag = true;
            SmallFlag = true;
            setGameMsgTxt("strMsg008");
        }
    }

    private void DisplayOpenJoker()
    {
        for (int i = 0; i < 10; i++)
        {
            if (open_joker[i] == true)
            {
                cardbg[i].sprite = TJoker;
            }
        }
    }

    /// <summary>
    /// Sends a Big request with choice "2" for the current ticket. It clears every choice flag
    /// first, so repeat presses before the reply do nothing; the result arrives in
    /// BigAndSmallBetResponce.
    /// </summary>
    private void UpdateBigButton()
    {
        if (resultString == "1" && BigFlag && card_to_open < (MAX_SLOT + 1))
        {
            BigFlag = false;
            SmallFlag = false;
            DupFlag = false;
            TakeFlag = false;
            lastdupgame = false;

            displaycardglow = false;

            bigButtonRender.sprite = btnGlow;
            smallButtonRender.sprite = btnOriginal;
            takeButtonRender.sprite = btnOriginal;
            txtSmallBtn.color = txtOriginal;
            txtTakeBtn.color = txtOriginal;
            txtTakeDupBtn.color = txtOriginal;
            txtBigBtn.color = txtGlow;

            SocketHandler.Inst.SendData(SocketEventManager.Inst.LUCKY_8_LINE_SMALL_BIG(lastTicketId, "2"));
        }
    }

    /// <summary>
    /// Builds the drawn card by joining dupX (suit digit) and dupWinNumber (rank), so suit 2 with
    /// rank 11 becomes "211". The server's isBigg field picks which rule scores it.
    /// </summary>
    internal void BigAndSmallBetResponce(JSONObject data)
    {
        Debug.Log("dup_card ==> " + data.GetField("dupX").ToString().Trim(Casino_Config.Inst.trim_char_arry) +
            data.GetField("dupWinNumber").ToString().Trim(Casino_Config.Inst.trim_char_arry));

        dup_card = data.GetField("dupX").ToString().Trim(Casino_Config.Inst.trim_char_arry) + data.GetField("dupWinNumber").ToString().Trim(Casino_Config.Inst.trim_char_arry);

        if(bool.Parse(data.GetField("isBigg").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
        {
            BigData();
        }
        else
        {
            SmallData();
        }
    }

    /// <summary>
    /// Big wins on suit 4 or rank 5 and above. The card is logged into the history and drawn at the
    /// active position before scoring. A win doubles the total and either claims it or advances to
    /// the next card; a loss zeroes the win and ends the round after 2 s.
    /// </summary>
    private void BigData()
    {
        SeprateBigSmallData(dup_card);
        CalBigWinPointXml();
        CreateLastFiveCardData();
        DisplayCard(BigSmallRank, BigSmallSuit);
        if (BigSmallSuit == 4)
        {
            audioSource.PlayOneShot(dupwin);
            winningvalue *= 2;
            txtwinner.text = Convert.ToString(winningvalue);
            if (AutoTake())
            {
                BigFlag = false;
                SmallFlag = false;
                TakeFlag = true;
                UpdateTakeButton();
            }
            else
            {
                // Advances only after AutoTake refused, so the index stays within the ten
                // positions.
                card_to_open++;
                if (open_joker[card_to_open] == false)
                {
                    cardbg[card_to_open].sprite = glowCard;
                }
                BigFlag = true;
                SmallFlag = true;
                TakeFlag = true;
                displaycardglow = true;
                Timer_cardglow();
                Timer_bigsmalltakeglow();
                setGameMsgTxt("strMsg009");
            }
        }
        else if (BigSmallRank >= 5)
        {
            audioSource.PlayOneShot(dupwin);
            winningvalue *= 2;
            txtwinner.text = Convert.ToString(winningvalue);
            if (AutoTake())
            {
                BigFlag = false;
                SmallFlag = false;
                TakeFlag = true;
                UpdateTakeButton();
            }
            else
            {
                card_to_open++;
                if (open_joker[card_to_open] == false)
                {
                    cardbg[card_to_open].sprite = glowCard;
                }
                BigFlag = true;
                SmallFlag = true;
                TakeFlag = true;
                displaycardglow = true;
                Timer_cardglow();
                Timer_bigsmalltakeglow();
                setGameMsgTxt("strMsg009");
            }
        }
        else
        {
            audioSource.PlayOneShot(duplose);
            winningvalue = 0;
            txtwinner.text = Convert.ToString(winningvalue);
            StartCoroutine(Timer_maingame());
            setGameMsgTxt("strMsg010");
        }
    }

    /// <summary>
    /// Small mirrors BigData but wins on suit 4 or rank 5 and below, so rank 5 wins either choice.
    /// </summary>
    private void SmallData()
    {
        SeprateBigSmallData(dup_card);
        CalSmallWinPointXml();
        CreateLastFiveCardData();
        DisplayCard(BigSmallRank, BigSmallSuit);
        if (BigSmallSuit == 4)
        {
            audioSource.PlayOneShot(dupwin);
            winningvalue *= 2;
            txtwinner.text = Convert.ToString(winningvalue);
            if (AutoTake())
            {
                BigFlag = false;
                SmallFlag = false;
                TakeFlag = true;
                UpdateTakeButton();
            }
            else
            {
                card_to_open++;
                if (open_joker[card_to_open] == false)
                {
                    cardbg[card_to_open].sprite = glowCard;
                }
                BigFlag = true;
                SmallFlag = true;
                TakeFlag = true;
                displaycardglow = true;
                Timer_cardglow();
                Timer_bigsmalltakeglow();
                setGameMsgTxt("strMsg011");
            }
        }
        else if (BigSmallRank <= 5)
        {
            audioSource.PlayOneShot(dupwin);
            winningvalue *= 2;
            txtwinner.text = Convert.ToString(winningvalue);
            if (AutoTake())
            {
                BigFlag = false;
                SmallFlag = false;
                TakeFlag = true;
                UpdateTakeButton();
            }
            else
            {
                card_to_open++;
                if (open_joker[card_to_open] == false)
                {
                    cardbg[card_to_open].sprite = glowCard;
                }
                BigFlag = true;
                SmallFlag = true;
                TakeFlag = true;
                displaycardglow = true;
                Timer_cardglow();
                Timer_bigsmalltakeglow();
                setGameMsgTxt("strMsg011");
            }
        }
        else
        {
            audioSource.PlayOneShot(duplose);
            winningvalue = 0;
            txtwinner.text = Convert.ToString(winningvalue);
            StartCoroutine(Timer_maingame());
            setGameMsgTxt("strMsg012");
        }
    }

    /// <summary>
    /// Called before winningvalue is doubled, so on a win win_pointxml already equals the doubled
    /// total; a win of 40 gives 80.
    /// </summary>
    private void CalBigWinPointXml()
    {
        win_pointxml = 0;
        if (BigSmallSuit == 4)
        {
            win_pointxml = 2 * winningvalue;
        }
        else if (BigSmallRank >= 5)
        {
            win_pointxml = 2 * winningvalue;
        }
        else
        {
            win_pointxml = 0;
        }
    }

    /// <summary>
    /// Sends a Small request with choice "1" for the current ticket; the same flag locking as the
    /// Big button applies.
    /// </summary>
    private void UpdateSmallButton()
    {
        if (resultString == "1" && SmallFlag && card_to_open < (MAX_SLOT + 1))
        {
            BigFlag = false;
            SmallFlag = false;
            DupFlag = false;
            TakeFlag = false;
            lastdupgame = false;

            displaycardglow = false;

            smallButtonRender.sprite = btnGlow;
            bigButtonRender.sprite = btnOriginal;
            takeButtonRender.sprite = btnOriginal;
            txtBigBtn.color = txtOriginal;
            txtTakeBtn.color = txtOriginal;
            txtTakeDupBtn.color = txtOriginal;
            txtSmallBtn.color = txtGlow;
            SocketHandler.Inst.SendData(SocketEventManager.Inst.LUCKY_8_LINE_SMALL_BIG(lastTicketId, "1"));
        }
    }

    private string generateRandomCard(string[] cardArray)
    {
        int r = UnityEngine.Random.Range(0, cardArray.Length);
        return cardArray[r];
    }

    /// <summary>
    /// Draws the card at the active position and appends it to the history strip. When five cards
    /// are shown, the strip shifts left and the new card goes in the last slot, so the count goes
    /// to 4 and then back to 5.
    /// </summary>
    private void DisplayCard(int cardno, int cardsuit)
    {
        cardbg[card_to_open].sprite = DisplayCardSprite(cardno, cardsuit);
        if (last5cardcount == MAX)
        {
            last5cardcount = MAX - 1;
            last5card[0].sprite = last5card[1].sprite; last5card[1].sprite = last5card[2].sprite;
            last5card[2].sprite = last5card[3].sprite; last5card[3].sprite = last5card[4].sprite;
            last5card[last5cardcount].sprite = DisplayCardSprite(cardno, cardsuit);
        }
        else
        {
            last5card[last5cardcount].sprite = DisplayCardSprite(cardno, cardsuit);
        }
        last5cardcount++;
    }

    private void CalSmallWinPointXml()
    {
        win_pointxml = 0;
        if (BigSmallSuit == 4)
        {
            win_pointxml = 2 * winningvalue;
        }
        else if (BigSmallRank <= 5)
        {
            win_pointxml = 2 * winningvalue;
        }
        else
        {
            win_pointxml = 0;
        }
    }

    /// <summary>
    /// Keeps the card text history in step with the strip: it appends while fewer than five are
    /// stored, and otherwise drops the oldest and writes the new card last.
    /// </summary>
    private void CreateLastFiveCardData()
    {
        if (lmi == MAX)
        {
            for (int i = 0; i < (lmi - 1); i++)
            {
                tmp_LastDataCard[i] = tmp_LastDataCard[i + 1];
            }
            tmp_LastDataCard[lmi - 1] = dup_card;
        }
        else
        {
            tmp_LastDataCard[lmi++] = dup_card;
        }
    }

    /// <summary>
    /// The first character is the suit and the rest is the rank, so "311" parses to suit 3, rank
    /// 11. Text that is not numeric throws.
    /// </summary>
    private void SeprateBigSmallData(string dupcard_dll)
    {
        string strsuit = dupcard_dll.Substring(0, 1);
        string strrank = dupcard_dll.Substring(1);
        BigSmallSuit = Convert.ToInt32(strsuit);
        BigSmallRank = int.Parse(strrank);
        Debug.Log("BigSmallSuit ==> " + BigSmallSuit);
        Debug.Log("BigSmallRank ==> " + BigSmallRank);
    }

    /// <summary>
    /// Claims the win when Take is allowed and the win is positive. It clears every action flag and
    /// stops all coroutines, which ends every blink loop, then sends the claim for the current
    /// ticket. chktaketransfer marks the claim as pending for TakeSuccessfully.
    /// </summary>
    private void UpdateTakeButton()
    {
        if (resultString == "1" && TakeFlag && winningvalue > 0)
        {
            TakeFlag = false;
            DupFlag = false;
            BigFlag = false;
            SmallFlag = false;
            BetFlag = false;
            StartFlag = false;
            chktaketransfer = true;
            StopAllCoroutines();
            flagbetglow = false;
            flagbigsmalltake = false;
            flagduptake = false;
            startbuttonglow = false;
            displaycardglow = false;

            doubleUpButtonRender.sprite = btnOriginal;
            takeButtonRender.sprite = btnGlow;
            txtDupBtn.color = txtOriginal;
            txtTakeBtn.color = txtGlow;
            if (DupGameFlag)
            {
                dUpTakeButtonRender.sprite = btnGlow;
                txtTakeDupBtn.color = txtGlow;
            }
            bigButtonRender.sprite = btnOriginal;
            smallButtonRender.sprite = btnOriginal;
            txtBigBtn.color = txtOriginal;
            txtSmallBtn.color = txtOriginal;
            setGameMsgTxt("strMsg013");
            SocketHandler.Inst.SendData(SocketEventManager.Inst.LUCKY_8_LINE_CLAIM(lastTicketId));
        }
    }

    /// <summary>
    /// Acts only for a claim this object sent. It subtracts the whole win from the balance, and
    /// Timer_take then adds it back in steps, so the balance ends where it was while the credit
    /// display counts up.
    /// </summary>
    internal void TakeSuccessfully()
    {
        if (chktaketransfer)
        {
            GS.Inst._userData.TotalChips -= winningvalue;
            chktaketransfer = false;
            StartCoroutine(Timer_take());
            setGameMsgTxt("strMsg013");
        }
    }

    /// <summary>
    /// Moves the win into credit in steps of 10000, 1000, 100, 10 or 1 every 0.1 s, choosing the
    /// largest step below the remaining amount. For 12345 that is one step of 10000, two of 1000,
    /// three of 100, four of 10 and five of 1, fifteen steps in all. After the last step it resets
    /// the buttons and ends the round.
    /// </summary>
    IEnumerator Timer_take()
    {
        while (winningvalue != 0)
        {
            if (winningvalue > 10000)
            {
                reduceTakeValue(10000);
            }
            else if (winningvalue <= 10000 && winningvalue > 1000)
            {
                reduceTakeValue(1000);
            }
            else if (winningvalue <= 1000 && winningvalue > 100)
            {
                reduceTakeValue(100);
            }
            else if (winningvalue <= 100 && winningvalue > 10)
            {
                reduceTakeValue(10);
            }
            else if (winningvalue <= 10 && winningvalue != 0)
            {
                reduceTakeValue(1);
            }
            yield return new WaitForSeconds(0.1f);
        }
        if (winningvalue == 0)
        {
            audioSource.PlayOneShot(takestop);
            takeButtonRender.sprite = dUpTakeButtonRender.sprite = btnOriginal;
            txtTakeBtn.color = txtTakeDupBtn.color = txtOriginal;
            GameOverFuntion();
        }
    }

    private void reduceTakeValue(int value)
    {
        winningvalue -= value;
        txtwinner.text = Convert.ToString(winningvalue);
        GS.Inst._userData.TotalChips += value;
        txtcredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
        audioSource.PlayOneShot(take);
    }

    /// <summary>
    /// Clears all round state: payment, line and card flags, win totals, payout codes, the
    /// double-up area and joker marks. It sets already_start so the next bet press starts a fresh
    /// bet set, while Start alone rebets the same amounts. With at least 1 credit it re-enables
    /// betting; otherwise it clears all line bets.
    /// </summary>
    private void GameOverFuntion()
    {
        CapPayFlag = false;
        winningvalue = 0;
        card_to_open = 0;
        DupGameFlag = false;
        lastdupgame = false;
        isWinPmt = false;
        displaycardglow = false;
        CardglowFlag = false;
        bigButtonRender.sprite = btnOriginal; smallButtonRender.sprite = btnOriginal;
        doubleUpButtonRender.sprite = btnOriginal;
        txtBigBtn.color = txtOriginal;
        txtDupBtn.color = txtOriginal;
        txtSmallBtn.color = txtOriginal;

        for (int i = 0; i < 10; i++)
        {
            if (i < 9)
            {
                pmtbox[i].gameObject.SetActive(false);
            }
            imgpmtglow[i].sprite = imgpmtOriginal[i];
            rectglow[i].SetActive(false);
        }
        for (int i = 0; i < 9; i++)
        {
            if (i < 8)
            {
                linepmt[i].enabled = false;
            }
            pmtbox[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < MAX_BETBOX; i++)
        {
            flagpmtno[i] = false;
            m_iLineWin[i] = 0;
            payno_xml[i] = 0;
        }
        payno_xml[MAX_BETBOX] = 0;
        dupbg.SetActive(false);
        for (int i = 0; i < 12; i++)
        {
            flagpayment[i] = false;
            if (i < 10)
            {
                cardbg[i].sprite = orignalCardBg;
                open_joker[i] = false;
            }
        }
        already_start = true;
        firstGameCompleted = true;
        g_bSlotRunning = true;

        if (GS.Inst._userData.TotalChips > Min_balance)
        {
            StartFlag = true;
            BetFlag = true;
            Timer_startglow();
            Timer_betbuttonglow();
            Timer_linebetglow();
            setGameMsgTxt("strMsg037");
        }
        else
        {
            m_iTotalBet = 0;
            txttotalbet.text = Convert.ToString(m_iTotalBet);
            for (int i = 0; i < MAX_BETBOX; i++)
            {
                betval[i] = 0;
                txt_bet[i].text = Convert.ToString(betval[i]);
                betbox[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// While the win is shown, it blinks every 0.2 s: flags 0 to 9 swap pay-table sprites, flag 10
    /// toggles the highlight of each slot showing 1, and flag 11 toggles the full-board highlight.
    /// </summary>
    IEnumerator Timer_paymentglow()
    {
        flagpaymentglow = !flagpaymentglow;
        while (isWinPmt == true)
        {
            for (int i = 0; i < 12; i++)
            {
                if (i < 10 && flagpayment[i] == true)
                {
                    if (imgpmtglow[i].sprite == imgpmtOriginal[i])
                    {
                        imgpmtglow[i].sprite = imgpmtGlow[i];
                    }
                    else
                    {
                        imgpmtglow[i].sprite = imgpmtOriginal[i];
                    }
                }
                else if (i == 10 && flagpayment[i] == true)
                {
                    for (int j = 0; j < MAX_SLOT; j++)
                    {
                        if (output[j] == 1)
                        {
                            rectglow[j].SetActive(!rectglow[j].activeSelf);
                        }
                    }
                }
                else if (i == 11 && flagpayment[i] == true)
                {
                    rectglow[9].SetActive(!rectglow[9].activeSelf);
                }
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// The guard flag keeps a second blink loop from starting; blinkBetButtons clears it when
    /// BetFlag turns false.
    /// </summary>
    private void Timer_betbuttonglow()
    {
        if (flagbetglow == false)
        {
            flagbetglow = true;
            StopCoroutine(blinkBetButtons());
            StartCoroutine(blinkBetButtons());
        }
    }

    private void Timer_startglow()
    {
        if (startbuttonglow == false)
        {
            startbuttonglow = true;
            StopCoroutine(blinkStartButtons());
            StartCoroutine(blinkStartButtons());
        }
    }

    private void Timer_bigsmalltakeglow()
    {
        if (flagbigsmalltake == false)
        {
            flagbigsmalltake = true;
            StopCoroutine(blinkBigsmalltakeButtons());
            StartCoroutine(blinkBigsmalltakeButtons());
        }
    }

    private void Timer_duptakeglow()
    {
        if (flagduptake == false)
        {
            flagduptake = true;
            StopCoroutine(blinkDubUpTakeButtons());
            StartCoroutine(blinkDubUpTakeButtons());
        }
    }

    /// <summary>
    /// Starts the line-number blinking once; lineBetGlow clears the lines when linebetglow becomes
    /// false.
    /// </summary>
    private void Timer_linebetglow()
    {
        if (linebetglow == false)
        {
            linebetglow = true;
            StartCoroutine(lineBetGlow());
        }
    }

    /// <summary>
    /// CardglowFlag stays set until Timer_cardglow_Tick exits, so only one card blink loop runs at
    /// a time.
    /// </summary>
    private void Timer_cardglow()
    {
        if (CardglowFlag == false)
        {
            CardglowFlag = true;
            StartCoroutine(Timer_cardglow_Tick());
        }
    }

    /// <summary>
    /// Swaps the bet button between its normal and glow looks every 0.2 s while betting is open,
    /// then restores the normal look and clears flagbetglow so the loop can start again.
    /// </summary>
    IEnumerator blinkBetButtons()
    {
        while (BetFlag)
        {
            if (betButtonRender.sprite == btnOriginal)
            {
                betButtonRender.sprite = btnGlow;
                txtBetBtn.color = txtGlow;
            }
            else
            {
                betButtonRender.sprite = btnOriginal;
                txtBetBtn.color = txtOriginal;
            }
            yield return new WaitForSeconds(0.2f);
        }
        if (BetFlag == false)
        {
            flagbetglow = false;
            betButtonRender.sprite = btnOriginal;
            txtBetBtn.color = txtOriginal;
        }
    }

    IEnumerator blinkStartButtons()
    {
        while (StartFlag)
        {
            if (startButtonRender.sprite == btnOriginal)
            {
                startButtonRender.sprite = btnGlow;
                txtStartBtn.color = txtGlow;
            }
            else
            {
                startButtonRender.sprite = btnOriginal;
                txtStartBtn.color = txtOriginal;
            }
            yield return new WaitForSeconds(0.2f);
        }
        if (StartFlag == false)
        {
            startbuttonglow = false;
            startButtonRender.sprite = btnOriginal;
            txtStartBtn.color = txtOriginal;
        }
    }

    /// <summary>
    /// Blinks Take and Double Up while TakeFlag holds. The reset after the loop depends on DupFlag
    /// rather than TakeFlag.
    /// </summary>
    IEnumerator blinkDubUpTakeButtons()
    {
        while (TakeFlag)
        {
            if (takeButtonRender.sprite == btnOriginal)
            {
                takeButtonRender.sprite = btnGlow;
                doubleUpButtonRender.sprite = btnGlow;
                txtTakeBtn.color = txtDupBtn.color = txtGlow;
            }
            else
            {
                takeButtonRender.sprite = btnOriginal;
                doubleUpButtonRender.sprite = btnOriginal;
                txtTakeBtn.color = txtDupBtn.color = txtOriginal;
            }
            yield return new WaitForSeconds(0.2f);
        }
        if (DupFlag == false)
        {
            flagduptake = false;
            takeButtonRender.sprite = btnOriginal;
            doubleUpButtonRender.sprite = btnOriginal;
            txtTakeBtn.color = txtDupBtn.color = txtOriginal;
        }
    }

    /// <summary>
    /// Blinks the double-up Take, Big and Small buttons while TakeFlag holds. Afterwards only the
    /// Take button is reset; Big and Small keep whatever look they had last.
    /// </summary>
    IEnumerator blinkBigsmalltakeButtons()
    {
        while (TakeFlag)
        {
            if (dUpTakeButtonRender.sprite == btnOriginal)
            {
                dUpTakeButtonRender.sprite = btnGlow;
                smallButtonRender.sprite = btnGlow;
                bigButtonRender.sprite = btnGlow;
                txtTakeDupBtn.color = txtSmallBtn.color = txtBigBtn.color = txtGlow;
            }
            else
            {
                dUpTakeButtonRender.sprite = btnOriginal;
                smallButtonRender.sprite = btnOriginal;
                bigButtonRender.sprite = btnOriginal;
                txtTakeDupBtn.color = txtSmallBtn.color = txtBigBtn.color = txtOriginal;
            }
            yield return new WaitForSeconds(0.2f);
        }
        if (TakeFlag == false)
        {
            flagbigsmalltake = false;
            dUpTakeButtonRender.sprite = btnOriginal;
            txtTakeDupBtn.color = txtOriginal;
        }
    }

    /// <summary>
    /// Toggles the number of every line that has a bet every 0.2 s, then hides those numbers when
    /// blinking stops.
    /// </summary>
    IEnumerator lineBetGlow()
    {
        while (linebetglow)
        {
            for (int i = 0; i < MAX_BETBOX; i++)
            {
                if (betval[i] > 0)
                {
                    lineno[i].enabled = !lineno[i].enabled;
                }
            }
            yield return new WaitForSeconds(0.2f);
        }
        if (linebetglow == false)
        {
            for (int i = 0; i < MAX_BETBOX; i++)
            {
                if (betval[i] > 0)
                {
                    lineno[i].enabled = false;
                }
            }
        }
    }

    IEnumerator Timer_line()
    {
        if (isWinPmt == true)
        {
            for (int i = 0; i < linepmt.Length; i++)
            {
                if (flagpmtno[i] == true)
                {
                    linepmt[i].enabled = true;
                }
            }
        }

        while (isWinPmt == true)
        {
            for (int i = 0; i < linepmt.Length; i++)
            {
                if (i < 3 && flagpmtno[i] == true)
                {
                    if (linepmt[i].color == Color.red)
                    {
                        linepmt[i].color = Color.yellow;
                    }
                    else
                    {
                        linepmt[i].color = Color.red;
                    }
                }

                if (i == 3 && flagpmtno[i] == true)
                {
                    if (linepmt[i].color == Color.green)
                    {
                        linepmt[i].color = Color.white;
                    }
                    else
                    {
                        linepmt[i].color = Color.green;
                    }
                }

                if (i == 4 && flagpmtno[i] == true)
                {
                    if (linepmt[i].color == Color.gray)
                    {
                        linepmt[i].color = skyBlue;
                    }
                    else
                    {
                        linepmt[i].color = Color.gray;
                    }
                }

                if (i > 4 && flagpmtno[i] == true)
                {
                    if (linepmt[i].color == Color.blue)
                    {
                        linepmt[i].color = pinkColor;
                    }
                    else
                    {
                        linepmt[i].color = Color.blue;
                    }
                }
            }
            yield return new WaitForSeconds(0.2f);
        }

        if (isWinPmt == false)
        {
            for (int i = 0; i < linepmt.Length; i++)
            {
                linepmt[i].enabled = false;
            }
        }
    }

    IEnumerator Timer_payboxglow()
    {
        flagpmtamtglow = !flagpmtamtglow;
        if (isWinPmt == true)
        {
            for (int i = 0; i < MAX_BETBOX; i++)
            {
                if (flagpmtno[i] && !pmtbox[i].gameObject.activeSelf)
                {
                    pmtbox[i].gameObject.SetActive(true);
                }
            }
        }
        while (isWinPmt == true)
        {
            for (int i = 0; i < MAX_BETBOX; i++)
            {
                if (flagpmtno[i] == true)
                {
                    if (pmtbox[i].sprite == pmtOriginal)
                    {
                        pmtbox[i].sprite = pmtGLow;
                    }
                    else
                    {
                        pmtbox[i].sprite = pmtOriginal;
                    }
                }
            }
            yield return new WaitForSeconds(0.2f);
        }
        if (isWinPmt == false)
        {
            for (int i = 0; i < MAX_BETBOX; i++)
            {
                if (pmtbox[i].gameObject.activeSelf)
                {
                    pmtbox[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Blinks whichever position card_to_open points to, so advancing the index moves the blink
    /// without restarting the loop.
    /// </summary>
    IEnumerator Timer_cardglow_Tick()
    {
        while (displaycardglow)
        {
            if (cardbg[card_to_open].sprite != glowCard)
            {
                cardbg[card_to_open].sprite = glowCard;
            }
            else
            {
                cardbg[card_to_open].sprite = orignalCardBg;
            }
            yield return new WaitForSeconds(0.2f); // 0.2sec
        }
        CardglowFlag = false;
    }

    /// <summary>
    /// Gives the losing double-up card 2 s on screen before the round resets.
    /// </summary>
    IEnumerator Timer_maingame()
    {
        yield return new WaitForSeconds(2);
        GameOverFuntion();
    }

    /// <summary>
    /// Restores a session from the join data. Setting resultString to "1" unlocks the game buttons.
    /// The wallet, line bets, last symbols, ticket and total bet are loaded, and the last result is
    /// scored and shown. If winAmount is positive, the double-up round resumes from the stored
    /// history; otherwise betting opens.
    /// </summary>
    internal void JOIN_L8L_GAME(JSONObject data)
    {
        resultString = "1";
        Debug.Log(data.ToString());
        GS.Inst._userData.TotalChips = double.Parse(data.GetField("total_wallet").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        txtcredit.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);

        var bets = JsonConvert.DeserializeObject<Dictionary<string, object>>
                                (JsonConvert.DeserializeObject<Dictionary<string, object>>(data.ToString())["bets"].ToString());
        int index = 0;
        foreach (KeyValuePair<string, object> entry in bets)
        {
            Debug.Log("Bets : " + entry.Key + ", Amount: " + entry.Value);
            betval[index] = Convert.ToInt32(entry.Value);
            txt_bet[index].text = Convert.ToString(betval[index]);
            if (betval[index] > 0)
            {
                betbox[index].SetActive(true);
            }
            index++;
        }

        Debug.Log(data.GetField("winNumber1").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        string[] temp_char = new string[9];
        // Each character of winNumber1 sets one slot symbol and makes its reel sprite visible.
        for (int x = 0; x < data.GetField("winNumber1").ToString().Trim(Casino_Config.Inst.trim_char_arry).Length; x++)
        {
            temp_char[x] = data.GetField("winNumber1").ToString().Trim(Casino_Config.Inst.trim_char_arry).Substring(x, 1);
            output[x] = Convert.ToInt32(temp_char[x]);
            storyboardRenderer[x].gameObject.SetActive(true);
        }

        Debug.Log(data.GetField("winAmount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        int win_amt = Convert.ToInt32(data.GetField("winAmount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        Debug.Log(data.GetField("ticket_id").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        lastTicketId = data.GetField("ticket_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        Debug.Log(data.GetField("total_bet").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        m_iTotalBet = Convert.ToInt32(data.GetField("total_bet").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        txttotalbet.text = Convert.ToString(m_iTotalBet);
        // Scoring and the win or loss path run here, before the double-up history is loaded. The
        // win branch below then overrides the flags that CheckBlinkPayment set.
        DisplayLastSlot(win_amt);

        Debug.Log(data.GetField("dupresult").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        // dupresult holds entries separated by "|", each a suit and a rank joined by "-", so
        // "1-7|4-0" becomes "17" and "40" with lmi = 2. Since valueCount rises by two per entry,
        // at most five entries are stored.
        if (data.GetField("dupresult").ToString().Trim(Casino_Config.Inst.trim_char_arry) != "")
        {
            string[] dupResults = data.GetField("dupresult").ToString().Trim(Casino_Config.Inst.trim_char_arry).Split('|');
            lmi = dupResults.Length;
            last5cardcount = lmi;
            int valueCount = 0;
            for (int h = 0; h < lmi ; h++)
            {
                if (valueCount < 10)
                {
                    Debug.Log(dupResults[h]);
                    var dupCard = dupResults[h].Split('-');
                    tmp_LastDataCard[h] = dupCard[0];
                    valueCount++;
                    tmp_LastDataCard[h] += dupCard[1];
                    valueCount++;
                }
            }
        }

        // The server's win amount replaces the locally scored value. lastdupgame hides the Double
        // Up offer, and the double-up opens directly: the last drawn card goes in position 0, and
        // position 1 becomes the active card unless the win is claimed at once.
        if (win_amt > 0)
        {
            TakeFlag = false;
            DupFlag = false;
            lastdupgame = true;

            winningvalue = win_amt;
            txtwinner.text = Convert.ToString(winningvalue);
            dupbg.SetActive(true);
            DisplatLastDataFiveCard(lmi);
            if (lmi > 0)
            {
                dup_card = tmp_LastDataCard[lmi - 1];
                SeprateBigSmallData(dup_card);
                DisplayLastCard(BigSmallRank, BigSmallSuit);
            }
            if (AutoTake())
            {
                TakeFlag = true;
                UpdateTakeButton();
            }
            else
            {
                DupGameFlag = true;
                card_to_open = 1;
                cardbg[card_to_open].sprite = glowCard;
                BigFlag = true;
                SmallFlag = true;
                TakeFlag = true;
                displaycardglow = true;
                Timer_bigsmalltakeglow();
                Timer_cardglow();
                setGameMsgTxt("strMsg008");
            }
        }
        else
        {
            // A zero win has already passed through GameOverFuntion, which set already_start; this
            // only re-opens betting and replaces its message with strMsg041.
            BetFlag = true;
            g_bSlotRunning = true;
            Timer_betbuttonglow();
            setGameMsgTxt("strMsg041");
            DisplatLastDataFiveCard(lmi);
        }
    }

    /// <summary>
    /// Scores the restored symbols like a live result, then either shows the win or resets the
    /// round. Finally it sets the reel sprites with the same symbol-to-sprite mapping as
    /// StartMarqueeing, without playing the spin.
    /// </summary>
    private void DisplayLastSlot(int win_amt)
    {
        InitializeOutput();

        if (CheckFullHousePayment())
        {
            flagpayment[11] = true;
        }
        else
        {
            if (ThreeinaLinePayment(2, 100))
            {
                flagpayment[0] = true;
            }
            if (ThreeinaLinePayment(3, 50))
            {
                flagpayment[1] = true;
            }
            if (ThreeinaLinePayment(4, 25))
            {
                flagpayment[2] = true;
            }
            if (ThreeinaLinePayment(5, 20))
            {
                flagpayment[3] = true;
            }
            if (ThreeinaLinePayment(6, 14))
            {
                flagpayment[4] = true;
            }
            if (ThreeinaLinePayment(7, 12))
            {
                flagpayment[5] = true;
            }
            if (ThreeinaLinePayment(8, 10))
            {
                flagpayment[6] = true;
            }
            if (ThreeinaLinePayment(9, 8))
            {
                flagpayment[7] = true;
            }
            if (CHERRYANYPayment())
            {
                flagpayment[8] = true;
            }
            if (CHERRYANYANYPayment())
            {
                flagpayment[9] = true;
            }
            if (CapPayment())
            {
                flagpayment[10] = true;
            }
        }
        
        if (win_amt > 0)
        {
            CheckBlinkPayment();
        }
        else
        {
            GameOverFuntion();
        }

        for (int x = 0; x < MAX_SLOT; x++)
        {
            if (output[x] == 0)
            {
                switch(x)
                {
                    case 0:
                        storyboardRenderer[x].sprite = imgLSUrl[12];
                        break;
                    case 1:
                        storyboardRenderer[x].sprite = imgLSUrl[13];
                        break;
                    case 2:
                        storyboardRenderer[x].sprite = imgLSUrl[14];
                        break;
                    case 3:
                        storyboardRenderer[x].sprite = imgLSUrl[9];
                        break;
                    case 4:
                        storyboardRenderer[x].sprite = imgLSUrl[10];
                        break;
                    case 5:
                        storyboardRenderer[x].sprite = imgLSUrl[11];
                        break;
                    case 6:
                        storyboardRenderer[x].sprite = imgLSUrl[15];
                        break;
                    case 7:
                        storyboardRenderer[x].sprite = imgLSUrl[16];
                        break;
                    case 8:
                        storyboardRenderer[x].sprite = imgLSUrl[17];
                        break;
                    default:
                        break;
                }
            }
            else
            {
                storyboardRenderer[x].sprite = imgLSUrl[output[x] - 1];
            }
        }
    }

    /// <summary>
    /// Redraws the first last5cardcount history cards from their stored text; each entry must start
    /// with a suit digit followed by a numeric rank.
    /// </summary>
    private void DisplatLastDataFiveCard(int cardlen)
    {
        for (int i = 0; i < last5cardcount; i++)
        {
            string strsuit = tmp_LastDataCard[i].Substring(0, 1);
            string strrank = tmp_LastDataCard[i].Substring(1);
            int suit = Convert.ToInt32(strsuit);
            int rank = int.Parse(strrank);

            last5card[i].sprite = DisplayCardSprite(rank, suit);
        }
    }

    /// <summary>
    /// Draws the card at the active position. It then steps the count back by one and writes the
    /// last filled history slot again, so the card already in the history is replaced rather than
    /// added a second time. Five stored cards give an index of 4, and two give an index of 1; the
    /// count ends where it started.
    /// </summary>
    private void DisplayLastCard(int cardno, int cardsuit)
    {
        cardbg[card_to_open].sprite = DisplayCardSprite(cardno, cardsuit);

        if(last5cardcount < MAX)
        {
            last5cardcount--;
        }

        if (last5cardcount == MAX)
        {
            last5cardcount = MAX - 1;
            last5card[0].sprite = last5card[0].sprite; last5card[1].sprite = last5card[1].sprite;
            last5card[2].sprite = last5card[2].sprite; last5card[3].sprite = last5card[3].sprite;
            last5card[last5cardcount].sprite = DisplayCardSprite(cardno, cardsuit);
        }
        else
        {
            last5card[last5cardcount].sprite = DisplayCardSprite(cardno, cardsuit);
        }
        last5cardcount++;
    }

    /// <summary>
    /// Suit 4 always gives cards[52]; otherwise the index is suit * 13 + rank, so suit 2 with rank
    /// 5 gives entry 31.
    /// </summary>
    private Sprite DisplayCardSprite(int cardno, int cardsuit)
    {
        if (cardsuit == 4)
        {
            return cards[52];
        }

        int cardindex = cardsuit * 13 + cardno;

        return cards[cardindex];
    }

    /// <summary>
    /// Shows a localized message. For two message keys it appends min_bet, using Gujarati digits
    /// when that language is active. The key is saved in lastMsg so changeLanguage can show it
    /// again.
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

    string lastMsg = "";

    private void changeLanguage()
    {
        changeFont();
        getLangValue("strBet", txtBetBtn);
        getLangValue("strStart", txtStartBtn);
        getLangValue("strChart", txtChartBtn);
        getLangValue("strDup", txtDupBtn);
        getLangValue("strTake", txtTakeBtn);
        getLangValue("strTake", txtTakeDupBtn);
        getLangValue("strBig", txtBigBtn);
        getLangValue("strSmall", txtSmallBtn);
        getLangValue("strExit", txtExitBtn);
        getLangValue("strTotalBet", txtTotalBet);
        setGameMsgTxt(lastMsg);
    }

    /// <summary>
    /// Keeps the label's existing text when the lookup gives an empty string.
    /// </summary>
    private void getLangValue(string strName, TextMesh textMesh)
    {
        string txtValue = LanguageManager.getLanguageValues(strName);
        if (txtValue != "")
        {
            textMesh.text = txtValue;
        }
    }

    /// <summary>
    /// Hindi and Marathi both use fontMarathi, with 15 for the main buttons and 10 for Exit, the
    /// total-bet label and the message line. Gujarati uses fontGujarati with 10 and 5. Any other
    /// language keeps the current fonts.
    /// </summary>
    private void changeFont()
    {
        if (GlobalData.strCurrLanguage == "Hindi" || GlobalData.strCurrLanguage == "Marathi")
        {
            fontChangeWithMaterial(ref txtBetBtn, ref fontMarathi, 15);
            fontChangeWithMaterial(ref txtStartBtn, ref fontMarathi, 15);
            fontChangeWithMaterial(ref txtChartBtn, ref fontMarathi, 15);
            fontChangeWithMaterial(ref txtDupBtn, ref fontMarathi, 15);
            fontChangeWithMaterial(ref txtTakeDupBtn, ref fontMarathi, 15);
            fontChangeWithMaterial(ref txtTakeBtn, ref fontMarathi, 15);
            fontChangeWithMaterial(ref txtBigBtn, ref fontMarathi, 15);
            fontChangeWithMaterial(ref txtSmallBtn, ref fontMarathi, 15);
            fontChangeWithMaterial(ref txtExitBtn, ref fontMarathi, 10);
            fontChangeWithMaterial(ref txtTotalBet, ref fontMarathi, 10);
            fontChangeWithMaterial(ref txt_message, ref fontMarathi, 10);
        }
        else if (GlobalData.strCurrLanguage == "Gujarati")
        {
            fontChangeWithMaterial(ref txtBetBtn, ref fontGujarati, 10);
            fontChangeWithMaterial(ref txtStartBtn, ref fontGujarati, 10);
            fontChangeWithMaterial(ref txtChartBtn, ref fontGujarati, 10);
            fontChangeWithMaterial(ref txtDupBtn, ref fontGujarati, 10);
            fontChangeWithMaterial(ref txtTakeDupBtn, ref fontGujarati, 10);
            fontChangeWithMaterial(ref txtTakeBtn, ref fontGujarati, 10);
            fontChangeWithMaterial(ref txtBigBtn, ref fontGujarati, 10);
            fontChangeWithMaterial(ref txtSmallBtn, ref fontGujarati, 10);
            fontChangeWithMaterial(ref txtExitBtn, ref fontGujarati, 5);
            fontChangeWithMaterial(ref txtTotalBet, ref fontGujarati, 5);
            fontChangeWithMaterial(ref txt_message, ref fontGujarati, 5);
        }
    }

    /// <summary>
    /// Clears the Alt flag before sending the close request, so OnApplicationQuit will not cancel a
    /// quit that follows.
    /// </summary>
    public void doCloseGameWork()
    {
        GlobalData.isAltPress = false;
        SocketHandler.Inst.SendData(SocketEventManager.Inst.LUCKY_8_LINE_CLOSE_GAME());
    }

    /// <summary>
    /// If an Alt key was held, the first quit request is cancelled and the flag is cleared, so a
    /// later request goes through.
    /// </summary>
    void OnApplicationQuit()
    {
        if (GlobalData.isAltPress)
        {
            GlobalData.isAltPress = false;
            Application.CancelQuit();
        }
    }

    private delegate void serviceDelegate(string parameter, ref string result);
}
