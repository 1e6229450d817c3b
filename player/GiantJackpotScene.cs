// Scene 11 "GiantJackpot": the slot machine's script with its buttons, reels, double-up drum, stars and pay table.
using UnityEngine;

namespace Player
{
    public static class GiantJackpotScene
    {
        public static void Build()
        {
            SceneKit.Camera();
            var game = SceneKit.Add<GiantJackpot>("GiantJackpot");
            // The colliders the script raycasts by name; each button's glow is the renderer on it.
            foreach (var button in new[] { "Bet", "Deal", "Even", "Odd", "Take" })
                SceneKit.Set(game, "sr" + button + "Button", SceneKit.Add<SpriteRenderer>(button + "Button"));
            SceneKit.Object("ExitButton");
            // Each reel's stopped symbol (its sprite's name as text for `show`) plays an Animation; its blurred strip runs an Animator.
            for (int i = 1; i <= 4; i++)
            {
                var reel = SceneKit.Picture("Slot" + i + "EndRotation");
                reel.gameObject.AddComponent<Animation>().clip = new AnimationClip { name = reel.name };
                SceneKit.Set(game, reel.name, reel);
                var blur = SceneKit.Add<SpriteRenderer>("blurSlot" + i + "Rotation");
                blur.gameObject.AddComponent<Animator>();
                SceneKit.Set(game, blur.name, blur);
            }
            // The lit stars and the handle's glow stay hidden until the script lights them.
            foreach (var glow in new[] { "star0", "star1", "star2", "star3", "star4", "star5", "star6", "star7", "star8", "star9", "star10", "srHandleGlow" })
            {
                var renderer = SceneKit.Add<SpriteRenderer>(glow);
                renderer.enabled = false;
                SceneKit.Set(game, glow, renderer);
            }
            SceneKit.Fill(game);
        }
    }
}
