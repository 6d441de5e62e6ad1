// Stand-in for the Unity engine: AnimatorStateInfo, what an Animator tells of the state it is in.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string m_Name;

        internal AnimatorStateInfo(string name) { m_Name = name ?? ""; }

        /// <summary>Whether the state is the one named, by its name or "Layer.Name" path.</summary>
        public bool IsName(string name)
        {
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(m_Name)) return false;
            return name == m_Name || name.EndsWith("." + m_Name) || m_Name.EndsWith("." + name);
        }
    }
}
