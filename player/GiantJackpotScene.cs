// Scene "GiantJackpot": not built yet.
namespace Player
{
    public static class GiantJackpotScene
    {
        public static void Build()
        {
        }
    }
}
