// Stand-in for the Unity engine: LayerMask.
using System;

namespace UnityEngine
{
    // A bit mask of the 32 layers; the layer names are a small table the host can extend.
    [Serializable]
    public struct LayerMask
    {
        int m_Mask;

        static readonly string[] s_LayerNames = CreateNames();

        static string[] CreateNames()
        {
            string[] names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            return names;
        }

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }

        // For the host: names layer 0..31 (null or "" clears it), as the project's tag manager would.
        public static void SetLayerName(int layer, string layerName)
        {
            if (layer < 0 || layer > 31) throw new ArgumentOutOfRangeException("layer", "Layer numbers must be between 0 and 31");
            lock (s_LayerNames) s_LayerNames[layer] = string.IsNullOrEmpty(layerName) ? null : layerName;
        }

        // The layer's number, or -1 when no layer has that name.
        public static int NameToLayer(string layerName)
        {
            if (layerName == null) return -1;
            lock (s_LayerNames)
            {
                for (int i = 0; i < 32; i++)
                    if (s_LayerNames[i] == layerName) return i;
            }
            return -1;
        }
    }
}
