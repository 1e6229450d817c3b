// Scene "Checker": not built yet.
namespace Player
{
    public static class CheckerScene
    {
        public static void Build()
        {
        }
    }
}
