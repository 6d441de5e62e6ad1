using UnityEngine;

// SHELL: to be written
public class CanvasGrenadeEffects : MonoBehaviour
{
}
