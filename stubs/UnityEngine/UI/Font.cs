// Stand-in for the Unity engine: Font, the typeface asset a UI Text names (no glyphs).
namespace UnityEngine
{
    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
    }
}
