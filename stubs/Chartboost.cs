// Stand-in for the Chartboost ad network's Unity SDK (ChartboostSDK). No network here: the host sets
// hasAds for whether it has an ad to give (off at first), closes or clicks a shown interstitial, and
// reads what was shown. As the SDK answers from its own side, the events of a call come a frame later.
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
        static readonly List<Action> pending = new List<Action>();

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
                pending.Add(() => { if (didDisplayInterstitial != null) didDisplayInterstitial(location); });
            }
            else
            {
                pending.Add(() => { if (didFailToLoadInterstitial != null) didFailToLoadInterstitial(location, CBImpressionError.NoAdFound); });
            }
        }

        /// <summary>Raises the events of the calls made before this frame.</summary>
        internal static void Deliver()
        {
            Action[] due = pending.ToArray();
            pending.Clear();
            foreach (Action raise in due) raise();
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
            pending.Add(() => { if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, 1); });
        }

        internal static void Reset()
        {
            hasAds = false;
            shown.Clear();
            cachedRewarded.Clear();
            pending.Clear();
            didDisplayInterstitial = null;
            didCloseInterstitial = null;
            didClickInterstitial = null;
            didFailToLoadInterstitial = null;
            didCompleteRewardedVideo = null;
        }
    }
}
