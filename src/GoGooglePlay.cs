/*
 * A button that opens googlePlayLink with Application.OpenURL when clicked, and only logs a
 * warning when the link is null or empty.
 */
using UnityEngine;

public class GoGooglePlay : Button1
{
    public string googlePlayLink;

    public override void ButtonClick()
    {
        if (googlePlayLink != null && !googlePlayLink.Equals(string.Empty))
        {
            Application.OpenURL(googlePlayLink);
        }
        else
        {
            Debug.LogWarning("Google Play Link is not define");
        }
    }
}
