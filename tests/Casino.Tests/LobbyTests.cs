/*
 * Covers login, session, transfer, lobby and settings behaviour. Tests that need real round trips
 * start a Server and connect a Client to Server.Url, then poll conditions with WaitFor. The other
 * tests build an unconnected Client and hand in server messages through Receive or Login. Saved
 * credentials live in PlayerPrefs under username and userpass. Several tests check what is kept
 * there and what reaches requests and the error log.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Casino.Tests
{
    public class LobbyTests
    {
        static Client LoggedIn(string id, string password, bool remember = false)
        {
            var client = new Client(Server.Url);
            // The helper waits until the socket reports connected before typing anything.
            Assert.True(client.WaitFor(() => SocketHandler.Inst.IsConnected()));
            client.Do("type Input_UserName " + id);
            client.Do("type Input_Password " + password);
            // The remember toggle is always set explicitly, so each caller decides whether the
            // login is saved.
            client.Do("toggle Rem_Pass_Toggle " + (remember ? "on" : "off"));
            client.Do("press LoginHendler.LOGIN");
            // A predicate that never holds turns WaitFor into a plain 0.5-second wait for the
            // server's answer.
            client.WaitFor(() => false, 0.5f);
            return client;
        }

        /// <summary>Logged in from the login screen with the toggle on, the server's answer handed in.</summary>
        static Client Remembered()
        {
            var client = new Client();
            client.Do("type Input_UserName 10000001");
            client.Do("type Input_Password pass1");
            client.Do("toggle Rem_Pass_Toggle on");
            client.Do("press LoginHendler.LOGIN");
            // Login supplies the success reply the pressed button would otherwise wait for.
            // Clearing Sent leaves only the requests made afterwards for the test to inspect.
            client.Login();
            client.Sent.Clear();
            return client;
        }

        [Fact]
        public void StartConnectsAsksForTheSessionShowsTheLoginAndAnswersHeartbeats()
        {
            using var server = new Server();
            var client = new Client(Server.Url);
            Assert.Equal("Please Now Login", client.Text("resTxt"));
            // At start the login prompt shows and a CHECK_SESSION request goes out.
            Assert.True(client.WaitFor(() => client.Request("CHECK_SESSION") != null));
            // After 5.1 seconds a heartbeat has gone out and its pong arrives, while the prompt
            // stays unchanged.
            client.Run(5.1f);
            Assert.True(client.WaitFor(() => SocketHandler.Inst.isPongReceived, 3));
            Assert.Equal("Please Now Login", client.Text("resTxt"));
            client.Sent.Clear();
            // Resuming the app asks for the session again; Sent was cleared first, so the request
            // seen is a new one.
            client.Do("resume");
            Assert.True(client.WaitFor(() => client.Request("CHECK_SESSION") != null, 2));
        }

        [Theory]
        [InlineData("1234567", "pass1", "Please Enter Ten Digit LoginID")]
        [InlineData("10000001", "", "Please Enter correct Password")]
        public void LoginChecksTheIdAndPasswordBeforeSending(string id, string password, string message)
        {
            var client = new Client();
            client.Do("type Input_UserName " + id);
            client.Do("type Input_Password " + password);
            client.Do("press LoginHendler.LOGIN");
            // An ID that is not ten digits (1234567 has seven) or an empty password is refused
            // locally with a message.
            Assert.Equal(message, client.Text("resTxt"));
            // AppLunchDetails is the login request, and it is never sent for refused input.
            Assert.Null(client.Request("AppLunchDetails"));
        }

        [Fact]
        public void LoginWithAWrongPasswordShowsTheServersMessageAndClearsThePassword()
        {
            using var server = new Server();
            var client = LoggedIn("10000001", "wrong");
            Assert.Equal("Wrong Password", client.Text("resTxt"));
            // After the refusal the password field is emptied, and the login screen stays open.
            Assert.Null(client.Text("Input_Password"));
            Assert.True(GameObject.Find("LoginScreen").activeSelf);
        }

        [Theory]
        [InlineData(true, "10000001")]
        [InlineData(false, "")]
        public void LoginOpensTheLobbyAndTheToggleKeepsOrDropsTheSavedLogin(bool remember, string saved)
        {
            using var server = new Server();
            // Standard error is captured so the test can check that the password never reaches the
            // log.
            var stderr = Console.Error;
            var log = new StringWriter();
            Console.SetError(log);
            var client = LoggedIn("10000001", "pass1", remember);
            Assert.Equal("GKAsha", client.Text("membIdText"));
            Assert.Equal("10000.00", client.Text("pointText"));
            Assert.Null(GameObject.Find("LoginScreen"));
            // With the toggle on the ID is saved; with it off, username stays empty.
            Assert.Equal(saved, PlayerPrefs.GetString("username"));
            // Pressing login again from the lobby must leave the saved ID unchanged.
            client.Do("press LoginHendler.LOGIN");
            client.WaitFor(() => false, 0.5f);
            Console.SetError(stderr);
            Assert.Equal(saved, PlayerPrefs.GetString("username"));
            // The password is never saved, whichever way the toggle is set.
            Assert.Equal("", PlayerPrefs.GetString("userpass"));
            Assert.DoesNotContain("pass1", log.ToString());
        }

        [Fact]
        public void TransfersGoOutAndTheReceiverAcceptsOneAndRejectsAnother()
        {
            using var server = new Server();
            var client = LoggedIn("10000001", "pass1");
            // Each refused transfer shows its own reason: a wrong PIN, an unknown receiver, and an
            // amount of 10001 that exceeds the 10000 balance.
            foreach (var (to, amount, pin, message) in new[] { ("Bhavin", "100", "9999", "Wrong Pin"), ("Nobody", "100", "1111", "Receiver not found"), ("Bhavin", "10001", "1111", "Not enough points") })
            {
                client.Do("type recieverInput " + to);
                client.Do("type amountInput " + amount);
                client.Do("type pinInput " + pin);
                client.Do("press GKManuManager.TransferButton");
                Assert.True(client.WaitFor(() => client.Text("pointTransferResponse") == message));
            }
            foreach (var amount in new[] { "100", "250" })
            {
                client.Do("type recieverInput Bhavin");
                client.Do("type amountInput " + amount);
                client.Do("type pinInput 1111");
                client.Do("press GKManuManager.TransferButton");
                // Sent transfers appear as pending, with the newest listed as entry 1.
                Assert.True(client.WaitFor(() => client.Text("transactionText")?.StartsWith("1. Asha > Bhavin " + amount + " pending") == true));
            }
            // The two sends of 100 and 250 leave 10000 − 350 = 9650.
            Assert.Equal("9650.00", client.Text("pointText"));

            // The receiving account logs in; its entry 1 is the 250 and entry 2 is the 100.
            client = LoggedIn("10000002", "pass2");
            client.Do("press GKManuManager.AcceptButton 1");
            Assert.True(client.WaitFor(() => client.Text("transactionText")?.Contains("250 accepted") == true));
            client.Do("press GKManuManager.RejectButton 2");
            Assert.True(client.WaitFor(() => client.Text("transactionText")?.Contains("100 rejected") == true));
            // Accepting the 250 gives 10000 + 250 = 10250; the rejected 100 is not added.
            Assert.Equal("10250.00", client.Text("pointText"));
            // Rejecting the same entry a second time is answered with Transfer not found.
            client.Do("press GKManuManager.RejectButton 2");
            Assert.True(client.WaitFor(() => client.Text("page_2_ResponseText") == "Transfer not found"));

            client = LoggedIn("10000001", "pass1");
            // The rejected 100 has gone back to the sender, giving 9650 + 100 = 9750.
            Assert.Equal("9750.00", client.Text("pointText"));
        }

        [Fact]
        public void UpdatedWalletShowsTheNewPointsInTheLobby()
        {
            var client = new Client();
            client.Login();
            client.Receive("UPDATED_WALLET", "{\"chips\":1234.5,\"game_winning\":0}");
            // Chips of 1234.5 are shown with two decimals.
            Assert.Equal("1234.50", client.Text("pointText"));
        }

        [Fact]
        public void EachGameButtonSendsItsGameInfo()
        {
            var client = new Client();
            client.Login();
            var buttons = new[] { "AndarBahar:ANDAR_BAHAR", "FunTarget:SINGLE_CHANCE_3D_ONE", "FunRoulette:ROULETTE", "TripleFun:TRIPLE", "Bingo:BINGO", "SuperGoldenWheel:SUPER_GOLDEN_WHEEL", "NoHold:NO_HOLD", "Keno:KENO", "Lucky8Line:LUCKY_8_LINE", "JokerBonus:JOKER_BONUS", "GiantJackpot:GIANT_JECKPOT", "FeverJokerBonus:FEVER_J_BONUS", "ChampionPoker:CP_POKER", "Checker:CHECKER" };
            // Each pair holds a button name and an event prefix; pressing the button must make
            // that game's GAME_INFO request the last one sent.
            foreach (var pair in buttons.Select(b => b.Split(':')))
            {
                client.Do("press GKManuManager." + pair[0] + "Button");
                Assert.Equal("\"" + pair[1] + "_GAME_INFO\"", client.Sent.Last().GetField("en").ToString());
            }
        }

        [Fact]
        public void TheServerRefusesTheAbsentGamesAndTheLobbyStays()
        {
            using var server = new Server();
            var client = LoggedIn("10000001", "pass1");
            foreach (var game in new[] { "TripleFun", "Bingo", "NoHold", "Keno", "JokerBonus", "ChampionPoker" })
            {
                // The server refuses these six games; after each attempt the scene is still the
                // lobby and the member name is unchanged.
                client.Do("press GKManuManager." + game + "Button");
                client.WaitFor(() => false, 0.3f);
                Assert.Equal("FunGameScene", Host.sceneName);
                Assert.Equal("GKAsha", client.Text("membIdText"));
            }
        }

        [Fact]
        public void AfterTheServerRestartsTheClientReconnectsAndLogsInAgain()
        {
            var server = new Server();
            // The toggle is on, so a saved login exists for the reconnect to use.
            var client = LoggedIn("10000001", "pass1", true);
            server.Dispose();
            Assert.True(client.WaitFor(() => !SocketHandler.Inst.IsConnected()));
            using var again = new Server();
            // The first AppLunchDetails came from the manual login. A second one within 15 seconds
            // shows the client reconnected and logged in again unaided.
            Assert.True(client.WaitFor(() => client.Sent.Count(s => s.ToString().Contains("\"en\":\"AppLunchDetails\"")) == 2, 15));
            Assert.True(client.WaitFor(() => client.Text("resTxt") == "Login Successfull"));
            Assert.Equal("GKAsha", client.Text("membIdText"));
        }

        [Fact]
        public void ASecondLoginElsewhereExpiresThisOneAndItStaysLoggedOut()
        {
            var client = Remembered();
            // An OSR message with an empty string expires the session: the expiry message shows
            // and the login screen returns.
            client.Receive("OSR", "\"\"");
            client.Run(0.5f);
            Assert.Equal("ID Expire!", client.Text("resTxt"));
            Assert.True(GameObject.Find("LoginScreen").activeSelf);
            // After the expiry, an invalid-session answer sends a login with an empty name and
            // password, so the saved login is no longer used.
            client.Receive("CHECK_SESSION", "{\"is_valid\":false}");
            Assert.Equal("\"\"", client.Request("AppLunchDetails").GetField("user_name").ToString());
            Assert.Equal("\"\"", client.Request("AppLunchDetails").GetField("password").ToString());
        }

        [Fact]
        public void ASessionAnsweredNotValidLogsInAgainWithTheSavedLogin()
        {
            var client = Remembered();
            // Without an expiry first, the same answer logs in again with the saved ID and
            // password.
            client.Receive("CHECK_SESSION", "{\"is_valid\":false}");
            Assert.Equal("\"10000001\"", client.Request("AppLunchDetails").GetField("user_name").ToString());
            Assert.Equal("\"pass1\"", client.Request("AppLunchDetails").GetField("password").ToString());
        }

        [Fact]
        public void CloseQuitsAndClearsTheSavedLoginAndTheScreenModeChanges()
        {
            var client = new Client();
            // The last argument picks the screen mode: false gives windowed and true gives a
            // full-screen window.
            client.Do("press DontDestroyOnLoads.ChangeResolution 800 600 false");
            Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
            client.Do("press DontDestroyOnLoads.ChangeResolution 1280 900 true");
            Assert.Equal(FullScreenMode.FullScreenWindow, Screen.fullScreenMode);
            // The saved values are set by hand so the close button can be seen clearing them.
            PlayerPrefs.SetString("username", "10000001");
            PlayerPrefs.SetString("userpass", "pass1");
            // Close marks the host as quitting and empties both saved values.
            client.Do("press LoginHendler.BTNCLOSE");
            Assert.True(Host.quitting);
            Assert.Equal("", PlayerPrefs.GetString("username"));
            Assert.Equal("", PlayerPrefs.GetString("userpass"));
        }

        [Fact]
        public void EveryTextTheGamesAskForIsThereAndDigitsTurnGujarati()
        {
            new Client();
            // The named keys are joined by numbered message keys, each number formatted with three
            // digits so 4 becomes strMsg004. Every key must resolve to a non-empty string.
            var keys = "str2Pairs str3ofaKind str4ofaKind strAndar strBahar strBet strBetOk strBig strCancel strCancelBet strCancelSpecificBet strChart strD-UpGame strDeal strDup strEven strExit strFJBMsg1 strFJBMsg2 strFJBMsg3 strFlush strFullHouse strGameKing strGameOver strHalfTake strHold strJackesBetter strMainGame strOdd strPrevBet strRoyalFlush strSelect strSmall strStarFlush strStart strStraight strTake strTotalBet strWheelZoomOff strWheelZoomOn strMsg001 strMsg002 strMsg100"
                .Split(' ').Concat(new[] { 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 37, 40, 41, 43, 44, 45, 46, 48, 49, 50, 51, 52, 53, 54, 55, 56, 57 }.Select(n => "strMsg" + n.ToString("000")));
            Assert.All(keys, key => Assert.NotEqual("", LanguageManager.getLanguageValues(key)));
            // Number conversion is checked against a fixed string in the Gujarati font.
            Assert.Equal("ÔÒÔÕ", LanguageManager.getNumbersInGujaratiFont(2023));
        }
    }
}
