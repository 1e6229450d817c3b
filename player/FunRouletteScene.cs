// Scene "FunRoulette": not built yet.
namespace Player
{
    public static class FunRouletteScene
    {
        public static void Build()
        {
        }
    }
}
