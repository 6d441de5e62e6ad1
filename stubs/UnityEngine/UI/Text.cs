// Stand-in for the Unity engine: the UI Text component (its string; nothing is drawn).
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";

        protected Text() { }

        /// <summary>The text shown; setting null gives the empty string, as in the engine.</summary>
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }
}
