/*
 * Runs a two-wheel betting mini-game with an odd/even double-up side game on a Unity scene, where
 * a socket server supplies every outcome and this class animates and scores it. Start resets state
 * and restores the last session through JOIN_SGW_GAME, which brings back bets, wheel positions,
 * stars and any unclaimed win. Touch, mouse and keyboard input add chips to eight bet slots. Start
 * sends the bets, and SetPlaceBetResponce sets the wheel rotations and plays the spins. Update
 * watches for the animations to end and then calls MyStoryboard0_Completed to score the main game
 * and Sgw_Completed to score a double-up. A win is either claimed (claim request, then
 * TakeSuccessfully counts it back) or staked on odd/even, which multiplies it and moves a row of
 * up to seven stars. A shared set of flags (betflag, startflag, takeflag, oddflag, evenflag)
 * decides which action is allowed, so each handler must leave them consistent for the next step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Newtonsoft.Json;

public partial class SuperGoldenWheel : MonoBehaviour
{
	/// <summary>
	/// One label per bet slot. Index i matches bet[i], bet_sel[i] and bet_buttonimg[i].
	/// </summary>
	public TextMesh[] txt_bet = new TextMesh[8];
	/// <summary>
	/// Stays true until the first player input. While it is true, the completion handlers do not
	/// stop audioSource, so the loading sound is not cut off.
	/// </summary>
	private bool isGameLoading = true;

	/// <summary>
	/// Set by the raycasts in Update, then read by handleDown and handleUp to tell which scene
	/// object was pressed or released.
	/// </summary>
	RaycastHit hit;
	/// <summary>
	/// Static handle to the most recently awoken instance, assigned in Awake.
	/// </summary>
	public static SuperGoldenWheel Instance;
	public Camera cam;


	public AudioSource audioSource;

	public AudioClip media;
	public AudioClip media_bet;
	public AudioClip media_loading;
	public AudioClip media_win;
	public AudioClip media_take_complete;
	public AudioClip media_looser;
	public AudioClip media_take;
	public AudioClip media_exit;
	public AudioClip media_belly;

	//ANIMATION
	public Transform bigWheel;
	public Transform smallWheel;
	public Transform numWheel;
	public Animation bigWheelAnim;
	public Animation smallWheelAnim;
	public Animation numWheelAnim;


	//Text
	public TextMesh txtStartBtn;
	public TextMesh txtStartSadBtn;
	public TextMesh txtTakeBtn;
	public TextMesh txtTakeSadBtn;
	public TextMesh txtSelectBtn;
	public TextMesh txtSelectSadBtn;
	public TextMesh txtOddBtn;
	public TextMesh txtOddSadBtn;
	public TextMesh txtEvenBtn;
	public TextMesh txtEvenSadBtn;
	public TextMesh txtGameOverBtn;
	public TextMesh txtGameOverSadBtn;
	public TextMesh txtMainGameBtn;
	public TextMesh txtMainGameSadBtn;
	public TextMesh txtDupGameBtn;
	public TextMesh txtDupGameSadBtn;
	public TextMesh txtExitBtn;
	public Font fontMarathi;
	public Font fontGujarati;

	/// <summary>
	/// Ten blink flags, each owned by one glow: 0 dup, 1 game over, 2 take, 3 start, 4 select, 5
	/// main game, 6 odd, 7 even, 8 dup logo, 9 wheel logo. Setting an entry to false ends its blink
	/// coroutine at the start of its next cycle.
	/// </summary>
	private bool[] buttonBlinkArray = new bool[10];
	/// <summary>
	/// Only indexes 0 (take) and 1 (start) are read, in handleUp. A false entry makes that button
	/// ignore clicks.
	/// </summary>
	private bool[] buttonClickArray = new bool[4] { true, true, false, false };
	/// <summary>
	/// Per-star flags read by blinkStar.
	/// </summary>
	private bool[] starBlinkArray = new bool[7] { true, true, true, true, true, true, true };

	//Public
	public TextMesh txt_message, text_score;
	public TextMesh txt_dup_fev_bonus, txt_winner;

	public SpriteRenderer dup_logo, oddButton, evenButton, logo, currentGlowButton;
	public GameObject star;


	public SpriteRenderer mainTitle, coinTitle, wheelLogo;

	Animator mainTitleAnimation, coinTitleAnimation;


	public SpriteRenderer[] bet_buttonimg, bet_sel;

	/// <summary>
	/// While canGlowMultipliers is true, the multiplier chase keeps looping and Update waits for
	/// bigWheelAnim to stop. canRotateWheel plays the same role for numWheelAnim and Sgw_Completed.
	/// </summary>
	bool canGlowMultipliers, canRotateWheel;
	float deltaAngle = 450f;

	int starCount = 4;


	/// <summary>
	/// winning_Number and winning_Number2 are expected in 1..8. Each step of the wheel is 45
	/// degrees, so number n sits at (n-1)*45.
	/// </summary>
	int BigNumber, SmallNumber, numberWheelNumber;
	/// <summary>
	/// winning_Number picks the bet slot (winning_Number-1). winning_Number2 decides whether that
	/// slot pays.
	/// </summary>
	int winning_Number, winning_Number2;
	/// <summary>
	/// A value of 1 doubles the main-game payout and shows logo when the wheel stops.
	/// </summary>
	int counter_logo;
	/// <summary>
	/// Index 0..11 into the multiplier table of CalculateBhav and into the glow1..glow12 sprites,
	/// which are offset by one.
	/// </summary>
	int payment_num;
	int no_of_round, no_of_round1;
	int stop_angle, stop_angle1;
	int winning_point;

	/// <summary>
	/// Number-wheel result, 1..8, used as numberPositions[dup_win_num-1]. Its parity decides the
	/// double-up.
	/// </summary>
	int dup_win_num;
	/// <summary>
	/// A value of 1 makes a double-up quadruple the win and move two stars instead of one.
	/// </summary>
	int counter_dup_logo;
	/// <summary>
	/// Bonus counter. It starts at 101 on the first double-up, then adds 1 per double-up up to 999,
	/// and is paid out by Timer_FevBonus when seven stars are lit.
	/// </summary>
	int dup_fev_bonus;
	int counter_pay_no;

	/// <summary>
	/// Slot that receives the repeated chips from Timer_Bet.
	/// </summary>
	int Bet_Button_no;
	/// <summary>
	/// Payout multiplier for the current spin, set by CalculateBhav from payment_num.
	/// </summary>
	int Bhav;
	/// <summary>
	/// Minimum total of all slots needed to start. It also appears in messages strMsg022 and
	/// strMsg034.
	/// </summary>
	int min_bet = 1;
	/// <summary>
	/// A chip is added only while the balance is above this value, so at least about one whole chip
	/// must remain before one is taken.
	/// </summary>
	double min_balance_allowed = 0.999999;
	/// <summary>
	/// On a re-bet, the balance left after deducting the whole previous bet must stay above this
	/// value.
	/// </summary>
	int min_balance_allowedEx = 0;
	int sum_of_bet_value;
	/// <summary>
	/// Records which double-up was chosen, 1 for odd and 2 for even. Sgw_Completed uses it to pick
	/// the scorer, and 0 scores nothing.
	/// </summary>
	int WhichGameData;

	/// <summary>
	/// Number of stars shown, 0..7. It is used as an index bound into starInit, and reaching 7
	/// triggers the bonus payout.
	/// </summary>
	int star_glow;
	/// <summary>
	/// Double-up progress, added to by 1 per win or 2 with the dup logo and reset on loss.
	/// AutoTakeFunction claims automatically at 10.
	/// </summary>
	int dup_pass_counter;

	int logo_blink;
	/// <summary>
	/// X-axis rotation of the number wheel for each of its eight results, indexed by dup_win_num-1.
	/// </summary>
	float[] numberPositions = { 300f, 254.6f, 208.3f, 163.9f, 119.2f, 74.2f, 30.5f, -15.2f };

	/// <summary>
	/// 0 marks a live spin that MyStoryboard0_Completed must score. 1 marks a restored position
	/// that is only displayed.
	/// </summary>
	int mygame;
	string mem_id = "";
	string prad_str = "";
	string ppstr = "YOUR_DECRYPTION_KEY";
	string pradtake_str = "";
	/// <summary>
	/// Running total of every bet slot, added to after each live spin is scored.
	/// </summary>
	int masamtsgw;
	string mem_game_type = "A";

	/// <summary>
	/// Chips per slot, each kept between 0 and MAX_BET by the add paths.
	/// </summary>
	int[] bet = new int[8];
	/// <summary>
	/// X positions of the seven star instances. The y and z values are fixed in startStarBlink.
	/// </summary>
	float[] starInit = new float[7] { -2.3882f, -1.6078f, -0.825f, -0.0302f, 0.75f, 1.531f, 2.3114f };

	int[] dll_output = new int[7];
	int[] dll_dupoutput = new int[2];
	bool[] WincombiglowFlag = new bool[8];
	bool[] BetButtonglowFlag = new bool[8];

	/// <summary>
	/// Per-slot chip cap. Timer_Bet stops repeating when a slot reaches it.
	/// </summary>
	const int MAX_BET = 1000;
	/// <summary>
	/// Win size at which a double-up win is claimed automatically instead of offering odd/even
	/// again.
	/// </summary>
	const int AUTO_TAKE_LIMIT = 100000;
	/// <summary>
	/// Total bet that starts the spin by itself. Eight slots at MAX_BET give 8 * 1000 = 8000, so
	/// this fires only when every slot is full.
	/// </summary>
	const int AUTO_START_LIMIT = 8000;

	//For_Xml_Creation
	string datapwd = "YOUR_DATA_PASSWORD";
	/// <summary>
	/// winning_point_xml and star_glow_xml hold the expected win and star count, computed apart
	/// from the displayed winning_point and star_glow.
	/// </summary>
	int winning_point_xml;
	int star_glow_xml;
	int session_id;
	int dupbonus_winpoint;

	//FOR_SPEED
	double speed_of_wheel = 2;
	double speed_of_wheel1 = 2;

	//Flags for Various Reason...!
	bool betflag;
	bool already_start;
	bool startflag;
	bool firstGameCompleted;
	bool takeflag;
	bool oddflag;
	bool evenflag;
	bool Dup_FevBonusflag;
	bool KeyEnableFlag;

	/// <summary>
	/// Set when the main wheel stops and cleared by UpdateStartButton. While it is set,
	/// Timer_Logo_Glow does not start the logo flash.
	/// </summary>
	bool EndOffWheel;
	/// <summary>
	/// When true, the next chip first checks that the balance covers min_bet. The flag is cleared
	/// once that check passes.
	/// </summary>
	bool firsttime_bet;
	/// <summary>
	/// Set when a claim is sent, so that TakeSuccessfully counts the win back only once per claim.
	/// </summary>
	bool chktaketransfer;
	/// <summary>
	/// When true, the next MyStoryboard0_Completed call only clears it and returns without scoring.
	/// </summary>
	bool flagLastStatus;

	/// <summary>
	/// Key of the last message shown, replayed by changeLanguage.
	/// </summary>
	string lastMsg = "";

	bool isDone;

	/// <summary>
	/// Ticket from the join or place-bet reply. It is sent back with the odd/even and claim
	/// requests.
	/// </summary>
	[SerializeField]
	string lastTicketId;

	/// <summary>
	/// UpdateStartButton does nothing unless this is "1". JOIN_SGW_GAME sets it.
	/// </summary>
	string resultString = "";
	string backProsResult = "";

	delegate void serviceDelegate(string parameter, ref string result);


	//AWAKE
	void Awake()
	{
		// Set first so other objects can reach this instance as soon as the scene wakes.
		Instance = this;

		// Fixes the camera aspect at 1024/720 (about 1.42), so the layout stays the same on any
		// screen shape.
		cam.aspect = 1024f / 720f;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}



	// Use this for initialization
	void Start()
	{
		// Fonts and labels are switched before any message is shown, so later setGameMsgTxt calls
		// use the chosen language.
		changeLanguage();
		audioSource.PlayOneShot(media_loading);
		setGameMsgTxt("strMsg049");
		Bet_Button_no = 0;
		Bhav = 0;
		winning_point = 0;
		sum_of_bet_value = 0;
		min_balance_allowed = 0.999999;
		min_balance_allowedEx = 0;
		WhichGameData = 0;
		star_glow = 0;
		dup_pass_counter = 0;
		logo_blink = 0;
		mem_game_type = "A";
		winning_point_xml = 0;
		star_glow_xml = 0;
		prad_str = "";
		dupbonus_winpoint = 0;
		pradtake_str = "";
		EndOffWheel = false;
		betflag = false;
		startflag = false;
		takeflag = false;
		oddflag = false;
		evenflag = false;
		Dup_FevBonusflag = false;
		firsttime_bet = true;
		chktaketransfer = false;

		for (int i = 0; i < 8; i++)
		{
			WincombiglowFlag[i] = false;
			BetButtonglowFlag[i] = false;
		}

		text_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
		setGameMsgTxt("strMsg050");

		mainTitleAnimation = mainTitle.gameObject.GetComponent<Animator>();
		coinTitleAnimation = coinTitle.gameObject.GetComponent<Animator>();
		coinTitle.enabled = false;
		coinTitleAnimation.enabled = false;

		flagLastStatus = false;

		// Session restore runs last, after the flags and animators above have been reset and
		// fetched.
		JOIN_SGW_GAME(SocketEventReceiver.Instance.joinData);
	}

	/// <summary>
	/// Restores a session from the server join reply. It sets the balance, bets, wheel results,
	/// stars and the pending win, then puts the flags into either the "win pending" or the "ready
	/// to bet" state.
	/// </summary>
	internal void JOIN_SGW_GAME(JSONObject data)
    {

		// Enables the Start button, which checks resultString.
		resultString = "1";
		betflag = true;


	
		Debug.Log(data.ToString());


		// Each field is read as text, trimmed with the configured trim characters, then parsed. A
		// missing or non-numeric field throws here.
		GS.Inst._userData.TotalChips = double.Parse(data.GetField("total_wallet").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		text_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);



		// Round-trips through Newtonsoft to walk the "bets" object as key/value pairs.
		var joinFields = JsonConvert.DeserializeObject<Dictionary<string, object>>(data.ToString());

		var lastBets = JsonConvert.DeserializeObject<Dictionary<string, object>>(joinFields["bets"].ToString());
		int i = 0;
		// Entries fill bet[0], bet[1], … in enumeration order, so the key text is only logged.
		// More than eight entries would overrun bet.
		foreach (KeyValuePair<string, object> kvp in lastBets)
		{
			// Output the key and value
			Debug.Log("Card: " + kvp.Key + ", Amount: " + kvp.Value);
			bet[i] = Convert.ToInt32(kvp.Value);
			i++;
		}

		Debug.Log(data.GetField("winNumber1").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		winning_Number = Convert.ToInt32(data.GetField("winNumber1").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		Debug.Log(data.GetField("winNumber2").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		winning_Number2 = Convert.ToInt32(data.GetField("winNumber2").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		Debug.Log(data.GetField("dupWinNumber").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		dup_win_num = Convert.ToInt32(data.GetField("dupWinNumber").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		Debug.Log(data.GetField("winAmount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		winning_point = Convert.ToInt32(data.GetField("winAmount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		Debug.Log(data.GetField("winBhavAmount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		Bhav = Convert.ToInt32(data.GetField("winBhavAmount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		Debug.Log(data.GetField("dupFevBonus").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		dup_fev_bonus = Convert.ToInt32(data.GetField("dupFevBonus").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		Debug.Log(data.GetField("starGlowCount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		star_glow = Convert.ToInt32(data.GetField("starGlowCount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		// The expected star count starts equal to the shown count.
		star_glow_xml = star_glow;
		Debug.Log(data.GetField("mainX").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		counter_logo = Convert.ToInt32(data.GetField("mainX").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		Debug.Log(data.GetField("dupX").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		counter_dup_logo = Convert.ToInt32(data.GetField("dupX").ToString().Trim(Casino_Config.Inst.trim_char_arry));

		lastTicketId = data.GetField("ticket_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);

		// Only slots with chips get a label and a selection mark. Empty slots keep their scene
		// defaults.
		for (int j = 0; j < 8; j++)
		{
			if (bet[j] > 0)
			{
				txt_bet[j].text = Convert.ToString(bet[j]);
				bet_sel[j].enabled = true;
			}
		}

		if (dup_fev_bonus > 0)
		{
			txt_dup_fev_bonus.text = Convert.ToString(dup_fev_bonus);
		}

		// The multiplier index comes straight from the server here. Bhav was already read from
		// winBhavAmount.
		payment_num = Convert.ToInt32(data.GetField("winBhav").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		DisplayLastWheelPosition();
		DisplayDupWheelPosition();

		// Any existing star objects are destroyed before star_glow of them are created again, so
		// restoring never duplicates stars.
		if (star_glow > 0)
		{
			stopStarBlink();
			startStarBlink();
		}

		// An unclaimed win is restored: betting is closed, Take/Odd/Even start blinking, and the
		// winning slot blinks. This requires winning_Number to be in 1..8.
		if (winning_point > 0)
		{
			winning_point_xml = winning_point;
			txt_winner.text = Convert.ToString(winning_point);
			betflag = false;
			takeflag = true;
			oddflag = true;
			evenflag = true;
			startflag = false;

			WincombiglowFlag[winning_Number - 1] = true;

			Timer_Take_Glow();
			Timer_Odd_Glow();
			Timer_Even_Glow();
			Timer_Wincombi_Glow();
			Timer_MainGame_Glow();
			buttonBlinkArray[4] = false;
			setGameMsgTxt("strMsg045");
		}
		else
		{
			// No pending win: the previous bets stay, and already_start makes the next chip clear
			// them. firstGameCompleted lets Start re-bet them as they are.
			already_start = true;
			startflag = true;
			firstGameCompleted = true;
			betflag = true;

			Timer_GameOver_Glow();
			Timer_Start_Glow();
			Timer_Select_Glow();
			setGameMsgTxt("strMsg007");
		}
		// Overwrites the message set just above, with min_bet appended.
		setGameMsgTxt("strMsg034");
		if (min_bet == 0)
		{
			min_bet = 1;
		}
	}



	/// <summary>
	/// Maps a multiplier back to its index, the reverse of CalculateBhav. Values listed twice take
	/// the first match: 200 gives 4, 100 gives 5, 50 gives 6. Any other value leaves payment_num
	/// unchanged.
	/// </summary>
	void CalculateLastBhav()
	{
		if (Bhav == 15)
		{
			payment_num = 0;
		}
		else if (Bhav == 20)
		{
			payment_num = 1;
		}
		else if (Bhav == 10)
		{
			payment_num = 2;
		}
		else if (Bhav == 30)
		{
			payment_num = 3;
		}
		else if (Bhav == 200)
		{
			payment_num = 4;
		}
		else if (Bhav == 100)
		{
			payment_num = 5;
		}
		else if (Bhav == 50)
		{
			payment_num = 6;
		}
		else if (Bhav == 1000)
		{
			payment_num = 7;
		}
		else if (Bhav == 200)
		{
			payment_num = 8;
		}
		else if (Bhav == 25)
		{
			payment_num = 9;
		}
		else if (Bhav == 100)
		{
			payment_num = 10;
		}
		else if (Bhav == 50)
		{
			payment_num = 11;
		}
	}

	/// <summary>
	/// Shows a restored result without spinning. mygame=1 stops MyStoryboard0_Completed from
	/// scoring it again. Example: winning_Number 3 gives (3-1)*45 = 90 degrees.
	/// </summary>
	void DisplayLastWheelPosition()
	{
		mygame = 1;
		stop_angle = winning_Number * 45 - 45;
		stop_angle1 = winning_Number2 * 45 - 45;


		bigWheel.localRotation = Quaternion.Euler(0, 0, (winning_Number - 1) * 45);
		smallWheel.localRotation = Quaternion.Euler(0, 0, (winning_Number2 - 1) * 45);
		// Update sees the big wheel animation idle on the next frame and calls
		// MyStoryboard0_Completed, which lights glow{payment_num+1}.
		canGlowMultipliers = true;
	}

	/// <summary>
	/// Shows the number-wheel result and the dup logo from restored data.
	/// </summary>
	void DisplayDupWheelPosition()
	{
		// A result of 0 (no double-up yet) is shown as position 1, so
		// numberPositions[dup_win_num-1] stays in range.
		if (dup_win_num == 0)
		{
			dup_win_num = 1;
		}

		// Makes Update call Sgw_Completed once the idle number wheel is seen. WhichGameData is 0
		// after a join, so nothing is scored.
		canRotateWheel = true;
		numWheel.localRotation = Quaternion.Euler(numberPositions[dup_win_num - 1], 180, 270);

		if (counter_dup_logo == 1)
		{
			dup_logo.enabled = true;
			sb_dup_logo();
		}
		else
		{
			dup_logo.enabled = false;
			buttonBlinkArray[8] = false;
		}
	}

	/// <summary>
	/// Adds one chip to a slot and starts the hold-to-repeat timer. It does nothing unless betting
	/// is open.
	/// </summary>
	void UpdateBetButtons(int index)
	{
		if (!betflag)
			return;
		// The first chip after a finished round clears the previous bets.
		UpdateAllBetButtons();

		// The first chip of a round needs the balance to cover min_bet. Otherwise betting closes
		// until the next round reopens it.
		if (firsttime_bet)
		{
			if (GS.Inst._userData.TotalChips >= min_bet)
			{
				firsttime_bet = false;
			}
			else
			{
				betflag = false;
				return;
			}
		}

		// Each chip is taken from the balance at once. The slot stays at or below MAX_BET.
		if (bet[index] < MAX_BET && GS.Inst._userData.TotalChips > min_balance_allowed)
		{
			bet[index]++;
			txt_bet[index].text = Convert.ToString(bet[index]);
			GS.Inst._userData.TotalChips--;
			text_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
			bet_sel[index].enabled = true;

			bet_buttonimg[index].enabled = true;
			// Start is allowed, and blinks, as soon as the total reaches min_bet.
			if (CheckMinBet())
			{
				startflag = true;
				Timer_Start_Glow();
			}

			// Repeats every 0.1 s while the input is held, so about ten chips per second. Release,
			// movement or another slot cancels it.
			InvokeRepeating("Timer_Bet", 0.1f, 0.1f);
			AutoStartFunction();
			setGameMsgTxt("strMsg037");
			audioSource.PlayOneShot(media_bet);
			buttonBlinkArray[1] = false;
			buttonBlinkArray[4] = false;
		}
	}

	/// <summary>
	/// Runs once after a round ends (already_start). It zeroes bets and glows and clears startflag
	/// and firstGameCompleted. Chips were already paid one by one, so UpdateCreditPoint must not
	/// deduct the whole bet again.
	/// </summary>
	void UpdateAllBetButtons()
	{
		if (already_start == true)
		{
			Initialize_Textbox();
			// Flips off the winning-slot blink before the flags below are cleared.
			Timer_Wincombi_Glow();


			for (int i = 0; i < 8; i++)
			{
				WincombiglowFlag[i] = false;
				BetButtonglowFlag[i] = false;
				betButtonGlowBlink[i] = false;
				bet_sel[i].enabled = false;
			}
			already_start = false;
			startflag = false;
			firstGameCompleted = false;
		}
	}

	/// <summary>
	/// Zeroes every slot and refreshes the slot, balance and win labels.
	/// </summary>
	void Initialize_Textbox()
	{
		for (int i = 0; i < 8; i++)
		{
			bet[i] = 0;
			txt_bet[i].text = Convert.ToString(bet[i]);
		}

		text_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);

		txt_winner.text = Convert.ToString(winning_point);
	}

	/// <summary>
	/// Handles the server's double-up reply. It stores the number-wheel result, works out the
	/// expected outcome, then spins the number wheel. Sgw_Completed does the displayed scoring when
	/// the spin ends.
	/// </summary>
	internal void OddAndEvenBetResponce(JSONObject data)
	{
		dup_win_num = Convert.ToInt32(data.GetField("dupWinNumber").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		counter_dup_logo = Convert.ToInt32(data.GetField("dupX").ToString().Trim(Casino_Config.Inst.trim_char_arry));


		// isOdd selects which expected-result method runs and which message is shown.
		if (bool.Parse(data.GetField("isOdd").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
		{
			CalculateOddwinnerXml();
			setGameMsgTxt("strMsg043");
		}
		else
		{
			CalculateEvenwinnerXml();
			setGameMsgTxt("strMsg044");
		}

		audioSource.PlayOneShot(media_belly);

		// Lets Update call Sgw_Completed once numWheelAnim has finished.
		canRotateWheel = true;
		numWheel.localRotation = Quaternion.Euler(numberPositions[dup_win_num - 1], 180, 270);
		numWheelAnim.Play();
	}

	/// <summary>
	/// Stakes the current win on odd. It needs oddflag and a nonzero win, closes every other
	/// choice, and sends the odd/even request with "1".
	/// </summary>
	void UpdateOddButton()
	{
		if (oddflag == true && winning_point != 0)
		{
			oddflag = false;
			evenflag = false;
			takeflag = false;
			buttonBlinkArray[2] = false;
			buttonBlinkArray[6] = false;
			buttonBlinkArray[7] = false;
			buttonBlinkArray[5] = false;
			oddButton.enabled = true;

			// Each winning-slot blink is flipped off, and Timer_DupGame_Glow starts the dup glow.
			Timer_Wincombi_Glow();
			Timer_DupGame_Glow();

			for (int i = 0; i < 8; i++)
			{
				WincombiglowFlag[i] = false;
				BetButtonglowFlag[i] = false;
				betButtonGlowBlink[i] = false;
			}

			WhichGameData = 1;
			buttonBlinkArray[8] = false;
			dup_logo.enabled = false;

			// The bonus counter starts at 101 and then grows by one per double-up. Example: 101
			// becomes 102. It stops at 999.
			if (dup_fev_bonus == 0)
			{
				dup_fev_bonus = 101;
			}
			else if (dup_fev_bonus < 999)
			{
				dup_fev_bonus = dup_fev_bonus + 1;
			}
			txt_dup_fev_bonus.text = Convert.ToString(dup_fev_bonus);

			SocketHandler.Inst.SendData(SocketEventManager.Inst.SUPER_GOLDEN_WHEEL_ODD_EVEN(lastTicketId,"1"));
		}
	}

	/// <summary>
	/// Same as UpdateOddButton, but stakes the win on even. It sets WhichGameData 2 and sends "2".
	/// </summary>
	void UpdateEvenButton()
	{
		if (evenflag == true && winning_point != 0)
		{
			oddflag = false;
			evenflag = false;
			takeflag = false;
			buttonBlinkArray[2] = false;
			buttonBlinkArray[6] = false;
			buttonBlinkArray[7] = false;
			buttonBlinkArray[5] = false;
			evenButton.enabled = true;

			Timer_Wincombi_Glow();
			Timer_DupGame_Glow();

			for (int i = 0; i < 8; i++)
			{
				WincombiglowFlag[i] = false;
				BetButtonglowFlag[i] = false;
				betButtonGlowBlink[i] = false;
			}

			WhichGameData = 2;
			buttonBlinkArray[8] = false;
			dup_logo.enabled = false;

			if (dup_fev_bonus == 0)
			{
				dup_fev_bonus = 101;
			}
			else if (dup_fev_bonus < 999)
			{
				dup_fev_bonus = dup_fev_bonus + 1;
			}
			txt_dup_fev_bonus.text = Convert.ToString(dup_fev_bonus);

			SocketHandler.Inst.SendData(SocketEventManager.Inst.SUPER_GOLDEN_WHEEL_ODD_EVEN(lastTicketId, "2"));
		}
	}

	/// <summary>
	/// Starts a spin. It deducts a re-bet if needed, stops the bet timer and glows, and sends the
	/// bets to the server.
	/// </summary>
	void UpdateStartButton()
	{
		if (resultString != "1") return;

		// Must run before the startflag check, because it clears startflag when the balance cannot
		// cover a re-bet.
		UpdateCreditPoint();
		if (startflag == true)
		{
			flagLastStatus = false;
			startflag = false;
			betflag = false;
			EndOffWheel = false;
			// Turns off the multiplier lit by the last spin before the chase starts again.
			GameObject.Find("glow" + (payment_num + 1).ToString()).GetComponent<SpriteRenderer>().enabled = false;
			CancelInvoke("Timer_Bet");
			buttonBlinkArray[3] = false;
			buttonBlinkArray[4] = false;
			buttonBlinkArray[1] = false;
			buttonBlinkArray[0] = false;
			oddButton.enabled = false;
			evenButton.enabled = false;
			logo.enabled = false;
			Timer_MainGame_Glow();
			Timer_Wincombi_Glow();

			for (int i = 0; i < 8; i++)
			{
				WincombiglowFlag[i] = false;
				BetButtonglowFlag[i] = false;
				betButtonGlowBlink[i] = false;
			}

			CreateBetData();
		}
		else
		{
			if (!CheckMinBet())
				setGameMsgTxt("strMsg034");
		}
	}

    /// <summary>
    /// Builds the place-bet message: en, the user _id, data.card_details with keys "0"–"7" mapped
    /// to chip counts as text, and AC false.
    /// </summary>
    private void CreateBetData()
    {
		JSONObject gamePlayData = new JSONObject();
		JSONObject gameDetails = new JSONObject();
		JSONObject bets = new JSONObject();
		for (int i = 0; i < bet.Length; i++)
		{
			bets.AddField(i.ToString(), bet[i].ToString());
		}
		if (bets.ToString() != "null")
		{
			gamePlayData.AddField("en", "SUPER_GOLDEN_WHEEL_PLACE_BET");
			gamePlayData.AddField("_id", GS.Inst._userData.Id);
			gameDetails.AddField("card_details", bets);
			gamePlayData.AddField("data", gameDetails);
			gamePlayData.AddField("AC", false);

			SocketHandler.Inst.SendData(gamePlayData);
		}
	}

	/// <summary>
	/// Handles the server's spin result. It sets the numbers, multiplier, logo and ticket, computes
	/// the expected win, starts the multiplier chase and logo flash, then plays both wheel
	/// animations.
	/// </summary>
	internal void SetPlaceBetResponce(JSONObject data)
	{

		winning_Number = Convert.ToInt32(data.GetField("winNumber1").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		winning_Number2 = Convert.ToInt32(data.GetField("winNumber2").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		payment_num = Convert.ToInt32(data.GetField("winBhav").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		counter_logo = Convert.ToInt32(data.GetField("mainX").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		lastTicketId= data.GetField("ticket_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);
		// Marks a live spin, so MyStoryboard0_Completed scores it when the wheel stops.
		mygame = 0;
		CalculateBhav();
		counter_pay_no = 0;
		CalculateMGWinpointXml();
		// Chase is turned off while glow1 and the logo flash are set up, then turned on before
		// glowAllMultipliers starts.
		canGlowMultipliers = false;
		GameObject.Find("glow" + (counter_pay_no + 1).ToString()).GetComponent<SpriteRenderer>().enabled = true;
		Timer_Logo_Glow();
		canGlowMultipliers = true;
		StartCoroutine(glowAllMultipliers());

		// The wheels are given their final rotations for the result before the spin animations are
		// played.
		bigWheel.localRotation = Quaternion.Euler(0, 0, (winning_Number - 1) * 45);
		smallWheel.localRotation = Quaternion.Euler(0, 0, (winning_Number2 - 1) * 45);
		bigWheelAnim.Play();
		smallWheelAnim.Play();

		audioSource.PlayOneShot(media);
		setGameMsgTxt("strMsg004");
	}


	/// <summary>
	/// Repeated by InvokeRepeating while a slot is held. It adds one chip per call under the same
	/// cap and balance rules as UpdateBetButtons, and cancels itself once the slot reaches MAX_BET.
	/// </summary>
	void Timer_Bet()
	{
		if (bet[Bet_Button_no] < MAX_BET && GS.Inst._userData.TotalChips > min_balance_allowed)
		{
			bet[Bet_Button_no]++;
			txt_bet[Bet_Button_no].text = Convert.ToString(bet[Bet_Button_no]);
			GS.Inst._userData.TotalChips--;
			text_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
			bet_sel[Bet_Button_no].enabled = true;

			if (CheckMinBet())
			{
				startflag = true;
			}

			audioSource.PlayOneShot(media_bet);
			if (bet[Bet_Button_no] >= MAX_BET)
			{
				CancelInvoke("Timer_Bet");
			}
			AutoStartFunction();
		}
	}

	/// <summary>
	/// Starts the spin automatically once the total bet reaches AUTO_START_LIMIT.
	/// </summary>
	void AutoStartFunction()
	{
		if (bet[0] + bet[1] + bet[2] + bet[3] + bet[4] + bet[5] + bet[6] + bet[7] >= AUTO_START_LIMIT)
		{
			UpdateStartButton();
		}
	}

	/// <summary>
	/// Computes the expected main-game win into winning_point_xml without touching the display.
	/// Slot winning_Number pays when winning_Number2 equals it, is next to it, or is four places
	/// round the eight-ring. Example: for 1, winning_Number2 of 1, 2, 8 or 5 pays. The pay is
	/// bet[slot]*Bhav, doubled when counter_logo is 1, so bet 5 at Bhav 20 with the logo gives 200.
	/// </summary>
	void CalculateMGWinpointXml()
	{
		winning_point_xml = 0;
		if (counter_logo == 1)
		{
			if (winning_Number == 1)
			{
				if (winning_Number2 == 5 || winning_Number2 == 1 || winning_Number2 == 2 || winning_Number2 == 8)
				{
					winning_point_xml = bet[0] * Bhav;
					winning_point_xml *= 2;
				}
			}
			if (winning_Number == 2)
			{
				if (winning_Number2 == 6 || winning_Number2 == 2 || winning_Number2 == 3 || winning_Number2 == 1)
				{
					winning_point_xml = bet[1] * Bhav;
					winning_point_xml *= 2;
				}
			}
			if (winning_Number == 3)
			{
				if (winning_Number2 == 7 || winning_Number2 == 3 || winning_Number2 == 4 || winning_Number2 == 2)
				{
					winning_point_xml = bet[2] * Bhav;
					winning_point_xml *= 2;
				}
			}

			if (winning_Number == 4)
			{
				if (winning_Number2 == 8 || winning_Number2 == 4 || winning_Number2 == 5 || winning_Number2 == 3)
				{
					winning_point_xml = bet[3] * Bhav;
					winning_point_xml *= 2;
				}
			}
			if (winning_Number == 5)
			{
				if (winning_Number2 == 1 || winning_Number2 == 5 || winning_Number2 == 6 || winning_Number2 == 4)
				{
					winning_point_xml = bet[4] * Bhav;
					winning_point_xml *= 2;
				}
			}
			if (winning_Number == 6)
			{
				if (winning_Number2 == 2 || winning_Number2 == 6 || winning_Number2 == 7 || winning_Number2 == 5)
				{
					winning_point_xml = bet[5] * Bhav;
					winning_point_xml *= 2;
				}
			}

			if (winning_Number == 7)
			{
				if (winning_Number2 == 3 || winning_Number2 == 7 || winning_Number2 == 8 || winning_Number2 == 6)
				{
					winning_point_xml = bet[6] * Bhav;
					winning_point_xml *= 2;
				}
			}

			if (winning_Number == 8)
			{

				if (winning_Number2 == 4 || winning_Number2 == 8 || winning_Number2 == 1 || winning_Number2 == 7)
				{
					winning_point_xml = bet[7] * Bhav;
					winning_point_xml *= 2;
				}
			}
		}
		else
		{
			if (winning_Number == 1)
			{
				if (winning_Number2 == 5 || winning_Number2 == 1 || winning_Number2 == 2 || winning_Number2 == 8)
				{
					winning_point_xml = bet[0] * Bhav;
				}
			}
			if (winning_Number == 2)
			{
				if (winning_Number2 == 6 || winning_Number2 == 2 || winning_Number2 == 3 || winning_Number2 == 1)
				{
					winning_point_xml = bet[1] * Bhav;
				}
			}
			if (winning_Number == 3)
			{
				if (winning_Number2 == 7 || winning_Number2 == 3 || winning_Number2 == 4 || winning_Number2 == 2)
				{
					winning_point_xml = bet[2] * Bhav;
				}
			}

			if (winning_Number == 4)
			{
				if (winning_Number2 == 8 || winning_Number2 == 4 || winning_Number2 == 5 || winning_Number2 == 3)
				{
					winning_point_xml = bet[3] * Bhav;
				}
			}
			if (winning_Number == 5)
			{
				if (winning_Number2 == 1 || winning_Number2 == 5 || winning_Number2 == 6 || winning_Number2 == 4)
				{
					winning_point_xml = bet[4] * Bhav;
				}
			}
			if (winning_Number == 6)
			{
				if (winning_Number2 == 2 || winning_Number2 == 6 || winning_Number2 == 7 || winning_Number2 == 5)
				{
					winning_point_xml = bet[5] * Bhav;
				}
			}

			if (winning_Number == 7)
			{
				if (winning_Number2 == 3 || winning_Number2 == 7 || winning_Number2 == 8 || winning_Number2 == 6)
				{
					winning_point_xml = bet[6] * Bhav;
				}
			}

			if (winning_Number == 8)
			{
				if (winning_Number2 == 4 || winning_Number2 == 8 || winning_Number2 == 1 || winning_Number2 == 7)
				{
					winning_point_xml = bet[7] * Bhav;
				}
			}
		}
	}

	/// <summary>
	/// Maps payment_num 0..11 to the multiplier Bhav. An index outside that range leaves Bhav
	/// unchanged.
	/// </summary>
	void CalculateBhav()
	{
		if (payment_num == 0)
		{
			Bhav = 15;
		}
		else if (payment_num == 1)
		{
			Bhav = 20;
		}
		else if (payment_num == 2)
		{
			Bhav = 10;
		}
		else if (payment_num == 3)
		{
			Bhav = 30;
		}
		else if (payment_num == 4)
		{
			Bhav = 200;
		}
		else if (payment_num == 5)
		{
			Bhav = 100;
		}
		else if (payment_num == 6)
		{
			Bhav = 50;
		}
		else if (payment_num == 7)
		{
			Bhav = 1000;
		}

		else if (payment_num == 8)
		{
			Bhav = 200;
		}
		else if (payment_num == 9)
		{
			Bhav = 25;
		}
		else if (payment_num == 10)
		{
			Bhav = 100;
		}
		else if (payment_num == 11)
		{
			Bhav = 50;
		}
	}

	/// <summary>
	/// Runs only on a re-bet of the previous round's bets (startflag and firstGameCompleted). It
	/// deducts their whole sum in one go. Example: balance 50 with bets totalling 30 leaves 20,
	/// while balance 30 with the same bets is refused with strMsg016.
	/// </summary>
	void UpdateCreditPoint()
	{
		if (startflag == true && firstGameCompleted == true)
		{
			sum_of_bet_value = 0;
			for (int i = 0; i < 8; i++)
			{
				if (bet[i] != 0)
				{
					sum_of_bet_value = sum_of_bet_value + bet[i];
				}
			}

			if (GS.Inst._userData.TotalChips - sum_of_bet_value > min_balance_allowedEx && CheckMinBet())
			{
				GS.Inst._userData.TotalChips = GS.Inst._userData.TotalChips - sum_of_bet_value;
				text_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
			}
			else
			{
				startflag = false;
				if (!CheckMinBet())
					setGameMsgTxt("strMsg034");
				else
					setGameMsgTxt("strMsg016");
			}
		}
	}

	/// <summary>
	/// True when the bets across all eight slots reach min_bet.
	/// </summary>
	bool CheckMinBet()
	{
		if(bet[0] + bet[1] + bet[2] + bet[3] + bet[4] + bet[5] + bet[6] + bet[7] >= min_bet)
        {
			return true;
		}
		else
        {
			return false;
        }
	}

	/// <summary>
	/// Claims the pending win. It closes every choice, stops the glows, resets the double-up
	/// progress and sends the claim request. TakeSuccessfully finishes the claim when the server
	/// confirms it.
	/// </summary>
	void UpdateTakeButton()
	{
		if (takeflag == true && winning_point != 0)
		{

			takeflag = false;
			oddflag = false;
			evenflag = false;
			chktaketransfer = true;
			Timer_Wincombi_Glow();
			buttonBlinkArray[2] = false;
			buttonBlinkArray[6] = false;
			buttonBlinkArray[7] = false;
			buttonBlinkArray[5] = false;
			oddButton.enabled = false;
			evenButton.enabled = false;

			dup_pass_counter = 0;

			SocketHandler.Inst.SendData(SocketEventManager.Inst.SUPER_GOLDEN_WHEEL_CLAIM(lastTicketId));
		}
	}

	/// <summary>
	/// Runs on the server's claim confirmation, and only once per claim because of chktaketransfer.
	/// It takes the win off the balance, and Timer_Take adds the same amount back in steps, so the
	/// balance ends where it was when this ran.
	/// </summary>
	internal void TakeSuccessfully() 
	{
		if (chktaketransfer == true)
		{
			GS.Inst._userData.TotalChips = GS.Inst._userData.TotalChips - winning_point;
			chktaketransfer = false;

			InvokeRepeating("Timer_Take", 0.1f, 0.1f);

			for (int i = 0; i < 8; i++)
			{
				WincombiglowFlag[i] = false;
				BetButtonglowFlag[i] = false;
				betButtonGlowBlink[i] = false;
			}
			setGameMsgTxt("strMsg013");
			coinTitle.enabled = true;
			coinTitleAnimation.enabled = true;
			mainTitle.enabled = false;
			mainTitleAnimation.enabled = false;
		}
	}

	/// <summary>
	/// Computes the expected odd double-up into winning_point_xml and star_glow_xml. An odd result
	/// multiplies the win by 4 and adds two stars with the dup logo, or by 2 and adds one star
	/// without it, capped at 7. An even result zeroes the win and removes the same number of stars,
	/// floored at 0.
	/// </summary>
	void CalculateOddwinnerXml()
	{
		winning_point_xml = winning_point;
		if (dup_win_num % 2 != 0)
		{

			if (counter_dup_logo == 1)
			{
				if (star_glow_xml <= 5)
				{
					star_glow_xml = star_glow_xml + 2;
				}
				else
				{
					star_glow_xml = 7;
				}
				winning_point_xml = 4 * winning_point_xml;
			}
			else
			{
				if (star_glow_xml <= 6)
				{
					star_glow_xml++;
				}
				else
				{
					star_glow_xml = 7;
				}
				winning_point_xml = 2 * winning_point_xml;
			}


		}
		else
		{
			if (counter_dup_logo == 1)
			{
				winning_point_xml = 0;
				if (star_glow_xml <= 2)
				{
					star_glow_xml = 0;
				}
				else
				{
					star_glow_xml = star_glow_xml - 2;
				}
			}
			else
			{
				winning_point_xml = 0;
				if (star_glow_xml <= 1)
				{
					star_glow_xml = 0;
				}
				else
				{
					star_glow_xml = star_glow_xml - 1;
				}
			}



		}
	}

	/// <summary>
	/// Mirror of CalculateOddwinnerXml, where an even dup_win_num wins.
	/// </summary>
	void CalculateEvenwinnerXml()
	{
		winning_point_xml = winning_point;
		if (dup_win_num % 2 == 0)
		{

			if (counter_dup_logo == 1)
			{
				if (star_glow_xml <= 5)
				{
					star_glow_xml = star_glow_xml + 2;
				}
				else
				{
					star_glow_xml = 7;
				}
				winning_point_xml = 4 * winning_point_xml;
			}
			else
			{
				if (star_glow_xml <= 6)
				{
					star_glow_xml++;
				}
				else
				{
					star_glow_xml = 7;
				}
				winning_point_xml = 2 * winning_point_xml;
			}


		}
		else
		{
			if (counter_dup_logo == 1)
			{
				winning_point_xml = 0;
				if (star_glow_xml <= 2)
				{
					star_glow_xml = 0;
				}
				else
				{
					star_glow_xml = star_glow_xml - 2;
				}
			}
			else
			{
				winning_point_xml = 0;
				if (star_glow_xml <= 1)
				{
					star_glow_xml = 0;
				}
				else
				{
					star_glow_xml = star_glow_xml - 1;
				}
			}

		}
	}

	/// <summary>
	/// Counts the claimed win into the balance every 0.1 s in shrinking steps: 10000 while above
	/// 10000, then 1000, 100, 10 and 1. Example: 2350 goes 1350, 350, 250, 150, 50, 40, 30, 20, 10,
	/// 0 over ten ticks. The tick that finds 0 stops the timer and reopens betting.
	/// </summary>
	void Timer_Take()
	{
		if (winning_point > 10000)
		{
			winning_point = winning_point - 10000;
			GS.Inst._userData.TotalChips = GS.Inst._userData.TotalChips + 10000;
			txt_winner.text = Convert.ToString(winning_point);
			text_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
			audioSource.PlayOneShot(media_take);
		}
		else if (winning_point <= 10000 && winning_point >= 1000)
		{
			winning_point = winning_point - 1000;
			GS.Inst._userData.TotalChips = GS.Inst._userData.TotalChips + 1000;
			txt_winner.text = Convert.ToString(winning_point);
			text_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
			audioSource.PlayOneShot(media_take);
		}
		else if (winning_point <= 1000 && winning_point >= 100)
		{
			winning_point = winning_point - 100;
			GS.Inst._userData.TotalChips = GS.Inst._userData.TotalChips + 100;
			txt_winner.text = Convert.ToString(winning_point);
			text_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
			audioSource.PlayOneShot(media_take);
		}
		else if (winning_point <= 100 && winning_point >= 10)
		{
			winning_point = winning_point - 10;
			GS.Inst._userData.TotalChips = GS.Inst._userData.TotalChips + 10;
			txt_winner.text = Convert.ToString(winning_point);
			text_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
			audioSource.PlayOneShot(media_take);
		}
		else if (winning_point <= 10)
		{
			if (winning_point != 0)
			{
				winning_point = winning_point - 1;
				GS.Inst._userData.TotalChips = GS.Inst._userData.TotalChips + 1;
				txt_winner.text = Convert.ToString(winning_point);
				text_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
				audioSource.PlayOneShot(media_take);
			}
			else
			{
				// Once the counting is done, the round ends with the previous bets kept, so Start
				// can re-bet them.
				CancelInvoke("Timer_Take");
				already_start = true;
				startflag = true;
				firstGameCompleted = true;
				firsttime_bet = true;
				betflag = true;

				Timer_Start_Glow();
				Timer_Select_Glow();
				Timer_GameOver_Glow();
				setGameMsgTxt("strMsg037");
				audioSource.PlayOneShot(media_take_complete);

				mainTitle.enabled = true;
				mainTitleAnimation.enabled = true;
				coinTitle.enabled = false;
				coinTitleAnimation.enabled = false;
			}
		}
	}

	/// <summary>
	/// Each Timer_*_Glow starts one blink coroutine for its named glow object. The blink flag guard
	/// keeps a second coroutine from starting while one is running.
	/// </summary>
	public void Timer_DupGame_Glow()
	{
		if (!buttonBlinkArray[0])
		{
			buttonBlinkArray[0] = true;
			StartCoroutine(blinkGameObject(GameObject.Find("dup_glow"), 0));
		}
	}

	public void Timer_GameOver_Glow()
	{
		if (!buttonBlinkArray[1])
		{
			buttonBlinkArray[1] = true;
			StartCoroutine(blinkGameObject(GameObject.Find("gameover_glow"), 1));
		}
	}

	public void Timer_Take_Glow()
	{
		if (!buttonBlinkArray[2])
		{
			buttonBlinkArray[2] = true;
			StartCoroutine(blinkGameObject(GameObject.Find("take_glow"), 2));
		}
	}

	public void Timer_Start_Glow()
	{
		if (!buttonBlinkArray[3])
		{
			buttonBlinkArray[3] = true;
			StartCoroutine(blinkGameObject(GameObject.Find("start_glow"), 3));
		}
	}

	public void Timer_Select_Glow()
	{
		if (!buttonBlinkArray[4])
		{
			buttonBlinkArray[4] = true;
			StartCoroutine(blinkGameObject(GameObject.Find("select_glow"), 4));
		}
	}

	public void Timer_MainGame_Glow()
	{
		if (!buttonBlinkArray[5])
		{
			buttonBlinkArray[5] = true;
			StartCoroutine(blinkGameObject(GameObject.Find("maingame_glow"), 5));
		}
	}

	public void Timer_Odd_Glow()
	{
		if (!buttonBlinkArray[6])
		{
			buttonBlinkArray[6] = true;
			StartCoroutine(blinkGameObject(GameObject.Find("odd_glow"), 6));
		}
	}

	public void Timer_Even_Glow()
	{
		if (!buttonBlinkArray[7])
		{
			buttonBlinkArray[7] = true;
			StartCoroutine(blinkGameObject(GameObject.Find("even_glow"), 7));
		}
	}

	/// <summary>
	/// Shows the dup logo steadily, with no blink. Entry 8 only records that it is on.
	/// </summary>
	public void sb_dup_logo()
	{
		if (!buttonBlinkArray[8])
		{
			buttonBlinkArray[8] = true;
			dup_logo.enabled = true;
		}
	}

	/// <summary>
	/// Starts the wheel-logo flash unless the wheel has already stopped.
	/// </summary>
	public void Timer_Logo_Glow()
	{
		if (!EndOffWheel)
		{
			if (!buttonBlinkArray[9])
			{
				buttonBlinkArray[9] = true;
				StartCoroutine(glowMainLogo());
			}
		}
	}

	/// <summary>
	/// After 0.5 s, flashes the logo on for 0.2 s and off for 1.2 s until entry 9 is cleared, then
	/// leaves it hidden.
	/// </summary>
	IEnumerator glowMainLogo()
	{
		yield return new WaitForSeconds(0.5f);
		while (buttonBlinkArray[9])
		{
			wheelLogo.enabled = true;
			yield return new WaitForSeconds(0.2f);
			wheelLogo.enabled = false;
			yield return new WaitForSeconds(1.2f);
		}
		wheelLogo.enabled = false;
	}

	/// <summary>
	/// Toggles the blink on each winning slot. Calling it once starts the blink and calling it
	/// again stops it, so callers call it before clearing the flag arrays to switch a blink off.
	/// </summary>
	void Timer_Wincombi_Glow()
	{
		for (int i = 0; i < 8; i++)
		{
			if (WincombiglowFlag[i])
			{
				BetButtonglowFlag[i] = !BetButtonglowFlag[i];
				if (BetButtonglowFlag[i])
				{
					betButtonGlowBlink[i] = true;
					StartCoroutine(blinkBetObject(bet_buttonimg[i], i));
				}
				else
				{
					betButtonGlowBlink[i] = false;
				}
			}
		}
	}


	/// <summary>
	/// Lights glow1..glow12 in turn, 0.075 s each and 0.9 s per pass, and restarts while
	/// canGlowMultipliers holds. When that flag drops, it lights glow{payment_num+1} and stops.
	/// </summary>
	IEnumerator glowAllMultipliers()
	{
		for (int i = 0; i < 12; i++)
		{
			if (i > 0)
				GameObject.Find("glow" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
			if (!canGlowMultipliers)
			{
				GameObject.Find("glow" + (payment_num + 1).ToString()).GetComponent<SpriteRenderer>().enabled = true;
				break;
			}

			GameObject.Find("glow" + (i + 1).ToString()).GetComponent<SpriteRenderer>().enabled = true;
			yield return new WaitForSeconds(0.075f);
			if (i == 11)
			{
				GameObject.Find("glow" + (i + 1).ToString()).GetComponent<SpriteRenderer>().enabled = false;
				if (canGlowMultipliers)
					StartCoroutine(glowAllMultipliers());
			}
		}
	}

	/// <summary>
	/// Runs one 0.4 s off/on cycle, then starts itself again. The flag is checked at the start of
	/// each cycle, and clearing it hides the glow.
	/// </summary>
	IEnumerator blinkGameObject(GameObject glow, int buttonId)
	{
		if (buttonBlinkArray[buttonId])
		{
			glow.GetComponent<SpriteRenderer>().enabled = false;
			yield return new WaitForSeconds(0.2f);
			glow.GetComponent<SpriteRenderer>().enabled = true;
			yield return new WaitForSeconds(0.2f);
			StartCoroutine(blinkGameObject(glow, buttonId));
		}
		else
		{
			glow.GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	/// <summary>
	/// Per-slot blink switches for blinkBetObject, set and cleared by Timer_Wincombi_Glow and the
	/// reset loops.
	/// </summary>
	bool[] betButtonGlowBlink = new bool[8];
	/// <summary>
	/// Flips the slot sprite every 0.2 s while its switch is on, then hides it.
	/// </summary>
	IEnumerator blinkBetObject(SpriteRenderer spriteRenderer, int buttonId)
	{
		while (betButtonGlowBlink[buttonId])
		{
			spriteRenderer.enabled = !spriteRenderer.enabled;
			yield return new WaitForSeconds(0.2f);
		}
		if (!betButtonGlowBlink[buttonId])
		{
			spriteRenderer.enabled = false;
		}
	}

	/// <summary>
	/// Star version of blinkGameObject, switched by starBlinkArray.
	/// </summary>
	IEnumerator blinkStar(GameObject heart, int starId)
	{
		if (starBlinkArray[starId])
		{
			heart.GetComponent<SpriteRenderer>().enabled = false;
			yield return new WaitForSeconds(0.2f);
			heart.GetComponent<SpriteRenderer>().enabled = true;
			yield return new WaitForSeconds(0.2f);
			StartCoroutine(blinkStar(heart, starId));
		}
		else
		{
			heart.GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	/// <summary>
	/// Destroys the star objects heart_0..heart_{star_glow-1}. It must run before star_glow changes
	/// so the names still match.
	/// </summary>
	void stopStarBlink()
	{
		for (int i = 0; i < star_glow; i++)
		{
			GameObject heart = GameObject.Find("heart_" + i);
			if (heart != null)
				Destroy(heart);
		}
	}

	/// <summary>
	/// Sets the bonus flag when all seven stars are lit, then creates star_glow star objects at the
	/// starInit positions. star_glow must not exceed 7.
	/// </summary>
	void startStarBlink()
	{
		if (star_glow == 7)
		{
			Dup_FevBonusflag = true;
		}
		else
		{
			Dup_FevBonusflag = false;
		}
		if (star_glow > 0)
		{
			for (int i = 0; i < star_glow; i++)
			{
				var heart = Instantiate(star, new Vector3(starInit[i], -1.193f, 14f), Quaternion.identity);
				heart.name = "heart_" + i;
			}
		}
	}

	/// <summary>
	/// Runs when the number wheel stops. It updates the dup logo, then scores the chosen double-up
	/// if there is one.
	/// </summary>
	void Sgw_Completed()
	{
		if (!isGameLoading)
			audioSource.Stop();

		if (counter_dup_logo == 1)
		{
			sb_dup_logo();
		}
		else
		{
			buttonBlinkArray[8] = false;
			dup_logo.enabled = false;
		}
		if (WhichGameData == 1)
		{
			CalculateOddWinning();

		}
		if (WhichGameData == 2)
		{
			CalculateEvenWinning();
		}
	}

	/// <summary>
	/// Scores an odd double-up. A win multiplies the win and adds stars, then pays the bonus at
	/// seven stars, claims automatically, or offers another double-up. A loss clears the win and
	/// stars and reopens betting. Example: win 150 with the dup logo and 5 stars gives 600 and 7
	/// stars, so the bonus payout starts.
	/// </summary>
	void CalculateOddWinning()
	{
		if (dup_win_num % 2 != 0)
		{
			// The win before multiplying is kept in dupbonus_winpoint.
			dupbonus_winpoint = winning_point;
			// The old stars are destroyed before star_glow changes, because stopStarBlink finds
			// them by count.
			stopStarBlink();
			if (counter_dup_logo == 1)
			{
				dup_pass_counter = dup_pass_counter + 2;
				if (star_glow <= 5)
				{
					star_glow = star_glow + 2;
				}
				else
				{
					star_glow = 7;
				}
				winning_point = 4 * winning_point;
				txt_winner.text = Convert.ToString(winning_point);
			}
			else
			{
				dup_pass_counter++;
				if (star_glow <= 6)
				{
					star_glow++;
				}
				else
				{
					star_glow = 7;
				}
				winning_point = 2 * winning_point;
				txt_winner.text = Convert.ToString(winning_point);
			}

			startStarBlink();

			// At seven stars every choice stays closed until Timer_FevBonus has paid the bonus.
			if (Dup_FevBonusflag == true)
			{
				takeflag = false;
				oddflag = false;
				evenflag = false;

				oddButton.enabled = false;
				evenButton.enabled = false;

				InvokeRepeating("Timer_FevBonus", 0.2f, 0.2f);
			}
			else if (AutoTakeFunction())
			{
				takeflag = true;
				oddflag = false;
				evenflag = false;

				UpdateTakeButton();
			}
			else
			{
				takeflag = true;
				oddflag = true;
				evenflag = true;
				Timer_Odd_Glow();
				Timer_Even_Glow();
				Timer_Take_Glow();

				oddButton.enabled = false;
				evenButton.enabled = false;

			}
			setGameMsgTxt("strMsg013");
			audioSource.PlayOneShot(media_win);
		}
		else
		{
			// A loss resets double-up progress and removes one star, or two with the dup logo,
			// never going below 0.
			dup_pass_counter = 0;
			stopStarBlink();
			if (counter_dup_logo == 1)
			{

				if (star_glow <= 2)
				{
					star_glow = 0;
				}
				else
				{
					star_glow = star_glow - 2;
				}
			}
			else
			{
				if (star_glow <= 1)
				{
					star_glow = 0;
				}
				else
				{
					star_glow = star_glow - 1;
				}
			}
			startStarBlink();
			winning_point = 0;
			txt_winner.text = Convert.ToString(winning_point);

			// The lost round ends with the previous bets kept, so Start can re-bet them.
			betflag = true;
			startflag = true;
			firstGameCompleted = true;
			firsttime_bet = true;
			already_start = true;
			Timer_Start_Glow();
			Timer_Select_Glow();
			setGameMsgTxt("strMsg040");
			oddButton.enabled = false;
			evenButton.enabled = false;
			audioSource.PlayOneShot(media_looser);
		}
	}

	/// <summary>
	/// Mirror of CalculateOddWinning, where an even dup_win_num wins.
	/// </summary>
	void CalculateEvenWinning()
	{
		if (dup_win_num % 2 == 0)
		{
			dupbonus_winpoint = winning_point;
			stopStarBlink();
			if (counter_dup_logo == 1)
			{
				dup_pass_counter = dup_pass_counter + 2;
				if (star_glow <= 5)
				{
					star_glow = star_glow + 2;
				}
				else
				{
					star_glow = 7;
				}
				winning_point = 4 * winning_point;
				txt_winner.text = Convert.ToString(winning_point);
			}
			else
			{
				dup_pass_counter++;
				if (star_glow <= 6)
				{
					star_glow++;
				}
				else
				{
					star_glow = 7;
				}
				winning_point = 2 * winning_point;
				txt_winner.text = Convert.ToString(winning_point);
			}

			startStarBlink();

			if (Dup_FevBonusflag == true)
			{
				takeflag = false;
				oddflag = false;
				evenflag = false;

				oddButton.enabled = false;
				evenButton.enabled = false;

				InvokeRepeating("Timer_FevBonus", 0.2f, 0.2f);
			}
			else if (AutoTakeFunction())
			{
				takeflag = true;
				oddflag = false;
				evenflag = false;

				UpdateTakeButton();
			}
			else
			{
				takeflag = true;
				oddflag = true;
				evenflag = true;
				Timer_Odd_Glow();
				Timer_Even_Glow();
				Timer_Take_Glow();

				oddButton.enabled = false;
				evenButton.enabled = false;

			}
			setGameMsgTxt("strMsg013");
			audioSource.PlayOneShot(media_win);
		}
		else
		{
			dup_pass_counter = 0;
			stopStarBlink();
			if (counter_dup_logo == 1)
			{

				if (star_glow <= 2)
				{
					star_glow = 0;
				}
				else
				{
					star_glow = star_glow - 2;
				}
			}
			else
			{
				if (star_glow <= 1)
				{
					star_glow = 0;
				}
				else
				{
					star_glow = star_glow - 1;
				}
			}
			startStarBlink();
			winning_point = 0;
			txt_winner.text = Convert.ToString(winning_point);

			betflag = true;
			startflag = true;
			firstGameCompleted = true;
			firsttime_bet = true;
			already_start = true;
			Timer_Start_Glow();
			Timer_Select_Glow();
			setGameMsgTxt("strMsg040");
			oddButton.enabled = false;
			evenButton.enabled = false;
			audioSource.PlayOneShot(media_looser);
		}
	}

	/// <summary>
	/// Claims automatically once the win reaches AUTO_TAKE_LIMIT or double-up progress reaches 10.
	/// </summary>
	bool AutoTakeFunction()
	{
		if (winning_point >= AUTO_TAKE_LIMIT)
		{
			return true;
		}
		else if (dup_pass_counter >= 10)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Counts the bonus into the balance every 0.2 s, in steps of 100 while above 100, then 10,
	/// then 1. Example: 105 goes to 5, then 4, 3, 2, 1, 0. The tick that finds 0 clears the stars
	/// and bonus state.
	/// </summary>
	void Timer_FevBonus()
	{
		if (dup_fev_bonus > 100)
		{
			dup_fev_bonus -= 100;
			GS.Inst._userData.TotalChips += 100;
			txt_dup_fev_bonus.text = Convert.ToString(dup_fev_bonus);
			text_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
			audioSource.PlayOneShot(media_take);
		}
		else if (dup_fev_bonus <= 100 && dup_fev_bonus >= 10)
		{
			dup_fev_bonus -= 10;
			GS.Inst._userData.TotalChips += 10;
			txt_dup_fev_bonus.text = Convert.ToString(dup_fev_bonus);
			text_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
			audioSource.PlayOneShot(media_take);
		}
		else if (dup_fev_bonus <= 10)
		{
			if (dup_fev_bonus != 0)
			{
				dup_fev_bonus -= 1;
				GS.Inst._userData.TotalChips += 1;
				txt_dup_fev_bonus.text = Convert.ToString(dup_fev_bonus);
				text_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
				audioSource.PlayOneShot(media_take);
			}
			else
			{
				CancelInvoke("Timer_FevBonus");

				stopStarBlink();
				Dup_FevBonusflag = false;
				star_glow = 0;
				star_glow_xml = 0;
				audioSource.PlayOneShot(media_take_complete);
				// Once the bonus is paid, a remaining win is claimed automatically or offered
				// again. With no win, betting reopens.
				if (winning_point > 0)
				{
					if (AutoTakeFunction())
					{
						takeflag = true;
						oddflag = false;
						evenflag = false;

						UpdateTakeButton();
					}
					else
					{
						takeflag = true;
						oddflag = true;
						evenflag = true;
						Timer_Odd_Glow();
						Timer_Even_Glow();
						Timer_Take_Glow();
					}
				}
				else
				{
					already_start = true;
					startflag = true;
					firstGameCompleted = true;
					firsttime_bet = true;
					betflag = true;

					oddflag = false;
					evenflag = false;
					takeflag = false;
					Timer_Start_Glow();
				}
			}
		}
	}

	/// <summary>
	/// Runs when the big wheel stops. It ends the chase and logo flash, lights the winning
	/// multiplier and shows the logo if counter_logo is 1. Only a live spin (mygame 0) is scored.
	/// </summary>
	void MyStoryboard0_Completed()
	{
		canGlowMultipliers = false;
		if (!isGameLoading)
			audioSource.Stop();

		if (flagLastStatus)
		{
			flagLastStatus = false;
			return;
		}

		// Proceeds only while both round counters are zero.
		if (no_of_round == 0 && no_of_round1 == 0)
		{
			buttonBlinkArray[9] = false;
			EndOffWheel = true;
			canGlowMultipliers = false;
			logo_blink = 0;
			if (counter_logo == 1)
			{
				logo.enabled = true;
			}
			else
			{
				logo.enabled = false;
			}

			GameObject.Find("glow" + (payment_num + 1).ToString()).GetComponent<SpriteRenderer>().enabled = true;

			if (mygame == 0)
			{
				CalculateWinningPoint();
				masamtsgw = masamtsgw + bet[0] + bet[1] + bet[2] + bet[3] + bet[4] + bet[5] + bet[6] + bet[7];
			}
		}
	}

	/// <summary>
	/// Scores the main-game spin with the same slot rule as CalculateMGWinpointXml, and also
	/// updates the win label and marks the winning slot. It then opens Take/Odd/Even, or returns to
	/// betting with the previous bets kept.
	/// </summary>
	void CalculateWinningPoint()
	{
		winning_point = 0;
		if (counter_logo == 1)
		{
			if (winning_Number == 1)
			{
				if (winning_Number2 == 5 || winning_Number2 == 1 || winning_Number2 == 2 || winning_Number2 == 8)
				{
					winning_point = bet[0] * Bhav;
					winning_point *= 2;
					txt_winner.text = Convert.ToString(winning_point);
					WincombiglowFlag[0] = true;
				}
			}
			if (winning_Number == 2)
			{
				if (winning_Number2 == 6 || winning_Number2 == 2 || winning_Number2 == 3 || winning_Number2 == 1)
				{
					winning_point = bet[1] * Bhav;
					winning_point *= 2;
					txt_winner.text = Convert.ToString(winning_point);
					WincombiglowFlag[1] = true;
				}
			}
			if (winning_Number == 3)
			{
				if (winning_Number2 == 7 || winning_Number2 == 3 || winning_Number2 == 4 || winning_Number2 == 2)
				{
					winning_point = bet[2] * Bhav;
					winning_point *= 2;
					txt_winner.text = Convert.ToString(winning_point);
					WincombiglowFlag[2] = true;
				}
			}

			if (winning_Number == 4)
			{
				if (winning_Number2 == 8 || winning_Number2 == 4 || winning_Number2 == 5 || winning_Number2 == 3)
				{
					winning_point = bet[3] * Bhav;
					winning_point *= 2;
					txt_winner.text = Convert.ToString(winning_point);
					WincombiglowFlag[3] = true;
				}
			}
			if (winning_Number == 5)
			{
				if (winning_Number2 == 1 || winning_Number2 == 5 || winning_Number2 == 6 || winning_Number2 == 4)
				{
					winning_point = bet[4] * Bhav;
					winning_point *= 2;
					txt_winner.text = Convert.ToString(winning_point);
					WincombiglowFlag[4] = true;
				}
			}
			if (winning_Number == 6)
			{
				if (winning_Number2 == 2 || winning_Number2 == 6 || winning_Number2 == 7 || winning_Number2 == 5)
				{
					winning_point = bet[5] * Bhav;
					winning_point *= 2;
					txt_winner.text = Convert.ToString(winning_point);
					WincombiglowFlag[5] = true;
				}
			}

			if (winning_Number == 7)
			{
				if (winning_Number2 == 3 || winning_Number2 == 7 || winning_Number2 == 8 || winning_Number2 == 6)
				{
					winning_point = bet[6] * Bhav;
					winning_point *= 2;
					txt_winner.text = Convert.ToString(winning_point);
					WincombiglowFlag[6] = true;
				}
			}

			if (winning_Number == 8)
			{

				if (winning_Number2 == 4 || winning_Number2 == 8 || winning_Number2 == 1 || winning_Number2 == 7)
				{
					winning_point = bet[7] * Bhav;
					winning_point *= 2;
					txt_winner.text = Convert.ToString(winning_point);
					WincombiglowFlag[7] = true;
				}
			}
		}
		else
		{
			if (winning_Number == 1)
			{
				if (winning_Number2 == 5 || winning_Number2 == 1 || winning_Number2 == 2 || winning_Number2 == 8)
				{
					winning_point = bet[0] * Bhav;
					txt_winner.text = Convert.ToString(winning_point);
					WincombiglowFlag[0] = true;
				}
			}
			if (winning_Number == 2)
			{
				if (winning_Number2 == 6 || winning_Number2 == 2 || winning_Number2 == 3 || winning_Number2 == 1)
				{
					winning_point = bet[1] * Bhav;
					txt_winner.text = Convert.ToString(winning_point);
					WincombiglowFlag[1] = true;
				}
			}
			if (winning_Number == 3)
			{
				if (winning_Number2 == 7 || winning_Number2 == 3 || winning_Number2 == 4 || winning_Number2 == 2)
				{
					winning_point = bet[2] * Bhav;
					txt_winner.text = Convert.ToString(winning_point);
					WincombiglowFlag[2] = true;
				}
			}

			if (winning_Number == 4)
			{
				if (winning_Number2 == 8 || winning_Number2 == 4 || winning_Number2 == 5 || winning_Number2 == 3)
				{
					winning_point = bet[3] * Bhav;
					txt_winner.text = Convert.ToString(winning_point);
					WincombiglowFlag[3] = true;
				}
			}
			if (winning_Number == 5)
			{
				if (winning_Number2 == 1 || winning_Number2 == 5 || winning_Number2 == 6 || winning_Number2 == 4)
				{
					winning_point = bet[4] * Bhav;
					txt_winner.text = Convert.ToString(winning_point);
					WincombiglowFlag[4] = true;
				}
			}
			if (winning_Number == 6)
			{
				if (winning_Number2 == 2 || winning_Number2 == 6 || winning_Number2 == 7 || winning_Number2 == 5)
				{
					winning_point = bet[5] * Bhav;
					txt_winner.text = Convert.ToString(winning_point);
					WincombiglowFlag[5] = true;
				}
			}

			if (winning_Number == 7)
			{
				if (winning_Number2 == 3 || winning_Number2 == 7 || winning_Number2 == 8 || winning_Number2 == 6)
				{
					winning_point = bet[6] * Bhav;
					txt_winner.text = Convert.ToString(winning_point);
					WincombiglowFlag[6] = true;
				}
			}

			if (winning_Number == 8)
			{

				if (winning_Number2 == 4 || winning_Number2 == 8 || winning_Number2 == 1 || winning_Number2 == 7)
				{
					winning_point = bet[7] * Bhav;
					txt_winner.text = Convert.ToString(winning_point);
					WincombiglowFlag[7] = true;
				}
			}
		}
		// A win closes betting, blinks the winning slot and offers Take, Odd and Even.
		if (winning_point > 0)
		{
			takeflag = true;
			oddflag = true;
			evenflag = true;
			betflag = false;
			startflag = false;
			Timer_Take_Glow();
			Timer_Odd_Glow();
			Timer_Even_Glow();
			Timer_Wincombi_Glow();
			setGameMsgTxt("strMsg045");
			audioSource.PlayOneShot(media_win);
		}
		else
		{
			already_start = true;
			startflag = true;
			firstGameCompleted = true;
			firsttime_bet = true;
			betflag = true;

			Timer_GameOver_Glow();
			Timer_Start_Glow();
			Timer_Select_Glow();
			Timer_Wincombi_Glow();
			setGameMsgTxt("strMsg007");
			audioSource.PlayOneShot(media_looser);
		}
	}

	// Update is called once per frame
	void Update()
	{
		// Polls for the wheel animations to end. Each flag is cleared before its handler runs, so
		// each handler runs once per spin.
		if (canGlowMultipliers && !bigWheelAnim.isPlaying)
		{
			canGlowMultipliers = false;
			MyStoryboard0_Completed();
		}
		if (canRotateWheel && !numWheelAnim.isPlaying)
		{
			canRotateWheel = false;
			Sgw_Completed();
		}

		// Only the first touch is used, and only when its ray hits a collider. Moving or
		// cancelling the touch stops the repeating chip timer.
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if (Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out hit))
			{
				switch (touch.phase)
				{
					case TouchPhase.Began:
						handleDown();
						break;
					case TouchPhase.Ended:
						handleUp();
						break;
					case TouchPhase.Moved:
						CancelInvoke("Timer_Bet");
						break;
					case TouchPhase.Canceled:
						CancelInvoke("Timer_Bet");
						break;
					default:
						break;
				}
			}
		}
		else
		{
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
			{
				if (Input.GetMouseButtonDown(0))
				{
					handleDown();
				}
				else if (Input.GetMouseButtonUp(0))
				{
					handleUp();
				}
				else if (Input.GetAxis("Mouse X") < 0 || Input.GetAxis("Mouse Y") < 0 || Input.GetAxis("Mouse X") > 0 || Input.GetAxis("Mouse Y") > 0)
				{
					CancelInvoke("Timer_Bet");
				}
			}
		}

		keyboardInputWork();
	}

	/// <summary>
	/// Handles keyboard input once per frame. Enter starts, Space or keypad period takes, and 0
	/// picks even. Keys 1–8 add chips to slots 0–7, or pick odd (odd keys) or even (even keys)
	/// while a double-up is offered. 9 picks odd only, and Escape closes the game.
	/// </summary>
	private void keyboardInputWork()
	{
		// While Alt is held, every other key is ignored, and the flag lets OnApplicationQuit
		// cancel a quit.
		if (Input.GetKey(KeyCode.AltGr) || Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
		{
			GlobalData.isAltPress = true;
			return;
		}
		if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return))
		{
			isGameLoading = false;
			UpdateStartButton();
		}
		else if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadPeriod))
		{
			isGameLoading = false;
			if (takeflag)
				UpdateTakeButton();
		}
		else if (Input.GetKeyDown(KeyCode.Alpha0) || Input.GetKeyDown(KeyCode.Keypad0))
		{
			isGameLoading = false;
			if (evenflag)
				UpdateEvenButton();
		}
		else if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1) || Input.GetKeyDown(KeyCode.B) || Input.GetKeyDown(KeyCode.O))
		{
			isGameLoading = false;
			if (oddflag)
				UpdateOddButton();
			else
				betOnKeyboard(0);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.E))
		{
			isGameLoading = false;
			if (evenflag)
				UpdateEvenButton();
			else
				betOnKeyboard(1);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3) || Input.GetKeyDown(KeyCode.B) || Input.GetKeyDown(KeyCode.O))
		{
			isGameLoading = false;
			if (oddflag)
				UpdateOddButton();
			else
				betOnKeyboard(2);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.E))
		{
			isGameLoading = false;
			if (evenflag)
				UpdateEvenButton();
			else
				betOnKeyboard(3);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Keypad5) || Input.GetKeyDown(KeyCode.B) || Input.GetKeyDown(KeyCode.O))
		{
			isGameLoading = false;
			if (oddflag)
				UpdateOddButton();
			else
				betOnKeyboard(4);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha6) || Input.GetKeyDown(KeyCode.Keypad6) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.E))
		{
			isGameLoading = false;
			if (evenflag)
				UpdateEvenButton();
			else
				betOnKeyboard(5);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha7) || Input.GetKeyDown(KeyCode.Keypad7) || Input.GetKeyDown(KeyCode.B) || Input.GetKeyDown(KeyCode.O))
		{
			isGameLoading = false;
			if (oddflag)
				UpdateOddButton();
			else
				betOnKeyboard(6);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha8) || Input.GetKeyDown(KeyCode.Keypad8) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.E))
		{
			isGameLoading = false;
			if (evenflag)
				UpdateEvenButton();
			else
				betOnKeyboard(7);
		}
		else if (Input.GetKeyDown(KeyCode.Alpha9) || Input.GetKeyDown(KeyCode.Keypad9) || Input.GetKeyDown(KeyCode.B) || Input.GetKeyDown(KeyCode.O))
		{
			isGameLoading = false;
			if (oddflag)
				UpdateOddButton();
		}
		else if (Input.GetKeyDown(KeyCode.Escape))
		{
			doCloseWork();
		}
		// A key release stops the repeat only if its slot is the one currently repeating.
		if (Input.GetKeyUp(KeyCode.Alpha1) || Input.GetKeyUp(KeyCode.Keypad1) || Input.GetKeyUp(KeyCode.B) || Input.GetKeyUp(KeyCode.O))
		{
			stopBetTimer(0);
		}
		else if (Input.GetKeyUp(KeyCode.Alpha2) || Input.GetKeyUp(KeyCode.Keypad2) || Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.E))
		{
			stopBetTimer(1);
		}
		else if (Input.GetKeyUp(KeyCode.Alpha3) || Input.GetKeyUp(KeyCode.Keypad3))
		{
			stopBetTimer(2);
		}
		else if (Input.GetKeyUp(KeyCode.Alpha4) || Input.GetKeyUp(KeyCode.Keypad4))
		{
			stopBetTimer(3);
		}
		else if (Input.GetKeyUp(KeyCode.Alpha5) || Input.GetKeyUp(KeyCode.Keypad5))
		{
			stopBetTimer(4);
		}
		else if (Input.GetKeyUp(KeyCode.Alpha6) || Input.GetKeyUp(KeyCode.Keypad6))
		{
			stopBetTimer(5);
		}
		else if (Input.GetKeyUp(KeyCode.Alpha7) || Input.GetKeyUp(KeyCode.Keypad7))
		{
			stopBetTimer(6);
		}
		else if (Input.GetKeyUp(KeyCode.Alpha8) || Input.GetKeyUp(KeyCode.Keypad8))
		{
			stopBetTimer(7);
		}
	}

	/// <summary>
	/// Switches the repeating bet to another slot. It clears the old slot's highlight and timer
	/// before adding the first chip to the new one.
	/// </summary>
	private void betOnKeyboard(int index)
	{
		isGameLoading = false;
		bet_buttonimg[Bet_Button_no].enabled = false;
		CancelInvoke("Timer_Bet");
		Bet_Button_no = index;
		UpdateBetButtons(Bet_Button_no);
	}

	/// <summary>
	/// Stops the repeating chip only when the released key belongs to the current slot.
	/// </summary>
	private void stopBetTimer(int index)
	{
		isGameLoading = false;
		if (index == Bet_Button_no)
		{
			bet_buttonimg[Bet_Button_no].enabled = false;
			CancelInvoke("Timer_Bet");
		}
	}

	/// <summary>
	/// Acts on release for the Take, Start, Odd, Even and exit objects. Releasing any bet_click_
	/// object ends that slot's repeating chip.
	/// </summary>
	void handleUp()
	{
		switch (hit.transform.name)
		{
			case "take_glow":
				if (!buttonClickArray[0]) break;
				isGameLoading = false;
				if (!takeflag)
					break;
				UpdateTakeButton();
				break;
			case "start_glow":
				if (!buttonClickArray[1]) break;
				isGameLoading = false;
				UpdateStartButton();
				break;
			case "odd_glow":
				isGameLoading = false;
				if (!oddflag) break;
				UpdateOddButton();
				break;
			case "even_glow":
				isGameLoading = false;
				if (!evenflag) break;
				UpdateEvenButton();
				break;
			case "exit":
				doCloseWork();
				break;
			default:
				break;
		}

		if (hit.transform.name.Contains("bet_click_"))
		{
			isGameLoading = false;
			bet_buttonimg[Bet_Button_no].enabled = false;
			CancelInvoke("Timer_Bet");
		}
	}

	/// <summary>
	/// A press on an object named bet_click_N selects slot N-1 from the last character, so N must
	/// be a single digit 1–8, and adds the first chip.
	/// </summary>
	void handleDown()
	{
		string hitName = hit.transform.name;
		if (hit.transform.name.Contains("bet_click_"))
		{
			isGameLoading = false;
			Bet_Button_no = Convert.ToInt32(hitName.Substring(hitName.Length - 1)) - 1;
			CancelInvoke("Timer_Bet");
			UpdateBetButtons(Bet_Button_no);

		}
	}

	/// <summary>
	/// Decrypts encdata with ppstr and splits the text on '-'. Any exception closes the game.
	/// </summary>
	void myFunction(string encdata)
	{
		try
		{
			string pradv = Convert.ToString(Decrypt(encdata, ppstr));
			string[] creditarrayy = new string[3];
			creditarrayy = pradv.Split('-');
		}
		catch (Exception)
		{
			doCloseWork();
		}
	}

	/// <summary>
	/// Decrypts Base64 text with Rijndael at 128-bit block and key size (AES-128), using CBC mode
	/// and PKCS7 padding. The key is the UTF-8 bytes of key, cut to 16 or zero-padded to 16, and
	/// the same 16 bytes are used as the IV. Any failure returns "ERROR".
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
		catch (Exception)
		{
			return "ERROR";
		}
	}

	/// <summary>
	/// Shows the localised message for a key. For strMsg022 and strMsg034, min_bet is appended, in
	/// Gujarati numerals when that language is active. The key is remembered for changeLanguage.
	/// </summary>
	void setGameMsgTxt(string txt)
	{
		if (txt == "strMsg022" || txt == "strMsg034")
		{
			if (GlobalData.strCurrLanguage == "Gujarati")
				txt_message.text = LanguageManager.getLanguageValues(txt) + LanguageManager.getNumbersInGujaratiFont(min_bet);
			else
				txt_message.text = LanguageManager.getLanguageValues(txt) + min_bet;
		}
		else
			txt_message.text = LanguageManager.getLanguageValues(txt);
		lastMsg = txt;
	}

	/// <summary>
	/// Applies the current language's fonts first, then fills the label and shadow copy of each
	/// button from the language table, then shows the last message again.
	/// </summary>
	private void changeLanguage()
	{
		changeFont();
		getLangValue("strStart", txtStartBtn);
		getLangValue("strStart", txtStartSadBtn);
		getLangValue("strTake", txtTakeBtn);
		getLangValue("strTake", txtTakeSadBtn);
		getLangValue("strSelect", txtSelectBtn);
		getLangValue("strSelect", txtSelectSadBtn);
		getLangValue("strOdd", txtOddBtn);
		getLangValue("strOdd", txtOddSadBtn);
		getLangValue("strEven", txtEvenBtn);
		getLangValue("strEven", txtEvenSadBtn);
		getLangValue("strExit", txtExitBtn);
		getLangValue("strGameOver", txtGameOverBtn);
		getLangValue("strGameOver", txtGameOverSadBtn);
		getLangValue("strMainGame", txtMainGameBtn);
		getLangValue("strMainGame", txtMainGameSadBtn);
		getLangValue("strD-UpGame", txtDupGameBtn);
		getLangValue("strD-UpGame", txtDupGameSadBtn);
		setGameMsgTxt(lastMsg);
	}

	/// <summary>
	/// Loads a localised label. The three two-word labels have each whitespace run replaced with a
	/// line break so they stack, and in English the hyphen of strD-UpGame becomes a space and the
	/// text is lower-cased. With the default isCapital false, the text is written to textMesh.
	/// </summary>
	private void getLangValue(string strName, TextMesh textMesh, bool isCapital = false)
	{
		string tempChange = LanguageManager.getLanguageValues(strName);
		if (strName == "strGameOver" || strName == "strMainGame" || strName == "strD-UpGame")
		{
			tempChange = Regex.Replace(tempChange, @"\s+", Environment.NewLine);
			if (GlobalData.strCurrLanguage == "English")
			{
				if (strName == "strD-UpGame")
					tempChange = Regex.Replace(tempChange, "-", " ");

				tempChange = tempChange.ToLower();
			}
		}
		if (isCapital && GlobalData.strCurrLanguage == "English")
		{
			tempChange = tempChange.ToUpper();
		}
		else
			textMesh.text = tempChange;
	}

	/// <summary>
	/// Hindi and Marathi share fontMarathi, while Gujarati uses fontGujarati with smaller numeric
	/// arguments. The 0.55 line spacing packs the stacked two-line labels. Other languages keep the
	/// scene fonts.
	/// </summary>
	private void changeFont()
	{
		if (GlobalData.strCurrLanguage == "Hindi" || GlobalData.strCurrLanguage == "Marathi")
		{
			fontChangeWithMaterial(ref txtStartBtn, ref fontMarathi, 15, true, 0.03f);
			fontChangeWithMaterial(ref txtStartSadBtn, ref fontMarathi, 15);
			fontChangeWithMaterial(ref txtTakeBtn, ref fontMarathi, 15, true, 0.03f);
			fontChangeWithMaterial(ref txtTakeSadBtn, ref fontMarathi, 15);
			fontChangeWithMaterial(ref txtSelectBtn, ref fontMarathi, 10, true, 0.03f);
			fontChangeWithMaterial(ref txtSelectSadBtn, ref fontMarathi, 10);
			fontChangeWithMaterial(ref txtOddBtn, ref fontMarathi, 15);
			fontChangeWithMaterial(ref txtOddSadBtn, ref fontMarathi, 15);
			fontChangeWithMaterial(ref txtEvenBtn, ref fontMarathi, 15);
			fontChangeWithMaterial(ref txtEvenSadBtn, ref fontMarathi, 15);
			fontChangeWithMaterial(ref txtExitBtn, ref fontMarathi, 10, true, 0.05f);
			fontChangeWithMaterial(ref txtGameOverBtn, ref fontMarathi, 10);
			fontChangeWithMaterial(ref txtGameOverSadBtn, ref fontMarathi, 10);
			fontChangeWithMaterial(ref txtMainGameBtn, ref fontMarathi, 10);
			fontChangeWithMaterial(ref txtMainGameSadBtn, ref fontMarathi, 10);
			fontChangeWithMaterial(ref txtDupGameBtn, ref fontMarathi, 10);
			fontChangeWithMaterial(ref txtDupGameSadBtn, ref fontMarathi, 10);
			txtDupGameSadBtn.lineSpacing = 0.55f;
			txtDupGameBtn.lineSpacing = 0.55f;
			txtMainGameSadBtn.lineSpacing = 0.55f;
			txtMainGameBtn.lineSpacing = 0.55f;
			txtGameOverSadBtn.lineSpacing = 0.55f;
			txtGameOverBtn.lineSpacing = 0.55f;
			fontChangeWithMaterial(ref txt_message, ref fontMarathi, 10);
		}
		else if (GlobalData.strCurrLanguage == "Gujarati")
		{
			fontChangeWithMaterial(ref txtStartBtn, ref fontGujarati, 10, true, 0.03f);
			fontChangeWithMaterial(ref txtStartSadBtn, ref fontGujarati, 10);
			fontChangeWithMaterial(ref txtTakeBtn, ref fontGujarati, 10, true, 0.03f);
			fontChangeWithMaterial(ref txtTakeSadBtn, ref fontGujarati, 10);
			fontChangeWithMaterial(ref txtSelectBtn, ref fontGujarati, 5, true, 0.03f);
			fontChangeWithMaterial(ref txtSelectSadBtn, ref fontGujarati, 5);
			fontChangeWithMaterial(ref txtOddBtn, ref fontGujarati, 10);
			fontChangeWithMaterial(ref txtOddSadBtn, ref fontGujarati, 10);
			fontChangeWithMaterial(ref txtEvenBtn, ref fontGujarati, 10);
			fontChangeWithMaterial(ref txtEvenSadBtn, ref fontGujarati, 10);
			fontChangeWithMaterial(ref txtExitBtn, ref fontGujarati, 5, true, 0.05f);
			fontChangeWithMaterial(ref txtGameOverBtn, ref fontGujarati, 5);
			fontChangeWithMaterial(ref txtGameOverSadBtn, ref fontGujarati, 5);
			fontChangeWithMaterial(ref txtMainGameBtn, ref fontGujarati, 5);
			fontChangeWithMaterial(ref txtMainGameSadBtn, ref fontGujarati, 5);
			fontChangeWithMaterial(ref txtDupGameBtn, ref fontGujarati, 5);
			fontChangeWithMaterial(ref txtDupGameSadBtn, ref fontGujarati, 5);
			txtDupGameSadBtn.lineSpacing = 0.55f;
			txtDupGameBtn.lineSpacing = 0.55f;
			txtMainGameSadBtn.lineSpacing = 0.55f;
			txtMainGameBtn.lineSpacing = 0.55f;
			txtGameOverSadBtn.lineSpacing = 0.55f;
			txtGameOverBtn.lineSpacing = 0.55f;
			fontChangeWithMaterial(ref txt_message, ref fontGujarati, 5);
		}
	}


	/// <summary>
	/// Clears the Alt flag so a quit is not cancelled, then asks the server to close the game.
	/// </summary>
	private void doCloseWork()
	{
		GlobalData.isAltPress = false;
		SocketHandler.Inst.SendData(SocketEventManager.Inst.SUPER_GOLDEN_WHEEL_CLOSE_GAME());
	}

	/// <summary>
	/// Cancels an application quit while the Alt flag from keyboardInputWork is set, and clears the
	/// flag so a later quit goes through.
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
