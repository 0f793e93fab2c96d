/*
 * In Awake, scales the GUIText font size by the screen height divided by basicHeight; size 24
 * becomes 48 on a 960-pixel screen.
 */
using UnityEngine;

public class GUITextResize : MonoBehaviour {
    public int basicHeight = 480;
    void Awake () {
        if(guiText){
            float scale = (float)guiText.fontSize/(float)basicHeight;
            int newSize = Mathf.RoundToInt(Screen.height*scale);
            guiText.fontSize=newSize;   	
        }
	}
}
