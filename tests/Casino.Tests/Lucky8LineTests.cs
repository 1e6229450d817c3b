/*
 * Tests for the Lucky 8 Line scene, driven through a scripted Client that logs in, receives
 * hand-built join data, performs clicks, keys and holds, and has its shown texts and sent requests
 * checked. Some tests type the server replies in by hand. Others start Module, which runs the
 * server script in node with draws fixed by the test, so client and server compute from the same
 * reels and cards. Serve carries the client's last request of an event to that process and replays
 * every reply into the client. Open has to run first, since the game info it delivers is what
 * loads the scene.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Casino.Tests
{
    public class Lucky8LineTests
    {
        /// <summary>
        /// Serves as the join reels and as the server's losing result, so these rounds never show a
        /// win.
        /// </summary>
        const string Loss = "234567802"; // no line, no 9 first on a line, no 1
        /// <summary>
        /// Shown once a stake is on the table and the reels are idle.
        /// </summary>
        const string Waiting = "Bet placed. Press Start to play";

        // The join data of a round that is over (winAmount 0) or whose win waits to be claimed.
        static string Join(string reels, int win = 0, string cards = "", string bets = "1,1,1,1,1,1,1,1", int wallet = 10000)
        {
            // Each comma-separated stake becomes a line keyed by its index. For example, bets
            // "1,2" gives {"0":1,"1":2} with total_bet 3. The wallet is written as a string with
            // ".00" appended.
            var each = bets.Split(',').Select(int.Parse).ToArray();
            // The JSON is built by concatenation, so reels and cards must not contain quotes.
            return "{\"total_wallet\":\"" + wallet + ".00\",\"bets\":{" + string.Join(",", each.Select((b, i) => "\"" + i + "\":" + b))
                + "},\"winNumber1\":\"" + reels + "\",\"winAmount\":" + win + ",\"ticket_id\":\"T1\",\"total_bet\":" + each.Sum()
                + ",\"dupresult\":\"" + cards + "\"}";
        }

        /// <summary>
        /// Logs in and delivers the game info, then checks that the Lucky8Line scene is the one
        /// loaded.
        /// </summary>
        static Client Open(string join)
        {
            var client = new Client();
            client.Login();
            client.Receive("LUCKY_8_LINE_GAME_INFO", join);
            // The short run gives the scene time to load before its name is checked.
            client.Run(0.1f);
            Assert.Equal("Lucky8Line", Host.sceneName);
            return client;
        }

        /// <summary>
        /// The en field is compared in its serialized form, quotes included.
        /// </summary>
        static int Count(Client client, string en) => client.Sent.Count(s => s.GetField("en").ToString() == "\"" + en + "\"");

        static void Reels(Client client, string reels)
        {
            // Checks each of the nine reel characters against storyboardRenderer_0 to _8, so reels
            // must have at least nine characters.
            for (int i = 0; i < 9; i++) Assert.Equal(reels.Substring(i, 1), client.Text("storyboardRenderer_" + i));
        }

        // Hands the client's last request of that event to the server module and its replies back to the client.
        static JArray Serve(Client client, Module module, string ev)
        {
            // The module is keyed by the bare event name, while the client's request carries the
            // LUCKY_8_LINE_ prefix. If no such request was sent, "{}" goes to the module.
            var replies = module.Ask(ev, client.Request("LUCKY_8_LINE_" + ev)?.ToString() ?? "{}");
            // Each reply is passed on as unformatted JSON, in the order the module produced it.
            foreach (var reply in replies) client.Receive(reply.ToString(Newtonsoft.Json.Formatting.None));
            return replies;
        }

        /// <summary>The game's server module (stubs/server/lucky8line.js) in node, for one user with 10000 chips; its draws are the test's.</summary>
        sealed class Module : IDisposable
        {
            /// <summary>
            /// Each Module owns one node process, which Dispose ends.
            /// </summary>
            readonly Process node;

            public Module(string reels, params int[] cards)
            {
                // Walks up from the test binaries' directory until a folder containing the server
                // script is found.
                var dir = AppContext.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "stubs/server/lucky8line.js"))) dir = Path.GetDirectoryName(dir);
                // the first nine draws are the user's reels before any round, then the round's, then the cards
                var draws = "[" + string.Join(",", Enumerable.Repeat(3, 9).Concat(reels.Select(c => c - '0')).Concat(cards)) + "]";
                // With reels "222437685" and card 18, the draws are nine 3s, then
                // 2,2,2,4,3,7,6,8,5, then 18, and random shifts one per call. Each stdin line
                // "EVENT json" calls game[EVENT] for the single user. Everything collected through
                // send and wallet is then printed as one JSON line and the buffer cleared, so each
                // Ask gets exactly one line.
                var script = "const draws=" + draws + ",user={_id:'U1',chips:10000};let out=[];"
                    + "const game=require(process.argv[1])({users:[user],random:()=>draws.shift(),"
                    + "send:(u,en,data,extra)=>out.push({en,err:false,msg:'',data:data===undefined?'':data,...extra}),"
                    + "wallet:u=>out.push({en:'UPDATED_WALLET',err:false,msg:'',data:{chips:u.chips,game_winning:0}})});"
                    + "require('readline').createInterface({input:process.stdin}).on('line',l=>{const i=l.indexOf(' ');"
                    + "game[l.slice(0,i)](user,JSON.parse(l.slice(i+1)));console.log(JSON.stringify(out));out=[];});";
                // Both streams are redirected so Ask can write a request and read its reply.
                var start = new ProcessStartInfo("node") { RedirectStandardInput = true, RedirectStandardOutput = true };
                start.ArgumentList.Add("-e");
                start.ArgumentList.Add(script);
                // The argument after the -e script becomes process.argv[1], which the script
                // requires as the module.
                start.ArgumentList.Add(Path.Combine(dir, "stubs/server/lucky8line.js"));
                node = Process.Start(start);
            }

            /// <summary>
            /// Blocks until node prints its line. The event name must not contain a space, because
            /// the script splits at the first one, and data must be single-line JSON.
            /// </summary>
            public JArray Ask(string ev, string data)
            {
                node.StandardInput.WriteLine(ev + " " + data);
                return JArray.Parse(node.StandardOutput.ReadLine());
            }

            public void Dispose() { node.Kill(); node.Dispose(); }
        }

        // A spin from a finished round: Bet once (1 on each line), Start, the module's result, the reels stopped.
        static JArray Spin(Client client, Module module)
        {
            // The click stakes 1 on each of the eight lines (total 8), and Start sends PLACE_BET;
            // the five-second run lets the reels stop on the module's result.
            client.Do("click BetButton");
            client.Do("click StartButton");
            var replies = Serve(client, module, "PLACE_BET");
            client.Run(5);
            return replies;
        }

        [Fact]
        public void JoinShowsTheWalletTheLastReelsAndTheCardHistory()
        {
            // The default bets of 1 on each line are what txt_bet_7 shows. With winAmount 0,
            // neither Space nor D has anything to act on.
            var client = Open(Join("222437685", cards: "0-7|2-3|1-9"));
            Assert.Equal("10000.00", client.Text("txtcredit"));
            Reels(client, "222437685");
            Assert.Equal(new[] { "0-7", "2-3", "1-9" }, Enumerable.Range(0, 3).Select(i => client.Text("last5card_" + i)));
            Assert.Equal("1", client.Text("txt_bet_7"));
            Assert.Equal("Place your bet", client.Text("txt_message"));
            // the last round paid and is over: no win to take or double
            client.Do("key Space");
            client.Do("key D");
            Assert.Equal(0, Count(client, "LUCKY_8_LINE_CLAIM"));
            Assert.Null(client.Text("txtBigBtn"));
            Assert.Null(client.Text("txt_pmt_0"));
        }

        [Theory]
        [InlineData("0-7|2-3|1-9", "1-9")]
        [InlineData("", null)]
        public void JoinWithAnUnclaimedWinOpensOnTakeAndDoubleUp(string cards, string card)
        {
            // a line of 2s (100) and one 1 (the total bet, 8), doubled once
            var client = Open(Join("222437681", win: 216, cards: cards));
            // 216 is (100 + 8) × 2. The pay texts show the line pays before doubling.
            Assert.Equal("216", client.Text("txtwinner"));
            Assert.Equal("100", client.Text("txt_pmt_0"));
            Assert.Equal("8", client.Text("txt_pmt_8"));
            // The last card of the history becomes the double-up card. With no history, nothing is
            // shown there.
            Assert.Equal(card, client.Text("cardbg_0"));
            if (card != null) Assert.Equal(card, client.Text("last5card_2"));
            Assert.Equal("Double Up: choose Big or Small", client.Text("txt_message"));
            // Betting does not work during double-up, so the total bet stays at 8.
            client.Do("click BetButton");
            Assert.Equal("8", client.Text("txttotalbet"));
            client.Do("key Space");
            Assert.Equal("\"T1\"", client.Request("LUCKY_8_LINE_CLAIM").GetField("ticket_id").ToString());
        }

        [Fact]
        public void BetAddsOneOnEachLineAndRepeatsWhileHeld()
        {
            // A click sets 1 per line (total 8), and B adds another, giving 2 per line and credit
            // 10000 − 16 = 9984. Holding for 0.55 s repeats up to 8 per line (64). The later
            // one-second run, with the button already released, adds nothing.
            var client = Open(Join(Loss));
            client.Do("click BetButton");
            Assert.Equal("1", client.Text("txt_bet_0"));
            Assert.Equal("8", client.Text("txttotalbet"));
            client.Do("key B");
            Assert.Equal("2", client.Text("txt_bet_7"));
            Assert.Equal("9984.00", client.Text("txtcredit"));
            client.Do("hold BetButton 0.55");
            Assert.Equal("8", client.Text("txt_bet_3"));
            client.Run(1);
            Assert.Equal("64", client.Text("txttotalbet"));
            Assert.Equal(Waiting, client.Text("txt_message"));
        }

        [Fact]
        public void BetStopsAt8000AndDealsByItself()
        {
            // Holding for 110 s reaches 1000 per line, a total of 8000 and credit 20000 − 8000 =
            // 12000. Reaching the cap sends PLACE_BET by itself exactly once, with string stakes.
            var client = Open(Join(Loss, wallet: 20000));
            client.Do("hold BetButton 110");
            Assert.Equal("8000", client.Text("txttotalbet"));
            Assert.Equal("12000.00", client.Text("txtcredit"));
            Assert.Equal(1, Count(client, "LUCKY_8_LINE_PLACE_BET"));
            Assert.Equal("\"1000\"", client.Request("LUCKY_8_LINE_PLACE_BET").GetField("card_details").GetField("7").ToString());
        }

        [Fact]
        public void BetStakesNoMoreThanTheBalanceAndAnEmptyWalletCannotRepeat()
        {
            var client = Open(Join(Loss, wallet: 20));
            for (int i = 0; i < 4; i++) client.Do("click BetButton");
            Assert.Equal("20", client.Text("txttotalbet"));
            Assert.Equal("0.00", client.Text("txtcredit"));
            Assert.Equal("3", client.Text("txt_bet_3"));
            Assert.Equal("2", client.Text("txt_bet_4"));
            client.Do("key Return");
            client.Receive("LUCKY_8_LINE_PLACE_BET", "{\"ticket_id\":\"T2\",\"result_card\":\"" + Loss + "\",\"total_win_amount\":0}");
            client.Run(5);
            // After the losing round the stake is cleared. With a balance of 0, neither repeating
            // with Return nor pressing Bet sends another PLACE_BET.
            Assert.Equal("0", client.Text("txttotalbet"));
            client.Do("key Return");
            client.Do("click BetButton");
            Assert.Equal(1, Count(client, "LUCKY_8_LINE_PLACE_BET"));
            Assert.Equal("0.00", client.Text("txtcredit"));
        }

        [Fact]
        public void StartStopsTheReelsOnTheResultALossReturnsToBettingAndStartRepeatsTheBet()
        {
            var client = Open(Join("222437685"));
            client.Do("click BetButton");
            client.Do("click StartButton");
            // Stakes go out as strings keyed by line index.
            Assert.Equal("\"1\"", client.Request("LUCKY_8_LINE_PLACE_BET").GetField("card_details").GetField("0").ToString());
            client.Receive("LUCKY_8_LINE_PLACE_BET", "{\"ticket_id\":\"T2\",\"result_card\":\"" + Loss + "\",\"total_win_amount\":0}");
            // The reels are still turning when the result arrives; they show it only after the
            // run.
            Assert.Equal("spinning", client.Text("slotRotation_8"));
            client.Run(5);
            Reels(client, Loss);
            Assert.Equal(Waiting, client.Text("txt_message"));
            Assert.Null(client.Text("txtwinner"));
            client.Do("key Return");
            // Return repeats the last stake: a second PLACE_BET, and credit 10000 − 8 − 8 = 9984.
            Assert.Equal(2, Count(client, "LUCKY_8_LINE_PLACE_BET"));
            Assert.Equal("9984.00", client.Text("txtcredit"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ChartShowsWhileTheButtonOrKeyIsHeld(bool button)
        {
            var client = Open(Join(Loss));
            // Pressing and releasing go straight through Host rather than Do, so the chart can be
            // checked while it is held.
            Host.pointer = GameObject.Find("ChartButton");
            if (button) Host.MouseDown(0); else Host.KeyDown(KeyCode.C);
            client.Run(0.5f);
            Assert.StartsWith("NINE ALIKE", client.Text("pChart"));
            if (button) Host.MouseUp(0); else Host.KeyUp(KeyCode.C);
            client.Run(0.1f);
            Assert.Null(client.Text("pChart"));
        }

        [Theory]
        [InlineData("click TakeButton")]
        [InlineData("key Space")]
        public void TakeCountsTheWinIntoTheWalletTheServerHolds(string take)
        {
            var client = Open(Join(Loss));
            using var module = new Module("222437685");
            // With 1 on each line, the middle row of 2s pays 100, so the claim brings 10000 − 8 +
            // 100 = 10092. L8L1 is the module's first ticket.
            Spin(client, module);
            client.Do(take);
            var replies = Serve(client, module, "CLAIM");
            Assert.Equal("\"L8L1\"", client.Request("LUCKY_8_LINE_CLAIM").GetField("ticket_id").ToString());
            Assert.Equal(10092, (int)replies[0]["data"]["chips"]);
            client.Run(3);
            Assert.Equal("10092.00", client.Text("txtcredit"));
            Assert.Equal("0", client.Text("txtwinner"));
            Assert.Equal(Waiting, client.Text("txt_message"));
        }

        // Big wins on a joker or rank 5 and up, Small on a joker or rank 5 and down; client and server alike.
        [Theory]
        [InlineData("click DoubleUpButton", "click BigButton", "2", 18, 200)] // suit 1, rank 5
        [InlineData("key D", "key B", "2", 17, 0)] // rank 4
        [InlineData("key D", "key S", "1", 44, 200)] // suit 3, rank 5
        [InlineData("key D", "click SmallButton", "1", 6, 0)] // rank 6
        [InlineData("key D", "key B", "2", 52, 200)] // the joker, rank 0
        public void DoubleUpDoublesOrLosesTheWinByTheCard(string dup, string choice, string type, int card, int win)
        {
            // Type "2" is sent for Big and "1" for Small. The card is suit card / 13 and rank card
            // % 13, so 18 shows "1-5" and a win of 100 doubles to 200. A claimed 200 gives 10000 −
            // 8 + 200 = 10192.
            var client = Open(Join(Loss));
            using var module = new Module("222437685", card);
            Spin(client, module);
            client.Do(dup);
            Assert.Equal("Double Up: choose Big or Small", client.Text("txt_message"));
            client.Do(choice);
            Assert.Equal("\"" + type + "\"", client.Request("LUCKY_8_LINE_SMALL_BIG").GetField("type").ToString());
            Serve(client, module, "SMALL_BIG");
            Assert.Equal(win.ToString(), client.Text("txtwinner"));
            Assert.Equal(card == 52 ? "joker" : card / 13 + "-" + card % 13, client.Text("cardbg_0"));
            if (win > 0)
            {
                client.Do("key Space");
                Serve(client, module, "CLAIM");
                client.Run(3);
                Assert.Equal("10192.00", client.Text("txtcredit"));
            }
            else
            {
                // After a lost double-up the client returns to betting by itself and sends no
                // claim. The module also has no win left to claim.
                client.Run(2.5f);
                Assert.Equal(Waiting, client.Text("txt_message"));
                client.Do("key Space");
                Assert.Equal(0, Count(client, "LUCKY_8_LINE_CLAIM"));
                Assert.True((bool)module.Ask("CLAIM", "{}")[0]["err"]);
            }
        }

        [Theory]
        [InlineData(50000, 1)] // 100000 reached
        [InlineData(8, 9)] // the card in the last place of the row
        public void DoubleUpTakesByItselfAt100000OrOnTheLastCard(int pending, int wins)
        {
            // The final win is pending << wins: 50000 << 1 = 100000, and 8 << 9 = 4096. Checking
            // the count inside the loop proves that no claim goes out before the last double-up
            // reply.
            var client = Open(Join("222437681", win: pending, cards: "1-9"));
            for (int i = 0; i < wins; i++)
            {
                Assert.Equal(0, Count(client, "LUCKY_8_LINE_CLAIM"));
                client.Do("key B");
                client.Receive("LUCKY_8_LINE_SMALL_BIG", "{\"ticket_id\":\"T1\",\"isBigg\":true,\"dupX\":\"2\",\"dupWinNumber\":9}");
            }
            Assert.Equal(1, Count(client, "LUCKY_8_LINE_CLAIM"));
            Assert.Equal((pending << wins).ToString(), client.Text("txtwinner"));
        }

        [Theory]
        [InlineData("click ExitButton")]
        [InlineData("key Escape")]
        [InlineData("pause")]
        public void LeaveClosesTheTableAndReturnsToTheLobbyWithTheWalletFromChips(string leave)
        {
            var client = Open(Join(Loss));
            // Each way of leaving sends CLOSE_GAME. The lobby then shows the Chips from the reply,
            // not the table's credit.
            client.Do(leave);
            Assert.NotNull(client.Request("LUCKY_8_LINE_CLOSE_GAME"));
            client.Receive("LUCKY_8_LINE_CLOSE_GAME", "{\"Chips\":9876}");
            client.Run(0.1f);
            Assert.Equal("FunGameScene", Host.sceneName);
            Assert.Equal("9876.00", client.Text("pointText"));
        }

        // Line bets 1 to 8 (total 36); the client's win and line pays, and the server's, are the pay rules'.
        [Theory]
        [InlineData("222437685", 100, "0=100")] // three 2s on the middle row
        [InlineData("253546765", 80, "3=80")] // three 5s on the diagonal from the top left
        [InlineData("943926785", 44, "0=2 1=4 3=8 5=30")] // 9 first on four lines, 9-9 on the left column
        [InlineData("123415167", 180, "8=180")] // three 1s anywhere: 5 times the total bet
        [InlineData("777777777", 7200, "")] // nine alike: 200 times the total bet
        [InlineData("111111111", 36000, "")] // nine 1s pay as nine alike, not as 1s
        public void ServerAndClientPayTheSameWinByThePayRules(string reels, int win, string pays)
        {
            // Bets 1 to 8 total 36, so credit is 10000 − 36 = 9964. Return places them without any
            // prior click.
            var client = Open(Join(Loss, bets: "1,2,3,4,5,6,7,8"));
            using var module = new Module(reels);
            client.Do("key Return");
            var replies = Serve(client, module, "PLACE_BET");
            // The PLACE_BET reply has to be the first message the module sends. Here "123415167"
            // gives 5 × 36 = 180, and nine 1s give 36000 = 1000 × 36.
            Assert.Equal(win, (int)replies[0]["data"]["total_win_amount"]);
            client.Run(5);
            Assert.Equal("9964.00", client.Text("txtcredit"));
            Assert.Equal(win.ToString(), client.Text("txtwinner"));
            // Lists each line whose pay text is shown as "index=pay". Nine-alike rounds show none,
            // so the expected string is empty.
            var shown = Enumerable.Range(0, 9).Where(i => client.Text("txt_pmt_" + i) != null).Select(i => i + "=" + client.Text("txt_pmt_" + i));
            Assert.Equal(pays, string.Join(" ", shown));
        }
    }
}
