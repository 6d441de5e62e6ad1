using UnityEngine;

// SHELL: to be written
public class LevelLoadFade : MonoBehaviour
{
}
