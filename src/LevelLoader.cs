/*
 * Waits five seconds after start, then loads either levelName or, when readLevelFromPrefs is set
 * and a "playerLevel" key exists, the saved name. WaitAds(true) cancels that pending load and
 * WaitAds(false) loads at once.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour {
    public bool readLevelFromPrefs;
    public string levelName;

    void Start() {
        Invoke("LoadLevel", 5f);
    }

    void LoadLevel() {
        if(!readLevelFromPrefs) {
            Application.LoadLevel(levelName);
        } else {
            if(PlayerPrefs.HasKey("playerLevel")) {
                levelName = PlayerPrefs.GetString("playerLevel");
            }

            Application.LoadLevel(levelName);
        }
    }

    public void WaitAds(bool wait) {
        if(wait) {
            CancelInvoke("LoadLevel");
        } else {
            LoadLevel();
        }
    }
}
