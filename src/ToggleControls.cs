/*
 * Restores the saved control type, 0 to 2, by switching on the matching toggle, and records each
 * new choice under "ControlType". On confirmation it sends the choice as SetControlType to the
 * MAIN object.
 */
using UnityEngine;

public class ToggleControls : MonoBehaviour {
    int controlType = 0;
    bool isInit = false;
    public GameObject toggleGSensor;
    public GameObject toggleArrows;
    public GameObject toggleWheel;

	// Use this for initialization
	void Awake () {
        if(PlayerPrefs.HasKey("ControlType")) {
            controlType = PlayerPrefs.GetInt("ControlType");
        }

        if(controlType > 2 || controlType < 0) {
            controlType = 0;
        }

        switch(controlType) {
            case 0:
                toggleGSensor.GetComponent<UnityEngine.UI.Toggle>().isOn = true;
                break;
            case 1:
                toggleArrows.GetComponent<UnityEngine.UI.Toggle>().isOn = true;
                break;
            case 2:
                toggleWheel.GetComponent<UnityEngine.UI.Toggle>().isOn = true;
                break;
        }

        isInit = true;
	}

    public void OnSelectControls(int type) {
        // Calls arriving before Awake sets isInit are ignored, so nothing is saved while the
        // stored choice is being shown.
        if(isInit) {
            if(type > 2 || type < 0) {
                type = 0;
            }

            PlayerPrefs.SetInt("ControlType", type);
            controlType = type;
        }
    }

    public void OnBtnOkSelectedControls() {
        GameObject main = GameObject.FindGameObjectWithTag("MAIN");
        // DontRequireReceiver avoids an error when no component on MAIN handles SetControlType.
        main.SendMessage("SetControlType", controlType, SendMessageOptions.DontRequireReceiver);
    }
}
