// Scene 12 "FeverJokerBonus": the poker table. The script's object with the wallet, bet and message texts, the pay
// table (each line's title above its amount), the five cards with their HELD marks, hold buttons, jokers and fever
// point boxes, the fever lamps, the double-up panel and the colliders the script raycasts.
using UnityEngine;

namespace Player
{
    public static class FeverJokerBonusScene
    {
        static readonly string[] Lines = { "txt_gk", "txt_rf", "txt_sf", "txt_4ok", "txt_fh", "txt_fl", "txt_st", "txt_3ok", "txt_2p", "txt_jb" };
        static readonly string[] Buttons = { "BetButton", "DealButton", "CancelButton", "DupButton", "SmallButton", "BigButton", "TakeButton", "ExitButton" };

        public static void Build()
        {
            SceneKit.Camera();
            var game = SceneKit.Add<FeverJokerBonus>("FeverJokerBonus");
            game.txt_message = SceneKit.Add<TextMesh>("txt_message");
            game.txt_score = SceneKit.Add<TextMesh>("txt_score");
            game.txt_bet = SceneKit.Add<TextMesh>("txt_bet");
            game.txtPmtsTitle = new TextMesh[10];
            for (int i = 0; i < 10; i++)
            {
                game.txtPmtsTitle[i] = SceneKit.Add<TextMesh>("txtPmtsTitle_" + i);
                SceneKit.Set(game, Lines[i], SceneKit.Add<TextMesh>(Lines[i]));
            }

            // the cards show the closed card; the HELD marks, jokers, point boxes, lamps and the double bonus logo start off
            game.spClosedCard = new Sprite { name = "spClosedCard" };
            game.img_nobox = new SpriteRenderer[5];
            game.heldTxt = new TextMesh[5];
            for (int i = 1; i <= 5; i++)
            {
                var card = SceneKit.Add<SpriteRenderer>("card" + i);
                card.sprite = game.spClosedCard;
                SceneKit.Set(game, "card" + i, card);
                SceneKit.Set(game, "img_held" + i, SceneKit.Add<SpriteRenderer>("img_held" + i, null, false));
                var hold = SceneKit.Add<SpriteRenderer>("imgheld" + i);
                game.heldTxt[i - 1] = SceneKit.Add<TextMesh>("heldTxt_" + (i - 1), hold.transform);
                SceneKit.Set(game, "imgheld" + i, hold);
                SceneKit.Set(game, "img_joker" + i, Off("img_joker" + i));
                SceneKit.Set(game, "img_nocard" + i, game.img_nobox[i - 1] = Off("img_nocard" + i));
                SceneKit.Object("Held" + i);
                SceneKit.Object("Card-" + i);
            }
            foreach (var suit in "HDSC")
                for (int n = 1; n <= 7; n++)
                    SceneKit.Set(game, "img_flash" + suit + n, Off("img_flash" + suit + n));
            game.logo = Off("logo");

            game.dupScreen = SceneKit.Object("dupScreen", null, false);
            game.dup_msg1 = SceneKit.Add<TextMesh>("dup_msg1", game.dupScreen.transform, false);
            game.dup_msg2 = SceneKit.Add<TextMesh>("dup_msg2", game.dupScreen.transform, false);
            game.dup_msg3 = SceneKit.Add<TextMesh>("dup_msg3", game.dupScreen.transform, false);
            foreach (var name in Buttons) SceneKit.Object(name);
            SceneKit.Fill(game, ("spCardNumber", 52), ("txt_nobox", 5));
        }

        static SpriteRenderer Off(string name)
        {
            var renderer = SceneKit.Add<SpriteRenderer>(name);
            renderer.enabled = false;
            return renderer;
        }
    }
}
