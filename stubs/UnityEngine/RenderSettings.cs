// Stand-in for the Unity engine: RenderSettings, the scene's fog, sky and ambient light kept as state.
namespace UnityEngine
{
    public sealed class RenderSettings : Object
    {
        RenderSettings() { }

        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogStartDistance { get; set; } = 0f;
        public static float fogEndDistance { get; set; } = 300f;
        public static Material skybox { get; set; }
        public static Color ambientSkyColor { get; set; } = new Color(0.212f, 0.227f, 0.259f, 1f);
    }
}
