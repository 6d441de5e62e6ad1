using UnityEngine;

// SHELL: to be written
public class ControlPanel : MonoBehaviour
{
}
