/*
 * On click, it loads the level named preview when the state is Next and otherwise reloads the
 * current level.
 */
using UnityEngine;

public class ButtonFinish : Button1
{
    public State state = State.Restart;

    string loadingLevelName = "preview";

    public void SetState(State _state)
    {
        state = _state;
    }

    public override void ButtonClick()
    {
        if (state == State.Next)
        {
            Application.LoadLevel(loadingLevelName);
        }
        else
        {
            Application.LoadLevel(Application.loadedLevelName);
        }
    }
}
