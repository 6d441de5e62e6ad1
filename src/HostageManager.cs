using UnityEngine;

// SHELL: to be written
public class HostageManager : MonoBehaviour
{
}
