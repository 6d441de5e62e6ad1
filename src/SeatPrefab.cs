using UnityEngine;

// SHELL: to be written
public class SeatPrefab : MonoBehaviour
{
}
