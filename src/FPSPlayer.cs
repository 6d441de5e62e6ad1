using UnityEngine;

// SHELL: to be written
public class FPSPlayer : MonoBehaviour
{
}
