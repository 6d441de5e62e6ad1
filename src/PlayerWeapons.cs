using UnityEngine;

// SHELL: to be written
public class PlayerWeapons : MonoBehaviour
{
}
