/*
 * Drives the Fun Target scene with the same Client harness, using event names built from the
 * prefix P. Info builds GAME_INFO with amounts for numbers 0 to 9. When win is positive, those
 * amounts move from total_bet_on_cards into lastbet, take becomes true and user_total_bet_amount
 * becomes 0, so a join restores either this round's bets or an unclaimed win. Placed joins at 12 s
 * with 10 on number 3 and runs past the ten-second mark. Spin delivers START_SPIN, an optional
 * WIN, and enough time to finish. Checks read shown texts, requests, the Sent list and
 * FunTargetScript.instance's wheel and state.
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Casino.Tests
{
    /// <summary>Fun Target (scene 2): the player's scene, the responder and the server's messages handed in.</summary>
    public class FunTargetTests
    {
        const string P = "SINGLE_CHANCE_3D_ONE_";

        /// <summary>Logged in, then the server's join data: the round's bets, or with take the bets of the unclaimed win.</summary>
        static Client Join(int timer = 42, double wallet = 10000, int[] bets = null, int win = 0, double chips = 10000)
        {
            var client = new Client();
            client.Login(chips: chips);
            client.Receive(P + "GAME_INFO", Info(timer, wallet, bets, win));
            return client;
        }

        static string Info(int timer, double wallet, int[] bets = null, int win = 0)
        {
            // A null bets array means ten zeros. Each amount is keyed by its index, so bets 10 at
            // 2 and 5 at 7 give "2":10 and "7":5 with a sum of 15.
            bets = bets ?? new int[10];
            var cards = "{" + string.Join(",", bets.Select((v, i) => "\"" + i + "\":" + v)) + "}";
            bool take = win > 0;
            return "{\"timer\":" + timer + ",\"take\":" + (take ? "true" : "false") + ",\"game_id\":\"FT7\",\"win_card\":\"6\",\"total_wallet\":" + wallet
                + ",\"user_total_bet\":" + bets.Sum() + ",\"user_total_bet_amount\":" + (take ? 0 : bets.Sum()) + ",\"win\":" + win
                + ",\"total_bet_on_cards\":" + (take ? "{}" : cards) + ",\"last_win_cards\":[\"6|1\",\"2|2\",\"9|1\"]"
                + (take ? ",\"lastbet\":{\"result_card\":\"6\",\"card_details\":" + cards + "}" : "") + "}";
        }

        /// <summary>Joined at 12 s with 10 on number 3, which the 10-second mark has sent.</summary>
        static Client Placed()
        {
            // Joined at 12 s, the 2 s Run passes 10 s, so the 10 on number 3 has been sent by the
            // time this returns.
            var client = Join(timer: 12);
            client.Do("click Coin_10");
            client.Do("click betNumber_3");
            client.Run(2);
            return client;
        }

        static FunTargetScript Script => FunTargetScript.instance;

        /// <summary>
        /// Returns the amount for card from the PLACE_BET request as text, or null when no such
        /// request has been sent.
        /// </summary>
        static string Bet(Client client, string card) => client.Request(P + "PLACE_BET")?.GetField("card_details").GetField(card).ToString();

        static void Spin(Client client, int card, int win = 0)
        {
            client.Receive(P + "START_SPIN", "{\"win_card\":\"" + card + "\",\"reward\":\"2\"}");
            if (win > 0) client.Receive(P + "WIN", "{\"win_amount\":" + win + "}");
            // Runs 0.2 s past FunTargetScene.SpinSeconds so the spin has ended before any check.
            client.Run(FunTargetScene.SpinSeconds + 0.2f);
        }

        [Fact]
        public void JoinShowsTheWalletTheTimerAndTheLastResults()
        {
            var client = Join(wallet: 1250.5);
            Assert.Equal("FunTarget", Host.sceneName);
            Assert.Equal("1250.5", client.Text("scoreText"));
            Assert.Equal("0 : 42", client.Text("timeText"));
            // The last results are shown reversed: 6,2,9 in last_win_cards appear as 9 2 6. Trim
            // drops the padding.
            Assert.Equal("9  2  6", client.Text("lastTenDataMesh").Trim());
            Assert.Equal("Place your bets, minimum bet 5", client.Text("MsgText"));
            // Each of the ten numbers takes 36 degrees, so win_card 6 sets the wheel at 216.
            Assert.Equal(Quaternion.Euler(0, 0, 6 * 36), Script.Wheel.localRotation);
            // 2.1 s of play takes the timer from 42 to 40.
            client.Run(2.1f);
            Assert.Equal("0 : 40", client.Text("timeText"));
        }

        [Fact]
        public void BetsByClickKeyAndHoldAndTheCancelsGiveTheChipsBack()
        {
            var client = Join();
            client.Do("click Coin_10");
            client.Do("click betNumber_3");
            // Alpha5 bets the picked chip on number 5. The hold on number 7 stacks chips to 100,
            // where a click gives 10.
            client.Do("key Alpha5");
            client.Do("hold betNumber_7 1");
            Assert.Equal("10", client.Text("singleBetTextMesh_3"));
            Assert.Equal("10", client.Text("singleBetTextMesh_5"));
            Assert.Equal("100", client.Text("singleBetTextMesh_7"));
            Assert.Equal("120", client.Text("totalBetText"));
            Assert.Equal("9880", client.Text("scoreText"));

            // Cancelling the last number removes its 100: the total falls to 20 and the wallet to
            // 9980.
            client.Do("click CancelSpecificBetButton");
            Assert.Null(client.Text("singleBetTextMesh_7"));
            Assert.Equal("20", client.Text("totalBetText"));
            Assert.Equal("9980.00", client.Text("scoreText"));

            client.Do("click CancelBetButton");
            Assert.Null(client.Text("singleBetTextMesh_3"));
            Assert.Equal("10000.00", client.Text("scoreText"));
            Assert.Null(client.Request(P + "PLACE_BET"));
        }

        [Theory]
        [InlineData("click betOkButton")]
        [InlineData("key Return")]
        [InlineData("key KeypadEnter")]
        public void BetOkSendsTheWholeBet(string command)
        {
            var client = Join();
            client.Do("click Coin_5");
            client.Do("click betNumber_2");
            // Keypad9 bets on number 9. The sent card_details lists all ten numbers, with 5 on 2
            // and 9, and the message's _id is U1.
            client.Do("key Keypad9");
            client.Do(command);
            var sent = client.Sent.Last(s => s.GetField("en").ToString() == "\"" + P + "PLACE_BET\"");
            Assert.Equal("\"U1\"", sent.GetField("_id").ToString());
            Assert.Equal("{\"0\":0,\"1\":0,\"2\":5,\"3\":0,\"4\":0,\"5\":0,\"6\":0,\"7\":0,\"8\":0,\"9\":5}", sent.GetField("data").GetField("card_details").ToString());
            client.Receive(P + "PLACE_BET", "{}");
            Assert.Equal("Your bet is accepted", client.Text("MsgText"));
            // Once the bet is accepted, further clicks place nothing.
            client.Do("click betNumber_4");
            Assert.Null(client.Text("singleBetTextMesh_4"));
        }

        [Fact]
        public void WithNoBetTheRoundSpinsAsADemo()
        {
            // At 11 s, 1.1 s of play passes the ten-second mark and closes betting. A spin with no
            // bet sends nothing, appends 4 to the results and starts the next round at 55. A click
            // with no chip picked then places 1.
            var client = Join(timer: 11);
            client.Run(1.1f);
            Assert.Equal("Betting time is over", client.Text("MsgText"));
            Spin(client, 4);
            Assert.Null(client.Request(P + "PLACE_BET"));
            Assert.Equal("Place your bets, minimum bet 5", client.Text("MsgText"));
            Assert.Equal("9  2  6  4", client.Text("lastTenDataMesh").Trim());
            Assert.Equal("0 : 55", client.Text("timeText"));
            client.Do("click betNumber_1");
            Assert.Equal("1", client.Text("singleBetTextMesh_1"));
        }

        [Theory]
        [InlineData("click TakeButton")]
        [InlineData("key Space")]
        [InlineData("key KeypadPeriod")]
        public void AWinShowsItsAmountAndTakeCountsItIntoTheWallet(string take)
        {
            // The 10 on number 3 is accepted, and 3 wins 180. The wheel stops at 3 × 36 degrees.
            var client = Placed();
            client.Receive(P + "PLACE_BET", "{}");
            Spin(client, 3, 180);
            Assert.Equal(Quaternion.Euler(0, 0, 3 * 36), Script.Wheel.localRotation);
            Assert.Equal("You win! Press Take to collect", client.Text("MsgText"));
            Assert.Equal("180", client.Text("winBetText"));

            // Each of the three take inputs sends CLAIM. After the claim, the UPDATED_WALLET chips
            // value of 10170 is shown, the win resets to 0, and GAME_INFO is requested again.
            client.Do(take);
            Assert.NotNull(client.Request(P + "CLAIM"));
            client.Receive("UPDATED_WALLET", "{\"chips\":10170,\"game_winning\":0}");
            client.Receive(P + "CLAIM", "{}");
            client.Run(3);
            Assert.Equal("10170", client.Text("scoreText"));
            Assert.Equal("0", client.Text("winBetText"));
            Assert.NotNull(client.Request(P + "GAME_INFO"));
        }

        [Fact]
        public void AnUntakenWinHoldsTheTableUntilTake()
        {
            var client = Placed();
            // After 60 s the untaken win shows the time-is-up message. A further spin leaves the
            // state at E_TakeCoins, and 5 is not added to the results.
            Spin(client, 3, 180);
            client.Run(60);
            Assert.Equal("Time is up: press Take to collect your win", client.Text("MsgText"));
            Spin(client, 5);
            Assert.Equal(WHEEL_STATE.E_TakeCoins, Script.weelState);
            Assert.Equal("9  2  6  3", client.Text("lastTenDataMesh").Trim());
        }

        [Fact]
        public void ALossOffersThePreviousBetAgain()
        {
            var client = Placed();
            // 4 loses the 10 on 3, so the spots clear and Bet OK becomes PREV BET.
            Spin(client, 4);
            Assert.Equal("Round over, bets cleared", client.Text("MsgText"));
            Assert.Equal("PREV BET", client.Text("betOkBtnTxt"));
            Assert.Equal("0", client.Text("totalBetText"));

            // PREV BET puts 10 back on 3 (10000 - 10 - 10 = 9980) and the button returns to BET
            // OK. Return then sends a second PLACE_BET.
            client.Do("click betOkButton");
            client.Run(0.3f);
            Assert.Equal("10", client.Text("singleBetTextMesh_3"));
            Assert.Equal("9980", client.Text("scoreText"));
            Assert.Equal("BET OK", client.Text("betOkBtnTxt"));
            client.Do("key Return");
            Assert.Equal(2, client.Sent.Count(s => s.GetField("en").ToString() == "\"" + P + "PLACE_BET\""));
        }

        [Fact]
        public void RejoinRestoresTheBetPlacedThisRoundCountedOnce()
        {
            // The restored 10 on 2 and 5 on 7 count once. The wallet of 9985 already has them
            // taken off, and running to 27 - 17.1 = 9.9 s sends nothing again.
            var client = Join(timer: 27, wallet: 9985, bets: new[] { 0, 0, 10, 0, 0, 0, 0, 5, 0, 0 });
            Assert.Equal("10", client.Text("singleBetTextMesh_2"));
            Assert.Equal("5", client.Text("singleBetTextMesh_7"));
            Assert.Equal("15", client.Text("totalBetText"));
            Assert.Equal("Your bet is accepted", client.Text("MsgText"));
            client.Run(17.1f);
            Assert.Null(client.Request(P + "PLACE_BET"));
        }

        [Fact]
        public void RejoinRestoresAnUnclaimedWinForTake()
        {
            // win 90 puts take in the payload with lastbet holding 10 on number 6, so the win
            // shows and Take sends CLAIM.
            var client = Join(timer: 51, wallet: 10090, bets: new[] { 0, 0, 0, 0, 0, 0, 10, 0, 0, 0 }, win: 90);
            Assert.Equal("You win! Press Take to collect", client.Text("MsgText"));
            Assert.Equal("90", client.Text("winBetText"));
            Assert.Equal("10", client.Text("singleBetTextMesh_6"));
            client.Do("click TakeButton");
            Assert.NotNull(client.Request(P + "CLAIM"));
        }

        [Theory]
        [InlineData("click ExitButton")]
        [InlineData("key Escape")]
        [InlineData("pause")]
        public void LeaveClosesTheTableAndTheLobbyShowsTheWalletFromChips(string command)
        {
            // A 10 bet is pending when leaving. The CLOSE_GAME reply alone is enough for the lobby
            // to show its Chips value of 9100, with no further Run.
            var client = Join();
            client.Do("click Coin_10");
            client.Do("click betNumber_3");
            client.Do(command);
            client.Run(0.2f);
            Assert.NotNull(client.Request(P + "CLOSE_GAME"));
            client.Receive(P + "CLOSE_GAME", "{\"Chips\":9100}");
            Assert.Equal("FunGameScene", Host.sceneName);
            Assert.Equal("9100.00", client.Text("pointText"));
        }

        [Fact]
        public void ANumberStopsAt5000()
        {
            var client = Join();
            // Number 1 is at the 5000 cap, so adding a 1 chip is refused and the wallet stays at
            // 10000 - 5000.
            client.Do("click Coin_5000");
            client.Do("click betNumber_1");
            client.Do("click Coin_1");
            client.Do("click betNumber_1");
            Assert.Equal("5000", client.Text("singleBetTextMesh_1"));
            Assert.Equal("This bet is not allowed", client.Text("MsgText"));
            Assert.Equal("5000", client.Text("scoreText"));
        }

        [Fact]
        public void ABetUnderTheMinimumIsNotSentAndComesBackAtTenSeconds()
        {
            // With no chip picked, each input places 1: a click, Alpha4 and two clicks put 4 on
            // number 4. That is under the minimum, so Bet OK sends nothing, and once the timer
            // passes 10 s (13 - 3) the 4 goes back.
            var client = Join(timer: 13);
            client.Do("click betNumber_4");
            client.Do("key Alpha4");
            client.Do("click betNumber_4");
            client.Do("click betNumber_4");
            client.Do("click betOkButton");
            Assert.Equal("4", client.Text("singleBetTextMesh_4"));
            Assert.Equal("9996", client.Text("scoreText"));
            client.Run(3);
            Assert.Null(client.Request(P + "PLACE_BET"));
            Assert.Null(client.Text("singleBetTextMesh_4"));
            Assert.Equal("10000", client.Text("scoreText"));
            Assert.Equal("0", client.Text("totalBetText"));
        }

        [Fact]
        public void ABetOverTheBalanceShowsTheMessage()
        {
            // Login and payload both give 50, so a 100 chip is refused and nothing is placed.
            var client = Join(wallet: 50, chips: 50);
            client.Do("click Coin_100");
            client.Do("click betNumber_4");
            Assert.Null(client.Text("singleBetTextMesh_4"));
            Assert.Equal("Insufficient balance", client.Text("MsgText"));
            Assert.Equal("50", client.Text("scoreText"));
        }

        [Fact]
        public void AtTenSecondsABetOfTheMinimumIsSentByItselfAndBettingCloses()
        {
            // Alpha2 puts 5 on number 2. Nothing has gone out at 11 s, but at 10 s the bet is sent
            // and betting closes. After that, a click, a key and cancel-all leave the bet and
            // wallet of 9995 unchanged.
            var client = Join(timer: 12);
            client.Do("click Coin_5");
            client.Do("key Alpha2");
            client.Run(1);
            Assert.Null(client.Request(P + "PLACE_BET"));
            client.Run(1);
            Assert.Equal("5", Bet(client, "2"));
            Assert.Equal("Betting time is over", client.Text("MsgText"));
            client.Do("click betNumber_3");
            client.Do("key Alpha3");
            client.Do("click CancelBetButton");
            Assert.Null(client.Text("singleBetTextMesh_3"));
            Assert.Equal("5", client.Text("singleBetTextMesh_2"));
            Assert.Equal("9995", client.Text("scoreText"));
        }
    }
}
