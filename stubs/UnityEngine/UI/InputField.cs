// Stand-in for the Unity engine: the UI InputField (its text; no keyboard is read).
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [SerializeField] protected string m_Text = "";

        protected InputField() { }

        public string text { get { return m_Text; } }
    }
}
