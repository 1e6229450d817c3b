/*
 * Owns the Socket.IO connection. Create waits for internet and points the socket at the configured
 * server; Init then registers the callbacks, starts a heartbeat timeout loop, connects, and polls
 * every two seconds for a reconnect. Connection status lives in _socketState, which callbacks and
 * coroutines read and write, and only Open and Running count as connected. Incoming "res" messages
 * are parsed and passed to SocketEventReceiver, every request leaves through SendData, and open,
 * close and resume queue a session check that waits for a connection.
 */
using System;
using System.Collections;
using SocketIO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

public class SocketHandler : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake; other classes send requests through it.
    /// </summary>
    public static SocketHandler Inst;

    public SocketIOComponent socket;
    /// <summary>
    /// Open and Running mean connected; Close and Error let the reconnect coroutine retry;
    /// Connecting is set just before a reconnect attempt.
    /// </summary>
    public SocketState _socketState;

    /// <summary>
    /// Set on close and on reconnect, then consumed in Update at the next Open, where it allows a
    /// relogin only if the close came from lost internet.
    /// </summary>
    internal bool isCanSendRLR;
    internal bool AppPause;
    /// <summary>
    /// Counts consecutive heartbeats with no reply; reset on any reply or when too many misses
    /// close the socket.
    /// </summary>
    public int pingMissCounter = 0;
    /// <summary>
    /// Raised by the error and close callbacks; the two-second poll clears it and starts one
    /// reconnect coroutine.
    /// </summary>
    public bool isSocketClosed;
    /// <summary>
    /// Cleared before each heartbeat and set by either pong path; read after the wait.
    /// </summary>
    public bool isPongReceived;
    bool SocketClosed;
    bool socketopen;
    bool no_Connection;

    [SerializeField] SocketEventReceiver eventReceiver;

    bool isInternetIssue;

    private void Awake()
    {
        Inst = this;
        isCanSendRLR = false;
        AppPause = false;
        no_Connection = false;
    }

    /// <summary>
    /// Retries once a second until internet is present, so it can be called before the network is
    /// up.
    /// </summary>
    internal void Create()
    {
        if (!NetworkCheck.IsInternetConnection())
        {
            Invoke("Create", 1f);
            return;
        }

        _socketState = SocketState.None;

        socket.url = Casino_Config.Inst.SocketServerURL;
        socket.SetUpWS();
        Invoke("Init", 0.1f);
    }

    /// <summary>
    /// Callbacks are attached before Connect runs 0.1 s later, so the open event has a handler when
    /// it fires.
    /// </summary>
    void Init()
    {
        socket.On("open", TestOpen);
        socket.On("error", TestError);
        socket.On("close", TestClose);
        socket.On("res", TestResponse);
        socket.On("hb", OnReceivePong);
        StartCoroutine(CheckPingTimeOut());
        Invoke("Connect", 0.1f);
        InvokeRepeating("checkandreconnectsocket", 1f, 2f);
    }

    public void TestOpen(SocketIOEvent e)
    {
        Debug.Log("<Color=red><b>_______SocketOpen________</b></Color>");
        _socketState = SocketState.Open;
        socketopen = true;
        no_Connection = false;
        // Queues CHECK_SESSION for once the socket counts as connected; an is_valid false reply
        // makes the receiver send a relogin.
        CheckSessionCall();
    }

    public void TestError(SocketIOEvent e)
    {
        Debug.Log("<Color=red><b>____________SocketError__________</b></Color>" + e);
        _socketState = SocketState.Error;
        no_Connection = true;
        isSocketClosed = true;
    }

    IEnumerator SocketErrorAction()
    {
        Debug.Log("<Color=red><b>____________SocketErrorAction__________</b></Color>");
        if (SceneManager.GetActiveScene().name != "FunGameScene")
        {
            SceneManager.LoadScene("FunGameScene");
            yield return new WaitForSeconds(0.1f);
            LoginHendler.Inst.LoginActive();
        }
    }

    /// <summary>
    /// Marks the socket for reconnect and allows a relogin on the next open.
    /// CheckInternetAndCloseSocket must run before the state becomes Close, because it does nothing
    /// once the state is already Close.
    /// </summary>
    public void TestClose(SocketIOEvent e)
    {
        Debug.Log("<Color=red><b>____________SocketClose__________</b></Color>" + e);
        no_Connection = true;
        isCanSendRLR = true;
        isSocketClosed = true;
        CheckInternetAndCloseSocket();
        _socketState = SocketState.Close;

        CheckSessionCall();
    }

    /// <summary>
    /// Every client request goes out on the "req" event; the log shows its en field.
    /// </summary>
    public void SendData(JSONObject obj)
    {
        Debug.Log("<color=blue>SEND : </color>" + " : " + obj.GetField("en") + "Time => " + System.DateTime.Now);
        socket.Emit("req", obj);
    }

    public void TestResponse(SocketIOEvent e)
    {
        _socketState = SocketState.Running;
        // Any message marks the connection Running; the payload text has its surrounding quotes
        // trimmed and is parsed again as a JSON object.
        JSONObject recvedata = new JSONObject(e.data.ToString().Trim('"'));
        if (recvedata.GetField("en").ToString().Trim('"') != "hb")
        {
            Debug.Log("<Color=blue><b>_____RECEIVE___</b></Color>" + recvedata + "<Color=red><b>____TIME_____</b></Color>" + System.DateTime.Now);
        }
        if (eventReceiver != null)
        {
            eventReceiver.DataReceive(recvedata);
        }
    }

    public void OnReceivePong(SocketIOEvent e)
    {
        Debug.Log("HB Recv....");
        _socketState = SocketState.Running;
        isPongReceived = true;
    }

    /// <summary>
    /// After a 5 s start delay, each round sends hb, waits 2 s and checks for a reply. Misses count
    /// up, and because the test is greater than 2 the socket closes on the third straight miss,
    /// about 6 s without replies. While not connected it idles 1 s per round. Real-time waits keep
    /// it running when timeScale is 0.
    /// </summary>
    IEnumerator CheckPingTimeOut()
    {
        yield return new WaitForSecondsRealtime(5f);
        while (true)
        {
            if (IsConnected())
            {
                isPongReceived = false;
                socket.Emit("hb", new JSONObject());
                float delayTimeout = 2f;
                int max_count = 2;
                yield return new WaitForSecondsRealtime(delayTimeout);
                if (isPongReceived)
                {
                    pingMissCounter = 0;
                    no_Connection = true;
                }
                else
                {
                    pingMissCounter++;
                    if (pingMissCounter > max_count)
                    {
                        no_Connection = false;
                        pingMissCounter = 0;
                        CloseSocket();
                    }
                }
            }
            else
            {
                yield return new WaitForSecondsRealtime(1f);
            }
        }


    }

    /// <summary>
    /// Connects only when the state is neither Open nor Running.
    /// </summary>
    internal void Connect()
    {
        if (!IsConnected())
        {
            Debug.Log("<Color=yellow><b>_____Socket Connect_______</b></Color>" + _socketState);
            socket.Connect();
        }
    }

    void checkandreconnectsocket()
    {
        if (isSocketClosed)
        {
            isSocketClosed = false;
            StartCoroutine(CheckAndReConnectSocket());
        }
    }

    /// <summary>
    /// Checks once a second while the state is Close or Error. When internet is present it marks
    /// Connecting, requests a relogin on open, connects and stops; if the state changes by other
    /// means, the loop ends without connecting.
    /// </summary>
    IEnumerator CheckAndReConnectSocket()
    {
        while (_socketState == SocketState.Close || _socketState == SocketState.Error)
        {
            if (NetworkCheck.IsInternetConnection())
            {
                Debug.Log("RECONECT...");
                isCanSendRLR = true;
                _socketState = SocketState.Connecting;
                Connect();
                break;
            }

            yield return new WaitForSecondsRealtime(1f);
        }
    }

    /// <summary>
    /// Closes only when internet is missing and the state is not already Close; isInternetIssue is
    /// what later lets Update send the relogin.
    /// </summary>
    internal void CheckInternetAndCloseSocket()
    {
        if (!NetworkCheck.IsInternetConnection() && _socketState != SocketState.Close)
        {
            Debug.Log("<Color=red>Socket close when no internet >>>>>>>>>></Color>");
            isInternetIssue = true;
            socket.sid = "";
            socket.Close();
        }
    }

    internal bool IsConnected()
    {
        bool isCon = false;
        switch (_socketState)
        {
            case SocketState.Open:
                isCon = true;
                break;
            case SocketState.Running:
                isCon = true;
                break;
        }
        return isCon;
    }

    internal void CloseSocket()
    {
        if (IsConnected())
        {
            Debug.Log("<Color=red>Socket close when no Ping miss >>>>>>>>>></Color>");
            socket.sid = "";
            socket.Close();
        }
    }

    void Update()
    {
        switch (_socketState)
        {
            case SocketState.Close:
                break;
            case SocketState.Connecting:
                break;
            case SocketState.Open:
                break;
            case SocketState.Running:
                break;
            case SocketState.Error:
                break;
        }

        // On the first frame that is Open after an open event, a relogin is sent only if both a
        // close or reconnect and an internet loss came before it; isCanSendRLR is cleared whether
        // or not isInternetIssue was set.
        if (socketopen && _socketState == SocketState.Open)
        {
            socketopen = false;
            if (isCanSendRLR)
            {
                isCanSendRLR = false;
                if (isInternetIssue)
                {
                    App_RLR();
                    isInternetIssue = false;
                }
            }
        }
        if (SocketClosed)
        {
            SocketClosed = false;
        }
    }

    // internet and support ok case
    public void INTERNET_OK()
    {
        no_Connection = false;

        Invoke("LOST_AGAIN", 5f);

    }
    void LOST_AGAIN()
    {
        if (_socketState == SocketState.Close || _socketState == SocketState.Error)
        {
            // no socket connection
            no_Connection = true;
        }
    }

    /// <summary>
    /// Pausing inside a game scene sends that game's close request, chosen by scene name, then
    /// loads FunGameScene and returns without a session check; a scene not in the list still loads
    /// FunGameScene. Pausing in FunGameScene and every resume queue a session check.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (SceneManager.GetActiveScene().name != "FunGameScene")
            {
                Debug.Log("<Color=red>Close Table When Appliction on Background >>>>>>>>>></Color>");
                if (SceneManager.GetActiveScene().name == "AndarBahar")
                {
                    SendData(SocketEventManager.Inst.ANDAR_BAHAR_CLOSE_GAME());
                }
                else if (SceneManager.GetActiveScene().name == "FunTarget")
                {
                    SendData(SocketEventManager.Inst.FUN_CLOSE_GAME());
                }
                else if (SceneManager.GetActiveScene().name == "FunRoulette")
                {
                    SendData(SocketEventManager.Inst.ROULETTE_CLOSE_GAME());
                }
                else if (SceneManager.GetActiveScene().name == "TripleFun")
                {
                    SendData(SocketEventManager.Inst.TRIPLE_CLOSE_GAME());
                }
                else if (SceneManager.GetActiveScene().name == "SuperGoldenWheel")
                {
                    SendData(SocketEventManager.Inst.SUPER_GOLDEN_WHEEL_CLOSE_GAME());
                }
                else if (SceneManager.GetActiveScene().name == "Bingo")
                {
                    SendData(SocketEventManager.Inst.BINGO_CLOSE_GAME());
                }
                else if (SceneManager.GetActiveScene().name == "ChampionPoker")
                {
                    SendData(SocketEventManager.Inst.CP_POKER_CLOSE_GAME());
                }
                else if (SceneManager.GetActiveScene().name == "Checker")
                {
                    SendData(SocketEventManager.Inst.CHECKER_CLOSE_GAME());
                }
                else if (SceneManager.GetActiveScene().name == "FeverJokerBonus")
                {
                    SendData(SocketEventManager.Inst.FEVER_J_BONUS_CLOSE_GAME());
                }
                else if (SceneManager.GetActiveScene().name == "GiantJackpot")
                {
                    SendData(SocketEventManager.Inst.GIANT_JECKPOT_CLOSE_GAME());
                }
                else if (SceneManager.GetActiveScene().name == "JokerBonus")
                {
                    SendData(SocketEventManager.Inst.JOKER_BONUS_CLOSE_GAME());
                }
                else if (SceneManager.GetActiveScene().name == "Keno")
                {
                    SendData(SocketEventManager.Inst.KENO_CLOSE_GAME());
                }
                else if (SceneManager.GetActiveScene().name == "Lucky8Line")
                {
                    SendData(SocketEventManager.Inst.LUCKY_8_LINE_CLOSE_GAME());
                }
                else if (SceneManager.GetActiveScene().name == "No Hold")
                {
                    SendData(SocketEventManager.Inst.NO_HOLD_CLOSE_GAME());
                }
                SceneManager.LoadScene("FunGameScene");
                return;
            }
        }
        CheckSessionCall();
    }

    Coroutine session;

    /// <summary>
    /// Restarts the wait so only one CHECK_SESSION is pending; repeated opens or resumes before
    /// connecting send just one.
    /// </summary>
    void CheckSessionCall()
    {
        if (session != null)
            StopCoroutine(session);
        session = StartCoroutine(SessionInfo());
    }

    IEnumerator SessionInfo()
    {
        yield return new WaitUntil(() => IsConnected());
        SendData(SocketEventManager.Inst.CHECK_SESSION());
    }

    internal void DisconnectSocket()
    {
        socket.sid = "";
        socket.Close();
    }

    /// <summary>
    /// Sends a login with the saved username and the in-memory password.
    /// </summary>
    public void App_RLR()
    {
        if (AppPause)
        {
            AppPause = false;
        }
        Inst.SendData(SocketEventManager.Inst.AppLunchDetails(PlayerPrefs.GetString("username"), GS.Inst._userData.UPASS));
    }
    /// <summary>
    /// Clears the stored username and userpass keys on quit.
    /// </summary>
    private void OnApplicationQuit()
    {
        PlayerPrefs.SetString("username", "");
        PlayerPrefs.SetString("userpass", "");
    }
}


/// <summary>
/// Holds the logged-in user's account values, filled from login and wallet replies; after login
/// TotalChips already includes WonChips.
/// </summary>
public class UserData
{
    public string Id = "";
    public string Name = "";
    public string UID = "";
    public string UPASS = "";
    public double TotalChips = 0;
    public double WonChips = 0;

    public string CurrentTableId = "";
}
