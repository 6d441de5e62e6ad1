using UnityEngine;

// SHELL: to be written
public class NextWaveTrigger : MonoBehaviour
{
}
