using UnityEngine;

// SHELL: to be written
public class DestructibleManager : MonoBehaviour
{
}
