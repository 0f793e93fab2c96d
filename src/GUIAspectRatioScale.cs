/*
 * Sizes this object's GUITexture to sizePercent of the screen width or height while keeping the
 * texture's aspect ratio. Start derives a base scale from the texture size, then SetScale
 * stretches y by the screen ratio once; the scale is not recomputed after Start.
 */
using UnityEngine;

public class GUIAspectRatioScale : MonoBehaviour
{

    public SizeBy sizeBy;
    public float sizePercent;

    /// <summary>
    /// Fallback base scale of 0.1 on both axes, used when no named texture is present.
    /// </summary>
    private Vector2 scaleOnRatio1 = new Vector3(0.1f, 0.1f, 1);

    void Start()
    {
        //Get GUI Texture and setup scale
        if (GUITextureExist())
        {
            Texture2D textureHolder = (Texture2D)guiTexture.texture;
            float p = sizePercent * 0.01f;
            if (sizeBy == SizeBy.Width)
            {
                // Example: sizePercent 20 and a 200x100 texture give p = 0.2 and a base scale of
                // (0.2, 0.1).
                scaleOnRatio1 = new Vector3(p, p * ((float)textureHolder.height / (float)textureHolder.width), 1);
            }
            else if (sizeBy == SizeBy.Height)
            {
                scaleOnRatio1 = new Vector3(p * ((float)textureHolder.width / (float)textureHolder.height), p, 1);
            }
        }
        SetScale();

    }

    void SetScale()
    {
        //Setup scale base on screen ratio
        float screenRatio = (float)Screen.width / (float)Screen.height;
        // Example: on a 1600x900 screen the ratio is about 1.78, so a base y of 0.1 becomes about
        // 0.178.
        transform.localScale = new Vector3(scaleOnRatio1.x, screenRatio * scaleOnRatio1.y, 1);
    }

    bool GUITextureExist()
    {
        bool state = false;
        // A texture counts only if it exists and has a non-empty name.
        if (guiTexture && guiTexture.texture != null && !guiTexture.texture.name.Equals(string.Empty))
        {
            state = true;
        }
        return state;
    }
}
