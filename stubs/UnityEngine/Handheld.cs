// Stand-in for the Unity engine: Handheld, the phone's full-screen movie player. The movie is logged, not played.
namespace UnityEngine
{
    public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }

    public sealed class Handheld
    {
        Handheld() { }

        /// <summary>The path of the last movie asked for (for the host and tests), or null.</summary>
        public static string lastMoviePath { get; private set; }

        /// <summary>Logs the movie it plays and returns true; the movie takes no time here.</summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            lastMoviePath = path;
            Debug.Log("Handheld.PlayFullScreenMovie " + path + " (" + controlMode + ")");
            return true;
        }
    }
}
