// Stand-in for Unity's UI package (UnityEngine.UI): Text, Image, Button and Toggle hold their values;
// nothing is drawn, and a click is the handler that the scene's button names.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}
