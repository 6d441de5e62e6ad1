using UnityEngine;

// SHELL: to be written
public class GPSIndicator : MonoBehaviour
{
}
