using UnityEngine;

// SHELL: to be written
public class HeliRotorController : MonoBehaviour
{
}
