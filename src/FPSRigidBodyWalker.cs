using UnityEngine;

// SHELL: to be written
public class FPSRigidBodyWalker : MonoBehaviour
{
}
