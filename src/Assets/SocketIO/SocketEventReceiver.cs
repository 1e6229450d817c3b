/*
 * Receives every decoded server message from the socket handler and dispatches it by event name.
 * Names containing GAME_INFO take the join path first, which either hands the message to a game
 * that is already open or stores the payload in joinData and loads that game's scene by build
 * index. Other names are matched by substring to one per-game responder wired in the Inspector.
 * Account, wallet, transfer, heartbeat and session events are handled here against the shared GS
 * user data and the active scene, and a failed session answers by resending the saved login.
 */
using System;
using System.Collections;
using SocketIO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class SocketEventReceiver : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake to the most recently awakened instance.
    /// </summary>
    public static SocketEventReceiver Instance;
    /// <summary>
    /// Set just before each join scene load to that event's inner data payload.
    /// </summary>
    internal JSONObject joinData;

    /// <summary>
    /// Per-game responders assigned in the Inspector; each one receives the whole message, not only
    /// its data payload.
    /// </summary>
    [SerializeField] ABSocketResponce ABdata;

    [SerializeField] FunTargetResponce FTdata;

    [SerializeField] FunRouletteResponce FRdata;

    [SerializeField] TripleFunResponce TFdata;

    [SerializeField] SuperGoldenWheelResponce SGWdata;

    [SerializeField] CheckerResponce CheckerData;

    [SerializeField] BingoResponce BingoData;

    [SerializeField] GiantJackpotResponce gaintJackpotData;

    [SerializeField] Lucky8LineResponce lucky8lineData;

    [SerializeField] NoHoldResponce noHoldData;

    [SerializeField] ChampionPokerResponce championPokerData;

    [SerializeField] JokerBonusResponce jokerBonusData;

    [SerializeField] FeverJokerBonusResponce feverJokerBonusData;

    [SerializeField] KenoResponce kenoData;

    private void Awake()
    {
        Instance = this;
    }

    // Data receive
    Coroutine Rclose;
    /// <summary>
    /// Expects a message with an "en" name and a "data" payload; ToString on the name yields quoted
    /// JSON, hence the quote trim. Heartbeat messages are not logged.
    /// </summary>
    internal void DataReceive(JSONObject data)
    {
        string eventname = data.GetField("en").ToString().Trim('"');
        JSONObject getdata = data.GetField("data");
        if (eventname != "hb")
        {
            Debug.Log("event name-----" + eventname);
            Debug.Log("event Data -----" + getdata.ToString());
        }

        // Order matters: GAME_INFO is tested first, so a name such as ANDAR_BAHAR_GAME_INFO takes
        // the join path instead of the per-game branches below. The substring tests then run top
        // to bottom, so a name containing two of these keys goes to the first one that matches.
        if (eventname.Contains("GAME_INFO"))   // start common event
        {
            LoadJoinDataAndScene(getdata, data, eventname);
        }
        else if (eventname.Contains("ANDAR_BAHAR"))
        {
            ABdata.DataReceive(data);
        }
        else if (eventname.Contains("SINGLE_CHANCE_3D_ONE"))
        {
            FTdata.DataReceive(data);
        }
        else if (eventname.Contains("ROULETTE"))
        {
            FRdata.DataReceive(data);
        }
        else if (eventname.Contains("TRIPLE"))
        {
            TFdata.DataReceive(data);
        }
        else if (eventname.Contains("SUPER_GOLDEN_WHEEL"))
        {
            SGWdata.DataReceive(data);
        }
        else if (eventname.Contains("CHECKER"))
        {
            CheckerData.DataReceive(data);
        }
        else if (eventname.Contains("BINGO"))
        {
            BingoData.DataReceive(data);
        }
        else if (eventname.Contains("GIANT_JECKPOT"))
        {
            gaintJackpotData.DataReceive(data);
        }
        else if (eventname.Contains("LUCKY_8_LINE"))
        {
            lucky8lineData.DataReceive(data);
        }
        else if (eventname.Contains("NO_HOLD"))
        {
            noHoldData.DataReceive(data);
        }
        else if (eventname.Contains("CP_POKER"))
        {
            championPokerData.DataReceive(data);
        }
        else if (eventname.Contains("JOKER_BONUS"))
        {
            jokerBonusData.DataReceive(data);
        }
        else if (eventname.Contains("FEVER_J_BONUS"))
        {
            feverJokerBonusData.DataReceive(data);
        }
        else if (eventname.Contains("KENO"))
        {
            kenoData.DataReceive(data);
        }
        else
        {
            // Events that belong to no single game.
            switch (eventname)
            {
                // Login reply: with err true the server message is shown on the login screen, if
                // one exists, and the password field is cleared; otherwise the user record is
                // filled from data.
                case "AppLunchDetails":
                    if (bool.Parse(data.GetField("err").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
                    {
                        if (LoginHendler.Inst != null)
                        {
                            LoginHendler.Inst.resTxt.text = data.GetField("msg").ToString().Trim(Casino_Config.Inst.trim_char_arry);
                            LoginHendler.Inst.blinkMsg();
                            LoginHendler.Inst.Input_Password.text = "";
                        }
                    }
                    else
                    {
                        if (LoginHendler.Inst != null)
                        {
                            LoginHendler.Inst.resTxt.text = "login successful";
                        }

                        GS.Inst._userData.Id = getdata.GetField("_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);
                        GS.Inst._userData.Name = getdata.GetField("user_name").ToString().Trim(Casino_Config.Inst.trim_char_arry);
                        GS.Inst._userData.TotalChips = double.Parse(getdata.GetField("chips").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                        GS.Inst._userData.WonChips = double.Parse(getdata.GetField("game_winning").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                        // The total shown includes game winnings; for example, chips 100 and
                        // game_winning 25.5 give TotalChips 125.5.
                        GS.Inst._userData.TotalChips += GS.Inst._userData.WonChips;

                        GS.Inst._userData.CurrentTableId = getdata.GetField("table_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);

                        // If the user stored under Last_Login_User differs from this one, all
                        // saved preferences are wiped and only username is written back. When
                        // nothing is stored, or the stored value is the text null, this user is
                        // recorded.
                        if (PlayerPrefs.HasKey("Last_Login_User") && PlayerPrefs.GetString("Last_Login_User") != "null")
                        {
                            if (PlayerPrefs.GetString("Last_Login_User") != GS.Inst._userData.Name)
                            {
                                PlayerPrefs.DeleteAll();
                                PlayerPrefs.SetString("username", GS.Inst._userData.UID);
                            }
                        }
                        else
                        {
                            PlayerPrefs.SetString("Last_Login_User", GS.Inst._userData.Name);
                            PlayerPrefs.SetString("username", GS.Inst._userData.UID);
                        }
                        // With rejoin true the player is sent to FunGameScene when elsewhere; if
                        // already there, or when rejoin is false, LoginHendler finishes the login
                        // in the current scene.
                        if (bool.Parse(getdata.GetField("rejoin").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
                        {
                            if (SceneManager.GetActiveScene().name != "FunGameScene")
                            {
                                SceneManager.LoadScene("FunGameScene");
                            }
                            else
                            {
                                LoginHendler.Inst.LoginScuccesRes();
                            }
                        }
                        else
                        {
                            LoginHendler.Inst.LoginScuccesRes();
                        }
                    }
                    break;
                // A heartbeat reply on the res channel marks the connection alive, as
                // OnReceivePong does for the hb channel, so the handler's timeout loop counts it
                // as a pong.
                case "hb":
                    {
                        SocketHandler.Inst._socketState = SocketState.Running;
                        SocketHandler.Inst.isPongReceived = true;
                    }
                    break;
                case "ResetPassword":
                    {
                    }
                    break;



                // Returns to FunGameScene and runs MultiLogin 0.1 s later, so the scene load has
                // begun before LoginHendler is used to close the socket and clear the saved
                // credentials.
                case "OSR":
                    {
                        SceneManager.LoadScene("FunGameScene");
                        Invoke("MultiLogin", 0.1f);
                    }
                    break;
                // A blocked user outside FunGameScene is sent to build index 0; inside
                // FunGameScene nothing happens.
                case "USER_BLOCK":
                    if (bool.Parse(getdata.GetField("is_block").ToString().Trim(Casino_Config.Inst.trim_char_arry)) && SceneManager.GetActiveScene().name != "FunGameScene")
                    {
                        SceneManager.LoadScene(0);
                    }
                    break;
                // The balance is overwritten from the server except in the four scenes checked by
                // name, where these fields are left unchanged.
                case "UPDATED_WALLET":
                    if (SceneManager.GetActiveScene().name != "No Hold")
                    {
                        if (SceneManager.GetActiveScene().name != "JokerBonus")
                        {
                            if (SceneManager.GetActiveScene().name != "FeverJokerBonus")
                            {
                                if (SceneManager.GetActiveScene().name != "ChampionPoker")
                                {
                                    GS.Inst._userData.TotalChips = double.Parse(getdata.GetField("chips").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                                    GS.Inst._userData.WonChips = double.Parse(getdata.GetField("game_winning").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                                }
                            }
                        }
                    }

                    // The lobby points label shows two decimals; for example, 125.5 is shown as
                    // 125.50.
                    if (SceneManager.GetActiveScene().name == "FunGameScene")
                    {
                        GKManuManager.Instance.pointText.text = string.Format("{0:f2}", GS.Inst._userData.TotalChips);
                    }
                    break;
                // TRANSFER and TRANSACTIONS read the top-level err flag; on error the server msg
                // goes to the transfer response label.
                case "TRANSFER":
                    if (bool.Parse(data.GetField("err").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
                    {
                        // false responce work
                        GKManuManager.Instance.pointTransferResponse.text = data.GetField("msg").ToString().Trim(Casino_Config.Inst.trim_char_arry);
                    }
                    else
                    {
                        GKManuManager.Instance.tranferSuccess();
                    }
                    break;
                case "TRANSACTIONS":
                    if (bool.Parse(data.GetField("err").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
                    {
                        GKManuManager.Instance.pointTransferResponse.text = data.GetField("msg").ToString().Trim(Casino_Config.Inst.trim_char_arry);
                    }
                    else
                    {
                        GKManuManager.Instance.DisplayTransaction(getdata);
                    }
                    break;
                // This reply uses a top-level flag with the opposite sense to err: false means
                // failure and shows msg on the page 2 label.
                case "approveTransfer":
                    Debug.Log("approveTransfer");
                    Debug.Log("approveTransfer" + data.GetField("flag").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                    if (!bool.Parse(data.GetField("flag").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
                    {
                        // false responce work
                        GKManuManager.Instance.page_2_ResponseText.text = data.GetField("msg").ToString().Trim(Casino_Config.Inst.trim_char_arry);
                    }
                    else
                    {
                        GKManuManager.Instance.ApproveTransferSuccess();
                    }
                    break;
                // An invalid session triggers a fresh login with the saved username and the
                // in-memory password; a valid session needs no action.
                case "CHECK_SESSION":
                    if (!bool.Parse(getdata.GetField("is_valid").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
                    {
                        SocketHandler.Inst.SendData(SocketEventManager.Inst.AppLunchDetails(PlayerPrefs.GetString("username"), GS.Inst._userData.UPASS));
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// data is the inner payload and parentdata is the whole message, because a game that is
    /// already open takes the whole message while a scene load keeps only the payload. An err reply
    /// with exactly the session-not-set text triggers a relogin; any other error is ignored.
    /// </summary>
    void LoadJoinDataAndScene(JSONObject data, JSONObject parentdata, string en)
    {
        if (bool.Parse(parentdata.GetField("err").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
        {
            if (parentdata.GetField("msg").ToString().Trim(Casino_Config.Inst.trim_char_arry) == "User session not set, please restart game!")
            {
                SocketHandler.Inst.SendData(SocketEventManager.Inst.AppLunchDetails(PlayerPrefs.GetString("username"), GS.Inst._userData.UPASS));
            }
        }
        else
        {
            switch (en)
            {
                // For the first four games, an existing singleton means the scene is already open,
                // so the message is handled in place; otherwise the payload is stored and the
                // scene loaded.
                case "ANDAR_BAHAR_GAME_INFO":          // join ab

                    if (AndarBaharScript.Instance != null)
                    {
                        ABdata.DataReceive(parentdata);
                    }
                    else
                    {
                        joinData = data;
                        SceneManager.LoadScene(1);
                    }
                    break;

                case "SINGLE_CHANCE_3D_ONE_GAME_INFO":          // join fun target

                    if (FunTargetScript.instance != null)
                    {
                        FTdata.DataReceive(parentdata);
                    }
                    else
                    {
                        joinData = data;
                        SceneManager.LoadScene(2);
                    }
                    break;


                case "ROULETTE_GAME_INFO":              // join fun roulette
                    if (FunRoulette.instance != null)
                    {
                        FRdata.DataReceive(parentdata);
                    }
                    else
                    {
                        // Joining roulette while the state is start_spin or finish_state starts
                        // RouletteClose, which returns to build index 0 after 1.5 s. Any earlier
                        // pending return is stopped first, so only one runs.
                        if (data.GetField("game_state").ToString().Trim(Casino_Config.Inst.trim_char_arry) == "start_spin" || data.GetField("game_state").ToString().Trim(Casino_Config.Inst.trim_char_arry) == "finish_state")
                        {
                            if (Rclose != null)
                            {
                                StopCoroutine(Rclose);
                            }
                            Rclose = StartCoroutine(RouletteClose());
                        }
                        joinData = data;
                        SceneManager.LoadScene(3);
                    }
                    break;

                case "TRIPLE_GAME_INFO":         // join tripal fun
                    if (TripleFun.Instance != null)
                    {
                        TFdata.DataReceive(parentdata);
                    }
                    else
                    {
                        joinData = data;
                        SceneManager.LoadScene(4);
                    }
                    break;

                // These games have no in-place path: every GAME_INFO for them stores the payload
                // and reloads their scene.
                case "BINGO_GAME_INFO":         // join bingo clap
                    {
                        joinData = data;
                        SceneManager.LoadScene(5);
                    }
                    break;
                case "SUPER_GOLDEN_WHEEL_GAME_INFO":           // Super Golden Wheel
                    {
                        joinData = data;
                        SceneManager.LoadScene(6);
                    }
                    break;
                case "NO_HOLD_GAME_INFO":           // No Hold feture
                    {
                        joinData = data;
                        SceneManager.LoadScene(7);
                    }
                    break;
                case "KENO_GAME_INFO":           // join Keno
                    {
                        joinData = data;
                        SceneManager.LoadScene(8);
                    }
                    break;
                case "LUCKY_8_LINE_GAME_INFO":           // join Lucky 8 Line
                    {
                        joinData = data;
                        SceneManager.LoadScene(9);
                    }
                    break;
                case "JOKER_BONUS_GAME_INFO":           // join Joker Bonus
                    {
                        joinData = data;
                        SceneManager.LoadScene(10);
                    }
                    break;
                case "GIANT_JECKPOT_GAME_INFO":           // join Giant Jackpot Bonus
                    {
                        joinData = data;
                        SceneManager.LoadScene(11);
                    }
                    break;
                case "FEVER_J_BONUS_GAME_INFO":           // join Fever Joker Bonus
                    {
                        joinData = data;
                        SceneManager.LoadScene(12);
                    }
                    break;
                case "CP_POKER_GAME_INFO":           // join Champion Poker
                    {
                        joinData = data;
                        SceneManager.LoadScene(13);
                    }
                    break;
                case "CHECKER_GAME_INFO":           // join Checker
                    {
                        joinData = data;
                        SceneManager.LoadScene(14);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Invoked after OSR. It shows the login panel, closes the socket, clears the saved username
    /// and the in-memory password, and marks the state Close.
    /// </summary>
    void MultiLogin()
    {
        LoginHendler.Inst.LoginActive();
        SocketHandler.Inst.socket.Close();
        LoginHendler.Inst.resTxt.text = "ID Expire!";
        PlayerPrefs.SetString("username", "");
        GS.Inst._userData.UPASS = "";
        SocketHandler.Inst._socketState = SocketState.Close;
    }

    /// <summary>
    /// Waits 1.5 s of scaled time, then loads build index 0.
    /// </summary>
    IEnumerator RouletteClose()
    {
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene(0);
    }
}
