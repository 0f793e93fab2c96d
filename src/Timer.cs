/*
 * Counts down from timeToWin seconds after StartTimer and writes the remaining time to this
 * object's GUIText every frame. FinishTrigger reads GetTime and calls SaveTime to freeze the shown
 * time at the finish. When time runs out, the finish button is set to Restart once. In testMode it
 * shows the time since the level loaded instead.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
    public float timeToWin;
    public bool testMode;

    float timeLeft;
    bool isSaveTime;

    bool startTimer;
    float startTime;

    bool msgSend;

    Transform buttonFinishT;

	void Start () {
        InitGO();
	}

    void InitGO()
    {
        try
        {
            buttonFinishT = GameObject.Find("ButtonFinish").transform;
        }
        catch
        {
            Debug.LogWarning("GameObject ButtonFinish not found. This is NO GOOD !");
        }
    }

    public float GetTime()
    {
        // Example: timeToWin 60, started at 5 s, now 20 s gives 60 - 15 = 45. Before StartTimer,
        // startTime is 0, so the count runs from level load.
        return timeToWin - (Time.timeSinceLevelLoad - startTime);
    }

    public void SaveTime()
    {
        isSaveTime = true;
        // Once isSaveTime is set, Update stops recomputing timeLeft, so the display stays at this
        // value.
        timeLeft = timeToWin - (Time.timeSinceLevelLoad - startTime);
    }

    public void StartTimer()
    {
        startTimer = true;
        startTime = Time.timeSinceLevelLoad;
    }

    void Update()
    {
        if (!testMode)
        {
            if (startTimer)
            {
                if (!isSaveTime)
                {
                    timeLeft = timeToWin - (Time.timeSinceLevelLoad - startTime);
                }
            
                if (timeLeft > 0)
                {
                    guiText.text = "Time: " + timeLeft.ToString("0.00");
                }
                else
                {
                    guiText.text = "Time is out ";
                    // msgSend is only set when the button was found; otherwise the call is
                    // repeated every frame.
                    if (!msgSend)
                    {
                        MsgToButtonFinish();
                    }
                }
            }
            else
            {
                // Before StartTimer, the full time allowance is shown.
                guiText.text = "Time: " + timeToWin.ToString("0.00");
            }
        }
        else
        {
            guiText.text = "Time: " + Time.timeSinceLevelLoad.ToString("0.00");
        }
    }

    void MsgToButtonFinish()
    {
        if (buttonFinishT)
        {
            buttonFinishT.gameObject.GetComponent<ButtonFinish>().SetState(State.Restart);
            msgSend = true;
        }
    }
}
