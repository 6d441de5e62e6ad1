using UnityEngine;

// SHELL: to be written
public class PELDADOR_LoadingScreenVideo : MonoBehaviour
{
}
