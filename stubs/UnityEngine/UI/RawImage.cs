// Stand-in for the Unity engine: the UI RawImage component (its texture; nothing is drawn).
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;

        protected RawImage() { }

        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
    }
}
