// Scene 14 "Checker": the Checker script on its board of 25 cells, the two main wheels, the payout slot, the
// double-up wheel the board flips to, the 11 stars, and the colliders it raycasts.
using UnityEngine;

namespace Player
{
    public static class CheckerScene
    {
        public static void Build()
        {
            SceneKit.Camera();
            foreach (var name in new[] { "StartButton", "EvenButton", "OddButton", "TakeButton", "ExitButton" })
                SceneKit.Object(name);
            for (int row = 1; row <= 5; row++)
                for (int col = 1; col <= 5; col++)
                    SceneKit.Object("BetButton_" + row + "-" + col);
            var checker = SceneKit.Add<Checker>("Checker");
            // the board flips to the double-up wheel and back with these two clips
            checker.flipAnimation = SceneKit.Add<Animation>("flipAnimation");
            checker.flipAnimation.AddClip(checker.flipAntiClockWise = new AnimationClip(), "flipAntiClockWise");
            checker.flipAnimation.AddClip(checker.flipClockWise = new AnimationClip(), "flipClockWise");
            SceneKit.Fill(checker, ("star", 11), ("txtbet", 25), ("g_srRedBetButton", 25));
            // a star glows in a loop until it is stopped
            foreach (var star in checker.star) star.clip.length = float.PositiveInfinity;
        }
    }
}
