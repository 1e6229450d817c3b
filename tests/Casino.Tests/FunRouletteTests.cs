/*
 * Drives the Fun Roulette scene through a Client. Each test logs in and hands in a
 * ROULETTE_GAME_INFO payload. It then advances time with Run, clicks or presses keys with Do, and
 * checks the texts shown, the requests made and Host.sceneName. Info builds that join payload.
 * Join wraps login plus payload, and Bet opens the chart before the chip and spot clicks. Card
 * reads one key from the ROULETTE_PLACE_BET request. Many tests depend on timing: each Run
 * duration is set against the timer given to Info, so that the ten-second close or the end of a
 * spin has or has not passed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Casino.Tests
{
    /// <summary>Fun Roulette (scene 3) from the lobby's join, with the server's messages handed in as SocketHandler receives them.</summary>
    public class FunRouletteTests
    {
        /// <summary>
        /// Builds the join JSON by concatenation. The five last_win_cards entries are shown
        /// reversed by the scene. Text in more is spliced in just before the closing brace, so it
        /// must start with a comma, as the lastbet fields do. For example, Info(15) gives timer 15,
        /// state game_timer_start and wallet 10000.
        /// </summary>
        static string Info(int timer = 40, string state = "game_timer_start", int wallet = 10000, string more = "") =>
            "{\"game_state\":\"" + state + "\",\"timer\":" + timer + ",\"take\":false,\"total_wallet\":" + wallet +
            ",\"win\":0,\"win_card\":\"17\",\"last_win_cards\":[\"17|0\",\"00|0\",\"8|0\",\"32|0\",\"5|0\"]" + more + "}";

        /// <summary>
        /// Runs 0.1 s after the join payload so the scene has applied it before any assertion.
        /// Passing info lets a test change the timer or wallet, or add a lastbet.
        /// </summary>
        static Client Join(string info = null)
        {
            var client = new Client();
            client.Login();
            client.Receive("ROULETTE_GAME_INFO", info ?? Info());
            client.Run(0.1f);
            return client;
        }

        // Opens the bet chart, picks a chip and clicks the spots.
        static void Bet(Client client, int chip, params int[] spots)
        {
            // Spot clicks count only while the chart is open, as BetsGoOnTheChartOnlyWhileItIsOpen
            // shows. The chart gets 0.6 s before the chip is picked.
            client.Do("click BetChartCollider");
            client.Run(0.6f);
            client.Do("click Coin_" + chip);
            // Each spot click adds one chip of the picked value, so a repeated spot stacks: six
            // 1000 clicks on spot 22 try to reach 6000.
            foreach (var spot in spots) client.Do("click X_" + spot);
        }

        /// <summary>
        /// The null-conditional makes this return null when no ROULETTE_PLACE_BET request exists.
        /// Otherwise it returns the amount under key as text.
        /// </summary>
        static string Card(Client client, string key) => client.Request("ROULETTE_PLACE_BET")?.GetField("card_details").GetField(key).ToString();

        [Fact]
        public void JoinShowsTheWalletTheTimerAndTheLastFiveNumbers()
        {
            var client = Join();
            Assert.Equal("FunRoulette", Host.sceneName);
            Assert.Equal("10000.00", client.Text("scoreText"));
            Assert.Equal("0 : 40", client.Text("timeText"));
            // Lastfive index 0 shows the last entry of last_win_cards: 17,00,8,32,5 are shown as
            // 5,32,8,00,17.
            Assert.Equal(new[] { "5", "32", "8", "00", "17" }, Enumerable.Range(0, 5).Select(i => client.Text("lastFiveDataMesh_" + i)));
            Assert.Equal("Place your bets, minimum bet 5", client.Text("MsgText"));
        }

        [Fact]
        public void JoinWhileTheWheelSpinsReturnsToTheLobby()
        {
            var client = new Client();
            client.Login();
            // A join during start_spin at 55 s keeps the table scene for the first second, then
            // the lobby is loaded within a further 0.6 s.
            client.Receive("ROULETTE_GAME_INFO", Info(55, "start_spin"));
            client.Run(1f);
            Assert.Equal("FunRoulette", Host.sceneName);
            client.Run(0.6f);
            Assert.Equal("FunGameScene", Host.sceneName);
        }

        /// <summary>
        /// Before any bet, each spot's label is its payout multiple: 36x straight, 18x split, 12x
        /// street, 9x corner, 6x six-line, 3x dozen or column, 2x even-money.
        /// </summary>
        [Theory]
        [InlineData(10, "36x")] // straight 1
        [InlineData(2, "36x")]  // 00
        [InlineData(11, "18x")] // split 1-2
        [InlineData(9, "12x")]  // street 1-2-3
        [InlineData(17, "9x")]  // corner 1-2-4-5
        [InlineData(15, "6x")]  // six-line 1-6
        [InlineData(150, "3x")] // first dozen
        [InlineData(148, "3x")] // second column
        [InlineData(155, "2x")] // red
        public void EachSpotShowsItsPayout(int spot, string label)
        {
            Assert.Equal(label, Join().Text("X_" + spot));
        }

        [Fact]
        public void BetsOnEveryKindOfSpotGoOutUnderTheirKeysWithBetOk()
        {
            var client = Join();
            // Eleven spots with a 10 chip make 110, leaving 10000 - 110 = 9890. Taken in order,
            // these spots line up with the keys checked below: spot 3 is 0-00-1-2-3, 154 is Even,
            // 153 is 1to18 and 147 is Column1.
            Bet(client, 10, 10, 11, 9, 17, 15, 3, 150, 155, 154, 153, 147);
            Assert.Equal("10", client.Text("X_17"));
            Assert.Equal("110", client.Text("totalBetText"));
            Assert.Equal("9890.00", client.Text("scoreText"));
            Assert.Equal("Bet ready: press Bet OK", client.Text("MsgText"));

            client.Do("click BetOkButton");
            var cards = client.Request("ROULETTE_PLACE_BET").GetField("card_details");
            // The request carries all 159 keys, unbet ones included. Summing every entry by index
            // to 110 shows that no stake is counted under two keys.
            Assert.Equal(159, cards.Count);
            foreach (var key in new[] { "1", "1-2", "1-2-3", "1-2-4-5", "1-2-3-4-5-6", "0-00-1-2-3", "1st12", "Red", "Even", "1to18", "Column1" })
                Assert.Equal("10", cards.GetField(key).ToString());
            Assert.Equal(110, Enumerable.Range(0, 159).Sum(i => int.Parse(cards[i].ToString())));

            // The accepted message comes with the server's reply, not with the Bet OK click.
            client.Receive("ROULETTE_PLACE_BET", "{\"total_bet_amount\":110}");
            Assert.Equal("Your bet is accepted", client.Text("MsgText"));
        }

        [Fact]
        public void ARefusedBetIsNotReportedAsAccepted()
        {
            var client = Join();
            Bet(client, 10, 10);
            client.Do("click BetOkButton");
            // This overload takes the whole envelope. With err true and a msg, the reply must not
            // show the accepted text.
            client.Receive("{\"en\":\"ROULETTE_PLACE_BET\",\"err\":true,\"msg\":\"Betting time is over\",\"data\":\"\"}");
            Assert.NotEqual("Your bet is accepted", client.Text("MsgText"));
        }

        [Fact]
        public void ASpotStopsAt5000()
        {
            var client = Join();
            // Five 1000 chips reach the 5000 cap and the sixth is refused, so the wallet is 10000
            // - 5000 = 5000.
            Bet(client, 1000, 22, 22, 22, 22, 22, 22);
            Assert.Equal("5000", client.Text("X_22"));
            Assert.Equal("5000.00", client.Text("scoreText"));
            Assert.Equal("This bet is not allowed", client.Text("MsgText"));
        }

        [Fact]
        public void ABetNeedsMoreThanItsChipInTheWallet()
        {
            // With 50 in the wallet, a 50 chip is refused and the spot stays at 36x. A 10 chip
            // then goes on and leaves 40.
            var client = Join(Info(wallet: 50));
            Bet(client, 50, 10);
            Assert.Equal("36x", client.Text("X_10"));
            Assert.Equal("Insufficient balance", client.Text("MsgText"));
            client.Do("click Coin_10");
            client.Do("click X_10");
            Assert.Equal("10", client.Text("X_10"));
            Assert.Equal("40.00", client.Text("scoreText"));
        }

        [Fact]
        public void CancelTheLastSpotThenAllGiveTheChipsBack()
        {
            var client = Join();
            Bet(client, 10, 10, 22, 22);
            client.Do("click Coin_5"); // a chip picked with the chart open leaves the spot to cancel as it was
            // The last spot clicked was 22, holding 20. Cancelling it removes the whole 20: 10000
            // - 30 + 20 = 9990, while spot 10 keeps its 10.
            client.Do("click CancelSpecificBetButton");
            Assert.Equal("36x", client.Text("X_22"));
            Assert.Equal("10", client.Text("X_10"));
            Assert.Equal("9990.00", client.Text("scoreText"));
            // Cancel-all clears the remaining spots and returns their chips, bringing the wallet
            // back to 10000.
            client.Do("click CancelBetButton");
            Assert.Equal("36x", client.Text("X_10"));
            Assert.Equal("10000.00", client.Text("scoreText"));
        }

        [Fact]
        public void BetsGoOnTheChartOnlyWhileItIsOpenAndTheZoomButtonClosesIt()
        {
            var client = Join();
            // With the chart closed, this click leaves the spot at its 36x label.
            client.Do("click Coin_10");
            client.Do("click X_10");
            Assert.Equal("36x", client.Text("X_10"));
            Bet(client, 10, 10);
            Assert.Equal("10", client.Text("X_10"));

            // The zoom button closes the chart and shows ZOOM OFF. A spot click 0.6 s later leaves
            // spot 10 at 10, and a second press shows ZOOM ON.
            client.Do("click WheelZoomButton");
            Assert.Equal("ZOOM OFF", client.Text("zoomButtonTxt"));
            client.Run(0.6f);
            client.Do("click X_10");
            Assert.Equal("10", client.Text("X_10"));
            client.Do("click WheelZoomButton");
            Assert.Equal("ZOOM ON", client.Text("zoomButtonTxt"));
        }

        [Fact]
        public void EnterSendsAKeyboardBet()
        {
            var client = Join();
            client.Do("click Coin_5");
            client.Do("key B"); // on the cursor's spot, 00 at first
            // Return sends the keyboard bet, and Card finds the 5 under key 00.
            client.Do("key Return");
            Assert.Equal("5", Card(client, "00"));
        }

        [Fact]
        public void AtTenSecondsABetOfFiveGoesOutByItself()
        {
            // Joined at 15 s, the timer is at 11 s after 4 s and nothing has gone out. After
            // another 1.5 s it has passed 10 s, and the 5 on spot 10 goes out under key 1 as
            // betting closes.
            var client = Join(Info(15));
            Bet(client, 5, 10);
            client.Run(4f);
            Assert.Null(client.Request("ROULETTE_PLACE_BET"));
            client.Run(1.5f);
            Assert.Equal("5", Card(client, "1"));
            Assert.Equal("Betting time is over", client.Text("MsgText"));
        }

        [Fact]
        public void ABetUnderFiveIsNotSentAndIsGivenBackWhenBettingCloses()
        {
            var client = Join(Info(15));
            // Two 1-chips on spot 12 make 2, under the minimum of 5. Bet OK sends nothing, and
            // once the timer passes 10 s (15 - 5.5) the 2 returns and the spot shows 36x again.
            Bet(client, 1, 12, 12);
            client.Do("click BetOkButton");
            client.Run(5.5f);
            Assert.Null(client.Request("ROULETTE_PLACE_BET"));
            Assert.Equal("10000.00", client.Text("scoreText"));
            Assert.Equal("36x", client.Text("X_12"));

            // After this spin a new 5 bet is sent. Key 2 must read 0, so the chips given back are
            // not carried into the next request.
            client.Receive("ROULETTE_START_SPIN", "{\"timer\":60,\"win_card\":\"3\"}");
            client.Run(10f);
            Bet(client, 5, 10);
            client.Do("click BetOkButton");
            Assert.Equal("0", Card(client, "2"));
        }

        [Fact]
        public void BettingClosesAtTenSeconds()
        {
            var client = Join(Info(12));
            // With no spots given, Bet only opens the chart and picks the 10 chip. At 12 - 2.5 =
            // 9.5 s, both the click and the key are refused.
            Bet(client, 10);
            client.Run(2.5f);
            client.Do("click X_10");
            client.Do("key B");
            Assert.Equal("36x", client.Text("X_10"));
            Assert.Equal("10000.00", client.Text("scoreText"));
            Assert.Equal("Betting time is over", client.Text("MsgText"));
        }

        [Fact]
        public void AWinLandsOnTheServersNumberAndTakeCountsItIntoTheWallet()
        {
            var client = Join();
            // Spot 72 holds number 17 and spot 156 holds Black, as the rejoin test restores them
            // from those keys. Together they stake 10 + 5 = 15.
            Bet(client, 10, 72);
            client.Do("click Coin_5");
            client.Do("click X_156");
            client.Do("click BetOkButton");
            client.Receive("ROULETTE_START_SPIN", "{\"timer\":60,\"win_card\":\"17\"}");
            client.Receive("ROULETTE_WIN", "{\"win_card\":\"17\",\"win_amount\":370,\"total_bet_amount\":15,\"take\":true}");
            // Right after START_SPIN and WIN the message is Good Luck!. The result texts wait
            // until the spin has run for 10 s.
            Assert.Equal("Good Luck!", client.Text("MsgText"));
            client.Run(10f);
            // The z rotation is compared with 37 steps of 360/38 degrees, to three decimal places.
            Assert.Equal(360f / 38f * 37, GameObject.Find("Weel").transform.localRotation.z, 3); // 17's slot on the wheel
            // The new 17 is appended at the end and the oldest shown value, 5, drops off.
            Assert.Equal(new[] { "32", "8", "00", "17", "17" }, Enumerable.Range(0, 5).Select(i => client.Text("lastFiveDataMesh_" + i)));
            Assert.Equal("You win! Press Take to collect", client.Text("MsgText"));
            Assert.Equal("370", client.Text("winBetText"));

            client.Do("click TakeButton");
            Assert.NotNull(client.Request("ROULETTE_CLAIM"));
            // The wallet shown after the claim is the chips value of UPDATED_WALLET, 10355. After
            // 2 s the scene has asked for GAME_INFO again, and the fresh payload keeps 10355 and
            // resets the win to 0.
            client.Receive("UPDATED_WALLET", "{\"chips\":10355,\"game_winning\":0}");
            client.Receive("ROULETTE_CLAIM", "{}");
            client.Run(2f);
            Assert.Equal("10355.00", client.Text("scoreText"));
            Assert.NotNull(client.Request("ROULETTE_GAME_INFO"));
            client.Receive("ROULETTE_GAME_INFO", Info(48, wallet: 10355));
            Assert.Equal("10355.00", client.Text("scoreText"));
            Assert.Equal("0", client.Text("winBetText"));
        }

        [Fact]
        public void ALossOffersThePreviousBetAgain()
        {
            var client = Join();
            Bet(client, 10, 10, 155);
            client.Do("click BetOkButton");
            // 00 pays neither spot 10 nor Red. After the spin the spots are cleared and Bet OK
            // becomes PREV BET.
            client.Receive("ROULETTE_START_SPIN", "{\"timer\":60,\"win_card\":\"00\"}");
            client.Run(10f);
            Assert.Equal("Round over, bets cleared", client.Text("MsgText"));
            Assert.Equal("PREV BET", client.Text("betOkBtnTxt"));
            Assert.Equal("36x", client.Text("X_10"));

            // The first press puts the previous 10 + 10 back on the spots: 10000 - 20 - 20 = 9960.
            // The second press sends them.
            client.Do("click BetOkButton");
            Assert.Equal("10", client.Text("X_155"));
            Assert.Equal("9960.00", client.Text("scoreText"));
            client.Do("click BetOkButton");
            Assert.Equal("10", Card(client, "Red"));
        }

        [Fact]
        public void ThreeSpinsInARowWithoutABetCloseTheTable()
        {
            var client = Join();
            // No close request exists before each of the first three spins. After the third spin
            // with no bet, the scene sends ROULETTE_CLOSE_GAME; each 12 s Run covers a whole spin.
            for (int spin = 1; spin <= 3; spin++)
            {
                Assert.Null(client.Request("ROULETTE_CLOSE_GAME"));
                client.Receive("ROULETTE_START_SPIN", "{\"timer\":60,\"win_card\":\"" + spin + "\"}");
                client.Run(12f);
            }
            Assert.NotNull(client.Request("ROULETTE_CLOSE_GAME"));
        }

        [Fact]
        public void RejoinRestoresTheBetPlacedAndLocksBetting()
        {
            // The lastbet keys 17 and Black come back on spots 72 and 156 with a total of 15. The
            // timer still reads 25, yet a new bet on spot 10 is refused.
            var client = Join(Info(25, more: ",\"lastbet\":{\"total_bet_amount\":\"15\",\"card_details\":{\"17\":10,\"Black\":5}}"));
            Assert.Equal("10", client.Text("X_72"));
            Assert.Equal("5", client.Text("X_156"));
            Assert.Equal("15", client.Text("totalBetText"));
            Bet(client, 10, 10);
            Assert.Equal("36x", client.Text("X_10"));
        }

        [Fact]
        public void RejoinRestoresAnUnclaimedWin()
        {
            // take true with win 370 and a lastbet result_card of 17 restores the unclaimed win,
            // and the Space key claims it like Take.
            var client = Join(Info(48, more: ",\"lastbet\":{\"total_bet_amount\":\"15\",\"result_card\":\"17\",\"card_details\":{\"17\":10,\"Black\":5}}")
                .Replace("\"take\":false", "\"take\":true").Replace("\"win\":0", "\"win\":370"));
            Assert.Equal("370", client.Text("winBetText"));
            Assert.Equal("You win! Press Take to collect", client.Text("MsgText"));
            client.Do("key Space");
            Assert.NotNull(client.Request("ROULETTE_CLAIM"));
        }

        [Theory]
        [InlineData("click ExitButton")]
        [InlineData("key Escape")]
        [InlineData("pause")]
        public void LeavingClosesTheTableAndShowsTheLobbyWithTheWallet(string command)
        {
            // Each way of leaving sends ROULETTE_CLOSE_GAME within 0.3 s. The Chips value of the
            // reply is then shown in the lobby's pointText.
            var client = Join();
            client.Do(command);
            client.Run(0.3f);
            Assert.NotNull(client.Request("ROULETTE_CLOSE_GAME"));
            client.Receive("ROULETTE_CLOSE_GAME", "{\"Chips\":1855}");
            client.Run(0.1f);
            Assert.Equal("FunGameScene", Host.sceneName);
            Assert.Equal("1855.00", client.Text("pointText"));
        }
    }
}
