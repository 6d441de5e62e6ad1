using UnityEngine;

// SHELL: to be written
public class InputControl : MonoBehaviour
{
}
