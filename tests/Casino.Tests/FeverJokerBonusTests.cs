/*
 * Plays Fever Joker Bonus from the lobby through Client. Join logs in, presses the lobby button
 * and hands in a FEVER_J_BONUS_GAME_INFO built by Info. Dealt stakes 5 and hands in the first
 * deal, and Draw sends the hold choices and hands in the drawn hand. Tests read texts by name, and
 * reach into the FeverJokerBonus instance for card sprites, held and joker marks and, by
 * reflection, the fever lamps and pay lines. A card code is a suit digit and a hex rank, and a
 * trailing -1 marks the joker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Casino.Tests
{
    /// <summary>Fever Joker Bonus (scene 12) from the lobby: the player's scene, the script and its responder.</summary>
    public class FeverJokerBonusTests
    {
        const string Stones = "02-0|13-0|27-0|39-0|0a-0"; // 2♥ 3♦ 7♠ 9♣ 10♥: nothing to hold

        static FeverJokerBonus Game => FeverJokerBonus.Instance;
        /// <summary>
        /// Index i of this array lines up with held mark i + 1, joker mark i + 1 and key "i" in the
        /// draw request.
        /// </summary>
        static SpriteRenderer[] Cards => new[] { Game.card1, Game.card2, Game.card3, Game.card4, Game.card5 };
        /// <summary>
        /// A card counts as held while its held image's object is active.
        /// </summary>
        static bool[] Held => new[] { Game.img_held1, Game.img_held2, Game.img_held3, Game.img_held4, Game.img_held5 }.Select(h => h.gameObject.activeSelf).ToArray();
        /// <summary>
        /// Each lamp is looked up by field name: "img_flash", then the suit letter, then 1 to 7. A
        /// renamed field therefore fails at run time, not at build.
        /// </summary>
        static SpriteRenderer[] Lamps(char suit) => Enumerable.Range(1, 7).Select(n => (SpriteRenderer)typeof(FeverJokerBonus).GetField("img_flash" + suit + n).GetValue(Game)).ToArray();

        // a pay line's amount, read from its text while the line blinks
        static string Line(string field) => ((TextMesh)typeof(FeverJokerBonus).GetField(field).GetValue(Game)).text;

        // the sprite a card code shows: spCardNumber[suit * 13 + rank - 2]
        static string Face(string code) => "spCardNumber_" + (int.Parse(code.Substring(0, 1)) * 13 + Convert.ToInt32(code.Substring(1), 16) - 2);

        /// <summary>
        /// Starts from a game info with no hand, no win and no fever, then overwrites the given
        /// keys. Values are spliced in raw, so a JSON string must bring its own quotes, as "\"T7\""
        /// does.
        /// </summary>
        static string Info(params (string key, string json)[] set)
        {
            var fields = new Dictionary<string, string>
            {
                ["total_wallet"] = "1000", ["bets"] = "{}", ["mainX"] = "0", ["ticket_id"] = "\"\"", ["winIndex"] = "-1", ["winAmount"] = "0",
                ["isdup"] = "false", ["iscontinue"] = "false", ["updatewinnumber"] = "\"\"", ["dupWinNumber"] = "\"\"", ["feverSuit"] = "0", ["feverCount"] = "0",
            };
            // When a key is given twice, the later value wins.
            foreach (var (key, json) in set) fields[key] = json;
            return "{" + string.Join(",", fields.Select(f => "\"" + f.Key + "\":" + f.Value)) + "}";
        }

        static Client Join(params (string key, string json)[] set)
        {
            var client = new Client();
            client.Login();
            // The lobby button must have sent the info request before the reply is handed in.
            client.Do("press GKManuManager.FeverJokerBonusButton");
            Assert.NotNull(client.Request("FEVER_J_BONUS_GAME_INFO"));
            client.Receive("FEVER_J_BONUS_GAME_INFO", Info(set));
            client.Run(0.1f);
            return client;
        }

        static Client Dealt(string cards, string mainX = "0", Client client = null)
        {
            // Passing in a client reuses it, which lets one client play several fever games in a
            // row.
            client ??= Join();
            // BetButton stakes 5 and Deal sends the first bet. The reply's ticket T1 is what later
            // draws and claims send back, and 1.3 s covers the deal.
            client.Do("click BetButton");
            client.Do("click DealButton");
            client.Receive("FEVER_J_BONUS_FIRST_BET", "{\"winNumber1\":\"" + cards + "\",\"ticket_id\":\"T1\",\"mainX\":" + mainX + "}");
            client.Run(1.3f);
            return client;
        }

        static void Draw(Client client, string cards, float seconds = 1.5f)
        {
            // Deal sends the holds. The seconds argument lets a caller wait out longer payouts,
            // such as those in a fever.
            client.Do("click DealButton");
            client.Receive("FEVER_J_BONUS_PLACE_BET", "{\"winNumber1\":\"" + cards + "\"}");
            client.Run(seconds);
        }

        static Client Won() // bet 5, J♥ J♣ held, three jacks with a joker: 3 × 5 × 2 = 30
        {
            var client = Dealt("0b-0|3b-0|25-0|18-0|2d-0");
            Draw(client, "0b-0|3b-0|1b-1|0c-0|37-0");
            return client;
        }

        [Fact]
        public void JoinShowsTheWalletAndThePayTable()
        {
            var client = Join();
            Assert.Equal("FeverJokerBonus", Host.sceneName);
            // An empty bets object shows a stake of 0, and the wallet shows with two decimals.
            Assert.Equal("1000.00", client.Text("txt_score"));
            Assert.Equal("0", client.Text("txt_bet"));
            Assert.Equal("Place your bet", client.Text("txt_message"));
            Assert.Equal("GAME KING", client.Text("txtPmtsTitle_0"));
            // The pay table shows each line's pay for one chip: 1000 for Game King and 1 for jacks
            // or better.
            Assert.Equal("1000", client.Text("txt_gk"));
            Assert.Equal("JACKS OR BETTER", client.Text("txtPmtsTitle_9"));
            Assert.Equal("1", client.Text("txt_jb"));
        }

        [Fact]
        public void JoinDuringTheHoldRestoresTheCardsAndTheHeldMarksOfAHandWithoutAWin()
        {
            // Each updatewinnumber entry is a card code, a replace flag and a joker flag. A 0 in
            // the middle marks the card as held, and the joker flag on card 3 lights img_joker3.
            var client = Join(("total_wallet", "990"), ("bets", "{\"0\":10}"), ("ticket_id", "\"T7\""), ("iscontinue", "true"),
                ("updatewinnumber", "\"0b-0-0|3c-0-0|25-1-1|18-1-0|2d-0-0\""));
            Assert.Equal(new[] { "0b", "3c", "25", "18", "2d" }.Select(Face), Cards.Select(c => c.sprite.name));
            Assert.Equal(new[] { true, true, false, false, true }, Held);
            Assert.True(Game.img_joker3.enabled);
            Assert.Equal("10", client.Text("txt_bet"));
            Assert.Equal("990.00", client.Text("txt_score"));
            Assert.Equal("Choose the cards to hold, then press Deal", client.Text("txt_message"));

            client.Do("key Return");
            var draw = client.Request("FEVER_J_BONUS_PLACE_BET");
            // The draw request marks true each card to replace, here cards 2 and 3, and echoes the
            // restored ticket T7.
            Assert.Equal("{\"0\":false,\"1\":false,\"2\":true,\"3\":true,\"4\":false}", draw.GetField("cards").ToString());
            Assert.Equal("\"T7\"", draw.GetField("ticket_id").ToString());
        }

        [Theory]
        [InlineData(false, "60", "0b")] // three jacks, bet 10, a joker
        [InlineData(true, "120", "2c")] // the same, doubled up once on Q♠
        public void JoinWithAPendingWinRestoresItForTake(bool doubled, string amount, string firstCard)
        {
            // winIndex 7 puts the amount on the three-of-a-kind line. With isdup true, the first
            // card shows the double-up card 2c instead of the hand's 0b.
            var client = Join(("total_wallet", "990"), ("bets", "{\"0\":10}"), ("ticket_id", "\"T7\""), ("winIndex", "7"), ("winAmount", amount),
                ("isdup", doubled ? "true" : "false"), ("updatewinnumber", "\"0b-0-0|3b-0-0|1b-1-1|0c-1-0|37-1-0\""), ("dupWinNumber", "\"2c\""));
            Assert.Equal(amount, Line("txt_3ok"));
            Assert.Equal(Face(firstCard), Game.card1.sprite.name);
            Assert.Equal("You win! Press Take or Double Up", client.Text("txt_message"));

            client.Do("key Space");
            Assert.Equal("\"T7\"", client.Request("FEVER_J_BONUS_CLAIM").GetField("ticket_id").ToString());
            client.Receive("FEVER_J_BONUS_CLAIM", "{\"ticket_id\":\"T7\"}");
            client.Run(3);
            // Take credits the restored amount: 990 + 60 = 1050.00, or 990 + 120 = 1110.00.
            Assert.Equal((990 + int.Parse(amount)).ToString("f2"), client.Text("txt_score"));
        }

        [Fact]
        public void JoinDuringAFeverRestoresItsLampsPointsAndBetCap()
        {
            // five of the spade fever's games are left, last bet 20
            var client = Join(("bets", "{\"0\":20}"), ("feverSuit", "2"), ("feverCount", "5"));
            // feverSuit 2, the spade suit, with feverCount 5 lights the first five of the seven
            // spade lamps.
            Assert.Equal(new[] { true, true, true, true, true, false, false }, Lamps('S').Select(l => l.enabled));
            client.Do("click BetButton");
            // The stake shows 20, the join's last bet, and a 5 s hold does not raise it during the
            // fever.
            client.Do("hold BetButton 5");
            Assert.Equal("20", client.Text("txt_bet"));

            client.Do("click DealButton");
            client.Receive("FEVER_J_BONUS_FIRST_BET", "{\"winNumber1\":\"2e-0|25-0|0c-0|13-0|2a-0\",\"ticket_id\":\"T1\",\"mainX\":0}");
            client.Run(1.3f);
            // The three spades, 2e, 25 and 2a, are held by themselves, and txt_nobox_0 shows the
            // 20 each one pays.
            Assert.Equal(new[] { true, true, false, false, true }, Held);
            Assert.Equal("20", client.Text("txt_nobox_0"));
            Draw(client, "2e-0|25-0|04-0|37-0|2a-0", 7);
            // 1000 less the 20 stake, plus three spades at 20 each, gives 1040.00.
            Assert.Equal("1040.00", client.Text("txt_score")); // three spades pay 20 each
            // Each fever game dims one lamp, so five lit lamps become four.
            Assert.Equal(new[] { true, true, true, true, false, false, false }, Lamps('S').Select(l => l.enabled));
        }

        [Fact]
        public void BetStakesFiveThenOneAPressAndRepeatsWhileHeld()
        {
            var client = Join();
            // The first press stakes 5 and takes it from the wallet at once.
            client.Do("click BetButton");
            Assert.Equal("5", client.Text("txt_bet"));
            Assert.Equal("995.00", client.Text("txt_score"));
            Assert.Equal("Bet placed. Press Deal", client.Text("txt_message"));
            client.Do("key B");
            Assert.Equal("6", client.Text("txt_bet"));
            // The jacks-or-better line scales with the stake: 1 × 6.
            Assert.Equal("6", client.Text("txt_jb"));
            client.Do("hold BetButton 1");
            var bet = int.Parse(client.Text("txt_bet"));
            // The number of repeats in a 1 s hold depends on frame timing, so a range is checked;
            // each chip added still leaves the wallet.
            Assert.InRange(bet, 12, 14);
            Assert.Equal((1000 - bet).ToString("f2"), client.Text("txt_score"));
            client.Run(1);
            // Releasing the button stops the repeats.
            Assert.Equal(bet.ToString(), client.Text("txt_bet"));
        }

        [Fact]
        public void BetDealsByItselfAt2000()
        {
            var client = Join(("total_wallet", "10000"));
            client.Do("click BetButton");
            // The 305 s hold reaches the 2000 cap. The first deal is then sent without a Deal
            // press, staking all 2000 and leaving 8000.00.
            client.Do("hold BetButton 305");
            Assert.Equal("{\"0\":\"2000\"}", client.Request("FEVER_J_BONUS_FIRST_BET").GetField("card_details").ToString());
            Assert.Equal("2000", client.Text("txt_bet"));
            Assert.Equal("8000.00", client.Text("txt_score"));
        }

        [Theory]
        [InlineData(4, "0", "4.00")]
        [InlineData(5, "5", "0.00")]
        [InlineData(6, "6", "0.00")]
        public void BetNeedsFiveChipsThenOneMore(int wallet, string bet, string score)
        {
            // With 4 chips no bet is placed at all. With 5, the first press takes everything and
            // both B presses add nothing. With 6, the first B adds the last chip.
            var client = Join(("total_wallet", wallet.ToString()));
            client.Do("click BetButton");
            client.Do("key B");
            client.Do("key B");
            Assert.Equal(bet, client.Text("txt_bet"));
            Assert.Equal(score, client.Text("txt_score"));
        }

        [Theory]
        [InlineData("click DealButton")]
        [InlineData("key Return")]
        [InlineData("key KeypadEnter")]
        public void FirstDealShowsTheCardsWithTheSuggestedHolds(string deal)
        {
            var client = Join();
            client.Do("click BetButton");
            // Click, Return and keypad Enter all deal the same way: the stake goes under key "0",
            // and Good Luck! shows until the cards arrive.
            client.Do(deal);
            Assert.Equal("{\"0\":\"5\"}", client.Request("FEVER_J_BONUS_FIRST_BET").GetField("card_details").ToString());
            Assert.Equal("Good Luck!", client.Text("txt_message"));
            // The two jacks come back held as suggested holds, and "18-1" marks the fourth card as
            // the joker.
            client.Receive("FEVER_J_BONUS_FIRST_BET", "{\"winNumber1\":\"0b-0|3b-0|25-0|18-1|2d-0\",\"ticket_id\":\"T1\",\"mainX\":0}");
            client.Run(1.3f);
            Assert.Equal(new[] { "0b", "3b", "25", "18", "2d" }.Select(Face), Cards.Select(c => c.sprite.name));
            Assert.Equal(new[] { true, true, false, false, false }, Held);
            Assert.True(Game.img_joker4.enabled);
            Assert.Equal("10", Line("txt_jb")); // jacks or better 5, doubled by the joker
            Assert.Equal("Choose the cards to hold, then press Deal", client.Text("txt_message"));
        }

        [Theory]
        [InlineData("click Held1", 0)]
        [InlineData("click Card-2", 1)]
        [InlineData("key Alpha3", 2)]
        [InlineData("key Keypad4", 3)]
        [InlineData("key Q", 0)]
        [InlineData("key W", 1)]
        [InlineData("key P", 2)]
        [InlineData("key U", 3)]
        [InlineData("key I", 4)]
        public void HoldTogglesACard(string command, int card)
        {
            var client = Dealt(Stones);
            client.Do(command);
            // A press holds only its own card, and a second press releases it.
            Assert.Equal(Enumerable.Range(0, 5).Select(i => i == card), Held);
            client.Do(command);
            Assert.All(Held, Assert.False);
        }

        [Theory]
        [InlineData("click CancelButton")]
        [InlineData("key C")]
        public void CancelDropsAllHolds(string cancel)
        {
            // The three jacks come back held. Cancel releases them all, so the next draw asks to
            // replace every card.
            var client = Dealt("0b-0|3b-0|1b-0|18-0|2d-0");
            Assert.Equal(new[] { true, true, true, false, false }, Held);
            client.Do(cancel);
            Assert.All(Held, Assert.False);
            client.Do("click DealButton");
            Assert.Equal("{\"0\":true,\"1\":true,\"2\":true,\"3\":true,\"4\":true}", client.Request("FEVER_J_BONUS_PLACE_BET").GetField("cards").ToString());
        }

        [Fact]
        public void DrawTurnsTheReplacedCardsAndPaysTheLineDoubledForAJoker()
        {
            var client = Dealt("0b-0|3b-0|25-0|18-0|2d-0");
            // The unheld cards show closed while the draw request is out, then turn to the drawn
            // cards.
            client.Do("click DealButton");
            Assert.Equal("{\"0\":false,\"1\":false,\"2\":true,\"3\":true,\"4\":true}", client.Request("FEVER_J_BONUS_PLACE_BET").GetField("cards").ToString());
            Assert.Equal("\"T1\"", client.Request("FEVER_J_BONUS_PLACE_BET").GetField("ticket_id").ToString());
            Assert.Equal(new[] { Face("0b"), Face("3b"), "spClosedCard", "spClosedCard", "spClosedCard" }, Cards.Select(c => c.sprite.name));
            // The joker flag on the third drawn card lights img_joker3.
            client.Receive("FEVER_J_BONUS_PLACE_BET", "{\"winNumber1\":\"0b-0|3b-0|1b-1|0c-0|37-0\"}");
            client.Run(1.5f);
            Assert.Equal(new[] { "0b", "3b", "1b", "0c", "37" }.Select(Face), Cards.Select(c => c.sprite.name));
            Assert.True(Game.img_joker3.enabled);
            Assert.Equal("30", Line("txt_3ok"));
            Assert.Equal("You win! Press Take or Double Up", client.Text("txt_message"));
        }

        [Fact]
        public void DrawWithoutAWinClosesTheCardsAndDealRebets()
        {
            var client = Dealt(Stones);
            Draw(client, "0a-0|1a-0|24-0|36-0|03-0"); // a pair of tens pays nothing
            Assert.Equal("No win. Place your bet for the next game", client.Text("txt_message"));
            // After 2 s the cards close and 5 is staked again by itself. Deal then sends a second
            // first bet, and the wallet shows 1000 - 5 - 5 = 990.00.
            client.Run(2);
            Assert.All(Cards, c => Assert.Equal("spClosedCard", c.sprite.name));
            Assert.Equal("Bet placed. Press Deal", client.Text("txt_message"));
            client.Do("click DealButton");
            Assert.Equal(2, client.Sent.Count(s => s.GetField("en").ToString() == "\"FEVER_J_BONUS_FIRST_BET\""));
            Assert.Equal("990.00", client.Text("txt_score"));
        }

        [Theory]
        [InlineData("2a-0|2b-0|2c-0|2d-0|2e-0", "0", "txt_gk", "5000")] // Game King: the spade royal
        [InlineData("0a-0|0b-0|0c-0|0d-0|0e-0", "0", "txt_rf", "2500")]
        [InlineData("1e-0|12-0|13-0|14-0|15-0", "0", "txt_sf", "750")]
        [InlineData("07-0|17-0|27-0|37-0|0e-1", "0", "txt_4ok", "1000")]
        [InlineData("0a-0|1a-0|2a-0|03-0|13-0", "1", "txt_fh", "100")] // double bonus
        [InlineData("32-0|35-0|37-0|3b-0|3d-0", "0", "txt_fl", "35")]
        [InlineData("0e-0|12-0|23-0|34-0|05-0", "0", "txt_st", "25")]
        [InlineData("09-0|19-0|29-1|02-0|1d-0", "1", "txt_3ok", "60")] // double bonus and a joker
        [InlineData("03-0|13-0|0d-0|2d-0|35-0", "0", "txt_2p", "10")]
        [InlineData("0e-0|2e-0|13-0|24-0|36-1", "0", "txt_jb", "10")]
        public void TheHandPaysItsLineTimesTheBetDoubledForAJokerAndTheDoubleBonus(string hand, string mainX, string line, string amount)
        {
            // Each amount is the line's one-chip pay times the stake of 5, doubled for a joker
            // flag and doubled again for mainX 1. The royal's 2500 is 500 × 5, the full house's
            // 100 is 10 × 5 × 2, and three of a kind's 60 is 3 × 5 × 2 × 2.
            var client = Dealt(Stones, mainX);
            Draw(client, hand);
            Assert.Equal(amount, Line(line));
            Assert.Equal("You win! Press Take or Double Up", client.Text("txt_message"));
        }

        [Theory]
        [InlineData("key Space")]
        [InlineData("click TakeButton")]
        public void TakeCountsTheWinIntoTheWallet(string take)
        {
            // Won leaves a win of 30 on a stake of 5. Take claims with T1, giving 995 + 30 =
            // 1025.00, and the cards close.
            var client = Won();
            client.Do(take);
            Assert.Equal("\"T1\"", client.Request("FEVER_J_BONUS_CLAIM").GetField("ticket_id").ToString());
            client.Receive("FEVER_J_BONUS_CLAIM", "{\"ticket_id\":\"T1\"}");
            client.Run(3);
            Assert.Equal("1025.00", client.Text("txt_score"));
            Assert.Equal("Bet placed. Press Deal", client.Text("txt_message"));
            Assert.All(Cards, c => Assert.Equal("spClosedCard", c.sprite.name));
        }

        [Fact]
        public void AWinOf100000IsTakenAtOnce()
        {
            // Four spades are held and the fifth card is replaced, on a stake of 100.
            var client = Join(("total_wallet", "900"), ("bets", "{\"0\":100}"), ("ticket_id", "\"T7\""), ("iscontinue", "true"),
                ("updatewinnumber", "\"2a-0-0|2b-0-0|2c-0-0|2d-0-0|05-1-0\""));
            client.Do("key Return");
            // The drawn spade royal pays Game King, 1000 × 100 = 100000, and the claim is sent
            // without a Take press.
            client.Receive("FEVER_J_BONUS_PLACE_BET", "{\"winNumber1\":\"2a-0|2b-0|2c-0|2d-0|2e-0\"}");
            client.Run(1.5f);
            Assert.Equal("\"T7\"", client.Request("FEVER_J_BONUS_CLAIM").GetField("ticket_id").ToString());
        }

        [Fact]
        public void DoubleUpDoublesTheWinOrLosesIt()
        {
            var client = Won();
            // D opens the double-up screen with a single closed card.
            client.Do("key D");
            Assert.True(Game.dupScreen.activeSelf);
            Assert.Equal("Double Up", client.Text("dup_msg1"));
            Assert.Equal("spClosedCard", Game.card1.sprite.name);
            Assert.False(Game.card2.enabled);
            Assert.Equal("Double Up: choose Big or Small", client.Text("txt_message"));
            // B guesses big and sends type "2". The reply's 2c is a queen, so the 30 doubles to
            // 60.
            client.Do("key B");
            Assert.Equal("\"2\"", client.Request("FEVER_J_BONUS_SMALL_BIG").GetField("type").ToString());
            client.Receive("FEVER_J_BONUS_SMALL_BIG", "{\"dupWinNumber\":\"2c\",\"isBigg\":true}");
            Assert.Equal("60", Line("txt_3ok"));
            Assert.Equal(Face("2c"), Game.card1.sprite.name);
            Assert.Equal("Big! You win the double up", client.Text("txt_message"));

            // DupButton doubles up again. Small sends type "1", and 3c, another queen, loses the
            // 60.
            client.Do("click DupButton");
            client.Do("click SmallButton");
            Assert.Equal("\"1\"", client.Request("FEVER_J_BONUS_SMALL_BIG").GetField("type").ToString());
            client.Receive("FEVER_J_BONUS_SMALL_BIG", "{\"dupWinNumber\":\"3c\",\"isBigg\":false}");
            Assert.Equal("0", Line("txt_3ok"));
            Assert.Equal("Not Small. You lose the double up", client.Text("txt_message"));
            // After 1.6 s the double-up screen closes, and the wallet stays at 1000 less the
            // stake.
            client.Run(1.6f);
            Assert.False(Game.dupScreen.activeSelf);
            Assert.Equal("Bet placed. Press Deal", client.Text("txt_message"));
            Assert.Equal("995.00", client.Text("txt_score"));
        }

        [Theory]
        [InlineData("27", "key B", "0")] // 7 is neither big nor small
        [InlineData("27", "key S", "0")]
        [InlineData("26", "key B", "0")]
        [InlineData("2d", "key B", "60")]
        [InlineData("2d", "key S", "0")]
        [InlineData("0e", "key B", "0")] // the ace is small
        [InlineData("0e", "key S", "60")]
        public void DoubleUpCardIsBigFrom8ToKingAndSmallFrom2To6AndTheAce(string card, string guess, string amount)
        {
            // The rank is the code's hex digit. A 7 loses either way, a 6 is not big, d (the king)
            // is big, and e (the ace) counts as small.
            var client = Won();
            client.Do("key D");
            client.Do(guess);
            // isBigg in these replies follows the guess, so only the card decides the payout.
            client.Receive("FEVER_J_BONUS_SMALL_BIG", "{\"dupWinNumber\":\"" + card + "\",\"isBigg\":" + (guess == "key B" ? "true" : "false") + "}");
            Assert.Equal(amount, Line("txt_3ok"));
        }

        [Fact]
        public void AFlushStartsSevenFeverGamesWhoseLampsCountDownAndWhoseSuitsCardsPay()
        {
            var client = Dealt(Stones);
            Draw(client, "02-0|05-0|07-0|09-0|0c-0"); // a heart flush pays 35
            // The flush's 35 is taken, giving 1000 - 5 + 35 = 1030.00, and all seven heart lamps
            // light for the fever.
            client.Do("key Space");
            client.Receive("FEVER_J_BONUS_CLAIM", "{\"ticket_id\":\"T1\"}");
            client.Run(3);
            Assert.Equal("1030.00", client.Text("txt_score"));
            Assert.All(Lamps('H'), l => Assert.True(l.enabled));

            for (int game = 1; game <= 8; game++)
            {
                // Every game deals the same hand, whose two hearts, 03 and 0a, are held by
                // themselves during the fever.
                Dealt("03-0|0a-0|14-0|26-0|38-0", "0", client); // two hearts, held for the fever
                Assert.Equal(game <= 7 ? new[] { true, true, false, false, false } : new bool[5], Held);
                Assert.Equal(game <= 7 ? "5" : null, client.Text("txt_nobox_1"));
                Draw(client, "03-0|0a-0|14-0|26-0|38-0", 4.5f);
                // Each fever game nets +5, with two hearts paying 5 each against the stake of 5,
                // so game g shows 1030 + 5g up to 1065. The eighth game, with the fever over,
                // loses its stake and shows 1060.
                Assert.Equal((1030 + Math.Min(game, 7) * 5 - (game > 7 ? 5 : 0)).ToString("f2"), client.Text("txt_score"));
                // After game g, lamps numbered below 8 - g stay lit: six after the first game,
                // none after the seventh.
                Assert.Equal(Enumerable.Range(1, 7).Select(n => n < 8 - game), Lamps('H').Select(l => l.enabled));
            }
        }

        [Theory]
        [InlineData("click ExitButton")]
        [InlineData("key Escape")]
        [InlineData("pause")]
        public void LeaveClosesTheTableAndReturnsToTheLobbyWithTheWallet(string leave)
        {
            var client = Join();
            // A stake of 5 is placed before leaving, and the reply's Chips of 995 is what the
            // lobby shows.
            client.Do("click BetButton");
            client.Do(leave);
            // Exit, Escape and pausing all send FEVER_J_BONUS_CLOSE_GAME.
            Assert.NotNull(client.Request("FEVER_J_BONUS_CLOSE_GAME"));
            client.Receive("FEVER_J_BONUS_CLOSE_GAME", "{\"Chips\":995}");
            client.Run(0.1f);
            Assert.Equal("FunGameScene", Host.sceneName);
            Assert.Equal("995.00", client.Text("pointText"));
        }
    }
}
