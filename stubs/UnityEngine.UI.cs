// Stand-in for the Unity engine's UI components (namespace UnityEngine.UI): only the state the
// scripts set and the example shows.
namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text;
    }
}
