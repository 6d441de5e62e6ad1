// Stand-in for the Unity engine: AnimatorStateInfo, what an Animator tells of the state it is in.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string m_Name;
        readonly float m_NormalizedTime;
        readonly float m_Length;
        readonly float m_Speed;

        internal AnimatorStateInfo(string name, float normalizedTime, float length, float speed)
        {
            m_Name = name ?? "";
            m_NormalizedTime = normalizedTime;
            m_Length = length;
            m_Speed = speed;
        }

        /// <summary>Whether the state is the one named, by its name or "Layer.Name" path.</summary>
        public bool IsName(string name)
        {
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(m_Name)) return false;
            return name == m_Name || name.EndsWith("." + m_Name) || m_Name.EndsWith("." + name);
        }

        public bool IsTag(string tag) { return false; }

        public int shortNameHash { get { return Animator.StringToHash(ShortName); } }
        public int fullPathHash { get { return Animator.StringToHash(m_Name.Contains(".") ? m_Name : "Base Layer." + m_Name); } }
        public float normalizedTime { get { return m_NormalizedTime; } }
        public float length { get { return m_Length; } }
        public float speed { get { return m_Speed; } }
        public float speedMultiplier { get { return 1f; } }
        public bool loop { get { return false; } }

        string ShortName { get { int dot = (m_Name ?? "").LastIndexOf('.'); return dot < 0 ? (m_Name ?? "") : m_Name.Substring(dot + 1); } }
    }
}
