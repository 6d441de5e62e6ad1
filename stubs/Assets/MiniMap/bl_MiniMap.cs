// Stands in for the UGUI MiniMap asset's bl_MiniMap: the map rig in a mission scene. Its object is the map's
// UI root, published as MapUIRoot when it awakes (the scripts show and hide the map through MapUIRoot.root).
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public static Transform MapUIRoot;

    void Awake()
    {
        MapUIRoot = transform;
    }

    void OnDestroy()
    {
        if (ReferenceEquals(MapUIRoot, transform)) MapUIRoot = null;
    }
}
