/*
 * Shows the upcoming level number, displays a Chartboost interstitial and loads the scene in
 * levels at the saved "playerLevel" index. The load is scheduled for waitForAds seconds. If the
 * interstitial appears, the pending load is cancelled and scheduled again for waitForAds seconds
 * after the ad closes. The handlers are attached in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using ChartboostSDK;

public class PreviewSceneController : MonoBehaviour
{
    public string[] levels;
    public float waitForAds = 5f;

    Transform levelLabelT;
    Transform loadingLabelT;
    int currentLevel;

    void OnEnable()
    {
        Chartboost.didCloseInterstitial += didCloseInterstitial;
        Chartboost.didDisplayInterstitial += didDisplayInterstitial;
    }

    void OnDisable()
    {
        Chartboost.didCloseInterstitial -= didCloseInterstitial;
        Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
    }

    void Start()
    {
        InitGO();

        if (PlayerPrefs.HasKey("playerLevel"))
        {
            currentLevel = PlayerPrefs.GetInt("playerLevel");
        }

        if (levelLabelT)
        {
            // The label is 1-based: a saved level of 0 shows "LEVEL 1".
            levelLabelT.gameObject.GetComponent<GUIText>().text = "LEVEL " + (currentLevel + 1);
        }
        // Example with five levels: a saved level of 4 gives 4 >= 4, so 3 is stored and the label
        // reads "Coming Soon ..."; currentLevel stays 4, so levels[4] is still loaded now.
        if (currentLevel >= levels.Length - 1)
        {
            PlayerPrefs.SetInt("playerLevel", levels.Length - 2);
            if (loadingLabelT)
            {
                loadingLabelT.gameObject.GetComponent<GUIText>().text = "Coming Soon ...";
            }
        }

        Chartboost.showInterstitial(CBLocation.Default);
        Invoke("LoadGame", waitForAds);
    }

    void InitGO()
    {
        try
        {
            levelLabelT = GameObject.Find("LevelLabel").transform;
        }
        catch
        {
            Debug.LogWarning("GameObject LevelLabel not found. This is NO GOOD !");
        }
        try
        {
            loadingLabelT = GameObject.Find("LoadingLabel").transform;
        }
        catch
        {
            Debug.LogWarning("GameObject LoadingLabel not found. This is NO GOOD !");
        }
    }

    void LoadGame()
    {
        // currentLevel is 0 when no "playerLevel" key exists.
        Application.LoadLevel(levels[currentLevel]);
    }

    //CHARTBOOST ----
    void didCloseInterstitial(CBLocation location)
    {
        //Load level when advertising complete
        Invoke("LoadGame", waitForAds);
    }

    void didDisplayInterstitial(CBLocation location)
    {
        // Holds the load while the ad is on screen; didCloseInterstitial reschedules it.
        CancelInvoke("LoadGame");
    }
}
