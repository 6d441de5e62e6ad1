using UnityEngine;

// SHELL: to be written
public class FPSController : MonoBehaviour
{
}
