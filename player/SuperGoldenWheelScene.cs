// Scene "SuperGoldenWheel": not built yet.
namespace Player
{
    public static class SuperGoldenWheelScene
    {
        public static void Build()
        {
        }
    }
}
