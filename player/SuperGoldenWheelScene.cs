// Scene "SuperGoldenWheel": the wheel game's object, its 12 lamps and the buttons' glows it finds by name,
// the bet slots and buttons it raycasts, and the star the D-Up stars are cloned from.
using UnityEngine;

namespace Player
{
    public static class SuperGoldenWheelScene
    {
        public static void Build()
        {
            var game = SceneKit.Add<SuperGoldenWheel>("SuperGoldenWheel");
            game.cam = SceneKit.Camera();
            // the multiplier ring and the glows of take, start, odd and even (their colliders too), all dark
            for (int i = 1; i <= 12; i++) SceneKit.Add<SpriteRenderer>("glow" + i).enabled = false;
            foreach (var name in new[] { "dup_glow", "gameover_glow", "take_glow", "start_glow", "select_glow", "maingame_glow", "odd_glow", "even_glow" })
                SceneKit.Add<SpriteRenderer>(name).enabled = false;
            for (int i = 1; i <= 8; i++) SceneKit.Object("bet_click_" + i);
            SceneKit.Object("exit");
            // the titles' Animators
            game.mainTitle = SceneKit.Add<SpriteRenderer>("mainTitle");
            game.mainTitle.gameObject.AddComponent<Animator>();
            game.coinTitle = SceneKit.Add<SpriteRenderer>("coinTitle");
            game.coinTitle.gameObject.AddComponent<Animator>();
            // the star prefab is not in the scene; its clones "heart_0".. are, shown as "*"
            var star = SceneKit.Add<TextMesh>("star", SceneKit.Object("prefabs", null, false).transform);
            star.text = "*";
            game.star = star.gameObject;
            SceneKit.Fill(game, ("txt_bet", 8), ("bet_buttonimg", 8), ("bet_sel", 8));
        }
    }
}
