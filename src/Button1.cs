using UnityEngine;

public abstract class Button1 : MonoBehaviour
{
    // Unity sends OnMouseDown when the GUI texture on this object is clicked.
    void OnMouseDown()
    {
        ButtonClick();
    }

    public abstract void ButtonClick();
}
