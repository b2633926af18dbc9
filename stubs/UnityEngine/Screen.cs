// Stand-in for UnityEngine.Screen, Input, KeyCode, QualitySettings: a fixed 1080x1920 portrait screen with no keys or touches.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static float dpi { get { return 420f; } }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static int touchCount { get { return 0; } }
        public static bool GetKeyDown(KeyCode key) { return false; }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }
}
