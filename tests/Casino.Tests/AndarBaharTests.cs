/*
 * Drives the Andar Bahar table end to end through the test Client. Every test logs in, presses the
 * lobby's Andar Bahar button and hands in a GAME_INFO. It then clicks, holds, right-clicks or
 * presses keys, lets time pass with Run, and hands in further server messages that the helpers
 * here build as JSON strings. Results are read from the texts of named scene objects, from the
 * cards listed by Program.Show and from the events the client sent. As the tests pair them, spot 0
 * is "Under", 1 "Bahar", 2 card "1", 8 card "7", 15 "l" and 22 "Only7".
 */
using System;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Casino.Tests
{
    /// <summary>Andar Bahar from the lobby's join: the player's scene, the script and ABSocketResponce, the server's messages handed in.</summary>
    public class AndarBaharTests
    {
        // bet_details in the order SetLastBet reads (JavaScript's: integer keys first)
        static readonly string[] Keys = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13",
            "Under", "Bahar", "l", "c", "k", "f", "cl", "fk", "A_To_6", "Only7", "8_To_K" };

        /// <summary>
        /// Every key of Keys appears in order with the sum of the amounts given for it, so keys
        /// left out get 0 and a key given twice adds up: Details(("Under",100),("7",10)) gives
        /// "7":10, "Under":100 and 0 on the other 22 keys.
        /// </summary>
        static string Details(params (string key, int amount)[] bets) =>
            "{" + string.Join(",", Keys.Select(k => "\"" + k + "\":" + bets.Where(b => b.key == k).Sum(b => b.amount))) + "}";

        /// <summary>
        /// Wallet and timer go in as given, bet defaults to Details() with every key at 0, and more
        /// is pasted just before the closing brace, so it must begin with a comma, as the
        /// lasttakeresult in RejoinRestoresAnUnclaimedWin does.
        /// </summary>
        static string Info(int timer, double wallet, string bet = null, int total = 0, bool take = false, int win = 0, string more = "") =>
            "{\"game_state\":\"game_timer_start\",\"game_id\":\"AB1001\",\"take\":" + (take ? "true" : "false") +
            ",\"win_card\":\"k-7\",\"total_wallet\":" + wallet + ",\"user_total_bet_amount\":" + total + ",\"win\":" + win +
            ",\"timer\":" + timer + ",\"last_win_cards\":[\"k-7|0\",\"l-12|1\",\"c-1|0\",\"f-9|0\",\"l-3|1\"]" +
            ",\"lastbet\":{\"bet_details\":" + (bet ?? Details()) + ",\"track_info\":{\"win_card\":[\"Under\",\"7\"]}}" + more + "}";

        /// <summary>
        /// When info is given, its own timer and wallet set up the table, while the login still
        /// uses the wallet argument.
        /// </summary>
        static Client Join(int timer = 30, double wallet = 10000, string info = null)
        {
            var client = new Client();
            client.Login(chips: wallet);
            client.Do("press GKManuManager.AndarBaharButton");
            client.Receive("ANDAR_BAHAR_GAME_INFO", info ?? Info(timer, wallet));
            return client;
        }

        // The deal: the main card, then the cards to Andar and Bahar in turn, Andar first.
        static void Deal(Client client, string main, params string[] cards)
        {
            // The payload also carries a 45-second timer, which the table shows as soon as the
            // deal arrives, and a reward of 0.
            client.Receive("ANDAR_BAHAR_START_SPIN", "{\"timer\":45,\"win_card\":\"" + main + "\",\"reward\":0,\"deal_card\":[" + string.Join(",", cards.Select(c => "\"" + c + "\"")) + "]}");
        }

        /// <summary>
        /// The keys are the winning bet keys; total_bet_amount stays 100 and take stays true
        /// whatever was bet.
        /// </summary>
        static void Win(Client client, int amount, params string[] keys) =>
            client.Receive("ANDAR_BAHAR_WIN", "{\"ticket_id\":[\"T1\"],\"win_card\":[" + string.Join(",", keys.Select(k => "\"" + k + "\"")) + "],\"win_amount\":" + amount + ",\"total_bet_amount\":100,\"user_id\":\"U1\",\"take\":true}");

        static void Bet(Client client, int chip, params int[] spots)
        {
            // The chip is chosen once and each listed spot is then clicked, so a spot listed twice
            // gets the chip twice.
            client.Do("click Chip_" + chip);
            foreach (int spot in spots) client.Do("click BetButton_" + spot);
            // A bet's amount only shows once this second has run, as
            // ABetFliesToItsSpotAndShowsItsAmount checks.
            client.Run(1);
        }

        /// <summary>Chips on the spots, then Bet OK (Enter).</summary>
        static void BetOk(Client client, int chip, params int[] spots)
        {
            Bet(client, chip, spots);
            client.Do("key Return");
        }

        /// <summary>
        /// 16 is the length of the prefix "cardObj(Clone): ", so what remains is each dealt card's
        /// text, in the order Show lists them.
        /// </summary>
        static string[] Cards() => Program.Show().Split(Environment.NewLine).Where(l => l.StartsWith("cardObj(Clone): ")).Select(l => l.Substring(16)).ToArray();

        /// <summary>The amount on a key of the last PLACE_BET sent.</summary>
        static int Placed(Client client, string key, string field = "bet_details") =>
            int.Parse(client.Request("ANDAR_BAHAR_PLACE_BET").GetField(field).GetField(key).ToString());

        /// <summary>A bet on Andar, sent, then a deal that Andar wins with l-7, and its WIN.</summary>
        static Client Won()
        {
            // Against main card k-7, l-2 goes to Andar, c-9 to Bahar and l-7 to Andar, so Andar
            // matches on the third card; Run(4) lets the deal play out.
            var client = Join(timer: 20);
            BetOk(client, 100, 0);
            Deal(client, "k-7", "l-2", "c-9", "l-7");
            Win(client, 200, "Under");
            client.Run(4);
            return client;
        }

        [Fact]
        public void JoinShowsTheWalletTimerMainCardAndLastFiveCards()
        {
            var client = Join(timer: 32, wallet: 5000.5);
            Assert.Equal("AndarBahar", Host.sceneName);
            // The join's own request is the last event sent, wrapped as en with empty-string data.
            Assert.Equal("{\"en\":\"ANDAR_BAHAR_GAME_INFO\",\"data\":\"\"}", client.Sent.Last().ToString());
            // 5000.5 shows with two decimals and the timer 32 as 0:32; the last five cards fill
            // the slots in reverse order without their "|0" and "|1" suffixes, so the list's last
            // entry, l-3|1, fills slot 0.
            Assert.Equal("5000.50", client.Text("txtCredit"));
            Assert.Equal("0:32", client.Text("txtTime"));
            Assert.Equal("Place your bets, minimum bet 10", client.Text("txtMessage"));
            Assert.Equal("k-7", client.Text("mainCardSR"));
            Assert.Equal(new[] { "l-3", "f-9", "c-1", "l-12", "k-7" }, Enumerable.Range(0, 5).Select(i => client.Text("lastFiveCardSR_" + i)));
        }

        [Fact]
        public void ABetFliesToItsSpotAndShowsItsAmount()
        {
            var client = Join();
            client.Do("click Chip_100");
            client.Do("click BetButton_0");
            // Nothing shows at the click; after one second the 100 sits on the spot and has left
            // the 10000 wallet, giving 9900.00.
            Assert.Null(client.Text("betTextmeshArray_0"));
            client.Run(1);
            Assert.Equal("100", client.Text("betTextmeshArray_0"));
            Assert.Equal("100", client.Text("txtTotalBet"));
            Assert.Equal("9900.00", client.Text("txtCredit"));
            Assert.Equal("CANCEL BET", client.Text("cancelBetTxt"));
        }

        [Theory]
        [InlineData(10000, 0, 2, "10000", "This bet is not allowed")]
        [InlineData(10000, 1, 1, "10000", "Bet on Andar or Bahar")]
        [InlineData(1000, 8, 2, "1000", "This bet is not allowed")]
        [InlineData(5000, 8, 1, null, "Bet above the maximum for this spot")]
        public void AndarAndBaharTakeUpTo10000AndTheOtherSpots1000(int chip, int spot, int clicks, string shown, string message)
        {
            // The 100000 wallet keeps the balance from acting, so only the limits do: Andar and
            // Bahar take one 10000 chip and refuse a second, spot 8 takes 1000 and refuses a
            // second, and a single 5000 on spot 8 shows nothing.
            var client = Join(wallet: 100000);
            Bet(client, chip, Enumerable.Repeat(spot, clicks).ToArray());
            Assert.Equal(shown, client.Text("betTextmeshArray_" + spot));
            Assert.Equal(message, client.Text("txtMessage"));
        }

        [Theory]
        [InlineData(0, 1)]
        [InlineData(1, 0)]
        public void AndarAndBaharExcludeEachOther(int first, int second)
        {
            // Whichever of Andar (0) and Bahar (1) is bet first keeps its 10; the click on the
            // other places nothing, so only 10 leaves the wallet.
            var client = Join();
            Bet(client, 10, first, second);
            Assert.Equal("10", client.Text("betTextmeshArray_" + first));
            Assert.Null(client.Text("betTextmeshArray_" + second));
            Assert.Equal("9990.00", client.Text("txtCredit"));
        }

        [Fact]
        public void BetsStopAtTheBalanceWithTheInsufficientBalanceMessage()
        {
            // With 50 in the wallet a 100 chip is refused outright; holding spot 2 with the 10
            // chip for a second then stacks 10s up to the whole 50, leaving 0.00.
            var client = Join(wallet: 50);
            Bet(client, 100, 2);
            Assert.Null(client.Text("betTextmeshArray_2"));
            client.Do("click Chip_10");
            client.Do("hold BetButton_2 1");
            client.Run(1);
            Assert.Equal("50", client.Text("betTextmeshArray_2"));
            Assert.Equal("0.00", client.Text("txtCredit"));
            Assert.Equal("Insufficient balance", client.Text("txtMessage"));
        }

        [Fact]
        public void RightClickAndTheCancelButtonsTakeBetsBack()
        {
            var client = Join();
            // 400 goes on four spots, leaving 9600. CancelSpecificBetButton takes back spot 4, the
            // last one placed, and the right-click takes back spot 2, each returning 100 (9800).
            // CancelBetButton then returns the rest, bringing the wallet back to 10000.00, and
            // hides the cancel text.
            Bet(client, 100, 0, 2, 3, 4);
            client.Do("click CancelSpecificBetButton");
            Assert.Null(client.Text("betTextmeshArray_4"));
            client.Do("rclick BetButton_2");
            Assert.Null(client.Text("betTextmeshArray_2"));
            Assert.Equal("9800.00", client.Text("txtCredit"));
            client.Do("click CancelBetButton");
            Assert.Null(client.Text("betTextmeshArray_0"));
            Assert.Equal("10000.00", client.Text("txtCredit"));
            Assert.Null(client.Text("cancelBetTxt"));
        }

        [Theory]
        [InlineData("click BetOkButton")]
        [InlineData("key Return")]
        public void BetOkSendsTheWholeBet(string command)
        {
            var client = Join();
            Bet(client, 100, 0, 8);
            Bet(client, 10, 22);
            client.Do(command);
            Assert.Equal(100, Placed(client, "Under"));
            Assert.Equal(100, Placed(client, "7"));
            Assert.Equal(10, Placed(client, "Only7"));
            // card_details adds up by card: the 100 on card 7 (spot 8) and the 10 on Only7 (spot
            // 22) give 110 for "7", while bet_details keeps them apart.
            Assert.Equal(110, Placed(client, "7", "card_details"));
            Assert.Equal("\"U1\"", client.Sent.Last().GetField("_id").ToString());
            // The accepted message comes only with the server's PLACE_BET reply, not with the
            // send.
            client.Receive("ANDAR_BAHAR_PLACE_BET", "{\"ticket_id\":\"T1\",\"game_id\":\"AB1001\",\"total_bet_amount\":210}");
            Assert.Equal("Your bet is accepted", client.Text("txtMessage"));
        }

        [Fact]
        public void AtFiveSecondsAnUnsentBetGoesOutByItself()
        {
            var client = Join(timer: 13);
            Bet(client, 10, 2);
            // Bet's own second plus these 5 use 6 of the 13 seconds, leaving 7, and nothing has
            // gone out yet; 2.5 more leave 4.5, under five, by which time the unsent 10 on spot 2
            // (key "1") has gone out by itself.
            client.Run(5);
            Assert.Null(client.Request("ANDAR_BAHAR_PLACE_BET"));
            client.Run(2.5f);
            Assert.Equal(10, Placed(client, "1"));
            Assert.Equal("Betting time is over", client.Text("txtMessage"));
        }

        [Fact]
        public void TheDealGivesAndarAndBaharTheirCardsUntilTheMatchAndShowsTheWin()
        {
            var client = Join(timer: 20);
            BetOk(client, 100, 0);
            // Against main card k-4, Andar gets l-2, f-13 and l-4 and Bahar gets c-9 and k-7, so
            // l-4, the fifth card, matches for Andar; the WIN arrives before any card is shown.
            Deal(client, "k-4", "l-2", "c-9", "f-13", "k-7", "l-4");
            Win(client, 200, "Under");
            Assert.Equal("Good Luck!", client.Text("txtMessage"));
            Assert.Equal("0:45", client.Text("txtTime"));
            Assert.Equal("k-4", client.Text("mainCardSR"));
            // After 0.8 s only the first card is out. Four seconds later all five are, and the win
            // and its glow show. The last-five list has shifted left, dropping l-3 and ending with
            // this round's main card, k-4.
            client.Run(0.8f);
            Assert.Equal(new[] { "l-2" }, Cards());
            client.Run(4);
            Assert.Equal(new[] { "l-2", "c-9", "f-13", "k-7", "l-4" }, Cards());
            Assert.Equal("You win! Press Take to collect", client.Text("txtMessage"));
            Assert.Equal("200", client.Text("txtWin"));
            Assert.True(GameObject.Find("andarBaharCardGlow") != null);
            Assert.Equal(new[] { "f-9", "c-1", "l-12", "k-7", "k-4" }, Enumerable.Range(0, 5).Select(i => client.Text("lastFiveCardSR_" + i)));
        }

        [Theory]
        [InlineData(1, 30, "l")]
        [InlineData(1, 230, "Bahar", "l")]
        [InlineData(0, 230, "Under", "l")]
        public void TheInterimWinLeavesOutOnlyTheWinningSidesStake(int side, int amount, params string[] keys)
        {
            var client = Join(timer: 20);
            Bet(client, 100, side);
            BetOk(client, 10, 15);
            // Against k-7, Andar gets c-2, k-12 and c-7 and Bahar gets f-4 and l-13, so Andar
            // matches on the fifth card. Every row expects 30 shown; where the key of the side bet
            // on is among the winning keys, the 200 of the 230 beyond that 30 is left out.
            Deal(client, "k-7", "c-2", "f-4", "k-12", "l-13", "c-7");
            Win(client, amount, keys);
            Assert.Equal("30", client.Text("txtWin"));
        }

        [Theory]
        [InlineData("click TakeButton")]
        [InlineData("key Space")]
        public void TakeCountsTheWinIntoTheWalletAndAsksForTheTable(string command)
        {
            var client = Won();
            // A deal that arrives before Take does not replace the shown main card k-7.
            Deal(client, "c-9", "l-1", "k-9");
            Assert.Equal("k-7", client.Text("mainCardSR"));
            // Sent is cleared so that Request sees only what Take sends. The next GAME_INFO
            // request waits until three seconds after the claim. By then the wallet shows
            // 10100.00, the 10000 less the 100 bet plus the 200 win.
            client.Sent.Clear();
            client.Do(command);
            Assert.Equal("{\"ticketID\":\"\"}", client.Request("ANDAR_BAHAR_CLAIM").ToString());
            client.Receive("UPDATED_WALLET", "{\"chips\":10100,\"game_winning\":0}");
            client.Receive("ANDAR_BAHAR_CLAIM", "{\"win_amount\":200}");
            Assert.Null(client.Request("ANDAR_BAHAR_GAME_INFO"));
            client.Run(3);
            Assert.Equal("10100.00", client.Text("txtCredit"));
            Assert.Equal("0", client.Text("txtWin"));
            Assert.Equal("Win collected", client.Text("txtMessage"));
            Assert.NotNull(client.Request("ANDAR_BAHAR_GAME_INFO"));
            client.Receive("ANDAR_BAHAR_GAME_INFO", Info(30, 10100));
            Assert.Equal("10100.00", client.Text("txtCredit"));
            Assert.Equal("Place your bets, minimum bet 10", client.Text("txtMessage"));
        }

        [Fact]
        public void AfterALossThePreviousBetOfferRepeatsTheLastBet()
        {
            var client = Join(timer: 20);
            BetOk(client, 100, 0, 8);
            // c-7 lands on Bahar, so the 200 bet on Andar and card 7 loses and no WIN comes; three
            // seconds later the bets are cleared and Bet OK turns into PREV BET.
            Deal(client, "k-7", "l-2", "c-7");
            client.Run(3);
            Assert.Equal("Round over, bets cleared", client.Text("txtMessage"));
            Assert.Equal("PREV BET", client.Text("betOkBtnTxt"));
            // Pressing it lays last round's 200 out again, taking it from the 9800 left to give
            // 9600.00, and the next Return sends the repeated bet.
            client.Do("click BetOkButton");
            Assert.Equal("Bet ready: press Bet OK", client.Text("txtMessage"));
            Assert.Equal("100", client.Text("betTextmeshArray_8"));
            Assert.Equal("9600.00", client.Text("txtCredit"));
            client.Sent.Clear();
            client.Do("key Return");
            Assert.Equal(100, Placed(client, "Under"));
            Assert.Equal(100, Placed(client, "7"));
        }

        [Fact]
        public void APreviousBetBeyondTheBalanceLeavesNothingBehind()
        {
            var client = Join(timer: 20, wallet: 150);
            BetOk(client, 100, 1);
            // l-7 matches on Andar, so the 100 on Bahar loses and 50 of the 150 remains. The
            // previous 100 cannot be laid again and none of it stays, so the new PLACE_BET has 0
            // on Bahar and only the fresh 10 on card 1.
            Deal(client, "k-7", "l-2", "c-9", "l-7");
            client.Run(3);
            client.Do("click BetOkButton");
            Assert.Equal("Previous bet could not be placed", client.Text("txtMessage"));
            BetOk(client, 10, 2);
            Assert.Equal(0, Placed(client, "Bahar"));
            Assert.Equal(10, Placed(client, "1"));
        }

        [Fact]
        public void ThePreviousBetOfferEndsAtFiveSeconds()
        {
            var client = Join(timer: 20);
            BetOk(client, 100, 0);
            Deal(client, "k-7", "l-2", "c-7");
            // 42 seconds into the deal's 45-second timer leave 3, past the five-second mark, so
            // the button reads BET OK again; after the next deal Return sends nothing and the old
            // message stays.
            client.Run(42);
            Assert.Equal("BET OK", client.Text("betOkBtnTxt"));
            Deal(client, "k-7", "l-7");
            client.Run(2);
            client.Sent.Clear();
            client.Do("key Return");
            Assert.Equal("Round over, bets cleared", client.Text("txtMessage"));
            Assert.Empty(client.Sent);
        }

        [Fact]
        public void RejoinRestoresTheBetOfTheRound()
        {
            // The rejoin's lastbet carries 100 on Under and 10 on card 7 with a total of 110; they
            // are shown again and go out with the new 10 on "l" in the next PLACE_BET.
            var client = Join(info: Info(25, 9890, Details(("Under", 100), ("7", 10)), 110));
            Assert.Equal("100", client.Text("betTextmeshArray_0"));
            Assert.Equal("10", client.Text("betTextmeshArray_8"));
            Assert.Equal("110", client.Text("txtTotalBet"));
            BetOk(client, 10, 15);
            Assert.Equal(100, Placed(client, "Under"));
            Assert.Equal(10, Placed(client, "l"));
        }

        [Fact]
        public void RejoinRestoresAnUnclaimedWin()
        {
            const string result = ",\"lasttakeresult\":{\"cards\":\"k-7\",\"last_andar\":\"l-7\",\"last_bahar\":\"c-2\",\"last_card_throw\":\"Under\"}";
            // take true with win 320 and a lasttakeresult brings back the last round as unclaimed:
            // its Andar card l-7 and Bahar card c-2 are laid out again, and Space claims the win.
            var client = Join(info: Info(30, 4890, Details(("Under", 100), ("7", 10)), 110, true, 320, result));
            Assert.Equal("You win! Press Take to collect", client.Text("txtMessage"));
            Assert.Equal("320", client.Text("txtWin"));
            Assert.Equal(new[] { "l-7", "c-2" }, Cards());
            Assert.Equal("100", client.Text("betTextmeshArray_0"));
            client.Do("key Space");
            Assert.NotNull(client.Request("ANDAR_BAHAR_CLAIM"));
        }

        [Fact]
        public void ThreeRoundsWithoutABetCloseTheTable()
        {
            var client = Join(timer: 10);
            // Three rounds pass with no bet: the join's 10 seconds, then two deals of 45 each; 44
            // seconds into the last one nothing has been sent, and by 46 CLOSE_GAME has gone out.
            client.Run(11);
            Deal(client, "k-7", "l-7");
            client.Run(46);
            Deal(client, "k-7", "l-7");
            client.Run(44);
            Assert.Null(client.Request("ANDAR_BAHAR_CLOSE_GAME"));
            client.Run(2);
            Assert.NotNull(client.Request("ANDAR_BAHAR_CLOSE_GAME"));
        }

        [Theory]
        [InlineData("click ExitButton")]
        [InlineData("key Escape")]
        [InlineData("pause")]
        public void LeavingClosesTheTable(string command)
        {
            var client = Join();
            // The exit button, Escape and a pause each send CLOSE_GAME with an empty string as
            // data.
            client.Do(command);
            Assert.Equal("\"\"", client.Request("ANDAR_BAHAR_CLOSE_GAME").ToString());
        }

        [Fact]
        public void CloseGameSetsTheWalletFromChipsAndLoadsTheLobby()
        {
            var client = Join();
            // The lobby's pointText shows the Chips from CLOSE_GAME with two decimals, 5210.00.
            client.Receive("ANDAR_BAHAR_CLOSE_GAME", "{\"Chips\":5210}");
            Assert.Equal("FunGameScene", Host.sceneName);
            Assert.Equal(5210, GS.Inst._userData.TotalChips);
            Assert.Equal("5210.00", client.Text("pointText"));
        }

        [Fact]
        public void ABlockSendsThePlayerBackToSceneZero()
        {
            var client = Join();
            // Scene 0 in the build list is FunGameScene, the lobby.
            client.Receive("USER_BLOCK", "{\"is_block\":true}");
            Assert.Equal("FunGameScene", Host.sceneName);
        }
    }
}
