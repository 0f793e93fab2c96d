/*
 * Keeps the player's money in PlayerPrefs alongside a salted MD5 of the amount, and resets the
 * balance to zero when the two do not match. Every change is saved at once and can play a coin
 * sound.
 */
using UnityEngine;

public class PlayerMoney : MonoBehaviour {
    public string preface;
    public bool withSound = false;

    private int money;
    private GUIController guiCtrl;
    private string clickSound = "coin_bay";

    void Awake() {
        guiCtrl = GetComponent<GUIController>();
    }

    void Start () {
        if(withSound) {
            // The AudioSource is only added here, so AddMoney can play sound only when withSound
            // was already true at Start.
            gameObject.AddComponent<AudioSource>();
            GetComponent<AudioSource>().clip = Resources.Load(clickSound) as AudioClip;
            GetComponent<AudioSource>().playOnAwake = false;
        }

        LoadMoney();
	}

    void LoadMoney() {
        string md5Money = null;
        string verify = null;
        string md5Field = Utilities.moneyVerifyField;

        if(PlayerPrefs.HasKey("money")) {
            money = PlayerPrefs.GetInt("money");
            verify = Utilities.Md5Sum(money.ToString());
        }

        if(PlayerPrefs.HasKey(md5Field)) {
            md5Money = PlayerPrefs.GetString(md5Field);
        }

        // Nothing is reset when no money key exists, because verify stays null. A stored amount
        // with no stored hash counts as a mismatch, since Equals(null) is false.
        if(verify != null && !verify.Equals(md5Money)) {
            money = 0;
            SaveMoney();
        }
    }

    public int GetMoney() {
        return money;
    }

    public void AddMoney(int _money, bool sound) {
        money += _money;
        SaveMoney();

        if(withSound && sound)
            GetComponent<AudioSource>().Play();
    }

    void SaveMoney() {
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetString(Utilities.moneyVerifyField, Utilities.Md5Sum(money.ToString()));
    }
}
