/*
 * Exercises the Giant Jackpot table end to end through an in-process Client. A test joins by
 * feeding a GIANT_JECKPOT_GAME_INFO message, drives the scene with clicks, keys and holds, hands
 * in the server's replies with Receive, and advances time with Run. Assertions read on-screen
 * texts, sprite renderers and the requests the client queued. Each step must therefore run long
 * enough for its animation to finish. The pay-line theory also runs a Node script found beside the
 * solution and checks that it pays the same multiple the client shows.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Casino.Tests
{
    /// <summary>Giant Jackpot (scene 11) from the lobby: the player's scene, the engine loop and the server's messages.</summary>
    public class GiantJackpotTests
    {
        /// <summary>
        /// These are the status lines txt_message shows after a winning spin, after a won
        /// double-up, after a losing spin, after a lost double-up, and when a bet is staked but not
        /// yet dealt.
        /// </summary>
        const string Win = "You win! Press Take or play Odd / Even", Doubled = "You win! Press Take to collect",
            Lost = "No win. Place your bet for the next game", DupLost = "No win. Place a new bet", Ready = "Bet placed. Press Deal";

        /// <summary>Logged in, joined with this table, the scene started.</summary>
        static Client Join(double wallet = 1000, int bet = 0, string reels = "1234", int win = 0, int stars = 0, int bonus = 0)
        {
            var client = new Client();
            client.Login();
            // The join reply is built by hand. The bets object only gets a "0" entry when bet is
            // positive, so Join(wallet: 940, bet: 10) sends
            // {"total_wallet":"940","bets":{"0":"10"},...} while Join() sends an empty bets
            // object. The ticket is always T1.
            client.Receive("GIANT_JECKPOT_GAME_INFO", "{\"total_wallet\":\"" + wallet + "\",\"bets\":{" + (bet > 0 ? "\"0\":\"" + bet + "\"" : "") +
                "},\"winNumber1\":\"" + reels + "\",\"winAmount\":" + win + ",\"dupWinNumber\":4,\"dupFevBonus\":" + bonus +
                ",\"starGlowCount\":" + stars + ",\"ticket_id\":\"T1\"}");
            // A tenth of a second lets the scene load and apply the join data before any test
            // inspects it.
            client.Run(0.1f);
            return client;
        }

        /// <summary>The reels the server drew for the bet just sent, run until the fourth has stopped.</summary>
        static void Spin(Client client, string reels, string ticket = "T2")
        {
            // Answers the bet request with the drawn reels and a new ticket. The 3.6 seconds cover
            // all the reel stops: the deal test sees reel one stopped at 2 seconds and all four
            // stopped at 3.5.
            client.Receive("GIANT_JECKPOT_PLACE_BET", "{\"winNumber1\":\"" + reels + "\",\"ticket_id\":\"" + ticket + "\"}");
            client.Run(3.6f);
        }

        static void DoubleUp(Client client, string command, int drum)
        {
            client.Do(command);
            // The reply's isOdd is true exactly when the queued ODD_EVEN request carried type "1",
            // so it mirrors the player's pick. The drum number's parity then decides the outcome,
            // and 2.6 seconds let the drum and the win text settle.
            client.Receive("GIANT_JECKPOT_ODD_EVEN", "{\"dupWinNumber\":" + drum + ",\"isOdd\":" + (client.Request("GIANT_JECKPOT_ODD_EVEN").GetField("type").ToString() == "\"1\"" ? "true" : "false") + "}");
            client.Run(2.6f);
        }

        /// <summary>
        /// Searches every host object by name; First throws when none matches, so a missing object
        /// fails the test at once.
        /// </summary>
        static SpriteRenderer Renderer(string name) => Host.Objects.First(o => o.name == name).GetComponent<SpriteRenderer>();
        /// <summary>
        /// Returns the stopped reel's sprite name, such as spBellSprite, or null when that reel has
        /// no sprite.
        /// </summary>
        static string Symbol(int reel) => Renderer("Slot" + reel + "EndRotation").sprite?.name;
        /// <summary>
        /// Reads the eleven star lamps, star0 to star10; the eleventh lamp is the one that pays the
        /// bonus.
        /// </summary>
        static bool[] Stars() => Enumerable.Range(0, 11).Select(i => Renderer("star" + i).enabled).ToArray();
        /// <summary>
        /// Field values come back JSON-quoted, which is why quotes are added around the event name
        /// before comparing.
        /// </summary>
        static int Sent(Client client, string en) => client.Sent.Count(s => s.GetField("en").ToString() == "\"" + en + "\"");

        [Fact]
        public void JoinShowsTheWalletTheLastReelsAndTheStars()
        {
            var client = Join(wallet: 940, bet: 10, reels: "3605", stars: 3, bonus: 103);
            Assert.Equal("GiantJackpot", Host.sceneName);
            // The wallet is shown with two decimals, so 940 appears as 940.00.
            Assert.Equal("940.00", client.Text("txt_score"));
            Assert.Equal("10", client.Text("txt_bet"));
            Assert.Equal("103", client.Text("txt_dupbonus"));
            Assert.Equal(Ready, client.Text("txt_message"));
            // Reels 3605 show bell, cherry, logo and orange, left to right.
            Assert.Equal(new[] { "spBellSprite", "spCherrySprite", "spLogoSprite", "spOrangeSprite" }, Enumerable.Range(1, 4).Select(Symbol));
            // The three saved stars light the first three lamps, and 0.3 seconds later all lamps
            // are dark, so the stars blink.
            client.Run(0.3f);
            Assert.Equal(new[] { true, true, true, false }, Stars().Take(4));
            client.Run(0.3f);
            Assert.DoesNotContain(true, Stars());
        }

        [Fact]
        public void JoinWithAnUnclaimedWinOpensOnTakeOddAndEvenWithTheServersAmount()
        {
            // three bells at 10 pay 180, doubled once before leaving: the server keeps 360
            var client = Join(wallet: 940, bet: 10, reels: "3335", win: 360, stars: 1);
            Assert.Equal(Win, client.Text("txt_message"));
            Assert.Equal("360", client.Text("txt_bellAny"));
            // Key O picks odd and drum 9 is odd, so the server's 360 doubles to 720.
            DoubleUp(client, "key O", 9);
            Assert.Equal("720", client.Text("txt_bellAny"));
            // No bet was dealt after joining, so the double-up still uses the ticket from the join
            // message.
            Assert.Equal("\"T1\"", client.Request("GIANT_JECKPOT_ODD_EVEN").GetField("ticket_id").ToString());
        }

        [Fact]
        public void BetStakesFiveThenOneAPressAndHoldingRepeats()
        {
            var client = Join();
            client.Do("click BetButton");
            // The first press stakes the minimum of 5 and takes it from the wallet at once. The
            // pay table scales with the bet, so game king shows 500 × 5 = 2500.
            Assert.Equal("5", client.Text("txt_bet"));
            Assert.Equal("995.00", client.Text("txt_score"));
            Assert.Equal("2500", client.Text("txt_gameking"));
            client.Do("key B");
            Assert.Equal("6", client.Text("txt_bet"));
            // Holding repeats the one-unit step: starting from 6, a 0.55-second hold reaches 12,
            // leaving 1000 − 12 = 988.
            client.Do("hold BetButton 0.55");
            Assert.Equal("12", client.Text("txt_bet"));
            Assert.Equal("988.00", client.Text("txt_score"));
            // Once the hold ends the bet stays where it is, and nothing is dealt automatically
            // below the cap.
            client.Run(1);
            Assert.Equal("12", client.Text("txt_bet"));
            Assert.Null(client.Request("GIANT_JECKPOT_PLACE_BET"));
        }

        [Fact]
        public void BetDealsByItselfAtTheThousandCap()
        {
            var client = Join(wallet: 5000);
            client.Do("click BetButton");
            // A long hold climbs until the bet reaches 1000 and then deals automatically. The
            // wallet drops to 5000 − 1000 = 4000, and only one bet request goes out even though
            // the hold lasts past the cap.
            client.Do("hold BetButton 101");
            Assert.Equal("1000", client.Text("txt_bet"));
            Assert.Equal("4000.00", client.Text("txt_score"));
            Assert.Equal("{\"card_details\":{\"0\":\"1000\"}}", client.Request("GIANT_JECKPOT_PLACE_BET").ToString());
            Assert.Equal(1, Sent(client, "GIANT_JECKPOT_PLACE_BET"));
        }

        [Fact]
        public void BetIsRefusedBelowFive()
        {
            var client = Join(wallet: 4);
            // With 4 in the wallet, neither the first press of 5 nor the key B step takes effect,
            // so Return has no bet to deal.
            client.Do("click BetButton");
            client.Do("key B");
            client.Do("key Return");
            Assert.Equal("0", client.Text("txt_bet"));
            Assert.Equal("4.00", client.Text("txt_score"));
            Assert.Null(client.Request("GIANT_JECKPOT_PLACE_BET"));
        }

        [Fact]
        public void DealStopsTheReelsOneAfterAnotherAndBlinksThePayLine()
        {
            var client = Join();
            client.Do("click BetButton");
            client.Do("click DealButton");
            // The bet request carries the stake under card_details key "0".
            Assert.Equal("{\"card_details\":{\"0\":\"5\"}}", client.Request("GIANT_JECKPOT_PLACE_BET").ToString());
            client.Receive("GIANT_JECKPOT_PLACE_BET", "{\"winNumber1\":\"5550\",\"ticket_id\":\"T2\"}");
            Assert.Equal("Good Luck!", client.Text("txt_message"));
            // At 2 seconds reel one shows its stopped sprite while reel two still spins blurred,
            // so the reels stop one after another.
            client.Run(2f);
            Assert.Equal(new[] { true, false }, new[] { Renderer("Slot1EndRotation").enabled, Renderer("Slot2EndRotation").enabled });
            Assert.True(Renderer("blurSlot2Rotation").enabled);
            client.Run(1.5f);
            // Reels 5550 give three oranges and a logo, which wins on the any-orange line.
            Assert.Equal(new[] { "spOrangeSprite", "spOrangeSprite", "spOrangeSprite", "spLogoSprite" }, Enumerable.Range(1, 4).Select(i => client.Text("Slot" + i + "EndRotation")));
            Assert.Equal(Win, client.Text("txt_message"));
            // Sampling the any-orange lamp every 0.3 seconds sees both states, so the winning line
            // blinks; the four-orange lamp stays off throughout.
            var blink = Enumerable.Range(0, 4).Select(_ => { client.Run(0.3f); return Renderer("srOrangeAny").enabled; }).Distinct().Count();
            Assert.Equal(2, blink);
            Assert.False(Renderer("srOrange").enabled);
        }

        [Fact]
        public void DealAgainAfterALossRepeatsTheBetOrSaysTheBalanceIsShort()
        {
            var client = Join(wallet: 25);
            client.Do("click BetButton");
            // The 0.45-second hold adds five to the first 5, giving a bet of 10 and leaving 15 in
            // the wallet.
            client.Do("hold BetButton 0.45");
            Assert.Equal("10", client.Text("txt_bet"));
            client.Do("key Return");
            Spin(client, "1234");
            Assert.Equal(Lost, client.Text("txt_message"));
            // KeypadEnter after a loss deals the same 10 again, leaving 15 − 10 = 5, and a second
            // bet request goes out.
            client.Do("key KeypadEnter");
            Assert.Equal("5.00", client.Text("txt_score"));
            Assert.Equal(2, Sent(client, "GIANT_JECKPOT_PLACE_BET"));
            Spin(client, "5432");
            // With only 5 left, a repeat of 10 is refused on the client and no third request is
            // sent.
            client.Do("click DealButton");
            Assert.Equal("Insufficient balance", client.Text("txt_message"));
            Assert.Equal(2, Sent(client, "GIANT_JECKPOT_PLACE_BET"));
        }

        [Fact]
        public void TakeCountsTheWinIntoTheWalletTheServerCredited()
        {
            var client = Join(wallet: 1000, bet: 10);
            client.Do("key Return");
            // Reels 6645 open with two cherries, paying 5 × 10 = 50.
            Spin(client, "6645");
            client.Do("key Space");
            // Take claims with the ticket of the last deal, T2, rather than the join ticket.
            Assert.Equal("\"T2\"", client.Request("GIANT_JECKPOT_CLAIM").GetField("ticket_id").ToString());
            client.Receive("UPDATED_WALLET", "{\"chips\":1040,\"game_winning\":0}");
            client.Receive("GIANT_JECKPOT_CLAIM", "{\"total_wallet\":1040}");
            // The win counts down into the wallet: 50 has fallen to 40 after 0.08 seconds and
            // reaches 0 within two more. The wallet ends on the server's 1040.
            client.Run(0.08f);
            Assert.Equal("40", client.Text("txt_2cherryAny"));
            client.Run(2);
            Assert.Equal("0", client.Text("txt_2cherryAny"));
            Assert.Equal("1040.00", client.Text("txt_score"));
            Assert.Equal(Ready, client.Text("txt_message"));
            // Once the win is collected, Take sends no second claim.
            client.Do("click TakeButton");
            Assert.Equal(1, Sent(client, "GIANT_JECKPOT_CLAIM"));
        }

        // Every key and button of the double-up; the drum's parity against the choice decides (0 is even).
        [Theory]
        [InlineData("key O", 7, true)]
        [InlineData("key Alpha3", 4, false)]
        [InlineData("click OddButton", 0, false)]
        [InlineData("key B", 1, true)]
        [InlineData("key E", 0, true)]
        [InlineData("key S", 9, false)]
        [InlineData("key Keypad8", 2, true)]
        [InlineData("click EvenButton", 5, false)]
        public void OddOrEvenDoublesTheWinAndAddsAStarOrLosesItAndTakesOne(string command, int drum, bool won)
        {
            // Reels 6123 have one cherry, paying 2 × 10 = 20. The bonus rises from 120 to 121 on
            // every double-up, won or lost. A win doubles the amount to 40 and moves the stars
            // from 2 to 3; a loss clears the win and drops the stars to 1.
            var client = Join(wallet: 1000, bet: 10, stars: 2, bonus: 120);
            client.Do("key Return");
            Spin(client, "6123");
            Assert.Equal("20", client.Text("txt_1cherryAny"));
            DoubleUp(client, command, drum);
            Assert.Equal("121", client.Text("txt_dupbonus"));
            Assert.Equal(won ? Doubled : DupLost, client.Text("txt_message"));
            Assert.Equal(won ? "40" : "0", client.Text("txt_1cherryAny"));
            // The stars blink, so the test takes the highest lit count over two samples 0.3
            // seconds apart.
            var lit = Enumerable.Range(0, 2).Select(_ => { client.Run(0.3f); return Stars().Count(s => s); }).Max();
            Assert.Equal(won ? 3 : 1, lit);
            // Space claims only when a win is left to take.
            client.Do("key Space");
            Assert.Equal(won ? 1 : 0, Sent(client, "GIANT_JECKPOT_CLAIM"));
        }

        [Fact]
        public void TheEleventhStarPaysTheBonusIntoTheWallet()
        {
            // Reels 0012 pay the logo line, 10 × 10 = 100. This win was saved on join with ten
            // stars already lit.
            var client = Join(wallet: 1000, bet: 10, reels: "0012", win: 100, stars: 10, bonus: 150);
            Assert.Equal("100", client.Text("txt_pboxlogo"));
            // Alpha7 with drum 3 wins, doubling the amount to 200 and lighting the eleventh star.
            DoubleUp(client, "key Alpha7", 3);
            Assert.Equal("200", client.Text("txt_pboxlogo"));
            client.Run(5);
            // Five seconds later the bonus is in the wallet. This double-up raised it to 151, so
            // the wallet shows 1000 + 151 = 1151, and the bonus text and stars are reset. The
            // doubled 200 is still kept separately, and Space claims it once.
            Assert.Equal("1151.00", client.Text("txt_score"));
            Assert.Null(client.Text("txt_dupbonus"));
            Assert.DoesNotContain(true, Stars());
            client.Do("key Space");
            Assert.Equal(1, Sent(client, "GIANT_JECKPOT_CLAIM"));
        }

        // The 18 pay lines in the order the script tries them: the line the client doubles, and the server's
        // stand-in pays the same multiple of the bet.
        [Theory]
        [InlineData("0000", "txt_gameking", 500)]
        [InlineData("1111", "txt_bar", 250)]
        [InlineData("2222", "txt_watermelon", 100)]
        [InlineData("3333", "txt_bell", 50)]
        [InlineData("4444", "txt_brinjal", 40)]
        [InlineData("5555", "txt_orange", 30)]
        [InlineData("6666", "txt_cherry", 25)]
        [InlineData("0600", "txt_pboxlogo", 100)]
        [InlineData("1110", "txt_barAny", 20)]
        [InlineData("6222", "txt_wmAny", 20)]
        [InlineData("0333", "txt_bellAny", 18)]
        [InlineData("4446", "txt_brinjalAny", 14)]
        [InlineData("6555", "txt_orangeAny", 10)]
        [InlineData("6661", "txt_cherryAny", 8)]
        [InlineData("6600", "txt_pboxlogo", 10)]
        [InlineData("1266", "txt_2cherryAny", 5)]
        [InlineData("2316", "txt_1cherryAny", 2)]
        [InlineData("2036", "txt_1cherryAny", 2)]
        [InlineData("1023", "txt_pboxlogo", 1)]
        [InlineData("1234", null, 0)]
        [InlineData("1213", null, 0)]
        public void PayLinesMatchBetweenTheScriptAndTheServer(string reels, string line, int multiple)
        {
            // The Node script must pay the listed multiple for these reels before the client is
            // checked.
            Assert.Equal(multiple, ServerMultiple(reels));
            var client = Join(wallet: 1000, bet: 10);
            client.Do("key Return");
            Spin(client, reels);
            if (line == null)
            {
                Assert.Equal(Lost, client.Text("txt_message"));
                return;
            }
            // Key O with drum 1 always wins, so the line shows bet 10 × multiple × 2; for reels
            // 3333, txt_bell reads 1000.
            DoubleUp(client, "key O", 1);
            Assert.Equal((20 * multiple).ToString(), client.Text(line));
        }

        static int ServerMultiple(string reels)
        {
            // Walks up from the test binary's directory to the first ancestor that holds
            // Casino.sln; the script path is relative to that directory.
            var root = Directory.GetParent(System.AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "Casino.sln"))) root = root.Parent;
            // Runs node -p on the script's multiplier with the reel digits as an array, so "0600"
            // becomes [0,6,0,0], and captures the printed number. Node has to be on the PATH.
            var node = Process.Start(new ProcessStartInfo("node", "-p \"require('./stubs/server/giantjackpot.js').multiplier([" + string.Join(",", reels.ToCharArray()) + "])\"")
            { WorkingDirectory = root.FullName, RedirectStandardOutput = true });
            // Reading all the output before WaitForExit keeps the child process from blocking on a
            // full pipe.
            var output = node.StandardOutput.ReadToEnd();
            node.WaitForExit();
            // Trim drops the newline that node prints after the number.
            return int.Parse(output.Trim());
        }

        [Theory]
        [InlineData("click ExitButton")]
        [InlineData("key Escape")]
        [InlineData("pause")]
        public void LeaveClosesTheTableAndReturnsToTheLobbyWithTheServersChips(string command)
        {
            var client = Join(wallet: 1000);
            client.Do("click BetButton");
            // The exit button, Escape and an application pause each close the table.
            client.Do(command);
            // NotEqual 0 allows for more than one close request being sent.
            Assert.NotEqual(0, Sent(client, "GIANT_JECKPOT_CLOSE_GAME"));
            // The reply's Chips value becomes the lobby's points after the scene changes.
            client.Receive("GIANT_JECKPOT_CLOSE_GAME", "{\"Chips\":1000}");
            client.Run(0.1f);
            Assert.Equal("FunGameScene", Host.sceneName);
            Assert.Equal("1000.00", client.Text("pointText"));
        }
    }
}
