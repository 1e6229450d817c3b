/*
 * Tests for the Super Golden Wheel scene, entered through the lobby button with a scripted Client.
 * Every server reply is written by hand: game info from Join, the bet result from Spin and the
 * odd/even result from Dup. Spin and Dup each run 1.1 s so the wheels or the double-up finish
 * before anything is checked. Lit, Stars and Card read the lamps, the star count and the last bet
 * request straight from the scene or the sent list.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Casino.Tests
{
    public class SuperGoldenWheelTests
    {
        const string Info = "SUPER_GOLDEN_WHEEL_GAME_INFO", Bet = "SUPER_GOLDEN_WHEEL_PLACE_BET", OddEven = "SUPER_GOLDEN_WHEEL_ODD_EVEN",
            Claim = "SUPER_GOLDEN_WHEEL_CLAIM", Close = "SUPER_GOLDEN_WHEEL_CLOSE_GAME";

        /// <summary>
        /// Slot index becomes the key, so Bets(0, 10) gives {"0":0,"1":10}. Here the values are
        /// numbers, whereas the client sends its stakes as strings.
        /// </summary>
        static string Bets(params int[] units) => "{" + string.Join(",", units.Select((u, i) => "\"" + i + "\":" + u)) + "}";

        // Joins from the lobby with the last round the server holds: by default no pending win, nothing staked.
        static Client Join(int wallet = 5000, string bets = null, int win = 0, int stars = 0, int fever = 0, int lamp = 1, int rate = 20,
            int w1 = 2, int w2 = 3)
        {
            // The info request is sent when the lobby button is pressed and answered with ticket
            // SGW-000007, which later claim and odd/even requests must carry.
            var client = new Client();
            client.Login();
            client.Do("press GKManuManager.SuperGoldenWheelButton");
            Assert.NotNull(client.Request(Info));
            client.Receive(Info, "{\"total_wallet\":" + wallet + ",\"bets\":" + (bets ?? Bets(0, 0, 0, 0, 0, 0, 0, 0)) + ",\"winNumber1\":" + w1
                + ",\"winNumber2\":" + w2 + ",\"dupWinNumber\":4,\"winAmount\":" + win + ",\"winBhavAmount\":" + rate + ",\"winBhav\":" + lamp
                + ",\"dupFevBonus\":" + fever + ",\"starGlowCount\":" + stars + ",\"mainX\":0,\"dupX\":0,\"ticket_id\":\"SGW-000007\"}");
            client.Run(0.1f);
            return client;
        }

        // The server's result for the Start just sent, then the wheels' run out.
        static void Spin(Client client, int w1, int w2, int lamp, int mainX = 0)
        {
            // Each result carries ticket SGW-000008.
            client.Receive(Bet, "{\"winNumber1\":" + w1 + ",\"winNumber2\":" + w2 + ",\"winBhav\":" + lamp + ",\"mainX\":" + mainX + ",\"ticket_id\":\"SGW-000008\"}");
            client.Run(1.1f);
        }

        static void Dup(Client client, int number, int dupX, bool odd)
        {
            client.Receive(OddEven, "{\"dupWinNumber\":" + number + ",\"dupX\":" + dupX + ",\"isOdd\":" + (odd ? "true" : "false") + "}");
            client.Run(1.1f);
        }

        static bool Lit(string name) => GameObject.Find(name).GetComponent<SpriteRenderer>().enabled;
        /// <summary>
        /// activeInHierarchy makes a heart count as off when any parent is inactive.
        /// </summary>
        static int Stars => Host.Objects.Count(o => o.name.StartsWith("heart_") && o.activeInHierarchy);
        static string Card(Client client) => client.Request(Bet).GetField("card_details").ToString();

        [Fact]
        public void JoinShowsTheWalletTheLastBetsWheelsLampAndStars()
        {
            var client = Join(bets: Bets(0, 10, 0, 0, 5, 0, 0, 0), stars: 2, fever: 104, lamp: 8, rate: 200, w1: 6, w2: 7);

            Assert.Equal("SuperGoldenWheel", Host.sceneName);
            Assert.Equal("5000.00", client.Text("text_score"));
            Assert.Equal("10", client.Text("txt_bet_1"));
            Assert.Equal("5", client.Text("txt_bet_4"));
            Assert.Equal("104", client.Text("txt_dup_fev_bonus"));
            Assert.Equal(2, Stars);
            // Across these tests, wheel numbers 2, 3, 6 and 7 give 45, 90, 225 and 270, which fits
            // 45 × (number − 1). Lamp 8 lights glow9.
            Assert.Equal(225f, SuperGoldenWheel.Instance.bigWheel.localRotation.z);
            Assert.Equal(270f, SuperGoldenWheel.Instance.smallWheel.localRotation.z);
            Assert.True(Lit("glow9"));
            Assert.False(Lit("glow5"));
        }

        [Fact]
        public void JoinWithAnUnclaimedWinOpensOnTakeAndDUp()
        {
            var client = Join(win: 200);
            Assert.Equal("200", client.Text("txt_winner"));

            // A pending win blocks a new bet, so Return sends nothing. Even sends type "2".
            client.Do("key Return");
            Assert.Null(client.Request(Bet));
            client.Do("click even_glow");
            Assert.Equal("{\"ticket_id\":\"SGW-000007\",\"type\":\"2\"}", client.Request(OddEven).ToString());
        }

        [Fact]
        public void ClickKeyAndHoldStakeOnTheSlotsAfterClearingTheLastRound()
        {
            var client = Join(bets: Bets(7, 7, 7, 7, 7, 7, 7, 7));
            // bet_click_n stakes on slot n − 1. The first stake clears the joined bets of 7, so
            // slot 0 shows 0.
            client.Do("click bet_click_3");
            Assert.Equal("1", client.Text("txt_bet_2"));
            Assert.Equal("0", client.Text("txt_bet_0"));
            client.Do("key Alpha4");
            Assert.Equal("1", client.Text("txt_bet_3"));
            client.Do("hold bet_click_8 1");
            client.Run(1);
            // Holding for one second and then running one more second gives 10 or 11 depending on
            // the repeat timing. The credit is 5000 − 2 − held.
            var held = int.Parse(client.Text("txt_bet_7"));
            Assert.InRange(held, 10, 11);
            Assert.Equal((5000 - 2 - held).ToString("0.00"), client.Text("text_score"));
            Assert.Equal("Bet placed. Press Start to play", client.Text("txt_message"));
        }

        [Theory]
        [InlineData("B", "txt_bet_0")]
        [InlineData("O", "txt_bet_0")]
        [InlineData("S", "txt_bet_1")]
        [InlineData("E", "txt_bet_1")]
        public void ALetterKeyStakesOneUnitAndStopsOnRelease(string key, string slot)
        {
            var client = Join();
            // B and O stake on slot 0, and S and E on slot 1. The one-second run shows that a tap
            // stakes a single unit.
            client.Do("key " + key);
            client.Run(1);
            Assert.Equal("1", client.Text(slot));
            Assert.Equal("4999.00", client.Text("text_score"));
        }

        [Fact]
        public void ASlotStopsAt1000()
        {
            var client = Join();
            // After 105 s of holding, the slot holds 1000, and neither the extra click nor the key
            // adds to it. Credit is 5000 − 1000.
            client.Do("hold bet_click_1 105");
            client.Do("click bet_click_1");
            client.Do("key Alpha1");
            Assert.Equal("1000", client.Text("txt_bet_0"));
            Assert.Equal("4000.00", client.Text("text_score"));
        }

        [Fact]
        public void WithTooLittleBalanceNothingMoreIsStakedAndStartAgainSaysSo()
        {
            var client = Join(wallet: 3);
            // With 3 chips, holding slot 1 stakes only 3, and slot 2 gets nothing.
            client.Do("hold bet_click_2 1");
            client.Do("click bet_click_3");
            Assert.Equal("3", client.Text("txt_bet_1"));
            Assert.Equal("0", client.Text("txt_bet_2"));
            Assert.Equal("0.00", client.Text("text_score"));

            client.Do("click start_glow");
            Spin(client, 5, 2, 0);
            // Clearing the sent list makes Request see only what follows. Repeating a stake of 3
            // on a balance of 0 sends nothing.
            client.Sent.Clear();
            client.Do("key Return");
            Assert.Null(client.Request(Bet));
            Assert.Equal("Insufficient balance", client.Text("txt_message"));
        }

        [Fact]
        public void StartSendsTheBetsAndTheWheelsStopOnTheServersResultWithTheWin()
        {
            var client = Join();
            for (int i = 0; i < 10; i++) client.Do("click bet_click_2");
            client.Do("click start_glow");
            // Ten clicks put 10 on slot 1.
            Assert.Equal("{\"0\":\"0\",\"1\":\"10\",\"2\":\"0\",\"3\":\"0\",\"4\":\"0\",\"5\":\"0\",\"6\":\"0\",\"7\":\"0\"}", Card(client));

            client.Receive(Bet, "{\"winNumber1\":2,\"winNumber2\":3,\"winBhav\":1,\"mainX\":0,\"ticket_id\":\"SGW-000008\"}");
            Assert.Equal("Good Luck!", client.Text("txt_message"));
            // The win appears only after the wheels stop. Here it is the 10 units on slot 1 times
            // 20, and the credit is 5000 − 10.
            Assert.Equal("0", client.Text("txt_winner"));
            client.Run(1.1f);
            Assert.Equal(45f, SuperGoldenWheel.Instance.bigWheel.localRotation.z);
            Assert.Equal(90f, SuperGoldenWheel.Instance.smallWheel.localRotation.z);
            Assert.True(Lit("glow2"));
            // Only one of glow1 to glow12 is lit, the one at lamp + 1.
            Assert.Equal(1, Enumerable.Range(1, 12).Count(i => Lit("glow" + i)));
            Assert.Equal("200", client.Text("txt_winner"));
            Assert.Equal("You win! Press Take or play Odd / Even", client.Text("txt_message"));
            Assert.Equal("4990.00", client.Text("text_score"));
        }

        [Fact]
        public void ALossReturnsToBettingAndEnterRepeatsTheLastBet()
        {
            var client = Join(bets: Bets(1, 2, 0, 0, 0, 0, 0, 4));
            // Return repeats the joined bets of 1 + 2 + 4 = 7, leaving 4993. After the loss,
            // KeypadEnter repeats them again, leaving 4986.
            client.Do("key Return");
            Assert.Equal("4993.00", client.Text("text_score"));
            Spin(client, 3, 6, 7);
            Assert.Equal("No win. Place your bet for the next game", client.Text("txt_message"));

            client.Sent.Clear();
            client.Do("key KeypadEnter");
            Assert.Equal("{\"0\":\"1\",\"1\":\"2\",\"2\":\"0\",\"3\":\"0\",\"4\":\"0\",\"5\":\"0\",\"6\":\"0\",\"7\":\"4\"}", Card(client));
            Assert.Equal("4986.00", client.Text("text_score"));
        }

        // Slot i holds i+1 units. The small wheel wins on the big wheel's number, its neighbours (round the ring)
        // and the opposite number; the win is the slot's bet times the lamp's rate, doubled under the x2 logo.
        [Theory]
        [InlineData(1, 1, 0, 0, 15)]
        [InlineData(1, 2, 2, 0, 10)]
        [InlineData(1, 8, 3, 0, 30)]
        [InlineData(1, 5, 7, 0, 1000)]
        [InlineData(8, 1, 9, 0, 200)]
        [InlineData(8, 4, 11, 1, 800)]
        [InlineData(3, 2, 4, 1, 1200)]
        [InlineData(5, 4, 8, 0, 1000)]
        [InlineData(6, 7, 5, 0, 600)]
        [InlineData(7, 6, 6, 0, 350)]
        [InlineData(2, 1, 10, 0, 200)]
        [InlineData(4, 3, 1, 0, 80)]
        [InlineData(1, 3, 7, 0, 0)]
        [InlineData(1, 6, 7, 1, 0)]
        [InlineData(5, 2, 4, 0, 0)]
        public void TheWinIsTheSlotsBetTimesTheLampsRate(int w1, int w2, int lamp, int mainX, int win)
        {
            // For example, (4, 3, 1, 0, 80) pays slot 3's 4 units × 20, and (8, 4, 11, 1, 800)
            // pays slot 7's 8 units × 50 × 2. On a loss the winner text may be absent, so it is
            // read as "0".
            var client = Join(bets: Bets(1, 2, 3, 4, 5, 6, 7, 8));
            client.Do("key Return");
            Spin(client, w1, w2, lamp, mainX);
            Assert.Equal(win.ToString(), client.Text("txt_winner") ?? "0");
            Assert.Equal(win > 0 ? "You win! Press Take or play Odd / Even" : "No win. Place your bet for the next game", client.Text("txt_message"));
            Assert.True(Lit("glow" + (lamp + 1)));
        }

        [Fact]
        public void TakeCountsTheWinIntoTheWalletWhichThenMatchesTheServers()
        {
            var client = Join(win: 250);
            client.Do("key Space");
            Assert.Equal("{\"ticket_id\":\"SGW-000007\"}", client.Request(Claim).ToString());
            // The wallet update sets both the shown credit and the user data's chips to 5250.
            client.Receive("UPDATED_WALLET", "{\"chips\":5250,\"game_winning\":0}");
            client.Receive(Claim, "{\"ticket_id\":\"SGW-000007\"}");
            client.Run(2);
            Assert.Equal("5250.00", client.Text("text_score"));
            Assert.Equal("0", client.Text("txt_winner"));
            Assert.Equal(5250, GS.Inst._userData.TotalChips);

            client.Do("click take_glow");
            // Once the win is taken, a second take sends no further claim.
            Assert.Single(client.Sent, s => s.GetField("en").ToString() == "\"" + Claim + "\"");
        }

        // From 3 stars and a win of 100: the number's parity against the choice doubles the win (x4 under the
        // logo, two stars) or loses it (one star, or two under the logo, off). Each press raises the fever
        // bonus: from nothing to 101, then by 1 up to 999.
        [Theory]
        [InlineData("key Alpha9", "1", 5, 0, true, 200, 4, 0, 101)]
        [InlineData("click odd_glow", "1", 4, 1, true, 0, 1, 120, 121)]
        [InlineData("key Alpha2", "2", 8, 1, false, 400, 5, 998, 999)]
        [InlineData("click even_glow", "2", 3, 0, false, 0, 2, 999, 999)]
        public void DUpDoublesOrLosesTheWinByParity(string press, string type, int number, int dupX, bool odd, int win, int stars, int fever, int raised)
        {
            // The fever bonus is checked right after the press, before the result arrives. Odd is
            // type "1" and even "2". For example, 4 against odd under the logo loses and drops 3
            // stars to 1, while 8 against even under the logo pays 100 × 4 = 400 and adds two
            // stars.
            var client = Join(win: 100, stars: 3, fever: fever);
            client.Do(press);
            Assert.Equal("{\"ticket_id\":\"SGW-000007\",\"type\":\"" + type + "\"}", client.Request(OddEven).ToString());
            Assert.Equal(raised.ToString(), client.Text("txt_dup_fev_bonus"));
            Dup(client, number, dupX, odd);
            Assert.Equal(win.ToString(), client.Text("txt_winner"));
            Assert.Equal(stars, Stars);
            Assert.Equal(win > 0 ? "You win! Press Take to collect" : "No win. Place a new bet", client.Text("txt_message"));
        }

        [Fact]
        public void SevenStarsPayTheFeverBonusIntoTheWalletAndTheWinStaysOnOffer()
        {
            // The seventh star pays the raised fever bonus of 151 into 5000, giving 5151. Fever
            // and stars then reset, and the doubled 200 can still be claimed.
            var client = Join(win: 100, stars: 6, fever: 150);
            client.Do("key Alpha1");
            Dup(client, 7, 0, true);
            client.Run(3);
            Assert.Equal("5151.00", client.Text("text_score"));
            Assert.Equal("0", client.Text("txt_dup_fev_bonus"));
            Assert.Equal(0, Stars);
            Assert.Equal("200", client.Text("txt_winner"));

            client.Do("key Space");
            Assert.NotNull(client.Request(Claim));
        }

        [Theory]
        [InlineData("click exit")]
        [InlineData("key Escape")]
        [InlineData("pause")]
        public void LeavingClosesTheTableAndReturnsToTheLobbyWithTheServersChips(string command)
        {
            var client = Join();
            // The unit staked before leaving does not matter: the lobby shows the Chips from the
            // close reply.
            client.Do("click bet_click_1");
            client.Do(command);
            Assert.NotNull(client.Request(Close));
            client.Receive(Close, "{\"Chips\":5000}");
            client.Run(0.1f);
            Assert.Equal("FunGameScene", Host.sceneName);
            Assert.Equal("5000.00", client.Text("pointText"));
        }
    }
}
