using UnityEngine;

// SHELL: to be written
public class WeaponScrollItem : MonoBehaviour
{
}
