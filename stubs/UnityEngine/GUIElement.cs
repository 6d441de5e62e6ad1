// Stand-in for the Unity engine: the legacy GUIElement, GUIText and GUITexture, kept as state; nothing is drawn.
using System;

namespace UnityEngine
{
    public class GUIElement : Behaviour
    {
        public bool HitTest(Vector3 screenPosition) { return false; }
    }

    [Obsolete("GUIText has been removed. Use UI.Text instead.")]
    public sealed class GUIText : GUIElement
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
    }

    [Obsolete("GUITexture has been removed. Use UI.Image instead.")]
    public sealed class GUITexture : GUIElement
    {
        public Texture texture { get; set; }
        public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset { get; set; }
    }
}
