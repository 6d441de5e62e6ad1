using UnityEngine;

// SHELL: to be written
public class PowerUpNotifier : MonoBehaviour
{
}
