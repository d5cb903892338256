// Stand-in for the Unity engine's UI (not Unity's code): a text's string and an image's sprite and
// tint; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
