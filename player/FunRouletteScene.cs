// Scene 3 "FunRoulette": the wheel, the bet chart of 159 spots X_<index> (each with the numbers it covers; 00 is 37),
// the chips Coin_<value>, the buttons the script raycasts, and the FunRoulette script with its scene data.
using System.Linq;
using UnityEngine;

namespace Player
{
    public static class FunRouletteScene
    {
        // The outside bets, indices 147 to 158, and their keys in BetName (the server uses the same keys).
        public static readonly string[] OutsideNames = { "Column1", "Column2", "Column3", "1st12", "2nd12", "3rd12", "1to18", "Even", "Red", "Black", "Odd", "19to36" };
        public static readonly int[] Chips = { 1, 5, 10, 50, 100, 500, 1000 };
        static readonly int[] Red = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };

        // Indices 0-8: the bets on and beside 0 and 00.
        static readonly int[][] ZeroBets = { new[] { 0 }, new[] { 0, 37 }, new[] { 37 }, new[] { 0, 37, 1, 2, 3 }, new[] { 0, 1 }, new[] { 0, 1, 2 }, new[] { 0, 37, 2 }, new[] { 37, 2, 3 }, new[] { 37, 3 } };
        // Indices 9-146, twelve to a street of the table (n, n+1, n+2): the street, n, n|n+1, n+1, n+1|n+2, n+2,
        // then between it and the next street: the six-line, three splits and two corners. Offsets from n:
        static readonly int[][] Row = { new[] { 0, 1, 2 }, new[] { 0 }, new[] { 0, 1 }, new[] { 1 }, new[] { 1, 2 }, new[] { 2 },
            new[] { 0, 1, 2, 3, 4, 5 }, new[] { 0, 3 }, new[] { 0, 1, 3, 4 }, new[] { 1, 4 }, new[] { 1, 2, 4, 5 }, new[] { 2, 5 } };

        /// <summary>The numbers the bet spot at that index covers.</summary>
        public static int[] Covers(int index)
        {
            if (index < 9) return ZeroBets[index];
            if (index < 147) return Row[(index - 9) % 12].Select(o => 3 * ((index - 9) / 12) + 1 + o).ToArray();
            var all = Enumerable.Range(1, 36);
            switch (index)
            {
                case 147: case 148: case 149: return all.Where(n => (n - 1) % 3 == index - 147).ToArray();
                case 150: case 151: case 152: return all.Where(n => (n - 1) / 12 == index - 150).ToArray();
                case 153: return all.Where(n => n <= 18).ToArray();
                case 154: return all.Where(n => n % 2 == 0).ToArray();
                case 155: return Red;
                case 156: return all.Except(Red).ToArray();
                case 157: return all.Where(n => n % 2 == 1).ToArray();
                default: return all.Where(n => n > 18).ToArray();
            }
        }

        public static void Build()
        {
            var camera = SceneKit.Camera();
            var chart = SceneKit.Object("BetChartCollider");
            // The spots first: their Start (the payout labels) runs before the script's, which restores the bets on them.
            var buttons = new Transform[159];
            for (int i = 0; i < buttons.Length; i++)
            {
                var spot = SceneKit.Add<RouletteBetButtonDetails>("X_" + i, chart.transform);
                spot.arrayOfRelatedIndex = Covers(i);
                spot.singleBetMesh = spot.gameObject.AddComponent<TextMesh>();
                buttons[i] = spot.transform;
            }
            foreach (var chip in Chips) SceneKit.Object("Coin_" + chip);
            foreach (var name in new[] { "WheelZoomButton", "RouleteBg" }) SceneKit.Object(name);

            var roulette = SceneKit.Add<FunRoulette>("FunRoulette");
            roulette.mainCamera = camera;
            roulette.betChartCollider = chart.transform;
            roulette.betButtonsList = buttons;
            roulette.BetName = Enumerable.Repeat("", 147).Concat(OutsideNames).ToList();
            roulette.currentSelectedCoin = GameObject.Find("Coin_1").transform;
            roulette.exitButtonRender = SceneKit.Add<SpriteRenderer>("ExitButton");
            roulette.betOkButtonRender = SceneKit.Add<SpriteRenderer>("BetOkButton");
            roulette.takeBetButtonRender = SceneKit.Add<SpriteRenderer>("TakeButton");
            roulette.cancelButtonRenderer = SceneKit.Add<SpriteRenderer>("CancelBetButton");
            roulette.cancelSpecificBetButtonRenderer = SceneKit.Add<SpriteRenderer>("CancelSpecificBetButton");
            roulette.rouletteCameraAnimation = SceneKit.Add<Animation>("rouletteCameraAnimation");
            roulette.cameraZoomIn = Clip(roulette.rouletteCameraAnimation, "cameraZoomIn", 1f);
            roulette.cameraZoomOut = Clip(roulette.rouletteCameraAnimation, "cameraZoomOut", 1f);
            roulette.betChartAnimation = SceneKit.Add<Animation>("betChartAnimation");
            roulette.chartZoomIn = Clip(roulette.betChartAnimation, "chartZoomIn", 0.5f);
            roulette.chartZoomOut = Clip(roulette.betChartAnimation, "chartZoomOut", 0.5f);
            roulette.rouletteWheelAnimation = SceneKit.Add<Animation>("rouletteWheelAnimation");
            roulette.WheelAntiClockWiseClip = Clip(roulette.rouletteWheelAnimation, "WheelAntiClockWiseClip", 6f);
            roulette.RouletteBallAnimation = SceneKit.Add<Animation>("RouletteBallAnimation");
            roulette.BallClockWiseClip = Clip(roulette.RouletteBallAnimation, "BallClockWiseClip", 6f);
            SceneKit.Fill(roulette, ("buttonBgGlow", 38), ("lastFiveDataMesh", 5));
            roulette.transparantBg.SetActive(false);
            roulette.animatedLogo.SetActive(false);
            roulette.coinGlowObject.position = roulette.currentSelectedCoin.position;
        }

        static AnimationClip Clip(Animation animation, string name, float length)
        {
            var clip = new AnimationClip { length = length };
            animation.AddClip(clip, name);
            return clip;
        }
    }
}
