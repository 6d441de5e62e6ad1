// Stand-in for the Unity engine: the legacy GUIElement, GUIText and GUITexture, kept as state; nothing is drawn.
using System;

namespace UnityEngine
{
    public class GUIElement : Behaviour
    {
    }

    [Obsolete("GUIText has been removed. Use UI.Text instead.")]
    public sealed class GUIText : GUIElement
    {
        public string text { get; set; } = "";
    }

    [Obsolete("GUITexture has been removed. Use UI.Image instead.")]
    public sealed class GUITexture : GUIElement
    {
        public Texture texture { get; set; }
    }
}
