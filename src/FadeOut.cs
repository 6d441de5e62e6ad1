using UnityEngine;

// SHELL: to be written
public class FadeOut : MonoBehaviour
{
}
