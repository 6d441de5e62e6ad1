// Stand-in for the Unity engine: the legacy immediate-mode GUI. Nothing is drawn and nothing is clicked:
// buttons answer false.
namespace UnityEngine
{
    public class GUI
    {
        public static void Label(Rect position, string text) { }

        public static bool Button(Rect position, string text) { return false; }
    }
}
