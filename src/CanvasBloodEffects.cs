using UnityEngine;

// SHELL: to be written
public class CanvasBloodEffects : MonoBehaviour
{
}
