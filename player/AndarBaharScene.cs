// Scene 1 "AndarBahar": the table of AndarBaharScript, with the bet spots, chips and buttons it raycasts,
// the card and chip objects it copies, and blank art and sound.
using System.Linq;
using UnityEngine;

namespace Player
{
    public static class AndarBaharScene
    {
        // The spots' keys, as the server reads them: Andar ("Under"), Bahar, the main card's rank A..K, suit,
        // colour (hearts and diamonds, spades and clubs), A to 6, only 7, 8 to K.
        static readonly string[] BetNames = { "Under", "Bahar", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13",
            "l", "c", "k", "f", "cl", "fk", "A_To_6", "Only7", "8_To_K" };
        static readonly int[] ChipValues = { 10, 25, 50, 100, 500, 1000, 5000, 10000 };

        public static void Build()
        {
            var script = SceneKit.Add<AndarBaharScript>("AndarBaharScript");
            script.mainCamera = SceneKit.Camera();
            script.gameStates = GAME_STATES.E_CounterState; // bets open when the join's timer says so

            // The 24 bet spots: Andar and Bahar, 13 cards in a row, then suits, colours and ranges.
            var spots = new Transform[24];
            var texts = new TextMesh[24];
            for (int i = 0; i < 24; i++)
            {
                spots[i] = SceneKit.Object("BetButton_" + i).transform;
                spots[i].position = i < 2 ? new Vector3(i == 0 ? -10 : 10, 5, 28) : i < 15 ? new Vector3(-18 + 3 * (i - 2), -4, 28) : new Vector3(-16 + 4 * (i - 15), -9, 28);
                texts[i] = SceneKit.Add<TextMesh>("betTextmeshArray_" + i, spots[i]);
            }
            SceneKit.Set(script, "betName", BetNames.ToArray());
            script.betTextmeshArray = texts;
            script.andarBaharTransform = spots.Take(2).ToArray();
            script.betCardsTransform = spots.Skip(2).Take(13).ToArray();
            script.otherBetButtonSR = spots.Skip(15).Select(s => SceneKit.Add<SpriteRenderer>("otherBetButtonSR", s)).ToArray();
            script.andarTxt = SceneKit.Add<TextMesh>("andarTxt", spots[0]);
            script.baharTxt = SceneKit.Add<TextMesh>("baharTxt", spots[1]);

            // The chips to bet with; Chip_10 is the one picked at the start.
            foreach (int value in ChipValues)
            {
                var chip = SceneKit.Add<SpriteRenderer>("Chip_" + value);
                chip.transform.position = new Vector3(-14 + 4 * System.Array.IndexOf(ChipValues, value), -14, 27);
                chip.sprite = (Sprite)SceneKit.Blank(typeof(Sprite), "chip" + value);
                chip.gameObject.AddComponent<Animation>();
            }
            SceneKit.Set(script, "currentCoinTransform", GameObject.Find("Chip_10").transform);

            // The buttons; the cancel buttons show only while a bet is on the table.
            var betOk = SceneKit.Object("BetOkButton").transform;
            script.betOkBtnTxt = SceneKit.Add<TextMesh>("betOkBtnTxt", betOk);
            script.betOkGlowRender = SceneKit.Add<SpriteRenderer>("betOkGlowRender", betOk);
            script.prevBetRender = SceneKit.Add<SpriteRenderer>("prevBetRender", betOk);
            var take = SceneKit.Object("TakeButton").transform;
            script.takeBtnTxn = SceneKit.Add<TextMesh>("takeBtnTxn", take);
            script.takeGlowRender = SceneKit.Add<SpriteRenderer>("takeGlowRender", take);
            var cancel = SceneKit.Object("CancelBetButton", null, false).transform;
            script.cancelBetTxt = SceneKit.Add<TextMesh>("cancelBetTxt", cancel);
            script.cancelBetRender = SceneKit.Add<SpriteRenderer>("cancelBetRender", cancel);
            var cancelOne = SceneKit.Object("CancelSpecificBetButton", null, false).transform;
            script.cancelSpecificBetTxt = SceneKit.Add<TextMesh>("cancelSpecificBetTxt", cancelOne);
            script.cancelSpecificBetRender = SceneKit.Add<SpriteRenderer>("cancelSpecificBetRender", cancelOne);
            SceneKit.Object("ExitButton");

            // The cards: the main card, the last five, the card in flight and the dealt cards show their face.
            var deck = Enumerable.Range(0, 52).Select(i => (Sprite)SceneKit.Blank(typeof(Sprite), "lckf"[i / 13] + "-" + (i % 13 + 1))).ToArray();
            script.cards = deck;
            script.cardsSlot = deck.ToArray();
            script.cardsLastFive = deck.ToArray();
            script.mainCardSR = SceneKit.Picture("mainCardSR");
            script.lastFiveCardSR = Enumerable.Range(0, 5).Select(i => SceneKit.Picture("lastFiveCardSR_" + i)).ToArray();
            var dealing = SceneKit.Add<Animation>("animatedSpreadCard");
            script.animatedSpreadCard = dealing;
            script.animatedCardSR = dealing.gameObject.AddComponent<SpriteRenderer>();
            foreach (var clip in new[] { "mainCardAnimClip", "andarCardAnimClip", "baharCardAnimClip" })
            {
                var made = new AnimationClip { length = 0.25f };
                dealing.AddClip(made, clip);
                SceneKit.Set(script, clip, made);
            }
            script.betCardGlow = SceneKit.Add<SpriteRenderer>("betCardGlow", null, false).gameObject;
            script.andarBaharCardGlow = SceneKit.Add<SpriteRenderer>("andarBaharCardGlow", null, false).gameObject;

            // What the script copies: the flying chip, a dealt card, a chip on a spot.
            var prefabs = SceneKit.Object("Prefabs", null, false).transform;
            var coin = SceneKit.Add<ObjectMovement>("movingCoinObj", prefabs);
            coin.spriteRenderer = coin.gameObject.AddComponent<SpriteRenderer>();
            script.movingCoinObj = coin.gameObject;
            script.cardObj = SceneKit.Picture("cardObj", prefabs).gameObject;
            script.chipObj3D = SceneKit.Add<SpriteRenderer>("chipObj3D", prefabs).gameObject;

            SceneKit.Fill(script, ("characterSprite", 7));
        }
    }
}
