using UnityEngine;

// SHELL: to be written
public class MissionScrollerMultiple : MonoBehaviour
{
}
