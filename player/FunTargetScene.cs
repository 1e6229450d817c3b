// Scene "FunTarget": not built yet.
namespace Player
{
    public static class FunTargetScene
    {
        public static void Build()
        {
        }
    }
}
