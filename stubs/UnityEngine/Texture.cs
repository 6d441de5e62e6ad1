// Stand-in for the Unity engine: Texture and Texture2D, sizes only; no pixels are kept.
namespace UnityEngine
{
    public class Texture : Object
    {
        protected Texture() { }

        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Texture2D() { }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
