/*
 * Handles main menu buttons: most load a scene whose name is set in the inspector, while others
 * ask AdsManager to show ads or open the store page and external links, only logging when a link
 * string is empty.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {
    public GameObject[] menuGuiElements;
    public GameObject[] loadingGuiElements;
    public string playLevel;
    public string freeRideLevel;
    public string garageLevel;
    public string exitLevel;
    public string bundleIdentifier;
    public string vkLink;
    public string fbLink;

    public void OnBtnPlay() {
        Application.LoadLevel(playLevel);
    }

    public void OnBtnMore() {
        if(AdsManager.Instance) {
            AdsManager.Instance.ShowAds(Location.MoreGames);
        }
    }

    public void OnBtnRate() {
        if(!bundleIdentifier.Equals(string.Empty)) {
            // The address is built from bundleIdentifier, so an identifier com.a.b opens the store
            // details page with id=com.a.b.
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + bundleIdentifier);
        } else {
            Debug.Log("Google Play Game Link not defined");
        }
    }

    public void OnBtnGarage() {
        // Menu elements are hidden and loading elements shown before the scene switch, so the
        // loading screen is what stays visible while the garage scene loads.
        foreach(GameObject elem in menuGuiElements) {
            elem.SetActive(false);
        }

        foreach(GameObject elem in loadingGuiElements) {
            elem.SetActive(true);
        }

        Application.LoadLevel(garageLevel);
    }

    public void OnBtnExit() {
        Application.LoadLevel(exitLevel);
    }

    public void OnBtnFreeRide() {
        Application.LoadLevel(freeRideLevel);
    }

    public void OnBtnVk() {
        if(!vkLink.Equals(string.Empty)) {
            Application.OpenURL(vkLink);
        } else {
            Debug.Log("VK Link not defined");
        }
    }

    public void OnBtnFb() {
        if(!fbLink.Equals(string.Empty)) {
            Application.OpenURL(fbLink);
        } else {
            Debug.Log("FB Link not defined");
        }
    }
}
