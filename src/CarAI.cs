using UnityEngine;

// SHELL: to be written
public class CarAI : MonoBehaviour
{
}
