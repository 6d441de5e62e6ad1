using UnityEngine;

// SHELL: to be written
public class FollowTargetCamera : MonoBehaviour
{
}
