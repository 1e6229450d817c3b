// Scene 2 "FunTarget": the wheel of ten numbers, its bet spots, chips and buttons, all on FunTargetScript.
using System.Linq;
using UnityEngine;

namespace Player
{
    public static class FunTargetScene
    {
        /// <summary>The chips on the table, each a collider Coin_<value> with its highlight as child 0.</summary>
        public static readonly int[] Coins = { 1, 5, 10, 50, 100, 500, 1000, 5000 };

        /// <summary>The wheel's spin, as long as the clip in the scene.</summary>
        public const float SpinSeconds = 5f;

        public static void Build()
        {
            var script = SceneKit.Add<FunTargetScript>("FunTargetScript");
            script.mainCamera = SceneKit.Camera();
            script.singleBetCollider = Enumerable.Range(0, 10).Select(i => SceneKit.Add<SpriteRenderer>("betNumber_" + i).transform).ToArray();
            SceneKit.Set(script, "singleBetValue_0_To_9_String", Enumerable.Range(0, 10).Select(i => i.ToString()).ToArray());
            foreach (var value in Coins)
            {
                var highlight = SceneKit.Add<SpriteRenderer>("highlight", SceneKit.Object("Coin_" + value).transform);
                highlight.enabled = value == 1;
                if (value == 1) script.currentHighlighted = highlight.transform;
            }
            script.betOkButtonRender = SceneKit.Add<SpriteRenderer>("betOkButton");
            script.takeBetButtonRender = SceneKit.Add<SpriteRenderer>("TakeButton");
            script.cancelButtonRenderer = SceneKit.Add<SpriteRenderer>("CancelBetButton");
            script.cancelSpecificBetButtonRenderer = SceneKit.Add<SpriteRenderer>("CancelSpecificBetButton");
            script.exitRender = SceneKit.Add<SpriteRenderer>("ExitButton");

            // The wheel turns as a whole (WeelClockWise, animated); its child Wheel is set to the result first.
            script.WheelClockwiseAnimation = SceneKit.Add<Animation>("WeelClockWise");
            script.WheelClockWiseClip = new AnimationClip { length = SpinSeconds };
            script.WheelClockwiseAnimation.AddClip(script.WheelClockWiseClip, "WheelClockWiseClip");
            script.WeelClockWise = script.WheelClockwiseAnimation.transform;
            script.Wheel = SceneKit.Object("Wheel", script.WeelClockWise).transform;
            script.animatedLogo = SceneKit.Object("animatedLogo", null, false);

            SceneKit.Fill(script, ("singleBetTextMesh", 10), ("logoList", 3));
        }
    }
}
