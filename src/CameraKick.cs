using UnityEngine;

// SHELL: to be written
public class CameraKick : MonoBehaviour
{
}
