using UnityEngine;

// SHELL: to be written
public class GunDescription : MonoBehaviour
{
}
