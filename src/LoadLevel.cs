/*
 * A button that loads the scene named levelName. It first clears the pause state (audio unpaused,
 * timeScale 1) so the next scene does not start frozen; an empty name only logs a warning.
 */
using UnityEngine;

public class LoadLevel : Button1
{
    public string levelName;

    public override void ButtonClick()
    {
        AudioListener.pause = false;
        Time.timeScale = 1;
        if (levelName != null && !levelName.Equals(string.Empty))
        {
            Application.LoadLevel(levelName);
        }
        else
        {
            Debug.LogWarning("Level Scene not setup");
        }
    }
}
