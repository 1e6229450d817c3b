/*
 * Plays the Checker table end to end through Client. Each test logs in, hands in a
 * CHECKER_GAME_INFO message to open the table, then drives clicks and keys and hands in the
 * server's replies. It then reads the shown texts, the lit stars and the requests sent. Info,
 * Result and Dup build the three kinds of server data by joining strings, and Join and Spin chain
 * the usual opening steps. The last test plays over a real socket against the node server that
 * Server starts, so Step, Play and Until pace game frames against the wall clock and the heartbeat
 * flag.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Casino.Tests
{
    public class CheckerTests
    {
        /// <summary>
        /// Name of the text that holds the table's prompt line.
        /// </summary>
        const string Msg = "txtmsgbox";

        // The last round's bets: 2 on 2-2, 5 on 3-3, 1 on 4-4 (cell (row-1)*5 + (col-1)).
        static readonly int[] LastBets = Enumerable.Range(0, 25).Select(i => i == 6 ? 2 : i == 12 ? 5 : i == 18 ? 1 : 0).ToArray();

        /// <summary>
        /// The wallet is spliced in as raw JSON text, so "1500.5" and "12" arrive as numbers. Every
        /// call carries LastBets, the same result_card and dupresult, and ticket CHK-123, which
        /// later Take and Odd requests echo. The result_card "2412331551" is shown as its pairs'
        /// first digits 2 1 3 1 5 over their second digits 4 2 3 5 1.
        /// </summary>
        static string Info(string wallet = "1500.5", int win = 0, int stars = 2, int bonus = 0) =>
            "{\"total_wallet\":" + wallet + ",\"bets\":{" + string.Join(",", LastBets.Select((b, i) => "\"" + i + "\":" + b)) + "}," +
            "\"winNumber1\":5,\"winNumber2\":1,\"winBhavAmount\":15,\"mainX\":0,\"winAmount\":" + win + ",\"dupFevBonus\":" + bonus +
            ",\"starGlowCount\":" + stars + ",\"dupWinNumber\":7,\"ticket_id\":\"CHK-123\",\"result_card\":\"2412331551\",\"dupresult\":\"73190\"}";

        /// <summary>
        /// The theory below traces winBhav as an index into the payout table, with mainX 1 doubling
        /// the win. The ticket moves on to CHK-124.
        /// </summary>
        static string Result(int row, int col, int winBhav, int mainX = 0) =>
            "{\"winNumber1\":" + row + ",\"winNumber2\":" + col + ",\"winBhav\":" + winBhav + ",\"mainX\":" + mainX + ",\"ticket_id\":\"CHK-124\"}";

        /// <summary>
        /// dupX 1 makes a right guess pay four times rather than two, and the parity flag is sent
        /// exactly as the caller passes it.
        /// </summary>
        static string Dup(int number, int dupX, bool odd) =>
            "{\"dupWinNumber\":" + number + ",\"dupX\":" + dupX + ",\"isOdd\":" + (odd ? "true" : "false") + "}";

        // The lobby's join: logged in, then the server's CHECKER_GAME_INFO loads scene 14.
        static Client Join(string info)
        {
            var client = new Client();
            client.Login();
            client.Receive("CHECKER_GAME_INFO", info);
            // Gives the scene change that the game info starts time to finish before any text is
            // read.
            client.Run(0.2f);
            return client;
        }

        // Start on the last bets, the server's result, and the spin to its end.
        static void Spin(Client client, string result)
        {
            // Return stakes the last bets again, as StartButton does in a later test. The reply
            // starts the wheels, and 1.1 s covers the spin to its stop.
            client.Do("key Return");
            client.Receive("CHECKER_PLACE_BET", result);
            client.Run(1.1f);
        }

        /// <summary>
        /// The star tally is read as the number of star objects that are playing.
        /// </summary>
        static int Stars() => Checker.Instance.star.Count(s => s.isPlaying);
        /// <summary>
        /// GetField returns JSON text, so the event name is compared with its quotes.
        /// </summary>
        static int Sent(Client client, string en) => client.Sent.Count(s => s.GetField("en").ToString() == "\"" + en + "\"");

        [Fact]
        public void JoinShowsTheWalletLastBetsResultsAndStarsAndOpensOnAnUnclaimedWin()
        {
            // A win of 200 makes the table open on an unclaimed win, and 3 stars light three star
            // objects.
            var client = Join(Info(win: 200, stars: 3));

            Assert.Equal("Checker", Host.sceneName);
            // The credit keeps two decimals, so 1500.5 shows as 1500.50.
            Assert.Equal("1500.50", client.Text("txtcredit"));
            Assert.Equal(new[] { "2", "5", "1" }, new[] { client.Text("txtbet_6"), client.Text("txtbet_12"), client.Text("txtbet_18") });
            Assert.Equal("2 1 3 1 5 / -  -  -  -  -  / 4 2 3 5 1", client.Text("g_tmLastFiveMain"));
            // Unlike result_card, the dupresult "73190" is shown digit by digit.
            Assert.Equal("7 3 1 9 0", client.Text("g_tmLastFiveDouble"));
            Assert.Equal(3, Stars());
            Assert.Equal("200", client.Text("txtwinner"));
            Assert.Equal("You win! Press Take or play Odd / Even", client.Text(Msg));

            // Alpha3 sends the same type "1" as OddButton, with the join's ticket CHK-123. A
            // pending win from the join can therefore be doubled without a spin first.
            client.Do("key Alpha3");
            Assert.Equal("{\"ticket_id\":\"CHK-123\",\"type\":\"1\"}", client.Request("CHECKER_ODD_EVEN").ToString());
        }

        [Fact]
        public void BetsByClickKeyHighlightAndHold()
        {
            var client = Join(Info());

            // Bets land on cell (row-1)*5 + (col-1). Clicking 2-3 bets on cell 7, Alpha0 on 9,
            // Keypad1 on 10 and F5 on 24. Tab and RightArrow move the highlight to 2-1, so B bets
            // on cell 5, and the 0.5 s hold puts 4 on cell 4.
            client.Do("click BetButton_2-3");
            client.Do("key Alpha0");
            client.Do("key Keypad1");
            client.Do("key F5");
            client.Do("key Tab");
            client.Do("key RightArrow");
            client.Do("key B");
            client.Do("hold BetButton_1-5 0.5");

            // the first bet clears the last round's; the highlight goes from 1-1 to 2-1; holding repeats every 0.15 s
            var cells = new[] { 12, 7, 9, 10, 24, 5, 4 }.Select(i => client.Text("txtbet_" + i));
            Assert.Equal(new[] { "0", "1", "1", "1", "1", "1", "4" }, cells);
            // The cleared last bets are not charged: 1500.5 less the nine new chips gives 1491.50.
            Assert.Equal("1491.50", client.Text("txtcredit"));
        }

        [Fact]
        public void ACellStopsAtAThousand()
        {
            var client = Join(Info(wallet: "5000"));

            // At one chip each 0.15 s, a 160 s hold would pass 1000 many times over, yet cell 0
            // stops at 1000. Alpha1, which also bets on cell 0, then adds nothing.
            client.Do("hold BetButton_1-1 160");
            client.Do("key Alpha1");

            Assert.Equal("1000", client.Text("txtbet_0"));
            // Only the 1000 staked leaves the wallet: 5000 - 1000 = 4000.00.
            Assert.Equal("4000.00", client.Text("txtcredit"));
        }

        [Fact]
        public void StartRepeatsTheLastBetsAndTheWheelsStopOnTheServersResult()
        {
            var client = Join(Info());

            client.Do("click StartButton");
            // Start repeats LastBets without a click, so cell 12 is sent as "5". The 2 + 5 + 1 = 8
            // chips leave 1500.5 - 8 = 1492.50 before the reply arrives.
            Assert.Equal("\"5\"", client.Request("CHECKER_PLACE_BET").GetField("card_details").GetField("12").ToString());
            Assert.Equal("1492.50", client.Text("txtcredit"));
            client.Receive("CHECKER_PLACE_BET", Result(3, 4, 15));
            Assert.Equal("Good Luck!", client.Text(Msg));
            client.Run(1.1f);

            var checker = Checker.Instance;
            // A result of row 3, column 4 ends on these exact wheel angles, while numSlot may
            // settle on either of two angles.
            Assert.Equal(144f, checker.bigWheel.localRotation.z);
            Assert.Equal(216f, checker.smallWheel.localRotation.z);
            Assert.Contains(checker.numSlot.localRotation.x, new[] { 357.3f, 141.2f });
            // The new pair 3-4 joins the right of each row, and the oldest pair, 2-4, drops off
            // the left.
            Assert.Equal("1 3 1 5 3 / -  -  -  -  -  / 2 3 5 1 4", client.Text("g_tmLastFiveMain"));
        }

        // 2 on 2-2, 5 on 3-3, 1 on 4-4; bellymaindata[15] = 20, [33] = 500, [13] = 100, [0] = 10
        [Theory]
        [InlineData(3, 3, 15, 0, "100", "You win! Press Take or play Odd / Even")]
        [InlineData(2, 2, 33, 1, "2000", "You win! Press Take or play Odd / Even")]
        [InlineData(4, 4, 13, 1, "200", "You win! Press Take or play Odd / Even")]
        [InlineData(3, 2, 0, 0, "0", "No win. Place a new bet")]
        public void TheCellAtRowAndColumnWinsItsBetTimesThePayoutTwiceWithTheLogo(int row, int col, int winBhav, int mainX, string win, string message)
        {
            // Traced from LastBets: 3-3 is cell 12, paying 5 × 20 = 100. 2-2 is cell 6, paying 2 ×
            // 500 = 1000, doubled by mainX to 2000. 4-4 is cell 18, paying 1 × 100 × 2 = 200. 3-2
            // is cell 11, which has no bet, so it pays 0.
            var client = Join(Info());

            Spin(client, Result(row, col, winBhav, mainX));

            Assert.Equal(win, client.Text("txtwinner"));
            Assert.Equal(message, client.Text(Msg));
        }

        [Fact]
        public void AfterALossStartRepeatsTheBetOnlyWhileTheWalletCoversIt()
        {
            // A wallet of 12 covers one repeat of the eight chips, leaving 4.00, but not a second.
            var client = Join(Info(wallet: "12"));

            Spin(client, Result(1, 1, 0));
            Assert.Equal("No win. Place a new bet", client.Text(Msg));
            Assert.Equal("4.00", client.Text("txtcredit"));
            client.Do("key Return");

            Assert.Equal("Insufficient balance", client.Text(Msg));
            // The refused Start sends no request and leaves the wallet untouched, so the spin's
            // request is the only one.
            Assert.Equal(1, Sent(client, "CHECKER_PLACE_BET"));
            Assert.Equal("4.00", client.Text("txtcredit"));
        }

        [Fact]
        public void TakeCountsTheWinIntoTheWalletTheServerReports()
        {
            var client = Join(Info());
            Spin(client, Result(3, 3, 15));

            // Space is Take, and it claims with the spin's ticket CHK-124.
            client.Do("key Space");
            Assert.Equal("{\"ticket_id\":\"CHK-124\"}", client.Request("CHECKER_CLAIM").ToString());
            // The shown wallet becomes the reported chips, here 1492.5 plus the 100 win. The
            // CHECKER_CLAIM reply and 2 s then zero the win and reset the prompt.
            client.Receive("UPDATED_WALLET", "{\"chips\":1592.5,\"game_winning\":0}");
            client.Receive("CHECKER_CLAIM", "{\"ticket_id\":\"CHK-124\"}");
            client.Run(2);

            Assert.Equal("1592.50", client.Text("txtcredit"));
            Assert.Equal("0", client.Text("txtwinner"));
            Assert.Equal("No win. Place your bet for the next game", client.Text(Msg));
        }

        [Fact]
        public void OddOrEvenFlipsToTheDoubleUpWheelDoublesOrLosesTheWinAndFlipsBack()
        {
            var client = Join(Info());
            Spin(client, Result(3, 3, 15));

            client.Do("click OddButton");
            Assert.Equal("\"1\"", client.Request("CHECKER_ODD_EVEN").GetField("type").ToString());
            Assert.Equal("101", client.Text("txtdupbonus"));
            client.Receive("CHECKER_ODD_EVEN", Dup(7, 0, true));
            // The double-up number 7 is odd, so the 100 doubles to 200. A star is added to the
            // join's 2, and 7 enters the double-up history on the right.
            client.Run(2.1f);
            Assert.Equal("200", client.Text("txtwinner"));
            Assert.Equal(3, Stars());
            Assert.Equal("3 1 9 0 7", client.Text("g_tmLastFiveDouble"));
            Assert.Equal("You win! Press Take to collect", client.Text(Msg));

            // Even against 3 loses the 200, and the star count falls back to 2. After 2 more
            // seconds the table waits for a new bet.
            client.Do("click EvenButton");
            client.Receive("CHECKER_ODD_EVEN", Dup(3, 0, false));
            client.Run(1.1f);
            Assert.Equal("0", client.Text("txtwinner"));
            Assert.Equal(2, Stars());
            client.Run(2);
            Assert.Equal("No win. Place your bet for the next game", client.Text(Msg));
            client.Do("key Return");
            // Return then sends a second spin request, so Start still works after a lost
            // double-up.
            Assert.Equal(2, Sent(client, "CHECKER_PLACE_BET"));
        }

        [Theory]
        [InlineData("key O", 7, 0, "200", 3)]
        [InlineData("key O", 7, 1, "400", 4)]
        [InlineData("key E", 4, 1, "400", 4)]
        [InlineData("key S", 5, 0, "0", 1)]
        [InlineData("key Alpha1", 2, 1, "0", 0)]
        public void TheDoubleUpPaysTheRightParityTwiceOrFourTimesWithTheLogoAndMovesTheStars(string key, int number, int dupX, string win, int stars)
        {
            // Each row starts from a pending win of 100 with 2 stars. A right guess doubles the
            // win, or quadruples it with dupX 1, and adds one or two stars. The two losing rows
            // end at 1 and 0 stars.
            var client = Join(Info(win: 100, stars: 2));

            client.Do(key);
            client.Receive("CHECKER_ODD_EVEN", Dup(number, dupX, key != "key E" && key != "key S"));
            client.Run(1.1f);

            Assert.Equal(win, client.Text("txtwinner"));
            Assert.Equal(stars, Stars());
        }

        [Theory]
        [InlineData(10, 0, "200")]
        [InlineData(9, 1, "400")]
        [InlineData(10, 1, "400")]
        public void AtElevenStarsTheFeverBonusIsPaidAndStartWorksAfterwards(int stars, int dupX, string win)
        {
            // The join's stars plus those added by the winning double-up reach the fever: 10 + 1,
            // 9 + 2 and 10 + 2 all show 11 stars, never 12.
            var client = Join(Info(win: 100, stars: stars, bonus: 120));

            client.Do("key O");
            client.Receive("CHECKER_ODD_EVEN", Dup(9, dupX, true));
            client.Run(1.1f);
            Assert.Equal("Fever bonus is being credited", client.Text(Msg));
            Assert.Equal(11, Stars());
            // After 5 s the bonus has been credited, its text is gone and the stars are back at 0,
            // while the doubled win is still pending.
            client.Run(5);
            Assert.Equal("1621.50", client.Text("txtcredit"));
            Assert.Null(client.Text("txtdupbonus"));
            Assert.Equal(0, Stars());

            client.Do("key Space");
            // The claim reply reports the wallet with the win added. Start must then send this
            // test's only CHECKER_PLACE_BET.
            client.Receive("UPDATED_WALLET", "{\"chips\":" + (1621.5 + int.Parse(win)) + ",\"game_winning\":0}");
            client.Receive("CHECKER_CLAIM", "{\"ticket_id\":\"CHK-123\"}");
            client.Run(5);
            Assert.Equal("No win. Place your bet for the next game", client.Text(Msg));
            client.Do("key Return");
            Assert.Equal(1, Sent(client, "CHECKER_PLACE_BET"));
        }

        [Theory]
        [InlineData("click ExitButton")]
        [InlineData("key Escape")]
        [InlineData("pause")]
        public void LeaveClosesTheTableAndReturnsToTheLobbyWithTheWalletFromChips(string command)
        {
            // Exit, Escape and pausing all leave the same way: a CHECKER_CLOSE_GAME request, then
            // the reply's Chips shown in the lobby as 1692.50.
            var client = Join(Info());

            client.Do(command);
            Assert.NotNull(client.Request("CHECKER_CLOSE_GAME"));
            client.Receive("CHECKER_CLOSE_GAME", "{\"Chips\":1692.5}");
            client.Run(0.1f);

            Assert.Equal("FunGameScene", Host.sceneName);
            Assert.Equal("1692.50", client.Text("pointText"));
        }
        // Game time runs ahead of the real clock here: each step waits for the answer to a heartbeat the client
        // sent, or the client would count the server as gone and reconnect.
        static bool heartbeat;

        /// <summary>
        /// Each call advances one game step of 0.1 s. If the client emitted "hb" since the last
        /// step, zero-length frames run until isPongReceived, for up to 5 real seconds.
        /// </summary>
        static void Step(Client client)
        {
            client.Run(0.1f);
            var clock = Stopwatch.StartNew();
            while (heartbeat && !SocketHandler.Inst.isPongReceived)
            {
                Assert.True(clock.Elapsed.TotalSeconds < 5, "no heartbeat from the server stand-in");
                Thread.Sleep(1);
                // Zero-length frames let the socket's reply be handled without pushing the game
                // clock further ahead.
                Host.Frame(0);
            }
            // The flag is cleared after each wait, so only a heartbeat sent during the next step
            // makes that step wait.
            heartbeat = false;
        }

        static void Play(Client client, float seconds)
        {
            // The time is cut into 0.1 s steps, so a heartbeat sent in any step is answered before
            // the next one runs.
            for (float t = 0; t < seconds; t += 0.1f) Step(client);
        }

        // Runs the client until done holds, the server's replies coming in on the real clock.
        static void Until(Client client, Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            // Each pass is one Step plus a 1 ms sleep, and the test fails once 20 real seconds
            // pass without done holding.
            while (!done())
            {
                Assert.True(clock.Elapsed.TotalSeconds < 20, "no reply from the server stand-in");
                Step(client);
                Thread.Sleep(1);
            }
        }

        // Played against the server stand-in, a bet on every cell: every other round's win is taken at once, the
        // others go to Odd until a loss or 1000, then Take; at least 120 rounds, and on until a fever bonus has been
        // paid and a win taken after it. After every take the client's wallet is the server's and grew by the win.
        [Fact]
        public void AgainstTheServerStandInEveryTakeAndTheFeverBonusLeaveTheClientsWalletAtTheServers()
        {
            using (new Server())
            {
                var client = new Client(Server.Url);
                var record = SocketHandler.Inst.socket.onEmit;
                // The client's own request recorder stays in the chain, and any "hb" emit sets
                // heartbeat for Step.
                SocketHandler.Inst.socket.onEmit = (en, data) => { record(en, data); heartbeat |= en == "hb"; };
                // The login has to wait for the connection, and the lobby button has to wait for
                // the user Id that the login reply fills in.
                Until(client, () => SocketHandler.Inst.IsConnected());
                client.Do("type Input_UserName 10000004");
                client.Do("type Input_Password pass4");
                client.Do("press LoginHendler.LOGIN");
                Until(client, () => GS.Inst._userData.Id != "");
                client.Do("press GKManuManager.CheckerButton");
                Until(client, () => client.Text(Msg) == "No win. Place a new bet");
                Play(client, 0.2f);
                // These 25 keys, in this order, bet one chip each on cells 0 to 24, matching the
                // key-to-cell map of the tests above.
                foreach (var key in "Alpha1 Alpha2 Alpha3 Alpha4 Alpha5 Alpha6 Alpha7 Alpha8 Alpha9 Alpha0 Keypad1 Keypad2 Keypad3 Keypad4 Keypad5 Keypad6 Keypad7 Keypad8 Keypad9 Keypad0 F1 F2 F3 F4 F5".Split(' '))
                    client.Do("key " + key);
                // The user data is held by reference, so TotalChips is read fresh after each take.
                var wallet = GS.Inst._userData;
                int fevers = 0, takes = 0;
                // At least 120 rounds are played, and more until a fever bonus has been paid and a
                // take has followed it. Takes grows by fevers, so any take made before the first
                // fever adds 0.
                for (int round = 1; fevers == 0 || takes == 0 || round <= 120; round++)
                {
                    client.Do("key Return");
                    Until(client, () => client.Text(Msg) == "Good Luck!");
                    Play(client, 1.3f);
                    while (client.Text("txtwinner") != "0")
                    {
                        int win = int.Parse(client.Text("txtwinner"));
                        // A win of 1000 or more, or any win in an even round, is taken; any other
                        // win goes to Odd again.
                        if (win >= 1000 || round % 2 == 0)
                        {
                            double before = wallet.TotalChips;
                            client.Do("key Space");
                            Until(client, () => client.Text("txtwinner") == "0");
                            Play(client, 1.1f);
                            // The client's wallet must have grown by exactly the win that was
                            // shown.
                            Assert.Equal(before + win, wallet.TotalChips);
                            takes += fevers;
                            break;
                        }
                        client.Do("key O");
                        Until(client, () => client.Text(Msg) == "You chose Odd");
                        Play(client, 2.1f);
                        // Without the fever message the loop test decides: a remaining win goes to
                        // Odd again, and a loss ends the round.
                        if (client.Text(Msg) != "Fever bonus is being credited") continue;
                        // The bonus is read from txtdupbonus before it is credited. Once that text
                        // is gone, the wallet must have grown by exactly that bonus.
                        double unpaid = wallet.TotalChips + int.Parse(client.Text("txtdupbonus"));
                        Until(client, () => client.Text("txtdupbonus") == null);
                        Assert.Equal(unpaid, wallet.TotalChips);
                        fevers++;
                    }
                    // Two more seconds let the round's end settle before the next Return.
                    Play(client, 2);
                }
                double shown = wallet.TotalChips;
                client.Do("key Escape");
                Until(client, () => Host.sceneName == "FunGameScene");
                // Leaving the table must not change the wallet that was shown.
                Assert.Equal(shown, wallet.TotalChips);
            }
        }
    }
}
