/*
 * Locks or unlocks the level buttons according to saved keys. When a button is pressed, it hides
 * all of them, shows the loading label and loads that level's scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLevel : MonoBehaviour {
    public GameObject loadingLbl;
    public LevelsDefs[] level;
    [System.Serializable]
    public class LevelsDefs {
        [SerializeField]
        public GameObject btn;
        [SerializeField]
        public GameObject locker;
        [SerializeField]
        public string name;        
    }

	// Use this for initialization
	void Start () {
        loadingLbl.SetActive(false);
        CheckBtnForLocking();
	}
	
    /// <summary>
    /// levelNum is an index into level, not a scene name, so it must match the button's position in
    /// the array.
    /// </summary>
    public void OnBtnLevel(int levelNum) {
        for(int a=0; a<level.Length; a++)
        {
            level[a].btn.SetActive(false);
        }

        loadingLbl.SetActive(true);
        Application.LoadLevel(level[levelNum].name);
    }

    void CheckBtnForLocking() {
        // Entry 0 is always unlocked. Any other entry is unlocked when a key
        // "level_<name>_unlocked" exists, whatever its value.
        level[0].btn.GetComponent<Button>().interactable = true;
        level[0].locker.SetActive(false);

        for(int i = 1; i < level.Length; i += 1) {
            if(PlayerPrefs.HasKey("level_" + level[i].name + "_unlocked")) {
                level[i].btn.GetComponent<Button>().interactable = true;
                level[i].locker.SetActive(false);
            } else {
                level[i].btn.GetComponent<Button>().interactable = false;
                level[i].locker.SetActive(true);
            }
        }
    }
}
