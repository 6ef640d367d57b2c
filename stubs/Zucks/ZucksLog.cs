// Stand-in for the Zucks Android SDK's Java class net.zucks.util.ZucksLog: the SDK's log switch.
namespace net.zucks.util
{
    public static class ZucksLog
    {
        public static bool Enabled { get; private set; }
        public static void show() { Enabled = true; }
        public static void hide() { Enabled = false; }
    }
}
