/*
 * Toggles a pause menu built from this object's children, triggered by Escape or by an outside
 * call to SetPause. Pausing runs 0.25 seconds later through Invoke: it shows a Chartboost
 * interstitial and the children, hides the accelerator and brake pedal GUITextures, pauses audio
 * and sets timeScale to 0. Resuming undoes each of these at once. The paused flag carries the
 * state between calls.
 */
using UnityEngine;
using ChartboostSDK;
public class Paused : MonoBehaviour
{
    public bool paused;

    Transform carAcceleratorT;
    Transform carBrakePedalT;

    void Start()
    {
        // The menu children start hidden.
        foreach (Transform childT in transform)
        {
            childT.gameObject.SetActive(false);
        }
        InitGO();
    }

    void InitGO()
    {
        try
        {
            // A failed Find leaves the field null, and the pedal toggling below is skipped.
            carAcceleratorT = GameObject.Find("CarAccelerator").transform;
        }
        catch
        {
            Debug.LogWarning("GameObject CarAccelerator not found. This is NO GOOD !");
        }
        try
        {
            carBrakePedalT = GameObject.Find("CarBrakePedal").transform;
        }
        catch
        {
            Debug.LogWarning("GameObject CarBrakePedal not found. This is NO GOOD !");
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SetPause();
        }
    }

    void Pause()
    {
        Chartboost.showInterstitial(CBLocation.Default);

        foreach (Transform childT in transform)
        {
            childT.gameObject.SetActive(true);
        }

        if (carAcceleratorT)
        {
            carAcceleratorT.gameObject.guiTexture.enabled = false;
        }
        if (carBrakePedalT)
        {
            carBrakePedalT.gameObject.guiTexture.enabled = false;
        }

        AudioListener.pause = true;
        Time.timeScale = 0.0f;
        paused = true;

    }

    public void SetPause()
    {
        if (!paused)
        {
            // timeScale is still 1 at this point, so the scaled-time delay elapses normally.
            Invoke("Pause", 0.25f);
        }
        else
        {
            foreach (Transform childT in transform)
            {
                childT.gameObject.SetActive(false);
            }

            if (carAcceleratorT)
            {
                carAcceleratorT.gameObject.guiTexture.enabled = true;
            }
            if (carBrakePedalT)
            {
                carBrakePedalT.gameObject.guiTexture.enabled = true;
            }

            // Restores the values Pause changed; timeScale 1 lets scaled-time waits and timers run
            // again.
            AudioListener.pause = false;
            Time.timeScale = 1;
            paused = false;
        }
    }
}
