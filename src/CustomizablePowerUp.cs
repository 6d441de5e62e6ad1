using UnityEngine;

// SHELL: to be written
public class CustomizablePowerUp : MonoBehaviour
{
}
