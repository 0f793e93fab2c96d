/*
 * A button that shows a Unity ad through the UnityAdis on the same GameObject, then opens
 * Chartboost's more-apps page.
 */
using UnityEngine;
using ChartboostSDK;
public class MoreApps : Button1
{
    UnityAdis unityAds;

    void Awake()
    {
        unityAds = GetComponent<UnityAdis>();
    }

    public override void ButtonClick()
    {
        unityAds.ShowUnityAdis();
        Chartboost.showMoreApps(CBLocation.Default);
    }
}
