// Stand-in for the Chartboost ad network's Unity SDK (ChartboostSDK). No network here: the host sets
// hasAds for whether it has an ad to give (off at first), closes or clicks a shown interstitial, and
// reads what was shown.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public enum CBLocation
    {
        Default,
        MainMenu
    }

    public enum CBImpressionError
    {
        NoAdFound
    }

    public static class Chartboost
    {
        public static bool hasAds;
        /// <summary>What was shown, as "interstitial ", "moreApps " or "rewarded " and the location.</summary>
        public static readonly List<string> shown = new List<string>();
        static readonly HashSet<CBLocation> cachedRewarded = new HashSet<CBLocation>();
        static CBLocation open;

        public static event Action<CBLocation> didDisplayInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;
        public static event Action<CBLocation> didClickInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        public static void showInterstitial(CBLocation location)
        {
            if (hasAds)
            {
                open = location;
                shown.Add("interstitial " + location);
                if (didDisplayInterstitial != null) didDisplayInterstitial(location);
            }
            else if (didFailToLoadInterstitial != null)
            {
                didFailToLoadInterstitial(location, CBImpressionError.NoAdFound);
            }
        }

        /// <summary>The host closes the interstitial on screen.</summary>
        public static void CloseInterstitial()
        {
            if (didCloseInterstitial != null) didCloseInterstitial(open);
        }

        /// <summary>The host clicks the interstitial on screen.</summary>
        public static void ClickInterstitial()
        {
            if (didClickInterstitial != null) didClickInterstitial(open);
        }

        public static void cacheMoreApps(CBLocation location)
        {
        }

        public static void showMoreApps(CBLocation location)
        {
            shown.Add("moreApps " + location);
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            if (hasAds) cachedRewarded.Add(location);
        }

        public static bool hasRewardedVideo(CBLocation location)
        {
            return cachedRewarded.Contains(location);
        }

        public static void showRewardedVideo(CBLocation location)
        {
            if (!cachedRewarded.Remove(location)) return;
            shown.Add("rewarded " + location);
            if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, 1);
        }

        internal static void Reset()
        {
            hasAds = false;
            shown.Clear();
            cachedRewarded.Clear();
            didDisplayInterstitial = null;
            didCloseInterstitial = null;
            didClickInterstitial = null;
            didFailToLoadInterstitial = null;
            didCompleteRewardedVideo = null;
        }
    }
}
