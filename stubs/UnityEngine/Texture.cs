// Stand-in for the Unity engine: Texture and Texture2D; no pixels are kept.
namespace UnityEngine
{
    public class Texture : Object
    {
        protected Texture() { }
    }

    public class Texture2D : Texture
    {
        Texture2D() { }
    }
}
