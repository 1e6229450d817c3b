// The build settings' scene list: each scene's index, name and builder.
using UnityEngine;

namespace Player
{
    public static class Scenes
    {
        public static void Register()
        {
            Host.Scene(0, "FunGameScene", FunGameScene.Build);
            Host.Scene(1, "AndarBahar", AndarBaharScene.Build);
            Host.Scene(2, "FunTarget", FunTargetScene.Build);
            Host.Scene(3, "FunRoulette", FunRouletteScene.Build);
            Host.Scene(4, "TripleFun", Absent);
            Host.Scene(5, "Bingo", Absent);
            Host.Scene(6, "SuperGoldenWheel", SuperGoldenWheelScene.Build);
            Host.Scene(7, "No Hold", Absent);
            Host.Scene(8, "Keno", Absent);
            Host.Scene(9, "Lucky8Line", Lucky8LineScene.Build);
            Host.Scene(10, "JokerBonus", Absent);
            Host.Scene(11, "GiantJackpot", GiantJackpotScene.Build);
            Host.Scene(12, "FeverJokerBonus", FeverJokerBonusScene.Build);
            Host.Scene(13, "ChampionPoker", Absent);
            Host.Scene(14, "Checker", CheckerScene.Build);
        }

        // The scripts of these games are not in this code: their scenes hold nothing.
        static void Absent() { }
    }
}
