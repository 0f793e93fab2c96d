/*
 * A startup scene that moves on to the "menu" scene once both ad components report initIsReady.
 * LoadAdsTest polls for this once a second, starting after one second. LoadGame is also scheduled
 * after waitForAds seconds as a fallback, so the menu loads by then even if an ad component is
 * missing or never ready.
 */
using UnityEngine;

public class InitSceneController : MonoBehaviour
{
    public float waitForAds = 5f;

    string nextLevelName = "menu";

    Transform unityAdisT;
    Transform adcolonyAdisT;
    UnityAdis unityAds;
    AdcolonyAdis adcolonyAds;

    void Start()
    {
        InitGO();
        if (unityAdisT)
            unityAds = unityAdisT.gameObject.GetComponent<UnityAdis>();
        if (adcolonyAdisT)
            adcolonyAds = adcolonyAdisT.gameObject.GetComponent<AdcolonyAdis>();

        InvokeRepeating("LoadAdsTest", 1f, 1f);
        Invoke("LoadGame", waitForAds);
    }

    void InitGO()
    {
        try
        {
            unityAdisT = GameObject.Find("UnityAdis").transform;
        }
        catch
        {
            Debug.LogWarning("GameObject UnityAdis not found. This is NO GOOD !");
        }
        try
        {
            adcolonyAdisT = GameObject.Find("AdcolonyAdis").transform;
        }
        catch
        {
            Debug.LogWarning("GameObject AdcolonyAdis not found. This is NO GOOD !");
        }
    }

    void LoadAdsTest()
    {
        //Load Game after Ads is load
        if (adcolonyAds && adcolonyAds.initIsReady && unityAds && unityAds.initIsReady)
        {
            Application.LoadLevel(nextLevelName);
        }
    }

    void LoadGame()
    {
        // This warning is logged every time the fallback runs, whether or not the ads actually
        // failed.
        Debug.LogWarning("Some of Ads fail on load");
        Application.LoadLevel(nextLevelName);
    }
}
