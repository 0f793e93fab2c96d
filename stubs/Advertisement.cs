// Stand-in for Unity Ads (UnityEngine.Advertisements). No network here: the host sets hasAds for
// whether it has an ad to give (off at first) and reads how many were shown.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool hasAds;
        public static int shown;
        static bool initialized;

        public static void Initialize(string gameId)
        {
            initialized = !string.IsNullOrEmpty(gameId);
        }

        public static bool IsReady()
        {
            return initialized && hasAds;
        }

        public static bool isReady()
        {
            return IsReady();
        }

        public static void Show()
        {
            if (IsReady()) shown++;
        }

        internal static void Reset()
        {
            hasAds = false;
            shown = 0;
            initialized = false;
        }
    }
}
