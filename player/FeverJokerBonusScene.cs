// Scene "FeverJokerBonus": not built yet.
namespace Player
{
    public static class FeverJokerBonusScene
    {
        public static void Build()
        {
        }
    }
}
