// Stand-in for the Unity engine: RenderSettings, the scene's fog, sky and ambient light kept as state.
namespace UnityEngine
{
    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

    public sealed class RenderSettings : Object
    {
        RenderSettings() { }

        public static bool fog { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogDensity { get; set; } = 0.01f;
        public static float fogStartDistance { get; set; } = 0f;
        public static float fogEndDistance { get; set; } = 300f;
        public static Material skybox { get; set; }
        public static Color ambientSkyColor { get; set; } = new Color(0.212f, 0.227f, 0.259f, 1f);

        /// <summary>The flat ambient colour: the same value as ambientSkyColor.</summary>
        public static Color ambientLight { get { return ambientSkyColor; } set { ambientSkyColor = value; } }
    }
}
