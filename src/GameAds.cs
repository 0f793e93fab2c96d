/*
 * Shows a Chartboost interstitial at the default location once, when this object starts.
 */
using UnityEngine;
using ChartboostSDK;

public class GameAds : MonoBehaviour
{
    void Start()
    {
        Chartboost.showInterstitial(CBLocation.Default);
    }
}
