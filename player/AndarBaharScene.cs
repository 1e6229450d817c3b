// Scene "AndarBahar": not built yet.
namespace Player
{
    public static class AndarBaharScene
    {
        public static void Build()
        {
        }
    }
}
