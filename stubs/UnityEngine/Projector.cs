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

        public float nearClipPlane { get; set; } = 0.1f;
        public float farClipPlane { get; set; } = 100f;
        public float fieldOfView { get; set; } = 60f;
        public float aspectRatio { get; set; } = 1f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 10f;
        public int ignoreLayers { get; set; }
    }
}
