using UnityEngine;

// SHELL: to be written
public class CoverParent : MonoBehaviour
{
}
