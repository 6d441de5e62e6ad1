// Stand-in for the Unity engine: the UI Text component (its string and font settings; nothing is drawn).
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] Font m_Font;
        [SerializeField] int m_FontSize = 14;
        [SerializeField] protected string m_Text = "";

        protected Text() { }

        /// <summary>The text shown; setting null gives the empty string, as in the engine.</summary>
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }

        public Font font { get { return m_Font; } set { m_Font = value; } }

        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
    }
}
