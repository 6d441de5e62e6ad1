using UnityEngine;

// SHELL: to be written
public class WeaponBehavior : MonoBehaviour
{
}
