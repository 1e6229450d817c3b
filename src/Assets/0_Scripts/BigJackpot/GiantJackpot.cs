/*
 * Runs a four-reel slot screen with a double-up wheel, driven by taps, mouse clicks and keys. Bets
 * grow locally, and Deal sends them over a socket. SetPlaceBetResponce stores the reel digits,
 * BlinkPayment classifies them and timed reel stops end in sb_slotgk42_Completed, which sets
 * winning_point. A win is then doubled through odd/even, with the server digit animated on the
 * wheel and settled once Update sees the animation end. Or it is taken through a claim whose
 * confirmation (TakeSuccessfully) counts it into TotalChips. Shared bool flags (betflag,
 * startflag, takeflag, oddflag, evenflag) decide which button is live.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

using System;
using System.Security.Cryptography;


using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;

public partial class GiantJackpot : MonoBehaviour
{
	/// <summary>
	/// Identifies the winning combination held in payno, with 0 meaning no win. The declaration
	/// order equals the order BlinkPayment tests patterns, from the largest payout down to a single
	/// cap.
	/// </summary>
	enum PaymentNo : int
	{
		/// <summary>
		/// Starting at 1 makes the later members count up to 18 and leaves 0 free as the "no win"
		/// value that BlinkPayment returns and TakeFunction resets to.
		/// </summary>
		GAMEKING = 1,
		BAR,
		WATERMELON,
		BELL,
		BRINJAL,
		ORANGE,
		CHERRY,
		THREECAP,
		THREEBAR,
		THREEWATERMELON,
		THREEBELL,
		THREEBRINJAL,
		THREEORANGE,
		THREECHERRY,
		TWOCAP,
		TWOCHERRY,
		ONECHERRY,
		ONECAP
	}

	/// <summary>
	/// Assigned in Awake, so it points at whichever instance woke last.
	/// </summary>
	public static GiantJackpot Instance;

	private delegate void serviceDelegate(string parameter, ref string result);

	/// <summary>
	/// X-axis Euler angle that brings each digit 0–9 of the double-up wheel to the front. Both
	/// DoubleUpSlotAnimation and DisplayLastSlotPosition index it with dup_winno, so a digit
	/// outside 0..9 throws IndexOutOfRangeException.
	/// </summary>
	private float[] numberPositions = new float[10] { 306.9f, 271.7f, 233.7f, 198f, 160.7f, 125.3f, 89.5f, 52.6f, 17.3f, -18.5f };

	/// <summary>
	/// Last raycast result, shared between inputManager and InputWorkHandle. InputWorkHandle reads
	/// hit.transform.name, so it must only run after a raycast that struck a collider.
	/// </summary>
	RaycastHit hit;
	/// <summary>
	/// Name of the collider under the finger when the touch began. Stationary and Moved frames
	/// compare against it to tell whether the finger is still on the same button.
	/// </summary>
	string stringOnTouchBegan = string.Empty;

	public SpriteRenderer srBetButton; //BetButton
	public SpriteRenderer srDealButton; //DealButton
	public SpriteRenderer srEvenButton; //EvenButton
	public SpriteRenderer srOddButton; //OddButton
	public SpriteRenderer srTakeButton; //TakeButton
	public SpriteRenderer srHandleGlow; //Handle_Glow

	public SpriteRenderer srGameKing; //Game King
	public SpriteRenderer srBar; //Bar
	public SpriteRenderer srWaterMelon; //Water Melon
	public SpriteRenderer srBell; //Bell
	public SpriteRenderer srBrinjal; //Brinjal
	public SpriteRenderer srOrange; //Orange
	public SpriteRenderer srCherry; //Cherry

	public SpriteRenderer srBarAny; //Bar
	public SpriteRenderer srWaterMelonAny; //Water Melon
	public SpriteRenderer srBellAny; //Bell
	public SpriteRenderer srBrinjalAny; //Brinjal
	public SpriteRenderer srOrangeAny; //Orange
	public SpriteRenderer srCherryAny; //Cherry
	public SpriteRenderer sr2CherryAny; //Cherry 2
	public SpriteRenderer sr1CherryAny; //Cherry 1

	public SpriteRenderer srGKLogoGlow1; //GK Logo Glow 1st
	public SpriteRenderer srGKLogoGlow2; //GK Logo Glow 2nd
	public SpriteRenderer srGKLogoGlow3; //GK Logo Glow 3rd
	public SpriteRenderer srGKLogoPtsBox; //GK Logo Point Box
	public SpriteRenderer srLogoPointsGlow; //GK Logo Point Box Glow

	/// <summary>
	/// The eleven star sprites, copied into the star array by Initialize_Star so that index i is
	/// the (i+1)-th star lit by counter_star.
	/// </summary>
	public SpriteRenderer star0, star1, star2, star3, star4, star5, star6, star7, star8, star9, star10; //Stars

	//End Animation
	public SpriteRenderer Slot1EndRotation;
	public SpriteRenderer Slot2EndRotation;
	public SpriteRenderer Slot3EndRotation;
	public SpriteRenderer Slot4EndRotation;

	/// <summary>
	/// Fetched from the matching Slot*EndRotation in GiantJackpot_Loaded; the FinalSlot*Animation
	/// methods play them, so they are null until loading has run.
	/// </summary>
	Animation Slot1EndAnimation;
	Animation Slot2EndAnimation;
	Animation Slot3EndAnimation;
	Animation Slot4EndAnimation;

	public SpriteRenderer blurSlot1Rotation;
	public SpriteRenderer blurSlot2Rotation;
	public SpriteRenderer blurSlot3Rotation;
	public SpriteRenderer blurSlot4Rotation;

	/// <summary>
	/// Animators on the blurred reel sprites, enabled only while the reels spin (BlurSlotAnimation)
	/// and disabled reel by reel as each one stops.
	/// </summary>
	Animator blurSlot1Animation;
	Animator blurSlot2Animation;
	Animator blurSlot3Animation;
	Animator blurSlot4Animation;

	/// <summary>
	/// Reel faces chosen by digit in the FinalSlot*Animation and DisplayLastSlotPosition switches:
	/// 0 logo, 1 bar, 2 watermelon, 3 bell, 4 brinjal, 5 orange, 6 cherry.
	/// </summary>
	public Sprite spBarSprite;
	public Sprite spBellSprite;
	public Sprite spBrinjalSprite;
	public Sprite spCherrySprite;
	public Sprite spLogoSprite;
	public Sprite spOrangeSprite;
	public Sprite spWatermelonSprite;

	/// <summary>
	/// Payout labels. DupWinPoint and CalulateDupWinPtXml parse their text back with
	/// Convert.ToInt32, so they must always hold plain integer text or a FormatException follows.
	/// </summary>
	public TextMesh txt_gameking; //Game King
	public TextMesh txt_bar; //Bar
	public TextMesh txt_watermelon; //Water Melon
	public TextMesh txt_bell; //Bell
	public TextMesh txt_brinjal; //Brinjal
	public TextMesh txt_orange; //Orange
	public TextMesh txt_cherry; //Cherry

	public TextMesh txt_barAny; //Bar
	public TextMesh txt_wmAny; //Water Melon
	public TextMesh txt_bellAny; //Bell
	public TextMesh txt_brinjalAny; //Brinjal
	public TextMesh txt_orangeAny; //Orange
	public TextMesh txt_cherryAny; //Cherry
	public TextMesh txt_2cherryAny; //Cherry 2
	public TextMesh txt_1cherryAny; //Cherry 1

	public TextMesh txt_bet; //total bet
	public TextMesh txt_score; //total credit_amount
	public TextMesh txt_pboxlogo; //GK Logo Point Box
	public TextMesh txt_message;

	/// <summary>
	/// Shows dupbonus. Timer_DupBonus_Tick sets it to an empty string once the bonus is fully paid.
	/// </summary>
	public TextMesh txt_dupbonus;

	/// <summary>
	/// Wheel transform whose local X rotation, taken from numberPositions, selects the digit shown.
	/// </summary>
	public Transform numSlot;
	public Animation numSlotAnim;

	public AudioClip media_bet;
	public AudioClip media_dup;
	public AudioClip media_loading;
	public AudioClip media_lose;
	public AudioClip media_slotstop;
	public AudioClip media_take;
	public AudioClip media_win;
	public AudioSource audioSource;
	public AudioSource slotAudioSource;

	int g_iWin1Number;
	int g_iWin2Number;
	int g_iWin3Number;
	int g_iWin4Number;

	/// <summary>
	/// Keeps every GlowWinPayment coroutine looping. Clearing it ends each coroutine within one 0.3
	/// s step and leaves its sprite hidden.
	/// </summary>
	bool m_bGlowPayment;
	/// <summary>
	/// Blink phase flipped on every GlowButton tick; the per-button flags below pick which buttons
	/// take part in the blink.
	/// </summary>
	bool m_bGlowButton;
	bool m_bGlowLogo;
	bool m_bGlowBetButton;
	bool m_bGlowDealButton;
	bool m_bGlowEvenButton;
	bool m_bGlowOddButton;
	bool m_bGlowTakeButton;
	/// <summary>
	/// Set by DoubleUpResult 2.5 s after an odd/even response. Update then waits for numSlotAnim to
	/// stop and calls Storyboard18_Completed exactly once, clearing this first.
	/// </summary>
	bool g_bDoubleUpButton;
	/// <summary>
	/// Makes a held touch trigger InputWorkHandle only once per press. It is cleared when the touch
	/// ends or when the B key is released.
	/// </summary>
	bool g_bBetStart;

	/// <summary>
	/// A one-chip bet increment is allowed only while TotalChips exceeds this, so a balance of 1.00
	/// can add one more while 0.99 cannot.
	/// </summary>
	const double Min_balance = 0.9999999;
	/// <summary>
	/// Upper bound on bet. Reaching it from UpdateBetButton or Timer_Bet_Tick deals immediately.
	/// </summary>
	const int Max_bet = 1000;
	/// <summary>
	/// AutoTake returns true once winning_point reaches this. The win is then claimed at once
	/// instead of offering odd/even again.
	/// </summary>
	const int AUTOTAKE_LIMIT = 100000;

	int sum_of_bet_value;
	/// <summary>
	/// Floor that the balance must stay above after UpdateCreditPoints deducts a repeated bet.
	/// </summary>
	int min_balance_allowedEx;
	/// <summary>
	/// Starts at 1 but GiantJackpot_Loaded raises it to 5. The first Bet press of a round deducts
	/// it in one step, and setGameMsgTxt appends it to two messages.
	/// </summary>
	int min_bet = 1;
	/// <summary>
	/// Double-up bonus counter. The first odd/even press from 0 jumps it to 101, each later press
	/// adds 1 up to 999, and it is paid into TotalChips when the eleventh star lights.
	/// </summary>
	int dupbonus;
	int bet;
	/// <summary>
	/// The win currently on offer. It is doubled on a double-up win, zeroed on a loss, and counted
	/// down to 0 by TakeFunction as it is credited.
	/// </summary>
	int winning_point;
	/// <summary>
	/// PaymentNo value of the current result, or 0. Every payout switch requires both this and the
	/// matching Calculate* flag.
	/// </summary>
	int payno;
	/// <summary>
	/// Server double-up digit 0..9; its parity decides odd/even, and it indexes numberPositions.
	/// </summary>
	int dup_winno;
	/// <summary>
	/// Last double-up choice, 1 for odd and 2 for even, read by Storyboard18_Completed to pick the
	/// settling method.
	/// </summary>
	int wichbuttonpress;
	/// <summary>
	/// Number of lit stars, 0..11. A double-up win adds one, a loss removes one, and reaching 11
	/// triggers the dupbonus payout.
	/// </summary>
	int counter_star;
	int star_decrement;
	int masamt;
	int db_delay;
	int spmem_amt;
	int dup_spamt;
	int pmembhgcnt;
	int stamp_id;
	int session_id;

	/// <summary>
	/// Values computed from server responses alongside the displayed state. win_pointxml mirrors
	/// the win and star_glowxml mirrors counter_star, with the same 0..11 bounds.
	/// </summary>
	int win_pointxml;
	int lastgamecat;
	int star_glowxml;
	int prevwin;

	/// <summary>
	/// Payout multipliers per bet unit; UpdatePaymentChart multiplies each by bet, so a bet of 5
	/// shows 2500 on the GameKing row.
	/// </summary>
	const int OriginalGameKingAmt = 500;
	const int OriginalAllBarAmt = 250;
	const int OriginalAllWaterMelonAmt = 100;
	const int OriginalAllBellAmt = 50;
	const int OriginalAllBrinjalAmt = 40;
	const int OriginalAllOrangeAmt = 30;
	const int OriginalAllCherryAmt = 25;
	const int OriginalBarAnyAmt = 20;
	const int OriginalWaterMelonAnyAmt = 20;
	const int OriginalBellAnyAmt = 18;
	const int OriginalBrinjalAnyAmt = 14;
	const int OriginalOrangeAnyAmt = 10;
	const int OriginalCherryAnyAmt = 8;
	const int OriginalTwoCherryAmt = 5;
	const int OriginalOneCherryAmt = 2;

	/// <summary>
	/// Current payouts, each equal to its Original* multiplier times bet after UpdatePaymentChart,
	/// or to the bare multiplier after Initializebet.
	/// </summary>
	int GameKingAmt;
	int AllBarAmt;
	int AllWaterMelonAmt;
	int AllBellAmt;
	int AllBrinjalAmt;
	int AllOrangeAmt;
	int AllCherryAmt;
	int BarAnyAmt;
	int WaterMelonAnyAmt;
	int BellAnyAmt;
	int BrinjalAnyAmt;
	int OrangeAnyAmt;
	int CherryAnyAmt;
	int TwoCherryAmt;
	int OneCherryAmt;
	/// <summary>
	/// Value of the logo point box for cap results. CalculateWinPoint sets it to bet, 10×bet or
	/// 100×bet for one, two or three caps; other results leave it 0.
	/// </summary>
	int CapAmt;

	bool betflag;
	bool startflag;
	bool already_start;
	bool firstGameCompleted;
	bool RotationOverFlag;
	bool takeflag;
	bool oddflag;
	bool evenflag;
	bool BlinkStar;
	bool firsttime_bet;

	/// <summary>
	/// Row-highlight flags set by BlinkPayment (at most one per spin) and read by GlowPaymentChart.
	/// StartFunction and StopBlinkPayment clear them.
	/// </summary>
	bool GameKingFlag;
	bool AllBarFlag;
	bool AllWaterMelonFlag;
	bool AllBellFlag;
	bool AllBrinjalFlag;
	bool AllOrangeFlag;
	bool AllCherryFlag;
	bool BarAnyFlag;
	bool WaterMelonAnyFlag;
	bool BellAnyFlag;
	bool BrinjalAnyFlag;
	bool OrangeAnyFlag;
	bool CherryAnyFlag;
	bool TwoCherryFlag;
	bool OneCherryFlag;
	bool CapAnyFlag;
	bool TwoCapFlag;
	bool OneCapFlag;

	bool BlinkGameKingFlag;
	bool BlinkAllBarFlag;
	bool BlinkAllWaterMelonFlag;
	bool BlinkAllBellFlag;
	bool BlinkAllBrinjalFlag;
	bool BlinkAllOrangeFlag;
	bool BlinkAllCherryFlag;
	bool BlinkBarAnyFlag;
	bool BlinkWaterMelonAnyFlag;
	bool BlinkBellAnyFlag;
	bool BlinkBrinjalAnyFlag;
	bool BlinkOrangeAnyFlag;
	bool BlinkCherryAnyFlag;
	bool BlinkTwoCherryFlag;
	bool BlinkOneCherryFlag;
	bool BlinkCapAnyFlag;
	bool BlinkTwoCapFlag;
	bool BlinkOneCapFlag;

	/// <summary>
	/// Result flags set alongside payno by BlinkPayment. StartFunction clears them so values from a
	/// previous spin cannot match a new payno.
	/// </summary>
	bool CalculateGameKing;
	bool CalculateBar;
	bool CalculateWaterMelon;
	bool CalculateBell;
	bool CalculateBrinjal;
	bool CalculateOrange;
	bool CalculateCherry;
	bool CalculateThreeCap;
	bool CalculateThreeBar;
	bool CalculateThreeWaterMelon;
	bool CalculateThreeBell;
	bool CalculateThreeBrinjal;
	bool CalculateThreeOrange;
	bool CalculateThreeCherry;
	bool CalculateTwoCap;
	bool CalculateTwoCherry;
	bool CalculateOneCherry;
	bool CalculateOneCap;

	bool glow_bet;
	bool glow_deal;
	bool glow_odd;
	bool glow_even;
	bool glow_take;

	bool KeyEnableFlag;

	string dmemtype = "N";
	string mem_type = "N";
	string mem_id = "";

	string prad_str = "";
	string pradtake_str = "";

	string gametype = "A";
	string ppstr = "GameKing2013AndroidGame";

	string datapwd = "DATA_PASSWORD";

	/// <summary>
	/// The four reel digits 0..6, parsed one character each from the server field winNumber1.
	/// </summary>
	int[] output_slot = new int[4];

	int[] dll_output = new int[7];

	string lastMsg = "";

	/// <summary>
	/// Filled by Initialize_Star. Entries 0..counter_star-1 are the lit stars toggled by
	/// Timer_StarGlow_Tick.
	/// </summary>
	private SpriteRenderer[] star = new SpriteRenderer[11];
	/// <summary>
	/// The fifteen non-cap payout labels, in the index order set by InitializePaymentText.
	/// Timer_Take_Tick, UpdatePaymentChart and Initializebet depend on that order; cap wins use
	/// txt_pboxlogo instead.
	/// </summary>
	private TextMesh[] txt_paymnet = new TextMesh[15];

	/// <summary>
	/// Set when a claim request is sent, so TakeSuccessfully acts once per claim and ignores
	/// confirmations with no claim pending.
	/// </summary>
	bool chktaketransfer;

	/// <summary>
	/// Set to "1" by JOIN_GJ_GAME; UpdateDealButton does nothing until then.
	/// </summary>
	string resultString = "";
	string backProsResult = "";

	void Awake()
	{
		Instance = this;
		// Forces a fixed camera aspect ratio so the scene layout does not follow the device screen
		// shape.
		Camera.main.aspect = 1.4222223f;
		// -1 is SleepTimeout.NeverSleep, keeping the screen on during play.
		Screen.sleepTimeout = -1;
	}


	// Use this for initialization
	void Start()
	{
		// Fonts and button texts are switched before GiantJackpot_Loaded, so the messages it shows
		// use the chosen language.
		changeGameLanguage();
		GiantJackpot_Loaded();
	}

	/// <summary>
	/// Coroutine that toggles one payout row sprite every 0.3 s while m_bGlowPayment holds. When
	/// the flag is cleared it leaves the loop and hides the sprite.
	/// </summary>
	IEnumerator GlowWinPayment(SpriteRenderer paymentRenderer)
	{
		while (m_bGlowPayment)
		{
			paymentRenderer.enabled = !paymentRenderer.enabled;
			yield return new WaitForSeconds(0.3f);
		}
		if (!m_bGlowPayment)
		{
			paymentRenderer.enabled = false;
		}
	}

	/// <summary>
	/// Runs every 0.3 s through InvokeRepeating from GlowPaymentChart for cap wins. The glows lit
	/// follow the cap count: three for CapAnyFlag, two for TwoCapFlag, one for OneCapFlag. The
	/// point-box glow shows in the opposite phase so the two alternate. DupLossPoint,
	/// UpdateTakeButton and UpdateDealButton cancel it.
	/// </summary>
	void GlowLogo()
	{
		m_bGlowLogo = !m_bGlowLogo;
		if (m_bGlowLogo)
		{
			if (CapAnyFlag == true)
			{
				srGKLogoGlow1.enabled = true;
				srGKLogoGlow2.enabled = true;
				srGKLogoGlow3.enabled = true;
				srLogoPointsGlow.enabled = false;
				return;
			}
			if (TwoCapFlag == true)
			{
				srGKLogoGlow1.enabled = true;
				srGKLogoGlow2.enabled = true;
				srLogoPointsGlow.enabled = false;
				return;
			}
			if (OneCapFlag == true)
			{
				srGKLogoGlow1.enabled = true;
				srLogoPointsGlow.enabled = false;
			}
		}
		else
		{
			if (CapAnyFlag == true)
			{
				srGKLogoGlow1.enabled = false;
				srGKLogoGlow2.enabled = false;
				srGKLogoGlow3.enabled = false;
				srLogoPointsGlow.enabled = true;
				return;
			}
			if (TwoCapFlag == true)
			{
				srGKLogoGlow1.enabled = false;
				srGKLogoGlow2.enabled = false;
				srLogoPointsGlow.enabled = true;
				return;
			}
			if (OneCapFlag == true)
			{
				srGKLogoGlow1.enabled = false;
				srLogoPointsGlow.enabled = true;
			}
		}
	}

	/// <summary>
	/// Runs every 0.3 s from load. The on phase shows every button whose m_bGlow*Button flag is set
	/// and the off phase hides them again, so a button blinks only while its flag is true; buttons
	/// with the flag false are left as they are.
	/// </summary>
	void GlowButton()
	{
		m_bGlowButton = !m_bGlowButton;
		if (m_bGlowButton)
		{
			if (m_bGlowBetButton)
			{
				srBetButton.enabled = true;
			}
			if (m_bGlowDealButton)
			{
				srDealButton.enabled = true;
			}
			if (m_bGlowEvenButton)
			{
				srEvenButton.enabled = true;
			}
			if (m_bGlowOddButton)
			{
				srOddButton.enabled = true;
			}
			if (m_bGlowTakeButton)
			{
				srTakeButton.enabled = true;
				return;
			}
		}
		else
		{
			if (m_bGlowBetButton)
			{
				srBetButton.enabled = false;
			}
			if (m_bGlowDealButton)
			{
				srDealButton.enabled = false;
			}
			if (m_bGlowEvenButton)
			{
				srEvenButton.enabled = false;
			}
			if (m_bGlowOddButton)
			{
				srOddButton.enabled = false;
			}
			if (m_bGlowTakeButton)
			{
				srTakeButton.enabled = false;
			}
		}
	}

	#region update

	/// <summary>
	/// Input is read before the double-up check on every frame. The result is settled only when
	/// DoubleUpResult has raised the flag and the wheel animation has stopped.
	/// </summary>
	void Update()
	{

		inputManager();

		keyboardInputWork();
		if (g_bDoubleUpButton && !numSlotAnim.isPlaying)
		{
			// Cleared before settling so the settle runs once per double-up even though Update
			// polls every frame.
			g_bDoubleUpButton = false;

			Storyboard18_Completed();
		}
	}

	/// <summary>
	/// Going to the background sends the same close-game request as the Exit button.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			closeWork();
		}
	}
	
	/// <summary>
	/// Maps keys to the on-screen buttons: Enter deals, Space or keypad period takes, B bets, odd
	/// digits or O choose odd, even digits, S or E choose even, and Escape closes. While Alt is
	/// held nothing else is read, and isAltPress lets OnApplicationQuit cancel a quit.
	/// </summary>
	private void keyboardInputWork()
	{
		if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt) || Input.GetKey(KeyCode.AltGr))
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
			// B also calls UpdateOddButton; each method checks its own flags first and returns
			// without acting when they are not set.
			UpdateBetButton();
			UpdateOddButton();
		}
		else if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1) || Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3) || Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Keypad5) || Input.GetKeyDown(KeyCode.Alpha7)
			|| Input.GetKeyDown(KeyCode.Keypad7) || Input.GetKeyDown(KeyCode.Alpha9) || Input.GetKeyDown(KeyCode.Keypad9) || Input.GetKeyDown(KeyCode.O))
		{
			UpdateOddButton();
		}
		else if (Input.GetKeyDown(KeyCode.Alpha0) || Input.GetKeyDown(KeyCode.Keypad0) || Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2) || Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4) || Input.GetKeyDown(KeyCode.Alpha6)
			|| Input.GetKeyDown(KeyCode.Keypad6) || Input.GetKeyDown(KeyCode.Alpha8) || Input.GetKeyDown(KeyCode.Keypad8) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.E))
		{
			UpdateEvenButton();
		}
		else if (Input.GetKeyDown(KeyCode.Escape))
		{
			closeWork();
		}
		// Releasing B stops the repeating bet timer that UpdateBetButton started while the key was
		// down.
		if (Input.GetKeyUp(KeyCode.B))
		{
			CancelInvoke("Timer_Bet_Tick");
			g_bBetStart = false;
		}
	}

	/// <summary>
	/// Touch path: a raycast miss returns early unless the touch is ending. Began records the
	/// button, and the first Stationary frame on the same button fires it once. Moving off the
	/// button stops the repeat timer, and Ended stops it and re-arms the press. Mouse path: a press
	/// fires at once, and release or any horizontal mouse motion stops the repeat.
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
					break;
				case TouchPhase.Ended:
					CancelInvoke("Timer_Bet_Tick");

					g_bBetStart = false;
					break;
				case TouchPhase.Stationary:
					if (stringOnTouchBegan == hit.transform.name && !g_bBetStart)
					{
						g_bBetStart = true;

						InputWorkHandle();
					}
					break;
				case TouchPhase.Moved:
					if (stringOnTouchBegan != hit.transform.name)
					{
						CancelInvoke("Timer_Bet_Tick");
					}
					break;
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

			if (Input.GetAxis("Mouse X") < 0)
			{
				CancelInvoke("Timer_Bet_Tick");
			}
			if (Input.GetAxis("Mouse X") > 0)
			{
				CancelInvoke("Timer_Bet_Tick");
			}
		}
	}

	/// <summary>
	/// Dispatches on the GameObject name of the collider hit; names must match the scene objects
	/// exactly, and any other name is ignored.
	/// </summary>
	void InputWorkHandle()
	{
		switch (hit.transform.name)
		{
			case "BetButton":
				UpdateBetButton();
				break;
			case "DealButton":
				UpdateDealButton();
				break;
			case "EvenButton":
				UpdateEvenButton();
				break;
			case "OddButton":
				UpdateOddButton();
				break;
			case "TakeButton":
				UpdateTakeButton();
				break;
			case "ExitButton":
				closeWork();
				break;
		}
	}


	/// <summary>
	/// Acts only while double-up is offered and a win exists. It clears all action flags and button
	/// glows so further presses do nothing until the server answers. It bumps dupbonus and sends
	/// the odd choice ("1") with the current ticket.
	/// </summary>
	void UpdateOddButton()
	{
		if (oddflag && winning_point > 0)
		{
			oddflag = false;
			evenflag = false;
			takeflag = false;
			betflag = false;
			startflag = false;
			m_bGlowEvenButton = false;
			m_bGlowOddButton = false;
			m_bGlowTakeButton = false;
			srOddButton.enabled = true;
			srEvenButton.enabled = false;
			srTakeButton.enabled = false;
			wichbuttonpress = 1;
			if (dupbonus == 0)
			{
				dupbonus = dupbonus + 101;
			}
			else if (dupbonus < 999)
			{
				dupbonus++;
			}
			txt_dupbonus.text = Convert.ToString(dupbonus);

			SocketHandler.Inst.SendData(SocketEventManager.Inst.GIANT_JECKPOT_ODD_EVEN(lastTicketId, "1"));
		}
	}

	/// <summary>
	/// Parses the server digit, computes the mirrored result from isOdd, and starts the wheel at
	/// that digit. The displayed outcome is settled later by Storyboard18_Completed, which judges
	/// parity against wichbuttonpress.
	/// </summary>
	internal void OddAndEvenBetResponce(JSONObject data)
	{
		/// READ DUP NUMBER
		dup_winno = Convert.ToInt32(data.GetField("dupWinNumber").ToString().Trim(Casino_Config.Inst.trim_char_arry));

		/*********Calulate Condition*************/
		/// RECEIVE ODD PARAM
		/// ODD == TRUE
		if (bool.Parse(data.GetField("isOdd").ToString().Trim(Casino_Config.Inst.trim_char_arry)) == true)
		{
			CalculateOddForXml();
			setGameMsgTxt("strMsg043");
		}
		else
		{
			CalculateEvenForXml();
			setGameMsgTxt("strMsg044");
		}
		prevwin = winning_point;
		// The result waits at least 2.5 s, and Update then waits further until the wheel animation
		// ends.
		Invoke("DoubleUpResult", 2.5f);

		DoubleUpSlotAnimation(dup_winno);
		audioSource.PlayOneShot(media_dup);
	}

	/// <summary>
	/// Mirror of UpdateOddButton for the even choice, sending "2" and recording wichbuttonpress 2.
	/// </summary>
	void UpdateEvenButton()
	{
		if (evenflag && winning_point > 0)
		{
			oddflag = false;
			evenflag = false;
			takeflag = false;
			betflag = false;
			startflag = false;
			m_bGlowEvenButton = false;
			m_bGlowOddButton = false;
			m_bGlowTakeButton = false;
			srEvenButton.enabled = true;
			srOddButton.enabled = false;
			srTakeButton.enabled = false;
			wichbuttonpress = 2;
			if (dupbonus == 0)
			{
				dupbonus = dupbonus + 101;
			}
			else if (dupbonus < 999)
			{
				dupbonus++;
			}
			txt_dupbonus.text = Convert.ToString(dupbonus);
			SocketHandler.Inst.SendData(SocketEventManager.Inst.GIANT_JECKPOT_ODD_EVEN(lastTicketId, "2"));
		}
	}

	void DoubleUpResult()
	{
		g_bDoubleUpButton = true;
	}
	/// <summary>
	/// Even digit counts as a win (4 wins, 7 loses). On a win the doubled amount goes to
	/// win_pointxml and star_glowxml rises, capped at 11; on a loss it drops, floored at 0.
	/// </summary>
	void CalculateEvenForXml()	// for odd and even from server
	{
		win_pointxml = 0;
		if (dup_winno % 2 == 0)
		{
			CalulateDupWinPtXml();
			if (star_glowxml < 11)
			{
				star_glowxml = star_glowxml + 1;
			}
		}
		else    //Loss of Dup Win
		{
			win_pointxml = 0;
			if (star_glowxml > 0)
			{
				star_glowxml--;
			}
		}
	}

	/// <summary>
	/// Odd counterpart of CalculateEvenForXml: digit 7 wins and 4 loses, with the same star bounds.
	/// </summary>
	void CalculateOddForXml()		// for odd and even from server
	{
		win_pointxml = 0;

		if (dup_winno % 2 != 0)
		{
			CalulateDupWinPtXml();
			if (star_glowxml < 11)
			{
				star_glowxml = star_glowxml + 1;
			}
		}
		else    //Loss of Dup Win
		{
			win_pointxml = 0;
			if (star_glowxml > 0)
			{
				star_glowxml--;
			}
		}
	}

	/// <summary>
	/// Computes twice the amount currently shown on the winning row's label without changing the
	/// label; a label reading 40 gives 80. All three cap results read the shared point box.
	/// </summary>
	void CalulateDupWinPtXml()
	{
		if (CalculateGameKing && payno == (int)PaymentNo.GAMEKING)
		{
			win_pointxml = Convert.ToInt32(txt_gameking.text) * 2;
		}
		else if (CalculateBar && payno == (int)PaymentNo.BAR)
		{
			win_pointxml = Convert.ToInt32(txt_bar.text) * 2;
		}
		else if (CalculateWaterMelon && payno == (int)PaymentNo.WATERMELON)
		{
			win_pointxml = Convert.ToInt32(txt_watermelon.text) * 2;
		}
		else if (CalculateBell && payno == (int)PaymentNo.BELL)
		{
			win_pointxml = Convert.ToInt32(txt_bell.text) * 2;
		}
		else if (CalculateBrinjal && payno == (int)PaymentNo.BRINJAL)
		{
			win_pointxml = Convert.ToInt32(txt_brinjal.text) * 2;
		}
		else if (CalculateOrange && payno == (int)PaymentNo.ORANGE)
		{
			win_pointxml = Convert.ToInt32(txt_orange.text) * 2;
		}
		else if (CalculateCherry && payno == (int)PaymentNo.CHERRY)
		{
			win_pointxml = Convert.ToInt32(txt_cherry.text) * 2;
		}
		else if (CalculateThreeCap && payno == (int)PaymentNo.THREECAP)
		{
			win_pointxml = Convert.ToInt32(txt_pboxlogo.text) * 2;
		}
		else if (CalculateThreeBar && payno == (int)PaymentNo.THREEBAR)
		{
			win_pointxml = Convert.ToInt32(txt_barAny.text) * 2;
		}
		else if (CalculateThreeWaterMelon && payno == (int)PaymentNo.THREEWATERMELON)
		{
			win_pointxml = Convert.ToInt32(txt_wmAny.text) * 2;
		}
		else if (CalculateThreeBell && payno == (int)PaymentNo.THREEBELL)
		{
			win_pointxml = Convert.ToInt32(txt_bellAny.text) * 2;
		}
		else if (CalculateThreeBrinjal && payno == (int)PaymentNo.THREEBRINJAL)
		{
			win_pointxml = Convert.ToInt32(txt_brinjalAny.text) * 2;
		}
		else if (CalculateThreeOrange && payno == (int)PaymentNo.THREEORANGE)
		{
			win_pointxml = Convert.ToInt32(txt_orangeAny.text) * 2;
		}
		else if (CalculateThreeCherry && payno == (int)PaymentNo.THREECHERRY)
		{
			win_pointxml = Convert.ToInt32(txt_cherryAny.text) * 2;
		}
		else if (CalculateTwoCap && payno == (int)PaymentNo.TWOCAP)
		{
			win_pointxml = Convert.ToInt32(txt_pboxlogo.text) * 2;
		}
		else if (CalculateTwoCherry && payno == (int)PaymentNo.TWOCHERRY)
		{
			win_pointxml = Convert.ToInt32(txt_2cherryAny.text) * 2;
		}
		else if (CalculateOneCherry && payno == (int)PaymentNo.ONECHERRY)
		{
			win_pointxml = Convert.ToInt32(txt_1cherryAny.text) * 2;
		}
		else if (CalculateOneCap && payno == (int)PaymentNo.ONECAP)
		{
			win_pointxml = Convert.ToInt32(txt_pboxlogo.text) * 2;
		}
	}

	/// <summary>
	/// The rotation is set before Play, so the animation runs around the target digit.
	/// </summary>
	void DoubleUpSlotAnimation(int doubleUpNumber)
	{
		numSlot.localRotation = Quaternion.Euler(numberPositions[doubleUpNumber], 180f, 270f);
		numSlotAnim.Play();
	}
	#endregion

	#region StoryBoard

	/// <summary>
	/// Invoke completed event after double Up animation completed
	/// </summary>
	private void Storyboard18_Completed()
	{
		// 1 settles as odd, 2 as even; any other value leaves the double-up unsettled.
		if (wichbuttonpress == 1)
		{
			CalculateOddWinpt();
			return;
		}
		if (wichbuttonpress == 2)
		{
			CalculateEvenWinpt();
		}
	}
	#endregion

	/// <summary>
	/// Toggles the first counter_star stars together every 0.3 s; stars at higher indexes are not
	/// touched.
	/// </summary>
	void Timer_StarGlow_Tick()
	{
		BlinkStar = !BlinkStar;
		if (BlinkStar)
		{
			for (int i = 0; i < counter_star; i++)
			{
				star[i].enabled = true;
			}
		}
		else
		{
			for (int j = 0; j < counter_star; j++)
			{
				star[j].enabled = false;
			}
		}
	}

	/// <summary>
	/// Odd digit wins. DupWinPoint doubles the row (400 becomes 800), a star is added up to 11 and
	/// the blink restarts. Then the eleventh star starts the bonus payout with all choices blocked,
	/// or a win of 100000 or more is taken automatically, or odd/even/take are offered again. A
	/// loss zeroes the win, removes one star and returns to betting.
	/// </summary>
	void CalculateOddWinpt()  /*************************** ODD ON **********************/
	{
		if (dup_winno % 2 != 0)
		{
			DupWinPoint();
			if (counter_star < 11)
			{
				counter_star = counter_star + 1;
				CancelInvoke("Timer_StarGlow_Tick");
				InvokeRepeating("Timer_StarGlow_Tick", 0.3f, 0.3f);
			}
			// Checked after the increment so the win that lights the eleventh star starts the
			// bonus at once; odd, even and take stay off until Timer_DupBonus_Tick finishes.
			if (counter_star == 11)
			{
				takeflag = false;
				oddflag = false;
				evenflag = false;
				InvokeRepeating("Timer_DupBonus_Tick", 0.1f, 0.1f);
			}
			else if (AutoTake())
			{
				takeflag = true;
				oddflag = false;
				evenflag = false;
				UpdateTakeButton();
			}
			else
			{
				m_bGlowEvenButton = true;
				m_bGlowOddButton = true;
				m_bGlowTakeButton = true;
				takeflag = true;
				oddflag = true;
				evenflag = true;
			}
			setGameMsgTxt("strMsg013");
			audioSource.PlayOneShot(media_win);
		}
		else  /////// Loss of Dup
		{
			DupLossPoint();
			StopBlinkPayment();
			if (counter_star > 0)
			{
				StarOffFun();
			}
			m_bGlowBetButton = true;
			m_bGlowDealButton = true;
			startflag = true;
			betflag = true;
			firsttime_bet = true;
			already_start = true;
			firstGameCompleted = true;
			setGameMsgTxt("strMsg040");
			audioSource.PlayOneShot(media_lose);
		}
	}

	/// <summary>
	/// Removes one star: 4 lit becomes 3 and star[3] is hidden. The blink timer is restarted
	/// because DupLossPoint cancelled it.
	/// </summary>
	void StarOffFun()
	{
		if (counter_star > 0)
		{
			star_decrement = 1;
			counter_star = counter_star - star_decrement;
			for (int i = counter_star; i < counter_star + star_decrement; i++)
			{
				star[i].enabled = false;
			}
			CancelInvoke("Timer_StarGlow_Tick");
			InvokeRepeating("Timer_StarGlow_Tick", 0.3f, 0.3f);
		}
	}

	/// <summary>
	/// Every 0.1 s moves a chunk of dupbonus into TotalChips, sized by band: 10000 above 19999,
	/// 1000 from 2000, 100 from 200, 10 from 20, and 1 below that. The bands are separate ifs, so
	/// one tick can take several chunks: 215 drops by 100 to 115, then by 10 to 105.
	/// </summary>
	private void Timer_DupBonus_Tick()
	{
		if (dupbonus > 19999)
		{
			audioSource.PlayOneShot(media_take);
			dupbonus = dupbonus - 10000;
			txt_dupbonus.text = Convert.ToString(dupbonus);
			GS.Inst._userData.TotalChips += 10000;
			txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
		}
		if (dupbonus > 1999 && dupbonus <= 19999)
		{
			audioSource.PlayOneShot(media_take);
			dupbonus = dupbonus - 1000;
			txt_dupbonus.text = Convert.ToString(dupbonus);
			GS.Inst._userData.TotalChips += 1000;
			txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
		}
		if (dupbonus > 199 && dupbonus <= 1999)
		{
			audioSource.PlayOneShot(media_take);
			dupbonus = dupbonus - 100;
			txt_dupbonus.text = Convert.ToString(dupbonus);
			GS.Inst._userData.TotalChips += 100;
			txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
		}
		if (dupbonus > 19 && dupbonus <= 199)
		{
			audioSource.PlayOneShot(media_take);
			dupbonus = dupbonus - 10;
			txt_dupbonus.text = Convert.ToString(dupbonus);
			GS.Inst._userData.TotalChips += 10;
			txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
		}
		if (dupbonus > 0 && dupbonus <= 19)
		{
			audioSource.PlayOneShot(media_take);
			dupbonus = dupbonus - 1;
			txt_dupbonus.text = Convert.ToString(dupbonus);
			GS.Inst._userData.TotalChips += 1;
			txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
		}
		// With the bonus paid out, both timers stop and stars and counters reset. The same
		// winning_point is then auto-taken or offered again for odd/even/take.
		if (dupbonus == 0)
		{
			CancelInvoke("Timer_StarGlow_Tick");
			CancelInvoke("Timer_DupBonus_Tick");
			dupbonus = 0;
			star_glowxml = 0;
			txt_dupbonus.text = "";
			for (int i = 0; i < counter_star; i++)
			{
				star[i].enabled = false;
			}
			counter_star = 0;
			if (AutoTake())
			{
				takeflag = true;
				UpdateTakeButton();
				return;
			}
			m_bGlowEvenButton = true;
			m_bGlowOddButton = true;
			m_bGlowTakeButton = true;
			oddflag = true;
			evenflag = true;
			takeflag = true;
		}
	}

	/// <summary>
	/// Even counterpart of CalculateOddWinpt: an even digit such as 0, 2 or 8 wins, with the same
	/// star, bonus and auto-take handling.
	/// </summary>
	void CalculateEvenWinpt()  /**************************** EVEN ON ********************/
	{
		if (dup_winno % 2 == 0)
		{
			DupWinPoint();
			if (counter_star < 11)
			{
				counter_star = counter_star + 1;
				CancelInvoke("Timer_StarGlow_Tick");
				InvokeRepeating("Timer_StarGlow_Tick", 0.3f, 0.3f);
			}
			if (counter_star == 11)
			{
				takeflag = false;
				oddflag = false;
				evenflag = false;
				InvokeRepeating("Timer_DupBonus_Tick", 0.1f, 0.1f);
			}
			else if (AutoTake())
			{
				takeflag = true;
				oddflag = false;
				evenflag = false;
				UpdateTakeButton();
			}
			else
			{
				m_bGlowEvenButton = true;
				m_bGlowOddButton = true;
				m_bGlowTakeButton = true;
				takeflag = true;
				oddflag = true;
				evenflag = true;
			}
			setGameMsgTxt("strMsg013");
			audioSource.PlayOneShot(media_win);
		}
		else
		{
			DupLossPoint();
			StopBlinkPayment();
			if (counter_star > 0)
			{
				StarOffFun();
			}
			m_bGlowBetButton = true;
			m_bGlowDealButton = true;
			startflag = true;
			betflag = true;
			firsttime_bet = true;
			already_start = true;
			firstGameCompleted = true;
			setGameMsgTxt("strMsg040");
			audioSource.PlayOneShot(media_lose);
		}
	}

	/// <summary>
	/// Doubles the number shown on the winning row's label and writes it back, so the label is the
	/// running source for repeated double-ups. A bell row at bet 5 showing 250 becomes 500.
	/// </summary>
	void DupWinPoint()
	{
		if (CalculateGameKing && payno == (int)PaymentNo.GAMEKING)
		{
			winning_point = Convert.ToInt32(txt_gameking.text) * 2;
			txt_gameking.text = Convert.ToString(winning_point);
		}
		else if (CalculateBar && payno == (int)PaymentNo.BAR)
		{
			winning_point = Convert.ToInt32(txt_bar.text) * 2;
			txt_bar.text = Convert.ToString(winning_point);
		}
		else if (CalculateWaterMelon && payno == (int)PaymentNo.WATERMELON)
		{
			winning_point = Convert.ToInt32(txt_watermelon.text) * 2;
			txt_watermelon.text = Convert.ToString(winning_point);
		}
		else if (CalculateBell && payno == (int)PaymentNo.BELL)
		{
			winning_point = Convert.ToInt32(txt_bell.text) * 2;
			txt_bell.text = Convert.ToString(winning_point);
		}
		else if (CalculateBrinjal && payno == (int)PaymentNo.BRINJAL)
		{
			winning_point = Convert.ToInt32(txt_brinjal.text) * 2;
			txt_brinjal.text = Convert.ToString(winning_point);
		}
		else if (CalculateOrange && payno == (int)PaymentNo.ORANGE)
		{
			winning_point = Convert.ToInt32(txt_orange.text) * 2;
			txt_orange.text = Convert.ToString(winning_point);
		}
		else if (CalculateCherry && payno == (int)PaymentNo.CHERRY)
		{
			winning_point = Convert.ToInt32(txt_cherry.text) * 2;
			txt_cherry.text = Convert.ToString(winning_point);
		}
		else if (CalculateThreeCap && payno == (int)PaymentNo.THREECAP)
		{
			winning_point = Convert.ToInt32(txt_pboxlogo.text) * 2;
			txt_pboxlogo.text = Convert.ToString(winning_point);
		}
		else if (CalculateThreeBar && payno == (int)PaymentNo.THREEBAR)
		{
			winning_point = Convert.ToInt32(txt_barAny.text) * 2;
			txt_barAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateThreeWaterMelon && payno == (int)PaymentNo.THREEWATERMELON)
		{
			winning_point = Convert.ToInt32(txt_wmAny.text) * 2;
			txt_wmAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateThreeBell && payno == (int)PaymentNo.THREEBELL)
		{
			winning_point = Convert.ToInt32(txt_bellAny.text) * 2;
			txt_bellAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateThreeBrinjal && payno == (int)PaymentNo.THREEBRINJAL)
		{
			winning_point = Convert.ToInt32(txt_brinjalAny.text) * 2;
			txt_brinjalAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateThreeOrange && payno == (int)PaymentNo.THREEORANGE)
		{
			winning_point = Convert.ToInt32(txt_orangeAny.text) * 2;
			txt_orangeAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateThreeCherry && payno == (int)PaymentNo.THREECHERRY)
		{
			winning_point = Convert.ToInt32(txt_cherryAny.text) * 2;
			txt_cherryAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateTwoCap && payno == (int)PaymentNo.TWOCAP)
		{
			winning_point = Convert.ToInt32(txt_pboxlogo.text) * 2;
			txt_pboxlogo.text = Convert.ToString(winning_point);
		}
		else if (CalculateTwoCherry && payno == (int)PaymentNo.TWOCHERRY)
		{
			winning_point = Convert.ToInt32(txt_2cherryAny.text) * 2;
			txt_2cherryAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateOneCherry && payno == (int)PaymentNo.ONECHERRY)
		{
			winning_point = Convert.ToInt32(txt_1cherryAny.text) * 2;
			txt_1cherryAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateOneCap && payno == (int)PaymentNo.ONECAP)
		{
			winning_point = Convert.ToInt32(txt_pboxlogo.text) * 2;
			txt_pboxlogo.text = Convert.ToString(winning_point);
		}
	}

	/// <summary>
	/// Timers go first so no blink step fires after the loss. It zeroes winning_point and the
	/// winning row's label. Cap results also zero CapAmt so StopBlinkPayment redraws the box as 0.
	/// </summary>
	void DupLossPoint()
	{
		CancelInvoke("Timer_StarGlow_Tick");
		CancelInvoke("GlowLogo");
		if (CalculateGameKing && payno == (int)PaymentNo.GAMEKING)
		{
			winning_point = 0;
			txt_gameking.text = Convert.ToString(winning_point);
		}
		else if (CalculateBar && payno == (int)PaymentNo.BAR)
		{
			winning_point = 0;
			txt_bar.text = Convert.ToString(winning_point);
		}
		else if (CalculateWaterMelon && payno == (int)PaymentNo.WATERMELON)
		{
			winning_point = 0;
			txt_watermelon.text = Convert.ToString(winning_point);
		}
		else if (CalculateBell && payno == (int)PaymentNo.BELL)
		{
			winning_point = 0;
			txt_bell.text = Convert.ToString(winning_point);
		}
		else if (CalculateBrinjal && payno == (int)PaymentNo.BRINJAL)
		{
			winning_point = 0;
			txt_brinjal.text = Convert.ToString(winning_point);
		}
		else if (CalculateOrange && payno == (int)PaymentNo.ORANGE)
		{
			winning_point = 0;
			txt_orange.text = Convert.ToString(winning_point);
		}
		else if (CalculateCherry && payno == (int)PaymentNo.CHERRY)
		{
			winning_point = 0;
			txt_cherry.text = Convert.ToString(winning_point);
		}
		else if (CalculateThreeCap && payno == (int)PaymentNo.THREECAP)
		{
			winning_point = 0;
			CapAmt = 0;
			txt_pboxlogo.text = Convert.ToString(winning_point);
		}
		else if (CalculateThreeBar && payno == (int)PaymentNo.THREEBAR)
		{
			winning_point = 0;
			txt_barAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateThreeWaterMelon && payno == (int)PaymentNo.THREEWATERMELON)
		{
			winning_point = 0;
			txt_wmAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateThreeBell && payno == (int)PaymentNo.THREEBELL)
		{
			winning_point = 0;
			txt_bellAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateThreeBrinjal && payno == (int)PaymentNo.THREEBRINJAL)
		{
			winning_point = 0;
			txt_brinjalAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateThreeOrange && payno == (int)PaymentNo.THREEORANGE)
		{
			winning_point = 0;
			txt_orangeAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateThreeCherry && payno == (int)PaymentNo.THREECHERRY)
		{
			winning_point = 0;
			txt_cherryAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateTwoCap && payno == (int)PaymentNo.TWOCAP)
		{
			winning_point = 0;
			CapAmt = 0;
			txt_pboxlogo.text = Convert.ToString(winning_point);
		}
		else if (CalculateTwoCherry && payno == (int)PaymentNo.TWOCHERRY)
		{
			winning_point = 0;
			txt_2cherryAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateOneCherry && payno == (int)PaymentNo.ONECHERRY)
		{
			winning_point = 0;
			txt_1cherryAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateOneCap && payno == (int)PaymentNo.ONECAP)
		{
			winning_point = 0;
			CapAmt = 0;
			txt_pboxlogo.text = Convert.ToString(winning_point);
		}
	}

	#region Slot Rotation

	/// <summary>
	/// Hides the final faces, starts the spin sound and shows the blurred reels with their
	/// animators; each FinalSlot*Animation later swaps one reel back.
	/// </summary>
	void BlurSlotAnimation()
	{
		Slot1EndRotation.enabled = false;
		Slot2EndRotation.enabled = false;
		Slot3EndRotation.enabled = false;
		Slot4EndRotation.enabled = false;
		slotAudioSource.Play();

		blurSlot1Rotation.enabled = true;
		blurSlot2Rotation.enabled = true;
		blurSlot3Rotation.enabled = true;
		blurSlot4Rotation.enabled = true;

		blurSlot1Animation.enabled = true;
		blurSlot2Animation.enabled = true;
		blurSlot3Animation.enabled = true;
		blurSlot4Animation.enabled = true;
	}

	/// <summary>
	/// Sets reel 1's final face from its digit; a digit outside 0..6 leaves the previous sprite.
	/// The stop sound plays, the blurred reel is swapped for the final face, and its height is
	/// reset to 2 so the stop animation always starts from the same place.
	/// </summary>
	void FinalSlot1Animation()
	{
		switch (output_slot[0])
		{
			case 0:
				Slot1EndRotation.sprite = spLogoSprite;
				break;

			case 1:
				Slot1EndRotation.sprite = spBarSprite;
				break;
			case 2:
				Slot1EndRotation.sprite = spWatermelonSprite;
				break;
			case 3:
				Slot1EndRotation.sprite = spBellSprite;
				break;
			case 4:
				Slot1EndRotation.sprite = spBrinjalSprite;
				break;
			case 5:
				Slot1EndRotation.sprite = spOrangeSprite;
				break;
			case 6:
				Slot1EndRotation.sprite = spCherrySprite;
				break;
		}
		audioSource.PlayOneShot(media_slotstop);
		blurSlot1Rotation.enabled = false;
		blurSlot1Animation.enabled = false;
		Slot1EndRotation.enabled = true;
		Slot1EndRotation.transform.position = new Vector3(Slot1EndRotation.transform.position.x, 2f, Slot1EndRotation.transform.position.z);
		Slot1EndAnimation.Play();
	}

	/// <summary>
	/// Same stop sequence for reel 2, run 0.5 s after reel 1.
	/// </summary>
	void FinalSlot2Animation()
	{
		switch (output_slot[1])
		{
			case 0:
				Slot2EndRotation.sprite = spLogoSprite;
				break;
			case 1:
				Slot2EndRotation.sprite = spBarSprite;
				break;
			case 2:
				Slot2EndRotation.sprite = spWatermelonSprite;
				break;
			case 3:
				Slot2EndRotation.sprite = spBellSprite;
				break;
			case 4:
				Slot2EndRotation.sprite = spBrinjalSprite;
				break;
			case 5:
				Slot2EndRotation.sprite = spOrangeSprite;
				break;
			case 6:
				Slot2EndRotation.sprite = spCherrySprite;
				break;
		}
		audioSource.PlayOneShot(media_slotstop);
		blurSlot2Rotation.enabled = false;
		blurSlot2Animation.enabled = false;
		Slot2EndRotation.enabled = true;
		Slot2EndRotation.transform.position = new Vector3(Slot2EndRotation.transform.position.x, 2f, Slot2EndRotation.transform.position.z);
		Slot2EndAnimation.Play();
	}

	/// <summary>
	/// Same stop sequence for reel 3.
	/// </summary>
	void FinalSlot3Animation()
	{
		switch (output_slot[2])
		{
			case 0:
				Slot3EndRotation.sprite = spLogoSprite;
				break;
			case 1:
				Slot3EndRotation.sprite = spBarSprite;
				break;
			case 2:
				Slot3EndRotation.sprite = spWatermelonSprite;
				break;
			case 3:
				Slot3EndRotation.sprite = spBellSprite;
				break;
			case 4:
				Slot3EndRotation.sprite = spBrinjalSprite;
				break;
			case 5:
				Slot3EndRotation.sprite = spOrangeSprite;
				break;
			case 6:
				Slot3EndRotation.sprite = spCherrySprite;
				break;
		}
		audioSource.PlayOneShot(media_slotstop);
		blurSlot3Rotation.enabled = false;
		blurSlot3Animation.enabled = false;
		Slot3EndRotation.enabled = true;
		Slot3EndRotation.transform.position = new Vector3(Slot3EndRotation.transform.position.x, 2f, Slot3EndRotation.transform.position.z);
		Slot3EndAnimation.Play();
	}

	/// <summary>
	/// Reel 4 stops last, so besides the usual stop sequence it starts the winning-row blink,
	/// settles the win and stops the spin sound.
	/// </summary>
	void FinalSlot4Animation()
	{
		switch (output_slot[3])
		{
			case 0:
				Slot4EndRotation.sprite = spLogoSprite;
				break;
			case 1:
				Slot4EndRotation.sprite = spBarSprite;
				break;
			case 2:
				Slot4EndRotation.sprite = spWatermelonSprite;
				break;
			case 3:
				Slot4EndRotation.sprite = spBellSprite;
				break;
			case 4:
				Slot4EndRotation.sprite = spBrinjalSprite;
				break;
			case 5:
				Slot4EndRotation.sprite = spOrangeSprite;
				break;
			case 6:
				Slot4EndRotation.sprite = spCherrySprite;
				break;
		}
		audioSource.PlayOneShot(media_slotstop);
		blurSlot4Rotation.enabled = false;
		blurSlot4Animation.enabled = false;
		Slot4EndRotation.enabled = true;
		Slot4EndRotation.transform.position = new Vector3(Slot4EndRotation.transform.position.x, 2f, Slot4EndRotation.transform.position.z);
		Slot4EndAnimation.Play();

		// Reads the row flags that BlinkPayment set when the bet response arrived.
		GlowPaymentChart();
		sb_slotgk42_Completed();
		slotAudioSource.Stop();
	}

	/// <summary>
	/// Turns the classified result into winning_point. A win is auto-taken at 100000 or more, or
	/// else odd, even and take are offered. No win reopens betting with the previous bet still
	/// available for a repeat deal.
	/// </summary>
	void sb_slotgk42_Completed()
	{
		CalculateWinPoint();
		RotationOverFlag = true;
		if (winning_point > 0)
		{
			if (AutoTake())
			{
				takeflag = true;
				UpdateTakeButton();
				return;
			}
			m_bGlowEvenButton = true;
			m_bGlowOddButton = true;
			m_bGlowTakeButton = true;
			takeflag = true;
			oddflag = true;
			evenflag = true;
			setGameMsgTxt("strMsg045");
			audioSource.PlayOneShot(media_win);
		}
		else
		{
			startflag = true;
			betflag = true;
			firsttime_bet = true;
			already_start = true;
			firstGameCompleted = true;
			m_bGlowBetButton = true;
			m_bGlowDealButton = true;
			setGameMsgTxt("strMsg007");
			audioSource.PlayOneShot(media_lose);
		}
	}

	/// <summary>
	/// Acts only when take is offered and something is won. It clears every action flag so repeated
	/// presses do nothing, marks the claim as pending and sends it with the ticket. The chips are
	/// counted only when TakeSuccessfully runs.
	/// </summary>
	void UpdateTakeButton()
	{
		if (takeflag && winning_point > 0)
		{
			takeflag = false;
			oddflag = false;
			evenflag = false;
			startflag = false;
			betflag = false;

			chktaketransfer = true;

			CancelInvoke("GlowLogo");
			m_bGlowEvenButton = false;
			m_bGlowOddButton = false;
			m_bGlowTakeButton = false;
			srEvenButton.enabled = false;
			srOddButton.enabled = false;
			srTakeButton.enabled = true;

			SocketHandler.Inst.SendData(SocketEventManager.Inst.GIANT_JECKPOT_CLAIM(lastTicketId));
		}
	}

	/// <summary>
	/// Moves a chunk of winning_point into TotalChips each tick, using the same bands as the bonus
	/// payout, and updates the given label. 2500 drops by 1000 to 1500 and then by 100 to 1400 in
	/// one tick. At 0 the timer stops and betting reopens.
	/// </summary>
	void TakeFunction(TextMesh txtwin)
	{
		if (winning_point > 19999)
		{
			audioSource.PlayOneShot(media_take);
			winning_point = winning_point - 10000;
			txtwin.text = Convert.ToString(winning_point);
			GS.Inst._userData.TotalChips += 10000;
			txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
		}
		if (winning_point > 1999 && winning_point <= 19999)
		{
			audioSource.PlayOneShot(media_take);
			winning_point = winning_point - 1000;
			txtwin.text = Convert.ToString(winning_point);
			GS.Inst._userData.TotalChips += 1000;
			txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
		}
		if (winning_point > 199 && winning_point <= 1999)
		{
			audioSource.PlayOneShot(media_take);
			winning_point = winning_point - 100;
			txtwin.text = Convert.ToString(winning_point);
			GS.Inst._userData.TotalChips += 100;
			txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
		}
		if (winning_point > 19 && winning_point <= 199)
		{
			audioSource.PlayOneShot(media_take);
			winning_point = winning_point - 10;
			txtwin.text = Convert.ToString(winning_point);
			GS.Inst._userData.TotalChips += 10;
			txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
		}
		if (winning_point > 0 && winning_point <= 19)
		{
			audioSource.PlayOneShot(media_take);
			winning_point = winning_point - 1;
			txtwin.text = Convert.ToString(winning_point);
			GS.Inst._userData.TotalChips += 1;
			txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
		}
		// payno goes back to 0, so no row matches in Timer_Take_Tick, and m_bGlowPayment is
		// cleared so any row blink ends.
		if (winning_point == 0)
		{
			CancelInvoke("Timer_Take_Tick");
			startflag = true;
			betflag = true;
			firsttime_bet = true;
			already_start = true;
			firstGameCompleted = true;
			payno = 0;
			m_bGlowTakeButton = false;
			m_bGlowBetButton = true;
			m_bGlowDealButton = true;
			m_bGlowPayment = false;
			srTakeButton.enabled = false;
			setGameMsgTxt("strMsg002");
		}
	}

	/// <summary>
	/// Runs every 0.1 s after TakeSuccessfully and picks the label being counted down from payno.
	/// Indexes follow InitializePaymentText, and all cap results use the point box.
	/// </summary>
	void Timer_Take_Tick()
	{
		if (CalculateGameKing && payno == (int)PaymentNo.GAMEKING)
		{
			TakeFunction(txt_paymnet[0]);
			return;
		}
		if (CalculateBar && payno == (int)PaymentNo.BAR)
		{
			TakeFunction(txt_paymnet[1]);
			return;
		}
		if (CalculateWaterMelon && payno == (int)PaymentNo.WATERMELON)
		{
			TakeFunction(txt_paymnet[2]);
			return;
		}
		if (CalculateBell && payno == (int)PaymentNo.BELL)
		{
			TakeFunction(txt_paymnet[3]);
			return;
		}
		if (CalculateBrinjal && payno == (int)PaymentNo.BRINJAL)
		{
			TakeFunction(txt_paymnet[4]);
			return;
		}
		if (CalculateOrange && payno == (int)PaymentNo.ORANGE)
		{
			TakeFunction(txt_paymnet[5]);
			return;
		}
		if (CalculateCherry && payno == (int)PaymentNo.CHERRY)
		{
			TakeFunction(txt_paymnet[6]);
			return;
		}
		if (CalculateThreeCap && payno == (int)PaymentNo.THREECAP)
		{
			TakeFunction(txt_pboxlogo);
			return;
		}
		if (CalculateThreeBar && payno == (int)PaymentNo.THREEBAR)
		{
			TakeFunction(txt_paymnet[7]);
			return;
		}
		if (CalculateThreeWaterMelon && payno == (int)PaymentNo.THREEWATERMELON)
		{
			TakeFunction(txt_paymnet[8]);
			return;
		}
		if (CalculateThreeBell && payno == (int)PaymentNo.THREEBELL)
		{
			TakeFunction(txt_paymnet[9]);
			return;
		}
		if (CalculateThreeBrinjal && payno == (int)PaymentNo.THREEBRINJAL)
		{
			TakeFunction(txt_paymnet[10]);
			return;
		}
		if (CalculateThreeOrange && payno == (int)PaymentNo.THREEORANGE)
		{
			TakeFunction(txt_paymnet[11]);
			return;
		}
		if (CalculateThreeCherry && payno == (int)PaymentNo.THREECHERRY)
		{
			TakeFunction(txt_paymnet[12]);
			return;
		}
		if (CalculateTwoCap && payno == (int)PaymentNo.TWOCAP)
		{
			TakeFunction(txt_pboxlogo);
			return;
		}
		if (CalculateTwoCherry && payno == (int)PaymentNo.TWOCHERRY)
		{
			TakeFunction(txt_paymnet[13]);
			return;
		}
		if (CalculateOneCherry && payno == (int)PaymentNo.ONECHERRY)
		{
			TakeFunction(txt_paymnet[14]);
			return;
		}
		if (CalculateOneCap && payno == (int)PaymentNo.ONECAP)
		{
			TakeFunction(txt_pboxlogo);
		}
	}

	/// <summary>
	/// Ends the row blink and clears every row flag and highlight. For cap results the glows
	/// matching the cap count stay lit and the box shows CapAmt; other results turn the glows off.
	/// </summary>
	void StopBlinkPayment()
	{
		m_bGlowPayment = false;
		GameKingFlag = false;
		AllBarFlag = false;
		AllWaterMelonFlag = false;
		AllBellFlag = false;
		AllBrinjalFlag = false;
		AllOrangeFlag = false;
		AllCherryFlag = false;
		BarAnyFlag = false;
		WaterMelonAnyFlag = false;
		BellAnyFlag = false;
		BrinjalAnyFlag = false;
		OrangeAnyFlag = false;
		CherryAnyFlag = false;
		TwoCherryFlag = false;
		OneCherryFlag = false;
		CapAnyFlag = false;
		TwoCapFlag = false;
		OneCapFlag = false;
		BlinkGameKingFlag = false;
		BlinkAllBarFlag = false;
		BlinkAllWaterMelonFlag = false;
		BlinkAllBellFlag = false;
		BlinkAllBrinjalFlag = false;
		BlinkAllOrangeFlag = false;
		BlinkAllCherryFlag = false;
		BlinkBarAnyFlag = false;
		BlinkWaterMelonAnyFlag = false;
		BlinkBellAnyFlag = false;
		BlinkBrinjalAnyFlag = false;
		BlinkOrangeAnyFlag = false;
		BlinkCherryAnyFlag = false;
		BlinkTwoCherryFlag = false;
		BlinkOneCherryFlag = false;
		BlinkCapAnyFlag = false;
		BlinkTwoCapFlag = false;
		BlinkOneCapFlag = false;
		srGameKing.enabled = false;
		srBar.enabled = false;
		srWaterMelon.enabled = false;
		srBell.enabled = false;
		srBrinjal.enabled = false;
		srOrange.enabled = false;
		srCherry.enabled = false;
		srBarAny.enabled = false;
		srWaterMelonAny.enabled = false;
		srBellAny.enabled = false;
		srBrinjalAny.enabled = false;
		srOrangeAny.enabled = false;
		srCherryAny.enabled = false;
		sr2CherryAny.enabled = false;
		sr1CherryAny.enabled = false;
		OneCapFlag = false;
		if (payno == (int)PaymentNo.ONECAP)
		{
			srGKLogoGlow1.enabled = true;
			srGKLogoPtsBox.enabled = true;
			srLogoPointsGlow.enabled = false;
			txt_pboxlogo.text = Convert.ToString(CapAmt);
			return;
		}
		if (payno == (int)PaymentNo.TWOCAP)
		{
			srGKLogoGlow1.enabled = true;
			srGKLogoGlow2.enabled = true;
			srGKLogoPtsBox.enabled = true;
			srLogoPointsGlow.enabled = false;
			txt_pboxlogo.text = Convert.ToString(CapAmt);
			return;
		}
		if (payno == (int)PaymentNo.THREECAP)
		{
			srGKLogoGlow1.enabled = true;
			srGKLogoGlow2.enabled = true;
			srGKLogoGlow3.enabled = true;
			srGKLogoPtsBox.enabled = true;
			srLogoPointsGlow.enabled = false;
			txt_pboxlogo.text = Convert.ToString(CapAmt);
			return;
		}
		srGKLogoGlow1.enabled = false;
		srGKLogoGlow2.enabled = false;
		srGKLogoGlow3.enabled = false;
		srGKLogoPtsBox.enabled = true;
		srLogoPointsGlow.enabled = false;
		txt_pboxlogo.text = Convert.ToString(CapAmt);
	}

	/// <summary>
	/// 100000 returns true and 99999 returns false.
	/// </summary>
	bool AutoTake()
	{
		if (winning_point >= AUTOTAKE_LIMIT)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	#endregion

	/// <summary>
	/// Picks the precomputed payout for payno, so UpdatePaymentChart must have run with the current
	/// bet. Caps are derived from bet: three caps give OriginalAllWaterMelonAmt×bet, two give
	/// OriginalOrangeAnyAmt×bet, one gives bet, so two caps at bet 7 give 70. The box then shows
	/// CapAmt, which stays 0 for other results.
	/// </summary>
	void CalculateWinPoint()
	{
		winning_point = 0;
		CapAmt = 0;

		if (CalculateGameKing && payno == (int)PaymentNo.GAMEKING)
		{
			winning_point = GameKingAmt;
		}
		else if (CalculateBar && payno == (int)PaymentNo.BAR)
		{
			winning_point = AllBarAmt;
		}
		else if (CalculateWaterMelon && payno == (int)PaymentNo.WATERMELON)
		{
			winning_point = AllWaterMelonAmt;
		}
		else if (CalculateBell && payno == (int)PaymentNo.BELL)
		{
			winning_point = AllBellAmt;
		}
		else if (CalculateBrinjal && payno == (int)PaymentNo.BRINJAL)
		{
			winning_point = AllBrinjalAmt;
		}
		else if (CalculateOrange && payno == (int)PaymentNo.ORANGE)
		{
			winning_point = AllOrangeAmt;
		}
		else if (CalculateCherry && payno == (int)PaymentNo.CHERRY)
		{
			winning_point = AllCherryAmt;
		}
		else if (CalculateThreeCap && payno == (int)PaymentNo.THREECAP)
		{
			CapAmt = OriginalAllWaterMelonAmt * bet;
			winning_point = CapAmt;
		}
		else if (CalculateThreeBar && payno == (int)PaymentNo.THREEBAR)
		{
			winning_point = BarAnyAmt;
		}
		else if (CalculateThreeWaterMelon && payno == (int)PaymentNo.THREEWATERMELON)
		{
			winning_point = WaterMelonAnyAmt;
		}
		else if (CalculateThreeBell && payno == (int)PaymentNo.THREEBELL)
		{
			winning_point = BellAnyAmt;
		}
		else if (CalculateThreeBrinjal && payno == (int)PaymentNo.THREEBRINJAL)
		{
			winning_point = BrinjalAnyAmt;
		}
		else if (CalculateThreeOrange && payno == (int)PaymentNo.THREEORANGE)
		{
			winning_point = OrangeAnyAmt;
		}
		else if (CalculateThreeCherry && payno == (int)PaymentNo.THREECHERRY)
		{
			winning_point = CherryAnyAmt;
		}
		else if (CalculateTwoCap && payno == (int)PaymentNo.TWOCAP)
		{
			CapAmt = OriginalOrangeAnyAmt * bet;
			winning_point = CapAmt;
		}
		else if (CalculateTwoCherry && payno == (int)PaymentNo.TWOCHERRY)
		{
			winning_point = TwoCherryAmt;
		}
		else if (CalculateOneCherry && payno == (int)PaymentNo.ONECHERRY)
		{
			winning_point = OneCherryAmt;
		}
		else if (CalculateOneCap && payno == (int)PaymentNo.ONECAP)
		{
			CapAmt = bet;
			winning_point = CapAmt;
		}
		else
		{
			winning_point = 0;
		}
		txt_pboxlogo.text = Convert.ToString(CapAmt);
	}

	/// <summary>
	/// Starts the blink for the one flagged row; cap results use the repeating GlowLogo instead.
	/// With no flag set only m_bGlowPayment is raised.
	/// </summary>
	void GlowPaymentChart()
	{
		m_bGlowPayment = true;
		if (GameKingFlag)
		{
			StartCoroutine(GlowWinPayment(srGameKing)); //Game King
		}
		else if (AllBarFlag)
		{
			StartCoroutine(GlowWinPayment(srBar)); //BAR
		}
		else if (AllWaterMelonFlag)
		{
			StartCoroutine(GlowWinPayment(srWaterMelon)); //Water Melon
		}
		else if (AllBellFlag)
		{
			StartCoroutine(GlowWinPayment(srBell)); //Bell
		}
		else if (AllBrinjalFlag)
		{
			StartCoroutine(GlowWinPayment(srBrinjal)); //Brinjal
		}
		else if (AllOrangeFlag)
		{
			StartCoroutine(GlowWinPayment(srOrange)); //Orange
		}
		else if (AllCherryFlag)
		{
			StartCoroutine(GlowWinPayment(srCherry)); //Cherry
		}
		else if (CapAnyFlag)
		{
			InvokeRepeating("GlowLogo", 0.3f, 0.3f);
		}
		else if (BarAnyFlag)
		{
			StartCoroutine(GlowWinPayment(srBarAny)); //Bar
		}
		else if (WaterMelonAnyFlag)
		{
			StartCoroutine(GlowWinPayment(srWaterMelonAny)); //Water melon
		}
		else if (BellAnyFlag)
		{
			StartCoroutine(GlowWinPayment(srBellAny)); //Bell
		}
		else if (BrinjalAnyFlag)
		{
			StartCoroutine(GlowWinPayment(srBrinjalAny)); //Brinjal
		}
		else if (OrangeAnyFlag)
		{
			StartCoroutine(GlowWinPayment(srOrangeAny)); //Orange
		}
		else if (CherryAnyFlag)
		{
			StartCoroutine(GlowWinPayment(srCherryAny)); //Cherry
		}
		else if (TwoCapFlag)
		{
			InvokeRepeating("GlowLogo", 0.3f, 0.3f);
		}
		else if (TwoCherryFlag)
		{
			StartCoroutine(GlowWinPayment(sr2CherryAny)); //Cherry 2
		}
		else if (OneCherryFlag)
		{
			StartCoroutine(GlowWinPayment(sr1CherryAny)); //Cherry 1
		}
		else if (OneCapFlag)
		{
			InvokeRepeating("GlowLogo", 0.3f, 0.3f);
		}
	}

	/// <summary>
	/// Cancels the GlowButton repeater and hides all five buttons with their flags cleared.
	/// </summary>
	void StopGlowButton()
	{
		CancelInvoke("GlowButton");
		m_bGlowButton = false;
		m_bGlowBetButton = false;
		m_bGlowDealButton = false;
		m_bGlowEvenButton = false;
		m_bGlowOddButton = false;
		m_bGlowTakeButton = false;
		srBetButton.enabled = false;
		srDealButton.enabled = false;
		srEvenButton.enabled = false;
		srOddButton.enabled = false;
		srTakeButton.enabled = false;
	}

	/// <summary>
	/// Resets visuals and state and caches the reel Animation and Animator components that later
	/// animations need. It fills the label and star arrays before anything indexes them, starts the
	/// button blink, then restores the game from the stored join data.
	/// </summary>
	void GiantJackpot_Loaded()
	{
		audioSource.PlayOneShot(media_loading);
		min_bet = 5;
		m_bGlowPayment = false;
		m_bGlowButton = false;
		m_bGlowBetButton = true;
		m_bGlowDealButton = false;
		m_bGlowEvenButton = false;
		m_bGlowOddButton = false;
		m_bGlowTakeButton = false;
		srGKLogoGlow1.enabled = false;
		srGKLogoGlow2.enabled = false;
		srGKLogoGlow3.enabled = false;
		srLogoPointsGlow.enabled = false;
		srGameKing.enabled = false;
		srBar.enabled = false;
		srWaterMelon.enabled = false;
		srBell.enabled = false;
		srBrinjal.enabled = false;
		srOrange.enabled = false;
		srCherry.enabled = false;
		srBarAny.enabled = false;
		srWaterMelonAny.enabled = false;
		srBellAny.enabled = false;
		srBrinjalAny.enabled = false;
		srOrangeAny.enabled = false;
		srCherryAny.enabled = false;
		sr2CherryAny.enabled = false;
		sr1CherryAny.enabled = false;
		Slot1EndAnimation = Slot1EndRotation.GetComponent<Animation>();
		Slot2EndAnimation = Slot2EndRotation.GetComponent<Animation>();
		Slot3EndAnimation = Slot3EndRotation.GetComponent<Animation>();
		Slot4EndAnimation = Slot4EndRotation.GetComponent<Animation>();
		blurSlot1Animation = blurSlot1Rotation.GetComponent<Animator>();
		blurSlot2Animation = blurSlot2Rotation.GetComponent<Animator>();
		blurSlot3Animation = blurSlot3Rotation.GetComponent<Animator>();
		blurSlot4Animation = blurSlot4Rotation.GetComponent<Animator>();

		blurSlot1Rotation.enabled = false;
		blurSlot2Rotation.enabled = false;
		blurSlot3Rotation.enabled = false;
		blurSlot4Rotation.enabled = false;

		blurSlot1Animation.enabled = false;
		blurSlot2Animation.enabled = false;
		blurSlot3Animation.enabled = false;
		blurSlot4Animation.enabled = false;
		// InitializePaymentText must run first because InitializePaymentAmount writes through
		// txt_paymnet.
		InitializePaymentText();
		InitializePaymentAmount();
		Initialize_Star();
		slotAudioSource.Stop();
		winning_point = 0;
		win_pointxml = 0;
		star_glowxml = 0;
		prevwin = 0;
		wichbuttonpress = 0;
		prad_str = "";
		pradtake_str = "";
		betflag = false;
		startflag = false;
		already_start = false;
		firstGameCompleted = false;
		RotationOverFlag = false;
		takeflag = false;
		oddflag = false;
		evenflag = false;
		KeyEnableFlag = false;
		betflag = false;
		firsttime_bet = true;
		chktaketransfer = false;

		setGameMsgTxt("strMsg046");

		InvokeRepeating("GlowButton", 0.3f, 0.3f);
		// The zero is only a placeholder until JOIN_GJ_GAME sets TotalChips from total_wallet a
		// few lines later.
		GS.Inst._userData.TotalChips = 0;
		bet = 0;
		txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
		JOIN_GJ_GAME(SocketEventReceiver.Instance.joinData);
	}

	/// <summary>
	/// Restores the session from the join data: wallet, bet, reel digits, win, bonus, stars and
	/// ticket. With a positive win it re-runs classification and re-offers odd/even/take; otherwise
	/// it opens betting.
	/// </summary>
	internal void JOIN_GJ_GAME(JSONObject data)
	{

		// Deal stays disabled until this marker is set.
		resultString = "1"; //Sucess Condition Called

		betflag = true;

		Debug.Log(data.ToString());
		GS.Inst._userData.TotalChips = double.Parse(data.GetField("total_wallet").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);

		// Reads the bets object through two Newtonsoft passes and keeps the last value enumerated
		// as bet; an empty object leaves bet at the 0 set during loading.
		foreach (var item in JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.DeserializeObject<Dictionary<string, object>>(data.ToString())["bets"].ToString()))
		{

			Debug.Log("Bets : "+item.Key+", Amount: "+item.Value);
			bet = Convert.ToInt32(item.Value);

		}

		txt_bet.text = Convert.ToString(bet);

		Debug.Log(data.GetField("dupWinNumber").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		dup_winno = Convert.ToInt32(data.GetField("dupWinNumber").ToString().Trim(Casino_Config.Inst.trim_char_arry));


		Debug.Log(data.GetField("winNumber1").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		string[] reelDigits = new string[4];

		// Each character is one reel digit, so "0262" gives 0, 2, 6, 2. More than four characters
		// overflows reelDigits, and missing ones stay null, which Convert.ToInt32 turns into 0.
		for (int i = 0; i < data.GetField("winNumber1").ToString().Trim(Casino_Config.Inst.trim_char_arry).Length; i++)
		{
			reelDigits[i] = data.GetField("winNumber1").ToString().Trim(Casino_Config.Inst.trim_char_arry).Substring(i, 1);

		}
		output_slot[0] = Convert.ToInt32(reelDigits[0]);
		output_slot[1] = Convert.ToInt32(reelDigits[1]);
		output_slot[2] = Convert.ToInt32(reelDigits[2]);
		output_slot[3] = Convert.ToInt32(reelDigits[3]);

		Debug.Log(data.GetField("winAmount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		int win = Convert.ToInt32(data.GetField("winAmount").ToString().Trim(Casino_Config.Inst.trim_char_arry));

		m_bGlowBetButton = false;
		srBetButton.enabled = false;

		Debug.Log(data.GetField("dupFevBonus").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		dupbonus = Convert.ToInt32(data.GetField("dupFevBonus").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		txt_dupbonus.text = Convert.ToString(dupbonus);

		Debug.Log(data.GetField("starGlowCount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		counter_star = Convert.ToInt32(data.GetField("starGlowCount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		star_glowxml = counter_star;

        Debug.Log(data.GetField("ticket_id").ToString().Trim(Casino_Config.Inst.trim_char_arry));
        lastTicketId = data.GetField("ticket_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);


		// The payout table is rebuilt with the restored bet before CalculateWinPoint reads it.
		UpdatePaymentChart();
		DisplayLastSlotPosition();
		if (win > 0)
		{
			payno = BlinkPayment();
			RotationOverFlag = true;
			CalculateWinPoint();
			// Overrides the default payout from CalculateWinPoint with the server's win, which may
			// already include earlier doublings.
			GetLastDupWinPts(win);
			betflag = false;
			startflag = false;
			takeflag = true;
			oddflag = true;
			evenflag = true;
			m_bGlowOddButton = true;
			m_bGlowEvenButton = true;
			m_bGlowTakeButton = true;
			GlowPaymentChart();
			setGameMsgTxt("strMsg045");
		}
		else
		{
			startflag = true;
			betflag = true;
			already_start = true;
			firstGameCompleted = true;
			m_bGlowBetButton = true;
			m_bGlowDealButton = true;
			setGameMsgTxt("strMsg002");
		}
		// Restored stars blink right away instead of waiting for the next double-up.
		if (counter_star > 0)
		{
			InvokeRepeating("Timer_StarGlow_Tick", 0.3f, 0.3f);
		}
	}

	/// <summary>
	/// Writes a restored win into winning_point and onto the winning row's label; a later
	/// DupWinPoint doubles that label text.
	/// </summary>
	void GetLastDupWinPts(int para_winpt)
	{
		if (CalculateGameKing && payno == (int)PaymentNo.GAMEKING)
		{
			winning_point = para_winpt;
			txt_gameking.text = Convert.ToString(winning_point);
		}
		else if (CalculateBar && payno == (int)PaymentNo.BAR)
		{
			winning_point = para_winpt;
			txt_bar.text = Convert.ToString(winning_point);
		}
		else if (CalculateWaterMelon && payno == (int)PaymentNo.WATERMELON)
		{
			winning_point = para_winpt;
			txt_watermelon.text = Convert.ToString(winning_point);
		}
		else if (CalculateBell && payno == (int)PaymentNo.BELL)
		{
			winning_point = para_winpt;
			txt_bell.text = Convert.ToString(winning_point);
		}
		else if (CalculateBrinjal && payno == (int)PaymentNo.BRINJAL)
		{
			winning_point = para_winpt;
			txt_brinjal.text = Convert.ToString(winning_point);
		}
		else if (CalculateOrange && payno == (int)PaymentNo.ORANGE)
		{
			winning_point = para_winpt;
			txt_orange.text = Convert.ToString(winning_point);
		}
		else if (CalculateCherry && payno == (int)PaymentNo.CHERRY)
		{
			winning_point = para_winpt;
			txt_cherry.text = Convert.ToString(winning_point);
		}
		else if (CalculateThreeCap && payno == (int)PaymentNo.THREECAP)
		{
			winning_point = para_winpt;
			txt_pboxlogo.text = Convert.ToString(winning_point);
		}
		else if (CalculateThreeBar && payno == (int)PaymentNo.THREEBAR)
		{
			winning_point = para_winpt;
			txt_barAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateThreeWaterMelon && payno == (int)PaymentNo.THREEWATERMELON)
		{
			winning_point = para_winpt;
			txt_wmAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateThreeBell && payno == (int)PaymentNo.THREEBELL)
		{
			winning_point = para_winpt;
			txt_bellAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateThreeBrinjal && payno == (int)PaymentNo.THREEBRINJAL)
		{
			winning_point = para_winpt;
			txt_brinjalAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateThreeOrange && payno == (int)PaymentNo.THREEORANGE)
		{
			winning_point = para_winpt;
			txt_orangeAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateThreeCherry && payno == (int)PaymentNo.THREECHERRY)
		{
			winning_point = para_winpt;
			txt_cherryAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateTwoCap && payno == (int)PaymentNo.TWOCAP)
		{
			winning_point = para_winpt;
			txt_pboxlogo.text = Convert.ToString(winning_point);
		}
		else if (CalculateTwoCherry && payno == (int)PaymentNo.TWOCHERRY)
		{
			winning_point = para_winpt;
			txt_2cherryAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateOneCherry && payno == (int)PaymentNo.ONECHERRY)
		{
			winning_point = para_winpt;
			txt_1cherryAny.text = Convert.ToString(winning_point);
		}
		else if (CalculateOneCap && payno == (int)PaymentNo.ONECAP)
		{
			winning_point = para_winpt;
			txt_pboxlogo.text = Convert.ToString(winning_point);
		}
	}

	/// <summary>
	/// Shows the restored reel faces and wheel digit without animation; digits outside 0..6 leave
	/// the reel sprite unchanged.
	/// </summary>
	void DisplayLastSlotPosition()
	{
		switch (output_slot[0])
		{
			case 0:
				Slot1EndRotation.sprite = spLogoSprite;
				break;
			case 1:
				Slot1EndRotation.sprite = spBarSprite;
				break;
			case 2:
				Slot1EndRotation.sprite = spWatermelonSprite;
				break;
			case 3:
				Slot1EndRotation.sprite = spBellSprite;
				break;
			case 4:
				Slot1EndRotation.sprite = spBrinjalSprite;
				break;
			case 5:
				Slot1EndRotation.sprite = spOrangeSprite;
				break;
			case 6:
				Slot1EndRotation.sprite = spCherrySprite;
				break;
		}
		switch (output_slot[1])
		{
			case 0:
				Slot2EndRotation.sprite = spLogoSprite;
				break;
			case 1:
				Slot2EndRotation.sprite = spBarSprite;
				break;
			case 2:
				Slot2EndRotation.sprite = spWatermelonSprite;
				break;
			case 3:
				Slot2EndRotation.sprite = spBellSprite;
				break;
			case 4:
				Slot2EndRotation.sprite = spBrinjalSprite;
				break;
			case 5:
				Slot2EndRotation.sprite = spOrangeSprite;
				break;
			case 6:
				Slot2EndRotation.sprite = spCherrySprite;
				break;
		}
		switch (output_slot[2])
		{
			case 0:
				Slot3EndRotation.sprite = spLogoSprite;
				break;
			case 1:
				Slot3EndRotation.sprite = spBarSprite;
				break;
			case 2:
				Slot3EndRotation.sprite = spWatermelonSprite;
				break;
			case 3:
				Slot3EndRotation.sprite = spBellSprite;
				break;
			case 4:
				Slot3EndRotation.sprite = spBrinjalSprite;
				break;
			case 5:
				Slot3EndRotation.sprite = spOrangeSprite;
				break;
			case 6:
				Slot3EndRotation.sprite = spCherrySprite;
				break;
		}
		switch (output_slot[3])
		{
			case 0:
				Slot4EndRotation.sprite = spLogoSprite;
				break;
			case 1:
				Slot4EndRotation.sprite = spBarSprite;
				break;
			case 2:
				Slot4EndRotation.sprite = spWatermelonSprite;
				break;
			case 3:
				Slot4EndRotation.sprite = spBellSprite;
				break;
			case 4:
				Slot4EndRotation.sprite = spBrinjalSprite;
				break;
			case 5:
				Slot4EndRotation.sprite = spOrangeSprite;
				break;
			case 6:
				Slot4EndRotation.sprite = spCherrySprite;
				break;
		}
		numSlot.localRotation = Quaternion.Euler(numberPositions[dup_winno], 180f, 270f);
	}

	/// <summary>
	/// Index map: 0–6 are the four-of-a-kind rows, 7–12 the three-in-a-row rows, 13 two cherries
	/// and 14 one cherry.
	/// </summary>
	void InitializePaymentText()
	{
		txt_paymnet[0] = txt_gameking;
		txt_paymnet[1] = txt_bar;
		txt_paymnet[2] = txt_watermelon;
		txt_paymnet[3] = txt_bell;
		txt_paymnet[4] = txt_brinjal;
		txt_paymnet[5] = txt_orange;
		txt_paymnet[6] = txt_cherry;
		txt_paymnet[7] = txt_barAny;
		txt_paymnet[8] = txt_wmAny;
		txt_paymnet[9] = txt_bellAny;
		txt_paymnet[10] = txt_brinjalAny;
		txt_paymnet[11] = txt_orangeAny;
		txt_paymnet[12] = txt_cherryAny;
		txt_paymnet[13] = txt_2cherryAny;
		txt_paymnet[14] = txt_1cherryAny;
	}

	/// <summary>
	/// Shows the bare multipliers; bet is still 0 at this point.
	/// </summary>
	void InitializePaymentAmount()
	{
		txt_paymnet[0].text = Convert.ToString(OriginalGameKingAmt);
		txt_paymnet[1].text = Convert.ToString(OriginalAllBarAmt);
		txt_paymnet[2].text = Convert.ToString(OriginalAllWaterMelonAmt);
		txt_paymnet[3].text = Convert.ToString(OriginalAllBellAmt);
		txt_paymnet[4].text = Convert.ToString(OriginalAllBrinjalAmt);
		txt_paymnet[5].text = Convert.ToString(OriginalAllOrangeAmt);
		txt_paymnet[6].text = Convert.ToString(OriginalAllCherryAmt);
		txt_paymnet[7].text = Convert.ToString(OriginalBarAnyAmt);
		txt_paymnet[8].text = Convert.ToString(OriginalWaterMelonAnyAmt);
		txt_paymnet[9].text = Convert.ToString(OriginalBellAnyAmt);
		txt_paymnet[10].text = Convert.ToString(OriginalBrinjalAnyAmt);
		txt_paymnet[11].text = Convert.ToString(OriginalOrangeAnyAmt);
		txt_paymnet[12].text = Convert.ToString(OriginalCherryAnyAmt);
		txt_paymnet[13].text = Convert.ToString(OriginalTwoCherryAmt);
		txt_paymnet[14].text = Convert.ToString(OriginalOneCherryAmt);
		txt_pboxlogo.text = Convert.ToString(0);
		txt_bet.text = Convert.ToString(bet);
		txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
		txt_dupbonus.text = Convert.ToString(dupbonus);
	}

	void Initialize_Star()
	{
		star[0] = star0;
		star[1] = star1;
		star[2] = star2;
		star[3] = star3;
		star[4] = star4;
		star[5] = star5;
		star[6] = star6;
		star[7] = star7;
		star[8] = star8;
		star[9] = star9;
		star[10] = star10;
	}

	/// <summary>
	/// Ignored unless betting is open. The first press of a round charges min_bet at once, so a
	/// balance of 100 leaves 95 with bet 5; a balance too low closes betting. Later presses add 1
	/// chip each (95 becomes 94 and bet 6) and start a 0.1 s repeat while held. Reaching 1000
	/// deals.
	/// </summary>
	void UpdateBetButton()
	{
		if (!betflag)
		{
			return;
		}
		Initializebet();
		if (betflag && firsttime_bet)
		{
			if (GS.Inst._userData.TotalChips >= min_bet)
			{
				firsttime_bet = false;
				GS.Inst._userData.TotalChips -= min_bet;
				bet = min_bet;
				txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
				txt_bet.text = Convert.ToString(bet);
				UpdatePaymentChart();
				startflag = true;
				m_bGlowBetButton = true;
				m_bGlowDealButton = true;
				setGameMsgTxt("strMsg002");
				audioSource.PlayOneShot(media_bet);
			}
			else
			{
				// Betting stays closed until another path sets betflag again.
				betflag = false;
			}
		}
		else if (GS.Inst._userData.TotalChips > Min_balance && bet < Max_bet)
		{
			GS.Inst._userData.TotalChips--;
			bet++;
			txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
			txt_bet.text = Convert.ToString(bet);
			UpdatePaymentChart();
			startflag = true;
			CancelInvoke("Timer_Bet_Tick");
			InvokeRepeating("Timer_Bet_Tick", 0.1f, 0.1f);
			m_bGlowBetButton = true;
			m_bGlowDealButton = true;
			setGameMsgTxt("strMsg002");
			if (bet == Max_bet)
			{
				UpdateDealButton();
			}
			audioSource.PlayOneShot(media_bet);
		}
	}

	/// <summary>
	/// Repeats the one-chip increment while the button is held. betflag is checked each tick
	/// because dealing clears it, and the timer stops itself at Max_bet.
	/// </summary>
	void Timer_Bet_Tick()
	{
		if (betflag && GS.Inst._userData.TotalChips > Min_balance && bet < Max_bet)
		{
			GS.Inst._userData.TotalChips--;
			bet++;
			txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
			txt_bet.text = Convert.ToString(bet);
			UpdatePaymentChart();
			startflag = true;
			if (bet == Max_bet)
			{
				CancelInvoke("Timer_Bet_Tick");
				UpdateDealButton();
			}
			audioSource.PlayOneShot(media_bet);
		}
	}

	/// <summary>
	/// Runs once per finished round, guarded by already_start. It sets bet back to 0 and restores
	/// every row to its bare multiplier, undoing labels doubled in a previous double-up. Clearing
	/// firstGameCompleted keeps UpdateCreditPoints from charging again.
	/// </summary>
	void Initializebet()
	{
		if (already_start)
		{
			bet = 0;
			txt_bet.text = Convert.ToString(bet);
			already_start = false;
			firstGameCompleted = false;
			startflag = false;
			srEvenButton.enabled = false;
			srOddButton.enabled = false;
			srTakeButton.enabled = false;
			GameKingAmt = OriginalGameKingAmt;
			AllBarAmt = OriginalAllBarAmt;
			AllWaterMelonAmt = OriginalAllWaterMelonAmt;
			AllBellAmt = OriginalAllBellAmt;
			AllBrinjalAmt = OriginalAllBrinjalAmt;
			AllOrangeAmt = OriginalAllOrangeAmt;
			AllCherryAmt = OriginalAllCherryAmt;
			BarAnyAmt = OriginalBarAnyAmt;
			WaterMelonAnyAmt = OriginalWaterMelonAnyAmt;
			BellAnyAmt = OriginalBellAnyAmt;
			BrinjalAnyAmt = OriginalBrinjalAnyAmt;
			OrangeAnyAmt = OriginalOrangeAnyAmt;
			CherryAnyAmt = OriginalCherryAnyAmt;
			TwoCherryAmt = OriginalTwoCherryAmt;
			OneCherryAmt = OriginalOneCherryAmt;
			txt_paymnet[0].text = Convert.ToString(GameKingAmt);
			txt_paymnet[1].text = Convert.ToString(AllBarAmt);
			txt_paymnet[2].text = Convert.ToString(AllWaterMelonAmt);
			txt_paymnet[3].text = Convert.ToString(AllBellAmt);
			txt_paymnet[4].text = Convert.ToString(AllBrinjalAmt);
			txt_paymnet[5].text = Convert.ToString(AllOrangeAmt);
			txt_paymnet[6].text = Convert.ToString(AllCherryAmt);
			txt_paymnet[7].text = Convert.ToString(BarAnyAmt);
			txt_paymnet[8].text = Convert.ToString(WaterMelonAnyAmt);
			txt_paymnet[9].text = Convert.ToString(BellAnyAmt);
			txt_paymnet[10].text = Convert.ToString(BrinjalAnyAmt);
			txt_paymnet[11].text = Convert.ToString(OrangeAnyAmt);
			txt_paymnet[12].text = Convert.ToString(CherryAnyAmt);
			txt_paymnet[13].text = Convert.ToString(TwoCherryAmt);
			txt_paymnet[14].text = Convert.ToString(OneCherryAmt);
		}
	}

	/// <summary>
	/// Recomputes all fifteen payouts as multiplier × bet and writes them; at bet 3 the cherry row
	/// shows 75.
	/// </summary>
	void UpdatePaymentChart()
	{
		GameKingAmt = OriginalGameKingAmt * bet;
		AllBarAmt = OriginalAllBarAmt * bet;
		AllWaterMelonAmt = OriginalAllWaterMelonAmt * bet;
		AllBellAmt = OriginalAllBellAmt * bet;
		AllBrinjalAmt = OriginalAllBrinjalAmt * bet;
		AllOrangeAmt = OriginalAllOrangeAmt * bet;
		AllCherryAmt = OriginalAllCherryAmt * bet;
		BarAnyAmt = OriginalBarAnyAmt * bet;
		WaterMelonAnyAmt = OriginalWaterMelonAnyAmt * bet;
		BellAnyAmt = OriginalBellAnyAmt * bet;
		BrinjalAnyAmt = OriginalBrinjalAnyAmt * bet;
		OrangeAnyAmt = OriginalOrangeAnyAmt * bet;
		CherryAnyAmt = OriginalCherryAnyAmt * bet;
		TwoCherryAmt = OriginalTwoCherryAmt * bet;
		OneCherryAmt = OriginalOneCherryAmt * bet;
		txt_paymnet[0].text = Convert.ToString(GameKingAmt);
		txt_paymnet[1].text = Convert.ToString(AllBarAmt);
		txt_paymnet[2].text = Convert.ToString(AllWaterMelonAmt);
		txt_paymnet[3].text = Convert.ToString(AllBellAmt);
		txt_paymnet[4].text = Convert.ToString(AllBrinjalAmt);
		txt_paymnet[5].text = Convert.ToString(AllOrangeAmt);
		txt_paymnet[6].text = Convert.ToString(AllCherryAmt);
		txt_paymnet[7].text = Convert.ToString(BarAnyAmt);
		txt_paymnet[8].text = Convert.ToString(WaterMelonAnyAmt);
		txt_paymnet[9].text = Convert.ToString(BellAnyAmt);
		txt_paymnet[10].text = Convert.ToString(BrinjalAnyAmt);
		txt_paymnet[11].text = Convert.ToString(OrangeAnyAmt);
		txt_paymnet[12].text = Convert.ToString(CherryAnyAmt);
		txt_paymnet[13].text = Convert.ToString(TwoCherryAmt);
		txt_paymnet[14].text = Convert.ToString(OneCherryAmt);
	}

	/// <summary>
	/// Requires the join marker. UpdateCreditPoints may charge a repeated bet or close the deal.
	/// With a live bet it then locks betting, clears old result visuals and flags, refreshes the
	/// table and sends the bet; the reels do not spin until SetPlaceBetResponce arrives.
	/// </summary>
	void UpdateDealButton()
	{
		if (resultString == "1")
		{
			UpdateCreditPoints();
			if (startflag && bet > 0)
			{
				CancelInvoke("Timer_Bet_Tick");
				CancelInvoke("GlowLogo");
				payno = 0;
				startflag = false;
				betflag = false;
				RotationOverFlag = false;
				m_bGlowPayment = false;
				srGKLogoGlow1.enabled = false;
				srGKLogoGlow2.enabled = false;
				srGKLogoGlow3.enabled = false;
				srLogoPointsGlow.enabled = false;
				srEvenButton.enabled = false;
				srOddButton.enabled = false;
				srTakeButton.enabled = false;
				srBetButton.enabled = false;
				srDealButton.enabled = false;
				g_bDoubleUpButton = false;
				StartFunction();
				UpdatePaymentChart();
				CreateBetData();
			}
		}
	}

	/// <summary>
	/// Parses the reel digits as JOIN_GJ_GAME does and keeps the new ticket. It classifies the
	/// result, computes the mirrored win and starts the spin; winning_point is set only when the
	/// fourth reel stops.
	/// </summary>
	internal void SetPlaceBetResponce(JSONObject data)
	{
		Debug.Log(data.GetField("winNumber1").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		string[] reelDigits = new string[4];

		for (int i = 0; i < data.GetField("winNumber1").ToString().Trim(Casino_Config.Inst.trim_char_arry).Length; i++)
		{
			reelDigits[i] = data.GetField("winNumber1").ToString().Trim(Casino_Config.Inst.trim_char_arry).Substring(i, 1);
		}
		output_slot[0] = Convert.ToInt32(reelDigits[0]);
		output_slot[1] = Convert.ToInt32(reelDigits[1]);
		output_slot[2] = Convert.ToInt32(reelDigits[2]);
		output_slot[3] = Convert.ToInt32(reelDigits[3]);

        lastTicketId = data.GetField("ticket_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);

		payno = BlinkPayment();
		CalculteWinPtXml();
		SlotRotation();
		setGameMsgTxt("strMsg004");
	}

	/// <summary>
	/// Builds the place-bet message with the event name, user id, the bet under card_details key
	/// "0" and AC false.
	/// </summary>
	void CreateBetData()
	{
		JSONObject requestData = new JSONObject();
		JSONObject betData = new JSONObject();
		JSONObject card_details = new JSONObject();

		card_details.AddField("0", bet.ToString());

		if (card_details.ToString() != "null")
		{
			requestData.AddField("en", "GIANT_JECKPOT_PLACE_BET");
			requestData.AddField("_id", GS.Inst._userData.Id);
			
			betData.AddField("card_details", card_details);

			requestData.AddField("data", betData);

			requestData.AddField("AC", false);
			SocketHandler.Inst.SendData(requestData);
		}

	}

	/// <summary>
	/// Hides the handle glow that SlotRotation turned on.
	/// </summary>
	void timer_handle_Tick()
	{
		srHandleGlow.enabled = false;
	}

	/// <summary>
	/// Timeline: the handle glow goes off at 0.3 s and the reels stop at 2.0, 2.5, 3.0 and 3.5 s.
	/// output_slot must already hold the new digits.
	/// </summary>
	void SlotRotation()
	{
		srHandleGlow.enabled = true;
		BlurSlotAnimation();
		Invoke("timer_handle_Tick", 0.3f);
		Invoke("FinalSlot1Animation", 2f);
		Invoke("FinalSlot2Animation", 2.5f);
		Invoke("FinalSlot3Animation", 3f);
		Invoke("FinalSlot4Animation", 3.5f);
	}

	/// <summary>
	/// Applies only to a deal pressed again after a finished round without a new Bet press, which
	/// keeps the old bet. It deducts that bet if the balance stays above the floor and bet is at
	/// least min_bet: balance 50 with bet 10 leaves 40. Otherwise it closes the deal with a
	/// message.
	/// </summary>
	void UpdateCreditPoints()
	{
		if (startflag && firstGameCompleted)
		{
			sum_of_bet_value = 0;

			if (bet != 0)
			{
				sum_of_bet_value = bet;
			}
			if (GS.Inst._userData.TotalChips - sum_of_bet_value > min_balance_allowedEx && bet >= min_bet)
			{
				GS.Inst._userData.TotalChips -= sum_of_bet_value;
				txt_score.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
			}
			else
			{
				startflag = false;
				setGameMsgTxt("strMsg016");
				m_bGlowDealButton = false;
			}
		}
	}

	/// <summary>
	/// Clears every result flag and the cap box before BlinkPayment classifies the new spin.
	/// </summary>
	void StartFunction()
	{
		m_bGlowBetButton = false;
		m_bGlowDealButton = false;
		m_bGlowEvenButton = false;
		m_bGlowOddButton = false;
		m_bGlowTakeButton = false;
		CapAmt = 0;
		winning_point = 0;
		txt_pboxlogo.text = Convert.ToString(CapAmt);
		CalculateGameKing = false;
		CalculateBar = false;
		CalculateWaterMelon = false;
		CalculateBell = false;
		CalculateBrinjal = false;
		CalculateOrange = false;
		CalculateCherry = false;
		CalculateThreeCap = false;
		CalculateThreeBar = false;
		CalculateThreeWaterMelon = false;
		CalculateThreeBell = false;
		CalculateThreeBrinjal = false;
		CalculateThreeOrange = false;
		CalculateThreeCherry = false;
		CalculateTwoCap = false;
		CalculateTwoCherry = false;
		CalculateOneCherry = false;
		CalculateOneCap = false;
		GameKingFlag = false;
		AllBarFlag = false;
		AllWaterMelonFlag = false;
		AllBellFlag = false;
		AllBrinjalFlag = false;
		AllOrangeFlag = false;
		AllCherryFlag = false;
		BarAnyFlag = false;
		WaterMelonAnyFlag = false;
		BellAnyFlag = false;
		BrinjalAnyFlag = false;
		OrangeAnyFlag = false;
		CherryAnyFlag = false;
		TwoCherryFlag = false;
		OneCherryFlag = false;
		CapAnyFlag = false;
		TwoCapFlag = false;
		OneCapFlag = false;
		BlinkGameKingFlag = false;
		BlinkAllBarFlag = false;
		BlinkAllWaterMelonFlag = false;
		BlinkAllBellFlag = false;
		BlinkAllBrinjalFlag = false;
		BlinkAllOrangeFlag = false;
		BlinkAllCherryFlag = false;
		BlinkBarAnyFlag = false;
		BlinkWaterMelonAnyFlag = false;
		BlinkBellAnyFlag = false;
		BlinkBrinjalAnyFlag = false;
		BlinkOrangeAnyFlag = false;
		BlinkCherryAnyFlag = false;
		BlinkTwoCherryFlag = false;
		BlinkOneCherryFlag = false;
		BlinkCapAnyFlag = false;
		BlinkTwoCapFlag = false;
		BlinkOneCapFlag = false;
	}

	/// <summary>
	/// Tests patterns from the largest payout down and returns at the first match, setting both its
	/// row flag and Calculate flag; 0 means no win. Order matters: 6,6,6,6 matches all cherries
	/// before any cherry pattern, and 0,2,6,2 falls through to one cap.
	/// </summary>
	int BlinkPayment()
	{
		if (GameKing())
		{
			GameKingFlag = true;
			CalculateGameKing = true;
			return (int)PaymentNo.GAMEKING;
		}
		if (AllBar())
		{
			AllBarFlag = true;
			CalculateBar = true;
			return (int)PaymentNo.BAR;
		}
		if (AllWaterMelon())
		{
			AllWaterMelonFlag = true;
			CalculateWaterMelon = true;
			return (int)PaymentNo.WATERMELON;
		}
		if (AllBell())
		{
			AllBellFlag = true;
			CalculateBell = true;
			return (int)PaymentNo.BELL;
		}
		if (AllBrinjal())
		{
			AllBrinjalFlag = true;
			CalculateBrinjal = true;
			return (int)PaymentNo.BRINJAL;
		}
		if (AllOrange())
		{
			AllOrangeFlag = true;
			CalculateOrange = true;
			return (int)PaymentNo.ORANGE;
		}
		if (AllCherry())
		{
			AllCherryFlag = true;
			CalculateCherry = true;
			return (int)PaymentNo.CHERRY;
		}
		if (ThreeCap())
		{
			CapAnyFlag = true;
			CalculateThreeCap = true;
			return (int)PaymentNo.THREECAP;
		}
		if (BarAny())
		{
			BarAnyFlag = true;
			CalculateThreeBar = true;
			return (int)PaymentNo.THREEBAR;
		}
		if (WaterMelonAny())
		{
			WaterMelonAnyFlag = true;
			CalculateThreeWaterMelon = true;
			return (int)PaymentNo.THREEWATERMELON;
		}
		if (BellAny())
		{
			BellAnyFlag = true;
			CalculateThreeBell = true;
			return (int)PaymentNo.THREEBELL;
		}
		if (BrinjalAny())
		{
			BrinjalAnyFlag = true;
			CalculateThreeBrinjal = true;
			return (int)PaymentNo.THREEBRINJAL;
		}
		if (OrangeAny())
		{
			OrangeAnyFlag = true;
			CalculateThreeOrange = true;
			return (int)PaymentNo.THREEORANGE;
		}
		if (CherryAny())
		{
			CherryAnyFlag = true;
			CalculateThreeCherry = true;
			return (int)PaymentNo.THREECHERRY;
		}
		if (TwoCap())
		{
			TwoCapFlag = true;
			CalculateTwoCap = true;
			return (int)PaymentNo.TWOCAP;
		}
		if (TwoCherry())
		{
			TwoCherryFlag = true;
			CalculateTwoCherry = true;
			return (int)PaymentNo.TWOCHERRY;
		}
		if (OneCherry())
		{
			OneCherryFlag = true;
			CalculateOneCherry = true;
			return (int)PaymentNo.ONECHERRY;
		}
		if (OneCap())
		{
			OneCapFlag = true;
			CalculateOneCap = true;
			return (int)PaymentNo.ONECAP;
		}
		return 0;
	}

	/// <summary>
	/// True only when all four reels show the logo (digit 0).
	/// </summary>
	bool GameKing()
	{
		if (output_slot[0] != 0 || output_slot[1] != 0 || output_slot[2] != 0 || output_slot[3] != 0)
		{
			return false;
		}
		return true;
	}

	bool AllBar()
	{
		if (output_slot[0] != 1 || output_slot[1] != 1 || output_slot[2] != 1 || output_slot[3] != 1)
		{
			return false;
		}
		return true;
	}

	bool AllWaterMelon()
	{
		if (output_slot[0] != 2 || output_slot[1] != 2 || output_slot[2] != 2 || output_slot[3] != 2)
		{
			return false;
		}
		return true;
	}

	bool AllBell()
	{
		if (output_slot[0] != 3 || output_slot[1] != 3 || output_slot[2] != 3 || output_slot[3] != 3)
		{
			return false;
		}
		return true;
	}

	bool AllBrinjal()
	{
		if (output_slot[0] != 4 || output_slot[1] != 4 || output_slot[2] != 4 || output_slot[3] != 4)
		{
			return false;
		}
		return true;
	}

	bool AllOrange()
	{
		if (output_slot[0] != 5 || output_slot[1] != 5 || output_slot[2] != 5 || output_slot[3] != 5)
		{
			return false;
		}
		return true;
	}

	bool AllCherry()
	{
		if (output_slot[0] != 6 || output_slot[1] != 6 || output_slot[2] != 6 || output_slot[3] != 6)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Three bars in a row on reels 1–3 or 2–4: 1,1,1,5 matches and 1,5,1,1 does not. The same rule
	/// holds for the other three-in-a-row checks with their own digit.
	/// </summary>
	bool BarAny()
	{
		if (output_slot[0] == 1 && output_slot[1] == 1 && output_slot[2] == 1)
		{
			return true;
		}
		if (output_slot[1] == 1 && output_slot[2] == 1 && output_slot[3] == 1)
		{
			return true;
		}
		return false;
	}

	bool WaterMelonAny()
	{
		if (output_slot[0] == 2 && output_slot[1] == 2 && output_slot[2] == 2)
		{
			return true;
		}
		if (output_slot[1] == 2 && output_slot[2] == 2 && output_slot[3] == 2)
		{
			return true;
		}
		return false;
	}

	bool BellAny()
	{
		if (output_slot[0] == 3 && output_slot[1] == 3 && output_slot[2] == 3)
		{
			return true;
		}
		if (output_slot[1] == 3 && output_slot[2] == 3 && output_slot[3] == 3)
		{
			return true;
		}
		return false;
	}

	bool BrinjalAny()
	{
		if (output_slot[0] == 4 && output_slot[1] == 4 && output_slot[2] == 4)
		{
			return true;
		}
		if (output_slot[1] == 4 && output_slot[2] == 4 && output_slot[3] == 4)
		{
			return true;
		}
		return false;
	}

	bool OrangeAny()
	{
		if (output_slot[0] == 5 && output_slot[1] == 5 && output_slot[2] == 5)
		{
			return true;
		}
		if (output_slot[1] == 5 && output_slot[2] == 5 && output_slot[3] == 5)
		{
			return true;
		}
		return false;
	}

	bool CherryAny()
	{
		if (output_slot[0] == 6 && output_slot[1] == 6 && output_slot[2] == 6)
		{
			return true;
		}
		if (output_slot[1] == 6 && output_slot[2] == 6 && output_slot[3] == 6)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// A cherry pair counts only at the left or right edge, so 5,6,6,5 does not match.
	/// </summary>
	bool TwoCherry()
	{
		if (output_slot[0] == 6 && output_slot[1] == 6)
		{
			return true;
		}
		if (output_slot[2] == 6 && output_slot[3] == 6)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// A cherry on either end reel: 6,2,3,4 matches, 2,6,3,4 does not. Because this is tested
	/// before OneCap, 6,0,2,3 pays as one cherry.
	/// </summary>
	bool OneCherry()
	{
		if (output_slot[0] == 6)
		{
			return true;
		}
		if (output_slot[3] == 6)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Exactly one logo anywhere among the four reels.
	/// </summary>
	bool OneCap()
	{
		int capCount = 0;
		for (int i = 0; i < 4; i++)
		{
			if (output_slot[i] == 0)
			{
				capCount++;
			}
		}
		if (capCount != 1)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Exactly two logos anywhere; tested before TwoCherry, so 0,0,6,6 pays as two caps.
	/// </summary>
	bool TwoCap()
	{
		int capCount = 0;
		for (int i = 0; i < 4; i++)
		{
			if (output_slot[i] == 0)
			{
				capCount++;
			}
		}
		if (capCount != 2)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Exactly three logos anywhere; four logos is GameKing, which is tested first.
	/// </summary>
	bool ThreeCap()
	{
		int capCount = 0;
		for (int i = 0; i < 4; i++)
		{
			if (output_slot[i] == 0)
			{
				capCount++;
			}
		}
		if (capCount != 3)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Mirrors CalculateWinPoint into win_pointxml from the bare multipliers and bet, with the same
	/// cap mapping.
	/// </summary>
	void CalculteWinPtXml()
	{
		win_pointxml = 0;

		if (CalculateGameKing && payno == (int)PaymentNo.GAMEKING)
		{
			win_pointxml = OriginalGameKingAmt * bet;
			return;
		}
		if (CalculateBar && payno == (int)PaymentNo.BAR)
		{
			win_pointxml = OriginalAllBarAmt * bet;
			return;
		}
		if (CalculateWaterMelon && payno == (int)PaymentNo.WATERMELON)
		{
			win_pointxml = OriginalAllWaterMelonAmt * bet;
			return;
		}
		if (CalculateBell && payno == (int)PaymentNo.BELL)
		{
			win_pointxml = OriginalAllBellAmt * bet;
			return;
		}
		if (CalculateBrinjal && payno == (int)PaymentNo.BRINJAL)
		{
			win_pointxml = OriginalAllBrinjalAmt * bet;
			return;
		}
		if (CalculateOrange && payno == (int)PaymentNo.ORANGE)
		{
			win_pointxml = OriginalAllOrangeAmt * bet;
			return;
		}
		if (CalculateCherry && payno == (int)PaymentNo.CHERRY)
		{
			win_pointxml = OriginalAllCherryAmt * bet;
			return;
		}
		if (CalculateThreeCap && payno == (int)PaymentNo.THREECAP)
		{
			win_pointxml = OriginalAllWaterMelonAmt * bet;
			return;
		}
		if (CalculateThreeBar && payno == (int)PaymentNo.THREEBAR)
		{
			win_pointxml = OriginalBarAnyAmt * bet;
			return;
		}
		if (CalculateThreeWaterMelon && payno == (int)PaymentNo.THREEWATERMELON)
		{
			win_pointxml = OriginalWaterMelonAnyAmt * bet;
			return;
		}
		if (CalculateThreeBell && payno == (int)PaymentNo.THREEBELL)
		{
			win_pointxml = OriginalBellAnyAmt * bet;
			return;
		}
		if (CalculateThreeBrinjal && payno == (int)PaymentNo.THREEBRINJAL)
		{
			win_pointxml = OriginalBrinjalAnyAmt * bet;
			return;
		}
		if (CalculateThreeOrange && payno == (int)PaymentNo.THREEORANGE)
		{
			win_pointxml = OriginalOrangeAnyAmt * bet;
			return;
		}
		if (CalculateThreeCherry && payno == (int)PaymentNo.THREECHERRY)
		{
			win_pointxml = OriginalCherryAnyAmt * bet;
			return;
		}
		if (CalculateTwoCap && payno == (int)PaymentNo.TWOCAP)
		{
			win_pointxml = OriginalOrangeAnyAmt * bet;
			return;
		}
		if (CalculateTwoCherry && payno == (int)PaymentNo.TWOCHERRY)
		{
			win_pointxml = OriginalTwoCherryAmt * bet;
			return;
		}
		if (CalculateOneCherry && payno == (int)PaymentNo.ONECHERRY)
		{
			win_pointxml = OriginalOneCherryAmt * bet;
			return;
		}
		if (CalculateOneCap && payno == (int)PaymentNo.ONECAP)
		{
			win_pointxml = bet;
			return;
		}
		win_pointxml = 0;
	}

	/// <summary>
	/// Acts only on a pending claim. It takes winning_point off TotalChips, and Timer_Take_Tick
	/// then adds the same total back in chunks. The balance ends where it was before this call
	/// while the display counts up.
	/// </summary>
	internal void TakeSuccessfully()
	{
		if (chktaketransfer)
		{
			GS.Inst._userData.TotalChips -= winning_point;
			chktaketransfer = false;
			StopBlinkPayment();
			InvokeRepeating("Timer_Take_Tick", 0.1f, 0.1f);
			setGameMsgTxt("strMsg013");
		}
	}


	/// <summary>
	/// Clears the Alt marker so this close is not treated as an Alt-held quit, then sends the
	/// close-game request.
	/// </summary>
	private void closeWork()
	{
		GlobalData.isAltPress = false;
        SocketHandler.Inst.SendData(SocketEventManager.Inst.GIANT_JECKPOT_CLOSE_GAME());
	}

	/// <summary>
	/// A quit that arrives while Alt was last seen held is cancelled once, and the marker is
	/// cleared.
	/// </summary>
	void OnApplicationQuit()
	{
		if (GlobalData.isAltPress)
		{
			GlobalData.isAltPress = false;
			Application.CancelQuit();
		}
	}

	/// <summary>
	/// Two message keys get min_bet appended, written with Gujarati numerals when that language is
	/// active. The key is kept in lastMsg so a language change can re-render it.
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
			txt_message.text = LanguageManager.getLanguageValues(txt);

		lastMsg = txt;
	}

	/// <summary>
	/// Switches fonts first, then relabels the buttons and their shadow copies, then re-renders the
	/// last message.
	/// </summary>
	private void changeGameLanguage()
	{
		changeFont();

		getLangValue("strBet", txtBetBtn);
		getLangValue("strDeal", txtDealBtn);
		getLangValue("strTake", txtTakeBtn);
		getLangValue("strOdd", txtOddBtn);
		getLangValue("strEven", txtEvenBtn);

		getLangValue("strBet", txtBetBtnSadw);
		getLangValue("strDeal", txtDealBtnSadw);
		getLangValue("strTake", txtTakeBtnSadw);
		getLangValue("strOdd", txtOddBtnSadw);
		getLangValue("strEven", txtEvenBtnSadw);

		getLangValue("strExit", txtExitBtn);
		getLangValue("strExit", txtExitBtnSadw);

		setGameMsgTxt(lastMsg);
	}

	public TextMesh txtBetBtn;
	public TextMesh txtBetBtnSadw;

	public TextMesh txtDealBtn;
	public TextMesh txtDealBtnSadw;

	public TextMesh txtTakeBtn;
	public TextMesh txtTakeBtnSadw;

	public TextMesh txtOddBtn;
	public TextMesh txtOddBtnSadw;

	public TextMesh txtEvenBtn;
	public TextMesh txtEvenBtnSadw;

	public TextMesh txtExitBtn;
	public TextMesh txtExitBtnSadw;


	public Font fontMarathi;
	public Font fontGujarati;

	/// <summary>
	/// Writes the translated string for strName onto the given label.
	/// </summary>
	private void getLangValue(string strName, TextMesh textMesh, bool isGameKing = false)
	{
		string value = LanguageManager.getLanguageValues(strName);

		if (value != "" || value != string.Empty)
			textMesh.text = value;
	}

	/// <summary>
	/// Hindi and Marathi share fontMarathi, and Gujarati uses fontGujarati; any other language
	/// keeps the fonts set in the scene.
	/// </summary>
	private void changeFont()
	{
		if (GlobalData.strCurrLanguage == "Hindi" || GlobalData.strCurrLanguage == "Marathi")
		{
			fontChangeWithMaterial(ref txtBetBtn, ref fontMarathi, 10, true);
			fontChangeWithMaterial(ref txtDealBtn, ref fontMarathi, 10, true);
			fontChangeWithMaterial(ref txtTakeBtn, ref fontMarathi, 10, true);
			fontChangeWithMaterial(ref txtOddBtn, ref fontMarathi, 10, true);
			fontChangeWithMaterial(ref txtEvenBtn, ref fontMarathi, 10, true);

			fontChangeWithMaterial(ref txtExitBtn, ref fontMarathi, 0, false);
			fontChangeWithMaterial(ref txtExitBtnSadw, ref fontMarathi, 0, false);

			fontChangeWithMaterial(ref txtBetBtnSadw, ref fontMarathi, 10, true);
			fontChangeWithMaterial(ref txtDealBtnSadw, ref fontMarathi, 10, true);
			fontChangeWithMaterial(ref txtTakeBtnSadw, ref fontMarathi, 10, true);
			fontChangeWithMaterial(ref txtOddBtnSadw, ref fontMarathi, 10, true);
			fontChangeWithMaterial(ref txtEvenBtnSadw, ref fontMarathi, 10, true);


			fontChangeWithMaterial(ref txt_message, ref fontMarathi, 10, false);
		}
		else if (GlobalData.strCurrLanguage == "Gujarati")
		{
			fontChangeWithMaterial(ref txtBetBtn, ref fontGujarati, 5, true);
			fontChangeWithMaterial(ref txtDealBtn, ref fontGujarati, 5, true);
			fontChangeWithMaterial(ref txtTakeBtn, ref fontGujarati, 5, true);
			fontChangeWithMaterial(ref txtOddBtn, ref fontGujarati, 5, true);
			fontChangeWithMaterial(ref txtEvenBtn, ref fontGujarati, 5, true);

			fontChangeWithMaterial(ref txtExitBtn, ref fontGujarati, 0, false);
			fontChangeWithMaterial(ref txtExitBtnSadw, ref fontGujarati, 0, false);

			fontChangeWithMaterial(ref txtBetBtnSadw, ref fontGujarati, 5, true);
			fontChangeWithMaterial(ref txtDealBtnSadw, ref fontGujarati, 5, true);
			fontChangeWithMaterial(ref txtTakeBtnSadw, ref fontGujarati, 5, true);
			fontChangeWithMaterial(ref txtOddBtnSadw, ref fontGujarati, 5, true);
			fontChangeWithMaterial(ref txtEvenBtnSadw, ref fontGujarati, 5, true);


			fontChangeWithMaterial(ref txt_message, ref fontGujarati, 5, false);
		}

	}


	bool isDone;

	/// <summary>
	/// Ticket from the latest join or bet response, sent back with the odd/even and claim requests.
	/// </summary>
	[SerializeField]
	private string lastTicketId;
}
