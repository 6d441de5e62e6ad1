using UnityEngine;

// SHELL: to be written
public class Checkpoint : MonoBehaviour
{
}
