// Stand-in for the Unity engine: Shader, a named asset; nothing is compiled or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        Shader() { name = "Standard"; }

        /// <summary>The render queue the shader asks for: Geometry (2000).</summary>
        public int renderQueue { get; set; } = 2000;

        /// <summary>The shader of that name; every name is known here, and the same name gives the same shader.</summary>
        public static Shader Find(string name)
        {
            if (name == null) return null;
            lock (found)
            {
                if (!found.TryGetValue(name, out Shader s) || !s) found[name] = s = new Shader { name = name };
                return s;
            }
        }
    }
}
