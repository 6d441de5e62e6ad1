using UnityEngine;

// SHELL: to be written
public class AppleFall : MonoBehaviour
{
}
