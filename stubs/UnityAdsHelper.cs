// Stand-in for the UnityAdsHelper script that comes with Unity Ads: shows an ad of a zone through
// Advertisement and calls back once it has finished.
using System;
using UnityEngine.Advertisements;

public static class UnityAdsHelper
{
    public static bool IsReady(string zoneId)
    {
        return Advertisement.IsReady();
    }

    public static void ShowAd(string zoneId, Action handleFinished)
    {
        if (!Advertisement.IsReady()) return;
        Advertisement.Show();
        if (handleFinished != null) handleFinished();
    }
}
