// Stands in for the UGUI MiniMap asset's bl_MiniMapItem: an object's icon on the minimap. The icon shows while
// the component is enabled and hideIcon is off; nothing is drawn.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public bool hideIcon;
}
