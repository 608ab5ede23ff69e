// Stand-in for Unity's UI module (UnityEngine.UI): only the members that the game calls.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        public float value;
    }
}
