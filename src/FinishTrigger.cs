/*
 * Ends a race when an object tagged "CarCollider" enters this trigger after every checkpoint flag
 * has been set. On entry it asks the Timer for the remaining time. With time left, it freezes that
 * time, shows the win labels for five seconds, raises the saved "playerLevel" by one and sets the
 * finish button to Next. With no time left, or no Timer, it sets the button to Restart.
 * Checkpoints report through SetCheckPointState, which only sets an index once the one before it
 * is set, so the flags fill from index 0 upward.
 */
using System.Collections;
using UnityEngine;

public class FinishTrigger : MonoBehaviour
{
    /// <summary>
    /// One flag per checkpoint, set through SetCheckPointState; the array length is the number of
    /// checkpoints that must be passed.
    /// </summary>
    public bool[] checkpoint;

    Transform timerT;
    Timer timer;
    Transform winLabelT;
    Transform newCarT;
    Transform btnFinishT;

    void Start()
    {
        // The lookups must run before the Timer component is read. If "Timer" is missing, timer
        // stays null and every finish takes the Restart branch.
        InitGO();
        if (timerT)
            timer = timerT.gameObject.GetComponent<Timer>();
    }

    void InitGO()
    {
        // GameObject.Find returns null when nothing matches, so reading .transform throws, the
        // catch logs a warning and the field stays null; each lookup has its own try so one
        // missing object does not skip the rest.
        try
        {
            timerT = GameObject.Find("Timer").transform;
        }
        catch
        {
            Debug.LogWarning("GameObject Timer not found. This is NO GOOD !");
        }
        try
        {
            winLabelT = GameObject.Find("YouWinLabel").transform;
        }
        catch
        {
            Debug.LogWarning("GameObject YouWinLabel not found. This is NO GOOD !");
        }
        try
        {
            newCarT = GameObject.Find("NewCarLabel").transform;
        }
        catch
        {
            Debug.LogWarning("GameObject NewCarLabel not found. This is NO GOOD !");
        }
        try
        {
            btnFinishT = GameObject.Find("ButtonFinish").transform;
        }
        catch
        {
            Debug.LogWarning("GameObject ButtonFinish not found. This is NO GOOD !");
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "CarCollider" && AllCheckPointsChecked())
        {
            // Zero or negative remaining time counts as a loss, as does a missing Timer.
            if (timer && timer.GetTime() > 0)
            {
                timer.SaveTime();
                StartCoroutine("ShowWinLabels");

                if (btnFinishT)
                {
                    btnFinishT.GetComponent<ButtonFinish>().SetState(State.Next);
                }
            }
            else
            {
                if (btnFinishT)
                {
                    btnFinishT.GetComponent<ButtonFinish>().SetState(State.Restart);
                }
            }
        }
    }

    IEnumerator ShowWinLabels()
    {
        int curLevel = 0;
        if (winLabelT)
        {
            winLabelT.guiText.enabled = true;
        }

        if (PlayerPrefs.HasKey("playerLevel"))
        {
            curLevel = PlayerPrefs.GetInt("playerLevel");
        }

        // Pre-increment stores the new level: with no key, 0 becomes 1; a stored 3 becomes 4.
        PlayerPrefs.SetInt("playerLevel", ++curLevel);

        // True only when the stored level was absent or 0 before this win.
        if (curLevel == 1 && newCarT) //Unlock Car when Player win tutorial 
        {
            newCarT.guiText.enabled = true;
        }

        // WaitForSeconds runs on scaled time, so while Time.timeScale is 0 the labels stay visible
        // until time resumes.
        yield return new WaitForSeconds(5);

        if (winLabelT)
        {
            winLabelT.guiText.enabled = false;
        }

        if (curLevel == 1 && newCarT) //Unlock Car when Player win tutorial 
        {
            newCarT.guiText.enabled = false;
        }
    }

    //All checkpoints must be checked
    bool AllCheckPointsChecked()
    {
        // Counts the set flags and compares them with the array length; an empty array gives 0 ==
        // 0 and counts as all checked.
        bool state = false;
        int num = 0;
        foreach (bool chk in checkpoint)
        {
            if (chk)
            {
                num++;
            }
        }
        if (num == checkpoint.Length)
        {
            state = true;
        }
        return state;
    }

    //CheckPoint state need to check in order
    public void SetCheckPointState(int _id)
    {
        // Example with three checkpoints: reporting 1 before 0 is ignored, and 0, then 1, then 2
        // sets all three. Negative ids and ids at or past the length are ignored.
        if (_id == 0)
        {
            checkpoint[_id] = true;
        }
        else if (_id > 0 && _id < checkpoint.Length)
        {
            if (checkpoint[_id - 1])
                checkpoint[_id] = true;
            else
                return;
        }
    }
}
