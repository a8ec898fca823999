// Stand-in for the Unity engine: UnityEngine.Application.
namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate = 30;
        public static int loadedLevel { get; internal set; }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string identifier { get { return "com.lacrosse.game"; } }

        // Loads at the end of the frame, as Unity does.
        public static void LoadLevel(int index) { Engine.pendingLevel = index; }
    }
}
