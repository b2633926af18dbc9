// Stand-in placeholders for namespaces that src/ names only in `using` lines (UnityEngine.Analytics, UnityEngine.SocialPlatforms).
namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement { }
}
