// Scene "Lucky8Line": not built yet.
namespace Player
{
    public static class Lucky8LineScene
    {
        public static void Build()
        {
        }
    }
}
