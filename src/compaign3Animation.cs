using UnityEngine;

// SHELL: to be written
public class compaign3Animation : MonoBehaviour
{
}
