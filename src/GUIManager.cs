using UnityEngine;

// SHELL: to be written
public class GUIManager : MonoBehaviour
{
}
