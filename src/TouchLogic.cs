using UnityEngine;

// SHELL: to be written
public class TouchLogic : MonoBehaviour
{
}
