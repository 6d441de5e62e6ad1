// Stand-in for the Unity engine: Projector, its material and frustum kept as settings; nothing is projected.
namespace UnityEngine
{
    public class Projector : Behaviour
    {
        [SerializeField] Material m_Material;

        /// <summary>The material it projects; one given none has a default material.</summary>
        public Material material
        {
            get { return m_Material ?? (m_Material = new Material()); }
            set { m_Material = value; }
        }
    }
}
