/*
 * Initializes Unity Ads with GameId when initUnityAds is set, and can show an ad at start.
 * ShowUnityAdis shows an ad only when one is ready. With exitFromGameAfterShow, it quits one
 * second after showing the ad, or at once when none is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdis : MonoBehaviour
{
    public bool initUnityAds;
    public string GameId = string.Empty;
    public bool showAdsImmediately;
    public bool exitFromGameAfterShow;

    /// <summary>
    /// Kept out of serialization so the Inspector never stores it; InitSceneController polls it.
    /// </summary>
    [System.NonSerialized]
    public bool initIsReady;

    void Start()
    {
        if (initUnityAds)
        {
            Advertisement.Initialize(GameId);
            // Set as soon as Initialize returns, not when an ad becomes ready.
            initIsReady = true;
        }

        if (showAdsImmediately)
        {
            ShowUnityAdis();
        }
    }

    public void ShowUnityAdis()
    {
        if (exitFromGameAfterShow)
        {
            if (Advertisement.isReady())
            {
                Advertisement.Show();
                // Quit is delayed one second rather than waiting for the ad to finish.
                Invoke("Exit", 1.0f);
            }
            else
            {
                Exit();
            }
        }
        else
        {
            if (Advertisement.isReady())
            {
                Advertisement.Show();
            }
        }
    }

    void Exit()
    {
        Application.Quit();
    }
}
