/*
 * Fades an Image toward opaque white, switches to fading out after showLogoDelay seconds, and
 * loads nextLevelName once the image is almost transparent, provided a name is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenFader : MonoBehaviour {
    public float fadeSpeed = 1.5f;
    public float showLogoDelay = 5f;
    public string nextLevelName;

    private Image image;
    private Color32 colorTransparent = new Color32(255, 255, 255, 0);
    private Color32 colorOpaque = new Color32(255, 255, 255, 255);
    bool up = true;

    void Awake() {
        image = GetComponent<Image>();
        image.color = colorTransparent;
        Invoke("ShowLogo", showLogoDelay);
    }    

    void ShowLogo() {
        up = false;
    }

    void Update() {
        if(up) {
            // Lerp closes a fraction fadeSpeed*deltaTime of the remaining gap each frame, for
            // example 1.5*0.02=0.03. Alpha therefore approaches its target without exactly
            // reaching it, which is why the fade-out uses a 0.01 threshold.
            image.color = Color.Lerp(image.color, colorOpaque, fadeSpeed * Time.deltaTime);
        } else {
            image.color = Color.Lerp(image.color, colorTransparent, fadeSpeed * Time.deltaTime);

            if(image.color.a <= 0.01f && nextLevelName != null && !nextLevelName.Equals(string.Empty)) {
                Application.LoadLevel(nextLevelName);
            }
        }
    }
}
