// Stand-in for the AdColony ad network's Unity SDK. No network here: the host sets hasAds for whether
// it has an ad to give (off at first) and reads the zones whose videos were shown.
using System;
using System.Collections.Generic;

public static class AdColony
{
    public static bool hasAds;
    public static readonly List<string> shown = new List<string>();
    public static Action<bool, string, int> OnV4VCResult;
    static readonly List<string> zones = new List<string>();

    public static void Configure(string appVersion, string appId, string[] zoneIds)
    {
        zones.AddRange(zoneIds);
    }

    public static bool IsVideoAvailable(string zoneId)
    {
        return hasAds && zones.Contains(zoneId);
    }

    public static bool IsV4VCAvailable(string zoneId)
    {
        return IsVideoAvailable(zoneId);
    }

    public static bool ShowVideoAd(string zoneId)
    {
        if (!IsVideoAvailable(zoneId)) return false;
        shown.Add(zoneId);
        return true;
    }

    /// <summary>Shows the rewarded video and reports it watched through OnV4VCResult.</summary>
    public static void OfferV4VC(bool popup, string zoneId)
    {
        bool watched = ShowVideoAd(zoneId);
        if (OnV4VCResult != null) OnV4VCResult(watched, zoneId, watched ? 1 : 0);
    }

    internal static void Reset()
    {
        hasAds = false;
        shown.Clear();
        zones.Clear();
        OnV4VCResult = null;
    }
}
