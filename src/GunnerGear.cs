using UnityEngine;

// SHELL: to be written
public class GunnerGear : MonoBehaviour
{
}
