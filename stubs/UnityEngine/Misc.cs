// Stand-in for UnityEngine Time, Debug, Application, SystemLanguage, RuntimePlatform and the inspector attributes.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt; unscaledTime += dt;
            deltaTime = dt * timeScale; time += deltaTime;
            frameCount++;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + (message ?? "Null")); }
        public static void LogError(object message) { Console.WriteLine("Error: " + (message ?? "Null")); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public static class Application
    {
        static string _dataPath = Path.Combine(Path.GetTempPath(), "unity-persistent");
        /// <summary>
        /// This always reports Android, whatever the host is. Unity gives the platform the player
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>Setter is stand-in only (the host chooses the language).</summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        /// <summary>Setter is stand-in only (the host or a test chooses the save folder).</summary>
        public static string persistentDataPath { get { Directory.CreateDirectory(_dataPath); return _dataPath; } set { _dataPath = value; } }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Quit only sends OnApplicationQuit and leaves the process running. A Unity player closes
        /// after that message.
        /// </summary>
        public static void Quit() { Engine.SendToAll("OnApplicationQuit"); }
    }

    public enum SystemLanguage { English = 10, Spanish = 34, Unknown = 42 }
    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    public abstract class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { internal readonly Type type; public RequireComponent(Type requiredComponent) { type = requiredComponent; } }
}
